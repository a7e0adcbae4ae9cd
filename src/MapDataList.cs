using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Parses map text into nested lookup tables and builds runs of blocks from them. Until setMapDatas
/// has loaded a map, every table is empty, so the fever, super fever, daisy, normal and world
/// ranking getters return an empty MapDataArray.
/// </summary>
public class MapDataList : MonoBehaviour
{
	public const string TYPE_NORMAL = "";
	public const string TYPE_WORLDRANKING = "WORLD";

	/// <summary>
	/// Each table is keyed by block speed, then group string, then type string, and ends in the
	/// list of blocks that share all three. The getters pick one group per speed at random, then
	/// one block from each type list in that group.
	/// </summary>
	private Dictionary<float, Dictionary<string, Dictionary<string, List<MapDataBlock>>>> mapDataDic = new Dictionary<float, Dictionary<string, Dictionary<string, List<MapDataBlock>>>>();
	private Dictionary<float, Dictionary<string, Dictionary<string, List<MapDataBlock>>>> feverDataDic = new Dictionary<float, Dictionary<string, Dictionary<string, List<MapDataBlock>>>>();
	private Dictionary<float, Dictionary<string, Dictionary<string, List<MapDataBlock>>>> superFeverDataDic = new Dictionary<float, Dictionary<string, Dictionary<string, List<MapDataBlock>>>>();
	private Dictionary<float, Dictionary<string, Dictionary<string, List<MapDataBlock>>>> daisyFeverDataDic = new Dictionary<float, Dictionary<string, Dictionary<string, List<MapDataBlock>>>>();

	/// <summary>
	/// This world ranking table is built from MapDataStrChamp, which LoadMap fills from the same
	/// text as the normal map, so both tables start from identical lines.
	/// </summary>
	private Dictionary<float, Dictionary<string, Dictionary<string, List<MapDataBlock>>>> mapDataWrDic = new Dictionary<float, Dictionary<string, Dictionary<string, List<MapDataBlock>>>>();


	public Dictionary<string, Dictionary<string, string>> mapHistory = null;
	public List<int> stageIndexes = null;

	
	private bool _isItemProbability = false;

	/// <summary>
	/// Index of the last loaded map. setMapDatas compares against it to skip reparsing. Start sets
	/// it to -1 so the first call with any index from 1 up loads.
	/// </summary>
	private int prevMapIdx;

	public string type;

	private bool _isChangeTypeForItemSetting = false;

	/// <summary>
	/// getDataAtSpeed keeps these between calls: the position reached in the type list and the
	/// speed of the last call. Repeated calls at one speed then continue through the list in pages
	/// instead of starting over.
	/// </summary>
	private int getDataAtSpeed_length;
	private Dictionary<float, Dictionary<string, Dictionary<string, List<MapDataBlock>>>> targetDic;
	private MapDataArray retData;
	private string grKey;
	private Dictionary<string, List<MapDataBlock>> mapSpeedDic;
	private int getDataAtSpeed_k;
	private List<float> speedDatas;
	private int getDataAtSpeed_mapIndex;
	private int getDataAtSpeed_mapIndexLast;
	private float getDataAtSpeed_lastSpeed;
	
	// Use this for initialization
	void Start ()
	{
		this.prevMapIdx = -1;
	}

