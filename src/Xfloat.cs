using System;

/// <summary>
/// Keeps a float in memory only in scrambled form, like Xint: the float's bits are stored XOR-ed
/// with a key drawn for each instance.
/// </summary>
public class Xfloat
{
	private static System.Random keySource = new System.Random();

	private int key;
	private int scrambled;

	public Xfloat(float v)
	{
		key = keySource.Next(int.MinValue, int.MaxValue);
		scrambled = BitConverter.SingleToInt32Bits(v) ^ key;
	}

	public override string ToString()
	{
		return ((float)this).ToString();
	}

	public override bool Equals(object obj)
	{
		Xfloat other = obj as Xfloat;
		return (object)other != null && (float)this == (float)other;
	}

	public override int GetHashCode()
	{
		return ((float)this).GetHashCode();
	}

	public static implicit operator Xfloat(float v)
	{
		return new Xfloat(v);
	}

	/// <summary>
	/// A null Xfloat throws here, as a null Slong does.
	/// </summary>
	public static implicit operator float(Xfloat x)
	{
		return BitConverter.Int32BitsToSingle(x.scrambled ^ x.key);
	}

	public static Xfloat operator ++(Xfloat x)
	{
		return new Xfloat((float)x + 1);
	}

	public static Xfloat operator --(Xfloat x)
	{
		return new Xfloat((float)x - 1);
	}

	/// <summary>
	/// Compares the values, not the references. A null equals only null.
	/// </summary>
	public static bool operator ==(Xfloat x1, Xfloat x2)
	{
		if ((object)x1 == null || (object)x2 == null)
			return (object)x1 == (object)x2;
		return (float)x1 == (float)x2;
	}

	public static bool operator !=(Xfloat x1, Xfloat x2)
	{
		return !(x1 == x2);
	}
}
