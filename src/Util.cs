/*
 * Parsing helpers. GetInt returns 0 for any input that fails to parse. The key-value helpers split
 * on ':' and keep the first part as the key and the second as the value, ignoring any further
 * parts.
 */
using UnityEngine;


public class Util {

	public static int GetInt(string str)
	{
		try{
			return int.Parse(str);
		}
		catch{
			return 0;
		}
	}
	
	public static KeyIntData GetKeyValueData_int(string comparedData_p, int defaultNum_p)
	{
		KeyIntData result_l = new KeyIntData();
		
		// A null input throws here. Input "a:b:c" gives key "a" and value "b".
		string[] temp_l = comparedData_p.Split(new char[]{':'});
		
		result_l.keyData = temp_l[0];
		
		int valueData_l = defaultNum_p;
		if(temp_l.Length > 1)
		{
			// TryParse writes 0 when it fails, so "hp:x" gives 0. The default is used only when
			// there is no colon, as with "hp".
			int.TryParse(temp_l[1],out valueData_l);
		}
		
		result_l.valueData = valueData_l;
		
		return result_l;
	}
	
	public static KeyStringData GetKeyValueData_str(string comparedData_p)
	{
		KeyStringData result_l = new KeyStringData();
		
		string[] temp_l = comparedData_p.Split(new char[]{':'});
		
		result_l.keyData = temp_l[0];
		
		string valueData_l = string.Empty;
		if(temp_l.Length > 1)
		{
			valueData_l = temp_l[1];
		}
		
		result_l.valueData = valueData_l;
		
		return result_l;
	}
}

public class KeyIntData
{
	public string keyData;
	public int valueData;
	
}

public class KeyStringData
{
	public string keyData;
	public string valueData;
	
}