	/// <summary>
	/// Reads the map text, the fever text for the same index and the shared super fever text. Each
	/// is split into lines for the MapDataStr and MapDataStrChamp singletons, which setMapDatas
	/// then parses.
	/// </summary>
	public void LoadMap(int mapidx)
	{
		string path = "08_DLC/maps/map_" + mapidx;    
		// Resources.Load returns null for a missing asset, so each of the three assets must exist,
		// or reading .text below throws.
		TextAsset txt = (TextAsset)Resources.Load(path);
		string path2 = "08_DLC/maps/map_fever_" + mapidx;    
		TextAsset txt2 = (TextAsset)Resources.Load(path2);
		// This asset name has no index suffix, so every map uses the same super fever data.
		TextAsset txt3 = (TextAsset)Resources.Load ("08_DLC/maps/map_superfever");
		// Tabs are dropped and CRLF becomes CR so that one Split('\r') gives one entry per line.
		// Text with bare LF endings would stay a single entry.
		string content = txt.text.Replace("\t",string.Empty).Replace("\r\n", "\r");
		string content2 = txt2.text.Replace("\t",string.Empty).Replace("\r\n", "\r");
		string content3 = txt3.text.Replace("\t",string.Empty).Replace("\r\n", "\r");
		
		// An existing list is cleared in place rather than replaced, so any reference to the same
		// list object sees the new lines.
		if(MapDataStr.GetInstance().mapDataList == null)
		{
			MapDataStr.GetInstance().mapDataList = new List<string>();
		}else{
			MapDataStr.GetInstance().mapDataList.Clear();
		}
		
		string[] arr = content.Split('\r');
		
		for(int i = 0; i < arr.Length; i++)
		{
			// Empty lines and lines starting with "//" are skipped as comments.
			if(arr[i].Length > 0 && !arr[i].StartsWith("//"))
				MapDataStr.GetInstance().mapDataList.Add(arr[i]);
		}

		if(MapDataStr.GetInstance().feverDataList == null)
		{
			MapDataStr.GetInstance().feverDataList = new List<string>();
		}else{
			MapDataStr.GetInstance().feverDataList.Clear();
		}
		
		arr = content2.Split('\r');
		
		for(int i = 0; i < arr.Length; i++)
		{
			if(arr[i].Length > 0 && !arr[i].StartsWith("//"))
				MapDataStr.GetInstance().feverDataList.Add(arr[i]);
		}

		if (MapDataStr.GetInstance ().superfeverList == null) {
			MapDataStr.GetInstance ().superfeverList = new List<string> ();
		} else {
			MapDataStr.GetInstance().superfeverList.Clear();
		}

		arr = content3.Split('\r');

		for(int i = 0; i < arr.Length; i++)
		{
			if(arr[i].Length > 0 && !arr[i].StartsWith("//"))
				MapDataStr.GetInstance().superfeverList.Add(arr[i]);
		}


		if (MapDataStrChamp.GetInstance ().mapDataList == null)
		{
			MapDataStrChamp.GetInstance ().mapDataList = new List<string> ();
		}
		else
		{
			MapDataStrChamp.GetInstance().mapDataList.Clear();
		}

		// The world ranking list reuses the normal map content, not a separate asset.
		arr = content.Split ('\r');

		for (int i = 0; i < arr.Length; i++) 
		{
			if (arr [i].Length > 0 && !arr [i].StartsWith ("//"))
				MapDataStrChamp.GetInstance ().mapDataList.Add (arr [i]);
		}
	}

