/*
 * Provides shared numeric helpers: whole-degree sine and cosine tables, one-decimal rounding,
 * integer reads from string dictionaries, and random encodings for booleans and numbers. Start
 * calls Init, which fills the tables and picks the random values into static fields, so the table
 * lookups and encodings depend on an instance having started first. A true value maps to one
 * randomly chosen entry, a false value maps to a separate random value, and numbers are shifted by
 * a random offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class MathDatas : MonoBehaviour
{
	private static float[] _sin;

	private static float[] _cos;

	private static int[] boolIntList = new int[10];

	private static int boolIntIndex = 0;

	private static int boolFalseInt = 5000;

	private static int[] multiIntList = new int[10];

	private static float[] multiFloatList = new float[10];

	private static int multiNumberIndex = 0;

	private static bool boolIntSet = false;

	private static bool multiNumberSet = false;

	/// <summary>
	/// Scales by ten, rounds to a whole number and scales back, e.g. 2.46 becomes 24.6, then 25,
	/// then about 2.5.
	/// </summary>
	public static float GetRoundOneDeciamlPlace(float f_p)
	{
		return Mathf.Round(f_p * 10f) * 0.1f;
	}

	/// <summary>
	/// Returns 0 for a null dictionary, a missing key or an empty value; any other non-numeric
	/// value makes int.Parse throw.
	/// </summary>
	public static int GetIntFromDic(Dictionary<string, string> dic, string index)
	{
		if (dic != null && dic.ContainsKey(index))
		{
			if (string.IsNullOrEmpty(dic[index]))
			{
				return 0;
			}
			return int.Parse(dic[index]);
		}
		return 0;
	}

	/// <summary>
	/// Wraps the angle into 0 to 359 by whole turns before indexing, e.g. -30 becomes 330 and 725
	/// becomes 5; the table is null until Init has run.
	/// </summary>
	public static float Sin(int angle)
	{
		for (; angle < 0; angle += 360)
		{
		}
		for (; angle >= 360; angle -= 360)
		{
		}
		return _sin[angle];
	}

	public static float Cos(int angle)
	{
		for (; angle < 0; angle += 360)
		{
		}
		for (; angle >= 360; angle -= 360)
		{
		}
		return _cos[angle];
	}

	public static bool IsBool(int num)
	{
		// Only the entry picked by the shared index counts as true; the other entries and the
		// false value all read as false.
		if (num == boolIntList[boolIntIndex])
		{
			return true;
		}
		return false;
	}

	public static int ConvertBoolToInt(bool flag)
	{
		int result;
		if (flag)
		{
			result = boolIntList[boolIntIndex];
		}
		else
		{
			result = boolFalseInt;
		}
		return result;
	}

	public static int ParseToNumber(int multi)
	{
		// Reverses ParseToMulti with the same offset, e.g. with an offset of 2000, ParseToMulti(7)
		// gives 2007 and this turns 2007 back into 7.
		return multi - multiIntList[multiNumberIndex];
	}

	public static int ParseToMulti(int sourceInt)
	{
		return multiIntList[multiNumberIndex] + sourceInt;
	}

	public static float ParseToNumber(float multi)
	{
		return multi - multiFloatList[multiNumberIndex];
	}

	public static float ParseToMulti(float sourceFloat)
	{
		return multiFloatList[multiNumberIndex] + sourceFloat;
	}

	private void Start()
	{
		Init();
	}

	private void Init()
	{
		_sin = new float[360];
		_cos = new float[360];
		for (int a = 0; a < 360; a++)
		{
			_sin[a] = Mathf.Sin((float)a * 0.017453292f);
			_cos[a] = Mathf.Cos((float)a * 0.017453292f);
		}
		// A separate flag marks the values as set, so they are rolled only once and the encodings
		// of values already stored stay valid.
		if (!boolIntSet)
		{
			boolIntSet = true;
			boolIntIndex = Random.Range(0, boolIntList.Length);
			for (int i = 0; i < boolIntList.Length; i++)
			{
				// The integer overload excludes its upper bound, so true values fall in 100000 to
				// 499999 and the false value in 600000 to 899999, and the two ranges never
				// overlap.
				boolIntList[i] = Random.Range(100000, 500000);
			}
			boolFalseInt = Random.Range(600000, 900000);
		}
		if (!multiNumberSet)
		{
			multiNumberSet = true;
			multiNumberIndex = Random.Range(0, boolIntList.Length);
			for (int j = 0; j < multiIntList.Length; j++)
			{
				multiIntList[j] = Random.Range(1532, 5000);
				multiFloatList[j] = (float)Random.Range(1532, 5000);
			}
		}
	}
}
