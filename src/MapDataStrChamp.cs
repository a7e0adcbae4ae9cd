/*
 * Exposes the last awakened instance and its list of map data strings through a static getter.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapDataStrChamp : MonoBehaviour
{
	private static MapDataStrChamp _instance;

	public List<string> mapDataList;

	public static MapDataStrChamp GetInstance()
	{
		return _instance;
	}

	private void Awake()
	{
		_instance = this;
	}
}