	public void setMapDatas()
	{
		// PlayerPrefs.GetInt returns 0 when the key is absent.
		int mapIdx = PlayerPrefs.GetInt("mapSelect");

		// Index selection examples: with game type 0, a stored 0 becomes 1 and a stored 7 becomes
		// 5. With any other game type, a stored 2 becomes 7 with no clamping.
		if (Player.GameType != 0) {
			mapIdx += 5;
		} else {
			if(mapIdx <= 0)
			{
				mapIdx = 1;
			}
			if(mapIdx > 5)
			{
				mapIdx = 5;
			}
		}

		// When the index is unchanged, the method returns early and every table keeps its current
		// contents.
		if(this.prevMapIdx != mapIdx)
		{
			this.LoadMap(mapIdx);
			this.prevMapIdx = mapIdx;
		}else{
			return;
		}


		// Clearing before refilling keeps blocks from a previous map out of the new table.
		this.mapDataDic.Clear();

		foreach(string strData in MapDataStr.GetInstance().mapDataList)
		{
			// Each line becomes one block. The constructor throws on a line with fewer than nine
			// '|' fields or a non-integer speed.
			MapDataBlock mapData = new MapDataBlock(strData);

			Dictionary<string, Dictionary<string, List<MapDataBlock>>> speedDic;
			if(this.mapDataDic.ContainsKey(mapData.speed))
			{
				speedDic = this.mapDataDic[mapData.speed];
			}else{
				speedDic = new Dictionary<string, Dictionary<string, List<MapDataBlock>>>();
				this.mapDataDic.Add(mapData.speed, speedDic);
			}
			
			Dictionary<string, List<MapDataBlock>> grDic;
			if(speedDic.ContainsKey(mapData.groupStr))
			{
				grDic = speedDic[mapData.groupStr];
			}else{
				grDic = new Dictionary<string, List<MapDataBlock>>();
				// The indexer assignment and Add behave alike here, because the key was just found
				// absent.
				speedDic[mapData.groupStr] = grDic;
			}
			
			List<MapDataBlock> mapBlockList;
			if(grDic.ContainsKey(mapData.type))
			{
				mapBlockList = grDic[mapData.type];
			}else{
				mapBlockList = new List<MapDataBlock>();
				grDic.Add(mapData.type, mapBlockList);
			}
			
			// A type list is only created when a block is added to it, so every list holds at
			// least one block. The Random.Range picks in the getters therefore always have
			// something to choose.
			mapBlockList.Add(mapData);

		}

		// fever mapdata
		this.feverDataDic.Clear();

		foreach(string strData in MapDataStr.GetInstance().feverDataList)
		{
			MapDataBlock mapData = new MapDataBlock(strData);
			
			Dictionary<string, Dictionary<string, List<MapDataBlock>>> speedDic;
			if(this.feverDataDic.ContainsKey(mapData.speed))
			{
				speedDic = this.feverDataDic[mapData.speed];
			}else{
				speedDic = new Dictionary<string, Dictionary<string, List<MapDataBlock>>>();
				this.feverDataDic.Add(mapData.speed, speedDic);
			}
			
			Dictionary<string, List<MapDataBlock>> grDic;
			if(speedDic.ContainsKey(mapData.groupStr))
			{
				grDic = speedDic[mapData.groupStr];
			}else{
				grDic = new Dictionary<string, List<MapDataBlock>>();
				speedDic[mapData.groupStr] = grDic;
			}
			
			List<MapDataBlock> mapBlockList;
			if(grDic.ContainsKey(mapData.type))
			{
				mapBlockList = grDic[mapData.type];
			}else{
				mapBlockList = new List<MapDataBlock>();
				grDic.Add(mapData.type, mapBlockList);
			}
			
			mapBlockList.Add(mapData);
			
		}


		// superFever mapData
		this.superFeverDataDic.Clear ();

		foreach (string strData in MapDataStr.GetInstance().superfeverList) 
		{
			MapDataBlock mapData = new MapDataBlock (strData);

			Dictionary<string, Dictionary<string, List<MapDataBlock>>> speedDic;
			if (this.superFeverDataDic.ContainsKey (mapData.speed)) {
				speedDic = this.superFeverDataDic [mapData.speed];
			} else {
				speedDic = new Dictionary<string, Dictionary<string, List<MapDataBlock>>> ();
				this.superFeverDataDic.Add (mapData.speed, speedDic);
			}

			Dictionary<string, List<MapDataBlock>> grDic;
			if (speedDic.ContainsKey (mapData.groupStr)) {
				grDic = speedDic [mapData.groupStr];
			} else {
				grDic = new Dictionary<string, List<MapDataBlock>> ();
				speedDic [mapData.groupStr] = grDic;
			}

			List<MapDataBlock> mapBlockList;
			if (grDic.ContainsKey (mapData.type)) {
				mapBlockList = grDic [mapData.type];
			} else {
				mapBlockList = new List<MapDataBlock> ();
				grDic.Add (mapData.type, mapBlockList);
			}

			mapBlockList.Add (mapData);
		}

		// daisyFever Data
		this.daisyFeverDataDic.Clear ();
		
		// LoadMap does not fill daisyfeverList, so this table holds whatever that list contains
		// when a reload happens.
		foreach (string strData in MapDataStr.GetInstance().daisyfeverList) 
		{
			MapDataBlock mapData = new MapDataBlock (strData);
			
			Dictionary<string, Dictionary<string, List<MapDataBlock>>> speedDic;
			if (this.daisyFeverDataDic.ContainsKey (mapData.speed)) {
				speedDic = this.daisyFeverDataDic [mapData.speed];
			} else {
				speedDic = new Dictionary<string, Dictionary<string, List<MapDataBlock>>> ();
				this.daisyFeverDataDic.Add (mapData.speed, speedDic);
			}
			
			Dictionary<string, List<MapDataBlock>> grDic;
			if (speedDic.ContainsKey (mapData.groupStr)) {
				grDic = speedDic [mapData.groupStr];
			} else {
				grDic = new Dictionary<string, List<MapDataBlock>> ();
				speedDic [mapData.groupStr] = grDic;
			}
			
			List<MapDataBlock> mapBlockList;
			if (grDic.ContainsKey (mapData.type)) {
				mapBlockList = grDic [mapData.type];
			} else {
				mapBlockList = new List<MapDataBlock> ();
				grDic.Add (mapData.type, mapBlockList);
			}
			
			mapBlockList.Add (mapData);
		}

		//세계 랭킹 맵만들기

		this.mapDataWrDic.Clear();
		
		foreach(string strData in MapDataStrChamp.GetInstance().mapDataList)
		{
			MapDataBlock mapData = new MapDataBlock(strData);
			
			Dictionary<string, Dictionary<string, List<MapDataBlock>>> speedDic;
			if(this.mapDataWrDic.ContainsKey(mapData.speed))
			{
				speedDic = this.mapDataWrDic[mapData.speed];
			}else{
				speedDic = new Dictionary<string, Dictionary<string, List<MapDataBlock>>>();
				this.mapDataWrDic.Add(mapData.speed, speedDic);
			}
			
			Dictionary<string, List<MapDataBlock>> grDic;
			if(speedDic.ContainsKey(mapData.groupStr))
			{
				grDic = speedDic[mapData.groupStr];
			}else{
				grDic = new Dictionary<string, List<MapDataBlock>>();
				speedDic[mapData.groupStr] = grDic;
			}
			
			List<MapDataBlock> mapBlockList;
			if(grDic.ContainsKey(mapData.type))
			{
				mapBlockList = grDic[mapData.type];
			}else{
				mapBlockList = new List<MapDataBlock>();
				grDic.Add(mapData.type, mapBlockList);
			}
			
			mapBlockList.Add(mapData);
			
		}

	}

