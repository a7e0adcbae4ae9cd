using System;

/// <summary>
/// Keeps an int in memory only in scrambled form, like Slong: the value is stored XOR-ed with a
/// key drawn for each instance, so a memory search for the plain number does not find it. Reading
/// costs one XOR, cheap enough for the values the run reads every frame.
/// </summary>
public class Xint
{
	private static System.Random keySource = new System.Random();

	private int key;
	private int scrambled;

	public Xint(int v)
	{
		key = keySource.Next(int.MinValue, int.MaxValue);
		scrambled = v ^ key;
	}

	public override string ToString()
	{
		return ((int)this).ToString();
	}

	public override bool Equals(object obj)
	{
		Xint other = obj as Xint;
		return (object)other != null && (int)this == (int)other;
	}

	public override int GetHashCode()
	{
		return ((int)this).GetHashCode();
	}

	public static implicit operator Xint(int v)
	{
		return new Xint(v);
	}

	/// <summary>
	/// A null Xint throws here, as a null Slong does.
	/// </summary>
	public static implicit operator int(Xint x)
	{
		return x.scrambled ^ x.key;
	}

	/// <summary>
	/// Builds a new instance holding the value plus one; other variables still pointing at the old
	/// instance keep the old value.
	/// </summary>
	public static Xint operator ++(Xint x)
	{
		return new Xint((int)x + 1);
	}

	public static Xint operator --(Xint x)
	{
		return new Xint((int)x - 1);
	}

	/// <summary>
	/// Compares the values, not the references, so two instances holding 7 are equal (the run
	/// compares two Xint fields, e.g. jumpCount == jumpCountMax). A null equals only null.
	/// </summary>
	public static bool operator ==(Xint x1, Xint x2)
	{
		if ((object)x1 == null || (object)x2 == null)
			return (object)x1 == (object)x2;
		return (int)x1 == (int)x2;
	}

	public static bool operator !=(Xint x1, Xint x2)
	{
		return !(x1 == x2);
	}
}
