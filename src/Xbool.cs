using System;

/// <summary>
/// Keeps a bool in memory only in scrambled form, like Xint: the flag is stored as 0 or 1 XOR-ed
/// with a key drawn for each instance.
/// </summary>
public class Xbool
{
	private static System.Random keySource = new System.Random();

	private int key;
	private int scrambled;

	public Xbool(bool v)
	{
		key = keySource.Next(int.MinValue, int.MaxValue);
		scrambled = (v ? 1 : 0) ^ key;
	}

	public override string ToString()
	{
		return ((bool)this).ToString();
	}

	public override bool Equals(object obj)
	{
		Xbool other = obj as Xbool;
		return (object)other != null && (bool)this == (bool)other;
	}

	public override int GetHashCode()
	{
		return ((bool)this).GetHashCode();
	}

	public static implicit operator Xbool(bool v)
	{
		return new Xbool(v);
	}

	/// <summary>
	/// A null Xbool throws here, as a null Slong does.
	/// </summary>
	public static implicit operator bool(Xbool x)
	{
		return (x.scrambled ^ x.key) != 0;
	}

	/// <summary>
	/// Compares the values, not the references. A null equals only null.
	/// </summary>
	public static bool operator ==(Xbool x1, Xbool x2)
	{
		if ((object)x1 == null || (object)x2 == null)
			return (object)x1 == (object)x2;
		return (bool)x1 == (bool)x2;
	}

	public static bool operator !=(Xbool x1, Xbool x2)
	{
		return !(x1 == x2);
	}
}