	/// <summary>
	/// Uses every tutorial line in order with no random choice, unlike the other getters, and does
	/// not depend on setMapDatas.
	/// </summary>
	public MapDataArray getTutorialData()
	{

		MapDataArray arr = new MapDataArray();

		foreach(string strData in MapDataStr.GetInstance().tutorialDataList)
		{
			MapDataBlock newBlock = new MapDataBlock(strData);
			
			// One speed value is added per ground cell. This keeps mapSpeedDatas index-aligned
			// with mapDatas and mapFootHoldDatas.
			for(var k = 0; k < newBlock.getGroundArray().Length; k++)
			{
				List<float> speedDatas = new List<float>();
				speedDatas.Add( (float) newBlock.speed);
				
				arr.mapSpeedDatas.AddRange(speedDatas);
			}
			
			arr.mapDatas.AddRange(newBlock.getGroundArray());
			arr.mapFootHoldDatas.AddRange (newBlock.getGroundArray2 ());
			arr.mapItemDatas.AddRange(newBlock.getCoinArray());
			arr.mapHurdleDatas.AddRange(newBlock.gethurdleArray());
		}
		return arr;

	}

	/// <summary>
	/// Builds a whole run: for each speed, one random group, then one random block per type in that
	/// group, all appended in dictionary order. Any type other than TYPE_WORLDRANKING reads the
	/// normal table.
	/// </summary>
	public MapDataArray getAllData(string type_p)
	{


		Dictionary<float, Dictionary<string, Dictionary<string, List<MapDataBlock>>>> targetDic;
		
		switch(type_p)
		{
		case TYPE_WORLDRANKING:
			targetDic = this.mapDataWrDic;
			break;
		default:
			targetDic = this.mapDataDic;
			break;
		}

		MapDataArray mapdata = new MapDataArray ();

		// The keys come from the integer block speed, so converting each one to int and back finds
		// the same entry.
		foreach(int i in targetDic.Keys)
		{
			// Random.Range with int arguments excludes the upper bound, so any group index from 0
			// to Count-1 can be chosen.
			string grKey = targetDic[i].Keys.ToArray()[UnityEngine.Random.Range(0, targetDic[i].Keys.Count) ];
			Dictionary<string, List<MapDataBlock>> mapDic = targetDic[i][grKey];
			
			foreach(var mapDataKey in mapDic.Keys)
			{
				List<MapDataBlock> mapDataList = mapDic[mapDataKey];
				MapDataBlock newBlock = mapDataList[UnityEngine.Random.Range(0, mapDataList.Count)];
				
				for(var k = 0; k < newBlock.getGroundArray().Length; k++)
				{
					List<float> speedDatas = new List<float>();
					speedDatas.Add( (float) newBlock.speed);
					
					mapdata.mapSpeedDatas.AddRange(speedDatas);
				}
				
				mapdata.mapDatas.AddRange(newBlock.getGroundArray());
				mapdata.mapFootHoldDatas.AddRange(newBlock.getGroundArray2());
				mapdata.mapItemDatas.AddRange(newBlock.getCoinArray());
				mapdata.mapHurdleDatas.AddRange(newBlock.gethurdleArray());
			}
		}
		return mapdata ;

	}

