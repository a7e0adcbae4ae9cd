// Stands in for the SeedCs library: SEED block encryption (ECB, 16-byte blocks), handed on to
// BouncyCastle's SeedEngine.
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace SeedCs
{
	public static class SEED
	{
		// With padding, PKCS#7 fills the last block (a whole block when the data is a multiple of 16);
		// without, only whole blocks are encrypted and a trailing part block is left out.
		public static byte[] Encrypt(byte[] data, byte[] key, bool padding)
		{
			const int block = 16;
			byte[] input = data;
			if (padding)
			{
				int pad = block - data.Length % block;
				input = new byte[data.Length + pad];
				System.Array.Copy(data, input, data.Length);
				for (int i = data.Length; i < input.Length; i++) input[i] = (byte)pad;
			}
			SeedEngine engine = new SeedEngine();
			engine.Init(true, new KeyParameter(key));
			byte[] output = new byte[input.Length / block * block];
			for (int off = 0; off < output.Length; off += block)
				engine.ProcessBlock(input, off, output, off);
			return output;
		}
	}
}
