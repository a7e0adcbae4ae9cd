using System;

/// <summary>
/// A scrambled bool like Xbool, for flags the run flips often (isMagnetOn, isFever, isJump…):
/// Set changes the value of this instance in place, so every holder of the instance sees it.
/// </summary>
public class Xbool2
{
	private static System.Random keySource = new System.Random();

	private int key;
	private int scrambled;

	public Xbool2(bool v)
	{
		Set(v);
	}

	/// <summary>
	/// Stores the new value under a fresh key.
	/// </summary>
	public void Set(bool v)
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
		Xbool2 other = obj as Xbool2;
		return (object)other != null && (bool)this == (bool)other;
	}

	public override int GetHashCode()
	{
		return ((bool)this).GetHashCode();
	}

	public static implicit operator Xbool2(bool v)
	{
		return new Xbool2(v);
	}

	/// <summary>
	/// A null Xbool2 throws here, as a null Slong does.
	/// </summary>
	public static implicit operator bool(Xbool2 x)
	{
		return (x.scrambled ^ x.key) != 0;
	}

	/// <summary>
	/// Compares the values, not the references. A null equals only null.
	/// </summary>
	public static bool operator ==(Xbool2 x1, Xbool2 x2)
	{
		if ((object)x1 == null || (object)x2 == null)
			return (object)x1 == (object)x2;
		return (bool)x1 == (bool)x2;
	}

	public static bool operator !=(Xbool2 x1, Xbool2 x2)
	{
		return !(x1 == x2);
	}
}