	/// <summary>
	/// Returns one page of blocks for a single speed. A page holds at most 21 type lists. The next
	/// call at the same speed continues after the last list returned, and a call at a different
	/// speed starts from the beginning.
	/// </summary>
	public MapDataArray getDataAtSpeed(float speed_p, string type_p)
	{
		// A change of speed resets the resume position. The stored speed is only updated when a
		// page ends early, below.
		if(this.getDataAtSpeed_lastSpeed != speed_p)
		{
			this.getDataAtSpeed_mapIndexLast = 0;
		}

		switch(type_p)
		{
		case TYPE_WORLDRANKING:
			this.targetDic = this.mapDataWrDic;
			break;
		default:
			this.targetDic = this.mapDataDic;
			break;
		}

		this.retData = new MapDataArray ();

		// If no block has this speed, the page is empty and the paging state is reset.
		if(this.targetDic.ContainsKey(speed_p))
		{
			// The group is drawn again on every call, so successive pages at one speed can come
			// from different groups. The type keys are counted in the newly chosen group.
			this.grKey = this.targetDic[speed_p].Keys.ToArray()[UnityEngine.Random.Range(0, this.targetDic[speed_p].Keys.Count) ];
			this.mapSpeedDic = this.targetDic[speed_p][this.grKey];
			this.getDataAtSpeed_mapIndex = 0;
			foreach(var mapDataKey in this.mapSpeedDic.Keys)
			{
				// Type lists before the resume position are skipped but still counted, so the
				// index matches the position in the key enumeration.
				if(this.getDataAtSpeed_mapIndexLast <= this.getDataAtSpeed_mapIndex)
				{
					List<MapDataBlock> mapDataList = this.mapSpeedDic[mapDataKey];
					MapDataBlock newBlock = mapDataList[UnityEngine.Random.Range(0, mapDataList.Count)];
					this.getDataAtSpeed_length = newBlock.getGroundArray().Length;
					this.getDataAtSpeed_k = 0;
					while(this.getDataAtSpeed_k < this.getDataAtSpeed_length)
					{
						this.speedDatas = new List<float>();
						this.speedDatas.Add( (float) newBlock.speed);
						
						this.retData.mapSpeedDatas.AddRange(this.speedDatas);
						this.getDataAtSpeed_k++;
					}
					
					this.retData.mapDatas.AddRange(newBlock.getGroundArray());
					this.retData.mapFootHoldDatas.AddRange(newBlock.getGroundArray2());
					this.retData.mapItemDatas.AddRange(newBlock.getCoinArray());
					this.retData.mapHurdleDatas.AddRange(newBlock.gethurdleArray());
				}
				this.getDataAtSpeed_mapIndex ++;
				
				// Page boundary example: starting from 0, lists 0 to 20 are taken and the page
				// returns when the index reaches 21, with 21 stored as the resume point. The next
				// call takes lists 21 to 41 and returns at 42.
				if(this.getDataAtSpeed_mapIndex - this.getDataAtSpeed_mapIndexLast > 20)
				{
					this.getDataAtSpeed_lastSpeed = speed_p;
					this.getDataAtSpeed_mapIndexLast = this.getDataAtSpeed_mapIndex;
					return this.retData;
				}
			}
		}
		// The key list ran out before a page filled, so the state is reset and the next call
		// starts again at the first type list.
		this.getDataAtSpeed_lastSpeed = 0;
		this.getDataAtSpeed_mapIndexLast = 0;
		return this.retData;
	}

