/*
 * Loads and caches tk2d sprite animations for characters, rides and pets from Resources, and runs
 * a frame-by-frame load-step counter in Update that ends by starting the main scene. GetSprite is
 * the single cache point: the runner, wing, deco and pet helpers build a folder path from a name
 * or pet type and pass it to it. The static asset-bundle dictionaries are pruned by
 * RemoveUnusedResouces, which keeps whatever the player or the friend preview currently shows.
 * Awake must run before any sprite lookup, because it creates the cache.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimpleFriendData {
	public string userId;
	public float distance;
	public string faceurl;
}

public class RankerData {
	public string userId;
	public string name;
	public string faceurl;
	public int rank;
	public int score;
}

public class ResourceManager : MonoBehaviour {

	#region totalNum

	const int NUM_TOTAL_CHARS = 13;
	const int NUM_TOTAL_RIDES = 21;
	const int NUM_TOTAL_PETS = 76;
	const int NUM_TOTAL_PETS_N = 26;
	const int NUM_TOTAL_PETS_R = 15;
	const int NUM_TOTAL_PETS_S = 10;
	const int NUM_TOTAL_PETS_X = 4;
	const int NUM_TOTAL_PETS_L = 14;
	const int NUM_TOTAL_PETS_P = 8;
	#endregion
	
	private const int LIMITE_CHECK_FRAME = 2;
	
	/// <summary>
	/// Terminal load step: Update calls StartMain when loadStep equals this value, then moves past
	/// it so the call happens once.
	/// </summary>
	private const int ENDSTEP = 11;
	
	/// <summary>
	/// Starts at -1, which matches no case in Update, so nothing advances until Start or
	/// StartLoadResource sets it.
	/// </summary>
	private int loadStep = -1;
	
	private static ResourceManager _instance;
	private bool isLockResourceDownLoad = true;
	private string resourceURL = string.Empty;
	private string resourceLocal = string.Empty;
	public tk2dSpriteAnimation temporarySpriteAnimatioForBeforeLoad;
	public tk2dSpriteAnimation temporarySpriteAnimatioForBeforeLoad_ride;
	public tk2dSpriteAnimation temporarySpriteAnimatioForBeforeLoad_pet;
	public UIAtlas uiAtlas;
	public UIAtlas[] iconAtlases;

	public static Dictionary<string, WWW> charAssetDic = new Dictionary<string, WWW>();
	/// <summary>
	/// Values are compared with Time.time in RemoveUnusedResouces: an entry whose value is below -1
	/// or later than the current time is kept.
	/// </summary>
	public static Dictionary<string, float> charAssetDownloadingDic = new Dictionary<string, float>();
	public static Dictionary<string, string> charAssetUrlDic = new Dictionary<string, string>();
	
	AssetBundle assetBundle_Char;
	AssetBundle assetBundle_Vehicle;
	AssetBundle assetBundle_Pet;
	public int mapVersion = 0;
	private int loadStepNow = 0;
	private int loadStepTotal = 0;
	private bool isSkipped = false;
	private Dictionary<string, int>resVersions;
	
	
	private Dictionary<string, tk2dSpriteAnimation> _animations;

	public static ResourceManager GetInstance() {
		return _instance;
	}

	/// <summary>
	/// Only the first instance registers itself and creates the animation cache; later instances
	/// leave both the singleton and their own _animations unset.
	/// </summary>
	void Awake() {
		if (_instance == null) { 
			_instance = this;
			_animations = new Dictionary<string, tk2dSpriteAnimation>();
		}
	}
	
	private void Start() {
		loadStep = ENDSTEP;//11
		isSkipped = false;
	}
	public void StartLoadResource(){
		loadStep = ENDSTEP;
		mapVersion = 1;
		
	}
	/// <summary>
	/// Only acts while loading is still below ENDSTEP. It flags the skip and jumps straight to
	/// ENDSTEP, so the next Update starts the main scene.
	/// </summary>
	public void StopDownloading(){
		if (loadStep < ENDSTEP) {
			isSkipped = true;
			loadStep = ENDSTEP;
		}	
	}
	
	/// <summary>
	/// Odd steps advance or jump. Case 5 first moves to 6 and then StopDownloading jumps to 11.
	/// Case 11 moves to 12, which no case handles, so Update does nothing afterwards.
	/// </summary>
	void Update() {
		switch (loadStep) {			
		case 1:
			loadStep++;
			break;	

		case 3:
			loadStep = ENDSTEP;
			break;
		case 5:
			loadStep++;
			StopDownloading();
			break;
		case 7:
			loadStep++;
			break;
		case 9:
				loadStep++;
			break;
		case 11:
			Starter_PlayScene.GetInstance().StartMain();
			loadStep++;
			break;
		}
	}

    /// <summary>
    /// Reads the normal, fever and super-fever map texts and keeps each non-empty line that does
    /// not start with "//". The champ list is built again from the normal map text.
    /// </summary>
    void LoadMapInEditor()
    {
        TextAsset mapData = (TextAsset)Resources.Load("08_DLC/maps/map_2");
        TextAsset mapData0 = (TextAsset)Resources.Load("08_DLC/maps/map_fever_2");
		TextAsset superFeverData = (TextAsset)Resources.Load("08_DLC/maps/map_superfever");
        Debug.Log("MapPath" + resourceLocal);
        //플로우 일반일때
        string text = mapData.text.Replace("\t", string.Empty).Replace("\r\n", "\r");
        //플로우 feber일때
        string text0 = mapData0.text.Replace("\t", string.Empty).Replace("\r\n", "\r");
		//슈퍼피버일때
		string text1 = superFeverData.text.Replace("\t", string.Empty).Replace("\r\n", "\r");
		
        MapDataStr.GetInstance().mapDataList = new List<string>();
        string[] split = text.Split('\r');
        for (int i = 0; i < split.Length; i++)
        {
            if (split[i].Length > 0 && !split[i].StartsWith("//"))
                MapDataStr.GetInstance().mapDataList.Add(split[i]);
        }
        //fever
        MapDataStr.GetInstance().feverDataList = new List<string>();
        split = text0.Split('\r');
        for (int i = 0; i < split.Length; i++)
        {
            if (split[i].Length > 0 && !split[i].StartsWith("//"))
                MapDataStr.GetInstance().feverDataList.Add(split[i]);
        }
        MapDataStr.GetInstance().superfeverList = new List<string>();
        split = text1.Split('\r');
        for (int i = 0; i < split.Length; i++)
        {
            if (split[i].Length > 0 && !split[i].StartsWith("//"))
                MapDataStr.GetInstance().superfeverList.Add(split[i]);
        }
		
        MapDataStrChamp.GetInstance().mapDataList = new List<string>();
        split = text.Split('\r');
        for (int i = 0; i < split.Length; i++)
        {
            if (split[i].Length > 0 && !split[i].StartsWith("//"))
                MapDataStrChamp.GetInstance().mapDataList.Add(split[i]);
        }
		
        // Advances the load counter by one once all lists are filled.
        loadStep++;
        Debug.Log("LoadMapInEditor End");
    }

	/// <summary>
	/// Emptying the cache drops its references first, so UnloadUnusedAssets can free those
	/// animations.
	/// </summary>
	public void RemoveAllResources(){
		_animations.Clear();

		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	/// <summary>
	/// Removes any existing entry before Add, because Dictionary.Add throws on a duplicate key.
	/// </summary>
	private void SetSprite(string name, Object loadedObj) {
		if (_animations.ContainsKey(name))
			_animations.Remove(name);
		
		_animations.Add(name, loadedObj as tk2dSpriteAnimation);	
	}

	/// <summary>
	/// On a cache miss it loads from Resources and caches the result. A failed load returns null
	/// without caching, so a later call for the same name tries the load again.
	/// </summary>
	public tk2dSpriteAnimation GetSprite(string name) {
		tk2dSpriteAnimation sprite = null;
		if (!_animations.TryGetValue(name, out sprite)) {
			Object o = null;
			o = Resources.Load(name, typeof(tk2dSpriteAnimation));

			if (o == null)
				return null;
			
			_animations.Add(name, o as tk2dSpriteAnimation);
			return _animations[name];
		} else {

			return sprite;
		}
	}
	
	/// <summary>
	/// The placeholder pet animation is assigned and "run" started before the real animation is
	/// looked up and assigned.
	/// </summary>
	public void GetPetSprite( PetData pd, tk2dAnimatedSprite targetAnimatedSprite){
		targetAnimatedSprite.anim = temporarySpriteAnimatioForBeforeLoad_pet;
		targetAnimatedSprite.Play("run");
		targetAnimatedSprite.anim = GetPetSprite (pd);
	}
	public tk2dSpriteAnimation GetPetSprite( PetData pd){
		string path;
		// Maps the type letter to a folder, e.g. type "S" with code "p01" gives
		// "08_DLC/pets/03_super_rare/p01". Any other type, null included, falls to the normal
		// folder.
		switch(pd.type)
		{
		case "R":
			path = "08_DLC/pets/02_rare/" + pd.code;
			break;
		case "S":
			path = "08_DLC/pets/03_super_rare/" + pd.code;
			break;
		case "L":
			path = "08_DLC/pets/04_legend/" + pd.code;
			break;
		case "X":
			path = "08_DLC/pets/05_limited/" + pd.code;
			break;
		case "P":
			path = "08_DLC/pets/06_super_legend/" + pd.code;
			break;
		default:
			path = "08_DLC/pets/01_normal/" + pd.code;
			break;
		}
		return GetSprite (path);
	}
	
	/// <summary>
	/// Both folders use "&lt;name&gt;/&lt;name&gt;", e.g. name "c1" gives "08_DLC/chars/c1/c1", or
	/// "08_DLC/rides/c1/c1" for a vehicle.
	/// </summary>
	public void GetRunnerSprite(string name, tk2dAnimatedSprite targetAnimatedSprite, bool isVehicle_p = false) {
		if(isVehicle_p){
			targetAnimatedSprite.anim = GetSprite("08_DLC/rides/" + name + "/" + name);
		}else{
			targetAnimatedSprite.anim = GetSprite("08_DLC/chars/" + name + "/" + name);
		}
	}

	public void GetRunnerSprite(string name, tk2dAnimatedSprite targetAnimatedSprite, string motionName_p, bool isVehicle_p = false) {
		if(isVehicle_p){
			targetAnimatedSprite.anim = GetSprite("08_DLC/rides/" + name + "/" + name);
		}else{
			targetAnimatedSprite.anim = GetSprite("08_DLC/chars/" + name + "/" + name);
		}
		targetAnimatedSprite.Play(motionName_p);
	}

	public void GetRunnerWingSprite(string name, tk2dAnimatedSprite targetAnimatedSprite) {
		targetAnimatedSprite.anim = temporarySpriteAnimatioForBeforeLoad;
		targetAnimatedSprite.anim = GetSprite("08_DLC/rides/" + name + "/" + name + "_wing");
	}
	
	/// <summary>
	/// decolevel is appended as-is, e.g. name "c1" with level 2 gives "08_DLC/chars/c1/c1_deco2".
	/// </summary>
	public void GetRunnerDecoSprite(string name, int decolevel, tk2dAnimatedSprite targetAnimatedSprite, bool ride = false) {
		targetAnimatedSprite.anim = temporarySpriteAnimatioForBeforeLoad;
		if(ride){
			targetAnimatedSprite.anim = GetSprite("08_DLC/rides/" + name + "/" + name +"_deco" + decolevel);			
		}else{
			targetAnimatedSprite.anim = GetSprite("08_DLC/chars/" + name + "/" + name +"_deco" + decolevel);
		}
	}
	
	public void GetRunnerWingDecoSprite(string name, tk2dAnimatedSprite targetAnimatedSprite) {
		targetAnimatedSprite.anim = temporarySpriteAnimatioForBeforeLoad;
		targetAnimatedSprite.anim = GetSprite("08_DLC/rides/" + name + "/" + name + "_wing_deco");
		targetAnimatedSprite.Play ("run");
	}
	
	/// <summary>
	/// Releases finished downloads that nothing on screen uses. Names matching the player's
	/// character, vehicle, vehicle + "_1", pet or second pet, or the friend preview equivalents,
	/// are kept, as are unfinished downloads.
	/// </summary>
	public static void RemoveUnusedResouces(){
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		List<string> nameToBeErased = new List<string>();
		foreach(string name in charAssetDic.Keys){
			if(name == playerInfo.type || name == playerInfo.vehicle || name == playerInfo.vehicle + "_1" || name == playerInfo.pet || name == playerInfo.pet2)
				continue;
			if(name == friendPreViewChar || name == friendPreViewVehicle || name == friendPreViewVehicle + "_1" || name == friendPreViewPet  || name == friendPreViewCharPet2)
				continue;
			// Names with no download-time entry are also kept.
			if (!charAssetDownloadingDic.ContainsKey(name) || charAssetDownloadingDic[name]< -1f  || charAssetDownloadingDic[name] > Time.time){
				continue;
			}
			if(charAssetDic.ContainsKey(name)){
				if(charAssetDic[name].isDone){
					if(charAssetDic[name].assetBundle != null){
						// Unload(true) also destroys the objects loaded from the bundle, not just
						// the bundle data.
						charAssetDic[name].assetBundle.Unload(true);
					}
					nameToBeErased.Add(name);
				}else{
					continue;
				}
			}
		}
		
		// Keys are removed after the loop because changing a Dictionary while enumerating its Keys
		// throws.
		for(int i = 0 ; i< nameToBeErased.Count ; i++){
			charAssetDic.Remove(nameToBeErased[i]);
		}
		
		// Closes the preview panel after pruning.
		UIManager.GetInstance().previewPanel.OnClickClose(null);
	}

	/// <summary>
	/// Names shown in the friend preview, checked by RemoveUnusedResouces so their bundles are not
	/// unloaded.
	/// </summary>
	public static string friendPreViewChar;
	public static string friendPreViewVehicle;
	public static string friendPreViewPet;
	public static string friendPreViewCharPet2;

    private static Dictionary<string, int> ep;
}
