using System;
using System.Text;

/// <summary>
/// The encoding Slong keeps its value in: the decimal text's bytes, each XOR-ed with a key byte
/// stepped from a random start. The start is handed back through sum, and Decrypt needs it with
/// the bytes.
/// </summary>
public class SecurityData
{
	private static System.Random keySource = new System.Random();

	public static byte[] Encrypt(string text, ref int sum)
	{
		sum = keySource.Next(1, 256);
		byte[] data = Encoding.ASCII.GetBytes(text);
		for (int i = 0; i < data.Length; i++)
		{
			data[i] ^= (byte)(sum + i * 31);
		}
		return data;
	}

	public static string Decrypt(byte[] data, int sum)
	{
		byte[] text = new byte[data.Length];
		for (int i = 0; i < data.Length; i++)
		{
			text[i] = (byte)(data[i] ^ (byte)(sum + i * 31));
		}
		return Encoding.ASCII.GetString(text);
	}
}