	/// <summary>
	/// Builds a run the same way as getAllData, but from the fever table.
	/// </summary>
	public MapDataArray getFeverData()
	{
		
		MapDataArray mapdata = new MapDataArray ();
		
		foreach(int i in this.feverDataDic.Keys)
		{
			string grKey = this.feverDataDic[i].Keys.ToArray()[UnityEngine.Random.Range(0, this.feverDataDic[i].Keys.Count) ];
			Dictionary<string, List<MapDataBlock>> mapDic = this.feverDataDic[i][grKey];
			
			foreach(var mapDataKey in mapDic.Keys)
			{
				List<MapDataBlock> mapDataList = mapDic[mapDataKey];
				MapDataBlock newBlock = mapDataList[UnityEngine.Random.Range(0, mapDataList.Count)];
				
				for(var k = 0; k < newBlock.getGroundArray().Length; k++)
				{
					List<float> speedDatas = new List<float>();
					speedDatas.Add( (float) newBlock.speed);
					
					mapdata.mapSpeedDatas.AddRange(speedDatas);
				}
				
				mapdata.mapDatas.AddRange(newBlock.getGroundArray());
				mapdata.mapFootHoldDatas.AddRange(newBlock.getGroundArray2());
				mapdata.mapItemDatas.AddRange(newBlock.getCoinArray());
				mapdata.mapHurdleDatas.AddRange(newBlock.gethurdleArray());
			}
		}
		return mapdata ;
		
	}

	/// <summary>
	/// Same selection as getFeverData, using the super fever table shared by all maps.
	/// </summary>
	public MapDataArray getSuperFeverData()
	{
		MapDataArray mapdata = new MapDataArray();
		
		foreach(int i in this.superFeverDataDic.Keys)
		{
			string grKey = this.superFeverDataDic[i].Keys.ToArray()[UnityEngine.Random.Range(0, this.superFeverDataDic[i].Keys.Count) ];
			Dictionary<string, List<MapDataBlock>> mapDic = this.superFeverDataDic[i][grKey];
			
			foreach(var mapDataKey in mapDic.Keys)
			{
				List<MapDataBlock> mapDataList = mapDic[mapDataKey];
				MapDataBlock newBlock = mapDataList[UnityEngine.Random.Range(0, mapDataList.Count)];
				
				for(var k = 0; k < newBlock.getGroundArray().Length; k++)
				{
					List<float> speedDatas = new List<float>();
					speedDatas.Add((float)newBlock.speed);
					
					mapdata.mapSpeedDatas.AddRange(speedDatas);
				}
				
				mapdata.mapDatas.AddRange(newBlock.getGroundArray());
				mapdata.mapFootHoldDatas.AddRange(newBlock.getGroundArray2());
				mapdata.mapItemDatas.AddRange(newBlock.getCoinArray());
				mapdata.mapHurdleDatas.AddRange(newBlock.gethurdleArray());
			}
		}
		return mapdata;
	}

	/// <summary>
	/// Same selection as getFeverData, using the daisy fever table.
	/// </summary>
	public MapDataArray getDaisyFeverData()
	{
		MapDataArray mapdata = new MapDataArray ();
		
		foreach(int i in this.daisyFeverDataDic.Keys)
		{
			string grKey = this.daisyFeverDataDic[i].Keys.ToArray()[UnityEngine.Random.Range(0, this.daisyFeverDataDic[i].Keys.Count) ];
			Dictionary<string, List<MapDataBlock>> mapDic = this.daisyFeverDataDic[i][grKey];
			
			foreach(var mapDataKey in mapDic.Keys)
			{
				List<MapDataBlock> mapDataList = mapDic[mapDataKey];
				MapDataBlock newBlock = mapDataList[UnityEngine.Random.Range(0, mapDataList.Count)];
				
				for(var k = 0; k < newBlock.getGroundArray().Length; k++)
				{
					List<float> speedDatas = new List<float>();
					speedDatas.Add( (float) newBlock.speed);
					
					mapdata.mapSpeedDatas.AddRange(speedDatas);
				}
				
				mapdata.mapDatas.AddRange(newBlock.getGroundArray());
				mapdata.mapFootHoldDatas.AddRange(newBlock.getGroundArray2());
				mapdata.mapItemDatas.AddRange(newBlock.getCoinArray());
				mapdata.mapHurdleDatas.AddRange(newBlock.gethurdleArray());
			}
		}
		
		return mapdata;
	}



}


/// <summary>
/// Holds one assembled run. mapDatas, mapFootHoldDatas and mapSpeedDatas get one entry per ground
/// cell, while mapItemDatas and mapHurdleDatas get one array per coin or hurdle group.
/// </summary>
public class MapDataArray
{
	public List<int> mapDatas;
	public List<float> mapFootHoldDatas;
	public List<float> mapSpeedDatas;
	public List<int[]> mapItemDatas;
	public List<float[]> mapHurdleDatas;
		
	public MapDataArray()
	{
		this.mapDatas = new List<int>();
		this.mapFootHoldDatas = new List<float>();
		this.mapSpeedDatas = new List<float>();
		this.mapItemDatas = new List<int[]>();
		this.mapHurdleDatas = new List<float[]>();
	}
}

/// <summary>
/// Holds one line of map text. The ground, coin and hurdle strings are parsed on each getter call
/// rather than once.
/// </summary>
public class MapDataBlock
{
	public string groupStr = "A";
	public string type = "A";
	public int speed;
	public string groundStr = string.Empty;
	public string coinStr = string.Empty;
	public string hurdleStr = string.Empty;

	/// <summary>
	/// Percentage weights, one per choice, read from the sixth field. They stay null when that
	/// field is empty.
	/// </summary>
	private int[] itemRateArr;
	/// <summary>
	/// Shared by every block, because it is static. When a block has no rate list, getCoinArray
	/// uses whatever values the last rolling block left here.
	/// </summary>
	public static int selectedLeng;

	private string _tmpStr;

	/// <summary>
	/// The line must hold at least nine '|' fields: 0 speed, 1 group, 2 type, 5 rates, 6 ground, 7
	/// coins and 8 hurdles. Fields 3 and 4 are not read.
	/// </summary>
	public MapDataBlock(string dataStr)
	{
		string[] arr1 = dataStr.Split('|');

		this.speed = int.Parse(arr1[0]);

		this.groupStr = arr1[1];
		this.type = arr1[2];

		if (arr1[5] == string.Empty) {
		} else {
			// Rates are '_'-separated integers, such as "30_70". int.Parse throws on any
			// non-numeric entry.
			this.itemRateArr = arr1[5].Split ('_').Select (s => int.Parse (s)).ToArray ();
		}
	
		this.groundStr = arr1[6];
		this.coinStr = arr1[7];
		this.hurdleStr = arr1[8];
	}

	public static int selectedIdx = -1;

	/// <summary>
	/// Each comma-separated ground cell has the form "height_foothold". Only the part before '_' is
	/// returned here.
	/// </summary>
	public int[] getGroundArray()
	{
		string[] tmpArr = this.groundStr.Split(',');

		int[] groundArr = new int[tmpArr.Length];

		for(int i = 0; i < tmpArr.Length; i++)
		{
			string[] tmpStr = tmpArr[i].Split('_');

			// A cell that fails to parse leaves 0 in the array instead of throwing.
			int.TryParse(tmpStr[0], out groundArr[i]);
		}

		return groundArr;
	}

	/// <summary>
	/// Returns the foothold part of each ground cell, scaled to a position with the same index as
	/// getGroundArray.
	/// </summary>
	public float[] getGroundArray2()
	{
		string[] tmpArr = this.groundStr.Split(',');
		
		float[] groundArr = new float[tmpArr.Length];

		for(int i = 0; i < tmpArr.Length; i++)
		{
			string[] tmpStr = tmpArr[i].Split('_');

			if(tmpStr.Length > 1)
			{
				float.TryParse(tmpStr[1], out groundArr[i]);
			}else{
				// A cell with no '_' part gets -1000, which scales to 90 - 120000 = -119910, far
				// from any normal foothold.
				groundArr[i] = -1000;
			}

			// Example: the cell "3_0.5" gives 90 + 0.5 * 120 = 150. A second part that fails to
			// parse stays 0 and gives 90.
			groundArr[i] = 90.0f + groundArr[i] * 120.0f;
		}
		return groundArr;
	}

	/// <summary>
	/// Coin groups are separated by '@' and their values by commas. When rates are present, a roll
	/// decides which value above 10 is kept across all groups.
	/// </summary>
	public List<int[]> getCoinArray()
	{
		List<int[]> retArr = new List<int[]>();

		string[] tmpArr = coinStr.Split('@');

		foreach(string tmpItemObj in tmpArr)
		{
			// A group with any non-integer value is dropped whole, so retArr can hold fewer arrays
			// than there are '@' groups.
			try {
				retArr.Add(tmpItemObj.Split(',').Select(s => int.Parse(s)).ToArray());
			} catch {
				Debug.Log ("aA");
			}
		}

		if (this.itemRateArr != null && this.itemRateArr.Length > 0) {

			selectedIdx = -1;
			selectedLeng = this.itemRateArr.Length;

			// Weighted roll: rand is in 0..99 and each weight is subtracted until it goes
			// negative. With rates 30_70, a roll of 45 gives 15 and then -55, which selects index
			// 1. If the weights sum below 100 and the roll lands past them, selectedIdx stays -1.
			int rand = UnityEngine.Random.Range (0, 100);

			for (var _k = 0; _k < this.itemRateArr.Length; _k++) {

				rand -= this.itemRateArr [_k];

				if (rand < 0) {
					selectedIdx = _k;
					break;
				}
			}

		}

		// Entries above 10 are visited in order across all groups. Only the one whose position
		// among them equals selectedIdx keeps its value; the rest become 0. With index 1, the
		// second such entry survives. With -1, all of them are zeroed.
		if (selectedLeng >= 1) {
			foreach (int[] _arrIn in retArr) {
				for (int n = _arrIn.Length, _l = 0; _l < n; _l++) {
					if (_arrIn [_l] > 10) {

						if (selectedIdx != 0) {
							_arrIn [_l] = 0;
						}
							
						selectedIdx --;
						selectedLeng --;
					}
				}
			}
		}

		return retArr;
	}

	private List<float[]> _tmpReturnGethurdleArray;

	/// <summary>
	/// Hurdle entries are comma-separated, and each is a '_'-separated list of floats. float.Parse
	/// throws on any entry that is not a number, including the single empty entry an empty string
	/// splits into.
	/// </summary>
	public List<float[]> gethurdleArray()
	{
		_tmpReturnGethurdleArray = new List<float[]>();
		
		string[] tmpArr = this.hurdleStr.Split(',');
		foreach(string tmpItemObj in tmpArr)
		{
			_tmpReturnGethurdleArray.Add(tmpItemObj.Split('_').Select(s => float.Parse(s)).ToArray());
		}
		return _tmpReturnGethurdleArray;
		
	}
		
}
