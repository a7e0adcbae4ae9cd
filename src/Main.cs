using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using IParse;

public class Main : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. GetInstance returns whichever Main woke last.
	/// </summary>
	public static Main instance;
	
	public c_tk2dGameCamera main2DCam;
	
	/// <summary>
	/// Per-frame gravity for player.MoveGravityDropWithDeltaTime (-2064 / 2000 = -1.032). The land
	/// pet gets one fifth of it, and Init writes the same value back at each run start.
	/// </summary>
	private float g = -2064.0f/2000.0f;
	
	/// <summary>
	/// Index of the map tile drawn by lands[0]. It is recomputed every frame as distance divided by
	/// the tile width, and it is the base for every map list lookup.
	/// </summary>
	public Xint mapStartIndex = new Xint(0);
	/// <summary>
	/// Counts null objects met while walking the field pools. ActivationErrorCount quits once the
	/// count passes 5. Only GameStart resets it.
	/// </summary>
	private Xint _errorCount = new Xint(0);
	
	/// <summary>
	/// True until Init runs and true again after EndGame. While it is set and mapData is empty,
	/// Update returns before any game work.
	/// </summary>
	private bool isUpdateLock = true;
	
	/// <summary>
	/// Horizontal offset of the tile strip. Tile x positions and the player's map indices both
	/// subtract it, so changing it moves drawing and collision together.
	/// </summary>
	private int _marginX = -160;
	
	/// <summary>
	/// Raised by SetEndGame. The next Update consumes it by calling EndGame, which clears it.
	/// </summary>
	private bool _isEndGame = false;
	private string _targetEndAfterPageName;
	
	private int _backgroundType;
	/// <summary>
	/// GetNowSpeed from the previous play frame. ManageGameData compares against it to detect a
	/// rise in speed level.
	/// </summary>
	private float _lastNormalSpeed = 0;
	/// <summary>
	/// Written on play frames in ManageGameData. UpdateBackground reads _isSpeedUp to decide
	/// whether to swap the backdrop animation.
	/// </summary>
	private bool _isSpeedUp = false;
	private bool _isSpeedDown = false;
	private bool _isChangeBackgroundColor = false;
	
	/// <summary>
	/// Pool of ItemStatusManager clones made from itemStatusManager_ori. The itemStatusManager
	/// property returns the entry at itemStatusManagerIndex, which GameStart points at the last
	/// clone it added.
	/// </summary>
	private List<ItemStatusManager> itemStatusManagerList = new List<ItemStatusManager>(); 
	public ItemStatusManager itemStatusManager_ori;
	int itemStatusManagerIndex = 0;
	public ItemStatusManager itemStatusManager
	{
		get { return this.itemStatusManagerList[itemStatusManagerIndex]; }
	}
	
	/// <summary>
	/// Five raw-distance checkpoints, drawn in Init when the big-star event is on and null
	/// otherwise. ManageGameData walks them in order with bigStarEventDistanceIndex and spawns one
	/// flying coin per checkpoint crossed.
	/// </summary>
	private float[] bigStarEventDistances = null;
	private int bigStarEventDistanceIndex = 0;

	/// <summary>
	/// Five rising speeds (900 to 1300) set in GameStart. They are the thresholds for
	/// golden-monster odds, backdrop art and the speed-up effect, and they also select which map
	/// chunks are fetched.
	/// </summary>
	public float[] speedLevels;
	
	public List<AdvertisePanel> advPanels;
	
	public string rollingMessage;
	
	/// <summary>
	/// Values stored in playStatus. The code only compares them for equality.
	/// </summary>
	public const int STATUS_TUTORIAL = 5;
	public const int STATUS_INTRO = 10;
	public const int STATUS_PLAY = 20;
	public const int STATUS_GAMEOVER = 30;
	public enum STAGE_NUM { FOREST = 0, VOLCANO = 2, DESERT = 3 }	// GetStageNum() is mapSelect - 1; the map menus name map 4 the desert
	
	public PlayerInfo startedGameData;
	public Player player_src;
	public Player player;
	public Vehicle vehicle_src;
	
	/// <summary>
	/// Clones of player_src and vehicle_src made by earlier Init calls. Each Init destroys the
	/// newest one before adding a fresh clone.
	/// </summary>
	List<Player> _old_players;
	List<Vehicle> _old_vehicles;
	
	public PetSky petSky;
	public PetLand petLand;
	
	public Transform background;
	public tk2dAnimatedSprite background0;
	
	public Xfloat fever, feverMax;
	/// <summary>
	/// Raw run distance, in the same units as tile x positions; GameData stores one tenth of it.
	/// lastDistance holds the previous frame's value so that checkpoint crossings can be detected.
	/// </summary>
	public Xfloat distance, lastDistance;
	
	/// <summary>
	/// Fixed set of tile sprites reused every frame, where lands[i] shows map tile mapStartIndex +
	/// i. The pet-shadow code reads lands[12], so the array needs at least 13 entries.
	/// </summary>
	public Land[] lands;               
	
	public bool isRunLock = false;
	
	/// <summary>
	/// Tile width in distance units. Distance 1000 gives mapStartIndex 12 (1000 / 79) and a scroll
	/// of 52 units into that tile (1000 % 79).
	/// </summary>
	Xint _tileWidth = new Xint(79);
	float _localDistanceForTile = 0.0f;
	/// <summary>
	/// Lane heights for tile levels 1, 2 and 3, set in Init to 210, 150 and 90. Tiles are drawn 10
	/// below their lane, so level 1 is the highest ground.
	/// </summary>
	int[] _laneHors;
	/// <summary>
	/// Landing height of a level-1 tile. Each lower level lands 60 lower (240, 180, 120), which is
	/// always 40 above the tile's drawn y.
	/// </summary>
	float _landingHor_standard = 240.0f;
	
	/// <summary>
	/// Ground code per tile: 0 is a gap, 1 to 3 is a tile level, and 900 plus a level marks a
	/// bridged tile laid over a gap.
	/// </summary>
	public List<int> mapData;
	/// <summary>
	/// Middle-tile art variant per tile. It is filled as Count % 3, so the variants cycle 0, 1, 2.
	/// </summary>
	public List<int> mapMiddleData;
	/// <summary>
	/// Foothold height per tile. A value above -9 means a floating foothold whose top is at that y.
	/// </summary>
	public List<float> mapFootHoldData;
	public List<int[]> mapItemData;
	public List<float[]> mapHurdleData;
	public List<float> mapSpeedData;
	
	/// <summary>
	/// Marks a tile whose items, hurdles and decorations have been spawned, so each tile spawns
	/// them only once however many frames it stays on screen.
	/// </summary>
	public List<bool> isUseFieldItem;
	
	public FieldObject[] bgObjects = new FieldObject[1];
	
	public MouseTracker mouseTracker;

	
	public IntroManager introManager;
	public TutorialManager tutorialManager;
	
	public FieldObjectManager coinFieldManager;
	public FieldObjectManager hurdle1fFieldManager;
	public FieldObjectManager hurdle2fFieldManager;
	public FieldObjectManager tornadoFieldManager;
	public FieldObjectManager icevoltFieldManager;
	public FieldObjectManager fireballFieldManager;
	public FieldObjectManager cloudFieldManager;
	
	public FieldObjectManager effectFieldManager;
	public FieldObjectManager effect3DFieldManager;
	public FieldLabelManager labelFieldManager;
	
	public Coin readyCoin;
	public Hurdle readyIcevolt;
	
	public Devil devil;
	
	public FieldObject effGetItem;       
	
	/// <summary>
	/// While true, ManageMotion bridges every gap in the visible tiles, as the bridge item does.
	/// ManageMotion clears it once Time.time passes allKillingEndTime.
	/// </summary>
	public Xbool2     isAllKilling = new Xbool2(false);
	public Xfloat allKillingEndTime = new Xfloat(0.0f);
	
	public int playStatus;
	
	/// <summary>
	/// Twenty coin-group slots with parallel arrays: coins spawned, coins got, score, fail flag and
	/// last spawn time. coinGroupNumIndex is the slot new coins join. After each tile with no items
	/// ManageMotion moves it to a free or stale slot, so consecutive item tiles form one group.
	/// </summary>
	public int[] coinGroupNums;
	public int[] coinGroupGets;
	public int[] coinGroupGetScores;
	public bool[] coinGroupFails;
	public float[] coinGroupLastTime;
	public int coinGroupNumIndex;
	
	public FieldObject allKillEffect;
	public FieldSprite shadow;
	public FieldSprite shadow_pet;
	
	public LineRenderer[] lineRender;
	
	public UIButton touchBtn;
	public UIButton AttacktouchBtn1;
	public UIButton AttacktouchBtn2;
	
	public MapDataList mapDataList;
	
	/// <summary>
	/// Four counters, one per pair of item slots in a tile (0-1, 2-3, 4-5, 6-7). They steer the sky
	/// pet towards rows that hold coins.
	/// </summary>
	int[] _airCoinCount;
	
	public AudioSource audioSource;
	
	public int skippedFrame = 0;
	
	/// <summary>
	/// Map tile under the player's right body edge; the _spare field holds the tile under the left
	/// edge. ManageGameData computes both while body index 2 is selected.
	/// </summary>
	int _playerMapNowIndex;
	/// <summary>
	/// Level of the tile the player last landed on. A smaller level number ahead means higher
	/// ground, which pushes the player back.
	/// </summary>
	int _playerLastStandingLevel;
	int _playerMapNowIndex_spare;
	
	public FriendPanel[] friendPanels;
	public List<string> passingFriendFaceUrls;
	
	float _tmpShadowDistanceScale;
	float _tmpBackGroundDy;
	
	int _stageNumber;
	
	public GameObject TouchObj;
	
	/// <summary>
	/// True from GameStart until Init. While set, Update skips all game work and ManageGameData
	/// skips speed handling.
	/// </summary>
	bool _isGamePreProcessing;
	
	/// <summary>
	/// Once effUnlockMapLocker is set, Update skips the map unlock and reward checks for the rest
	/// of the run.
	/// </summary>
	bool mapRecordLocker;
	bool effUnlockMapLocker;
	
	/// <summary>
	/// Cache for GetNowSpeed: the speed in use, plus a ceiling 10 above it. Init resets both to 0.
	/// </summary>
	float _tmpGetLastSpeed;
	float _tmpGetLastSpeedMax;
	float _tmpNowSpeed;
	
	public static Main GetInstance()
	{
		return instance;
	}
	
	/// <summary>
	/// Registers the singleton and locks Update until a run has been set up.
	/// </summary>
	void Awake()
	{
		instance = this;
		isUpdateLock = true;
		
		skippedFrame = 0;
		
		_backgroundType = 0;
		_isEndGame = false;
		
		_tileWidth = new Xint(79);
		
		passingFriendFaceUrls = new List<string>();
	}

	// Use this for initialization
	void Start ()
	{
		// Lets the device screen sleep after 1800 seconds without input.
		Screen.sleepTimeout = 1800;
		
		_old_players = new List<Player>();
		_old_vehicles = new List<Vehicle>();
	}
	
	/// <summary>
	/// Entry point for a new run. _isGamePreProcessing is raised before the map lists are replaced,
	/// so Update ignores the half-built map until Init clears the flag. The last step starts the
	/// coroutine chain that ends in Init.
	/// </summary>
	public void GameStart()
	{	
		CameraManager.GetInstance().SetResolution4x3();

		// One panel per advertisement entry. When there are more entries than panels, advPanels[0]
		// is cloned under the same parent, so the list must hold at least one panel.
		if( epi.GAME_DATA.advList != null)
        {
			for(int i=0; i<epi.GAME_DATA.advList.Length; i++)
			{
				if( i >= advPanels.Count )
				{
					advPanels.Add( (AdvertisePanel)Instantiate(advPanels[0]) );
					advPanels[i].transform.parent = advPanels[0].transform.parent;
				}
				advPanels[i].type = epi.GAME_DATA.advList[i].type;
				advPanels[i].text = epi.GAME_DATA.advList[i].text;
				advPanels[i].imgURL = epi.GAME_DATA.advList[i].imgUrl;
				
				advPanels[i].size = epi.GAME_DATA.advList[i].size;
				advPanels[i].distance = epi.GAME_DATA.advList[i].dist;
				
				advPanels[i].Init();
			}
		}
		
		speedLevels = new float[]{900.0f, 1000.0f, 1100.0f, 1200.0f, 1300.0f};
		
		GameData.ResetDataSet();
		
		//라이프 사이클 부분 정리 : 게임이 진행 중에 반복 입장시 초기화를 하지 못하고 계속 NEW가 되는 부분
		if((itemStatusManagerList.Count>0)&&(itemStatusManagerList.Count%7==0))
		{
			//게임 완료 후 1배수 미만의 경우는 배수를 초기화 그렇지 않은 경우는 기존 배수의 객체를 삭제하고 7개씩 초기화
			for(int e = itemStatusManagerList.Count-7;e<itemStatusManagerList.Count; ++e)
			{
				DestroyImmediate(itemStatusManagerList[e].gameObject);
				DestroyImmediate(itemStatusManagerList[e]);
			}
		}
		
		for(int i=0; i<UnityEngine.Random.Range(2,5); i++)  //게임의 배수 2~4 까지 중 하나를 선택
		{
			ItemStatusManager clone = (ItemStatusManager)Instantiate(itemStatusManager_ori);
			clone.transform.parent = itemStatusManager_ori.transform.parent;
			
			itemStatusManagerList.Add(clone);
			itemStatusManagerIndex = itemStatusManagerList.Count - 1; // 3일 경우는 이쪽 게임 플레이중엔 Null 을 참조하므로 예외 처리
		}
		
		// Must come after the clone loop, because the itemStatusManager property reads the index
		// that loop just set.
		itemStatusManager.Init_GameStart();
		
		PerformanceManager.GetInstance().CheckRoot();
		
		// Performance level 1 spaces repeated sounds 0.1 s apart, ten times the gap used at other
		// levels.
		if(Options.staticPerformanceLevel == 1)
		{
			SoundObject.limitPlayedTimeDelay = .1f;
		}
		else
		{
			SoundObject.limitPlayedTimeDelay = .01f;
		}
		
		LoadingCameraManager.GetInstance().StartLoadingScreen(TextDatas.LOADING);
		_isGamePreProcessing = true;
		
		// Snapshot of the player profile at run start. Its pet codes decide which pets SetStartPet
		// sets up below.
		startedGameData = PlayerInfo.GetInstance();
		startedGameData.SetLastInfo();
		
		mapData = new List<int>();
		mapFootHoldData = new List<float>();
		mapItemData = new List<int[]>();
		mapHurdleData = new List<float[]>();
		mapSpeedData = new List<float>();
		isUseFieldItem = new List<bool>();
		mapMiddleData = new List<int>();
		
		_errorCount = new Xint(0);
		
		// Both pets are reset, parked off-screen at y 1500 and marked not ready. SetStartPet
		// re-enables only the equipped pets that are unlocked.
		petSky.Init();
		petSky.y = 1500;
		petSky.RenderPosition();
		petSky.isReady = false;
		petSky.StopAllParticleTails();
		
		petLand.Init();
		petLand.y = 1500;
		petLand.RenderPosition();
		petLand.isReady = false;
		petLand.StopAllParticleTails();
		
		if(startedGameData.pet != string.Empty)
		{
			SetStartPet(startedGameData.petData);
		}
		if(startedGameData.pet2 != string.Empty)
		{
			SetStartPet(startedGameData.petData2);
		}

		StartCoroutine(GameStartPreProcessing());
	}

	/// <summary>
	/// Waits 0.1 s so the loading screen can appear, then loads the base chunk: tutorial data when
	/// tutorialStep is 0, otherwise all data for the chosen map type. isUseFieldItem and
	/// mapMiddleData are padded to mapData's length, which every later index lookup relies on.
	/// </summary>
	IEnumerator GameStartPreProcessing()
	{
		yield return new WaitForSeconds(0.1f);
		
		MapDataArray mda;
		
		if(PlayerInfo.GetInstance().tutorialStep==0)
		{
			mda = mapDataList.getTutorialData();
		}
		else
		{
			mda = mapDataList.getAllData(PlayerInfo.GetInstance().mapType);
		}
		
		
		mapSpeedData.AddRange(mda.mapSpeedDatas);
		mapData.AddRange(mda.mapDatas);
		mapFootHoldData.AddRange(mda.mapFootHoldDatas);
		mapItemData.AddRange(mda.mapItemDatas);
		mapHurdleData.AddRange(mda.mapHurdleDatas);
		
		while(isUseFieldItem.Count < mapData.Count)
		{
			isUseFieldItem.Add( false );
			mapMiddleData.Add(mapMiddleData.Count % 3);
		}
		
		StartCoroutine(GameStartPerProcessing2());
	}
	
	float _loadingProgressValue = 0.0f;
	/// <summary>
	/// Appends one chunk every 0.1 s until mapData holds 10000 tiles, or 200 in the tutorial.
	/// checkMapDataLength(mapData.Count) always appends, because Count - 100 &lt; Count. The bar
	/// shows Count / 100 capped at 100, so 4300 tiles shows 43. Init is called only after the loop
	/// ends.
	/// </summary>
	IEnumerator GameStartPerProcessing2()
	{
		int chkCount = 10000;
		
		if(PlayerInfo.GetInstance().tutorialStep==0)
		{
			chkCount = 200;
		}
		
		while(mapData.Count < chkCount)
		{
			checkMapDataLength(mapData.Count);
			
			_loadingProgressValue = mapData.Count;
			if(_loadingProgressValue>10000)
			{
				_loadingProgressValue = 10000;
			}

			LoadingCameraManager.GetInstance().SetProgressBar(_loadingProgressValue/100);
			yield return new WaitForSeconds(0.1f);
		}
		
		Debug.Log("COMPLETEMAP");
		
		LoadingCameraManager.GetInstance().EndLoadingScreen();
		
		Debug.Log("STARTINIT");
		Init();
		
	}
	
	public void ChangeStatus(int status)
	{
		playStatus = status;
	
	}
	
	/// <summary>
	/// Resets all per-run state once the map is loaded, then switches to tutorial or intro status.
	/// The player clone is made first because player.Init and the vehicle assignment both use it.
	/// isUpdateLock is cleared partway through, so the next Update runs the game.
	/// </summary>
	public void Init()
	{
		if(!UISystemPopup.IsClosed())
		{
			UISystemPopup.GetInstance().Close();
		}
		
		if(player_src != null)
		{
			// Destroys the clone from the previous Init, then clones player_src into the same
			// parent and copies its body layout through MoveAllBodies.
			if(_old_players.Count>0)
			{
				DestroyImmediate(_old_players[_old_players.Count-1].gameObject);
			}
			
			_old_players.Add( (Player)Instantiate(player_src) );
			player = _old_players[_old_players.Count-1];
			player.gameObject.name = "sp_player" + UnityEngine.Random.Range(0, 100).ToString();
			player.transform.parent = player_src.transform.parent;
			player.MoveAllBodies(player_src);
		}
		
		if(vehicle_src != null)
		{
			if(_old_vehicles.Count>0)
			{
				DestroyImmediate(_old_vehicles[_old_vehicles.Count-1].gameObject);
			}
			
			_old_vehicles.Add( (Vehicle)Instantiate(vehicle_src) );
			player.vehicleObject = _old_vehicles[_old_vehicles.Count-1];
			player.vehicleObject.gameObject.name = "sp_player_vehicle" + UnityEngine.Random.Range(0, 100).ToString();
			player.vehicleObject.transform.parent = vehicle_src.transform.parent;
			player.vehicleObject.MoveAllBodies(vehicle_src);
		}
		
		_isGamePreProcessing = false;
		
		_tmpGetLastSpeed = 0;
		_tmpGetLastSpeedMax = 0;
		
		if(PlayerInfo.GetInstance().tutorialStep==0)
		{
			ChangeStatus(Main.STATUS_TUTORIAL);
		}
		else
		{
			ChangeStatus(Main.STATUS_INTRO);
		}
		
		////////////////////////////////////
		// 미션 처리 //
		AdvancedMissionManager.GetInstance().SetGameStart();
		// Counts this run as one play for play-count missions.
		AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_PLAYNUM, 1, false);
		
		UIPopupAchievement.SetPlayerPrefsInt("MT25");
		
		PlayerInfo.GetInstance().ResetGameStartingStatus();
		
		////////////////////////////
		
		
		GameData.Reset_prework();
		GameData.Reset();
		
		// Specific vehicle and character codes turn on money bonus flags in GameData.
		if(PlayerInfo.GetInstance().nowPlayingVehicle == "RIDE4")
		{
			GameData.isMoneyBonus = true;
		}
		
		if(PlayerInfo.GetInstance().nowPlayingChar == "CHAR9")
		{
			GameData.isMoneyBonus_3 = true;
		}
		
		UIManager.GetInstance().InitInGame();
		
		// Returns every pooled object of the previous run, so no coins, hurdles, labels or effects
		// carry over.
		coinFieldManager.RemoveAllUsingObjectsFromMemory();
		hurdle1fFieldManager.RemoveAllUsingObjectsFromMemory();
		hurdle2fFieldManager.RemoveAllUsingObjectsFromMemory();
		tornadoFieldManager.RemoveAllUsingObjectsFromMemory();
		fireballFieldManager.RemoveAllUsingObjectsFromMemory();
		icevoltFieldManager.RemoveAllUsingObjectsFromMemory();
		effectFieldManager.RemoveAllUsingObjectsFromMemory();
		effect3DFieldManager.RemoveAllUsingObjectsFromMemory();
		labelFieldManager.RemoveAllUsingObjectsFromMemory();
		
		cloudFieldManager.RemoveAllUsingObjectsFromMemory();
		
		_isChangeBackgroundColor = false;
		
		_isEndGame = false;
		
		isAllKilling.Set(false);
		
		skippedFrame = 0;
		
		g = -2064.0f/2000.0f;
		
		distance = new Xfloat(0.0f);
		
		fever = new Xfloat(0.0f);
		// The fever gauge starts empty with a maximum of 800.
		feverMax = new Xfloat(800.0f);
		
		
		_marginX = -160;
		mapStartIndex = new Xint(0);
		
		
		_lastNormalSpeed = 0;
		_laneHors = new int[]{210, 150, 90};
		_landingHor_standard = 240;
		
		_airCoinCount = new int[4];
		
		coinGroupNums = new int[20];
		coinGroupGets = new int[20];
		coinGroupGetScores = new int[20];
		coinGroupLastTime = new float[20];
		coinGroupFails = new bool[20];
		coinGroupNumIndex = 0;
		_playerLastStandingLevel = 0;
		
		// The player starts at x 450, which is also baseX, the x that ManageGameData drifts the
		// player back to. It starts at y 241, just above the level-1 landing height of 240.
		player.Init(0);
		player.x = 450.0f;
		player.y = 241;
		player.RenderPosition();
		
		player.baseX = new Xfloat(450.0f);  //기준점
		
		if(player.sash0 != null)
		{
			player.sash0.Init(player);
		}
		
		// The shadow is parked at y -1000 until ManageMotion finds ground under the player.
		shadow.x = player.x;
		shadow.y = -1000;
		shadow.RenderPosition();
		
		
		// Gives each tile slot its starting middle art and places it at x -20 + 80 × i on the
		// level-1 lane.
		for(int i=0; i<lands.Length; i++)
		{
			lands[i].ani.Play("middle" + _stageNumber + "_" + mapMiddleData[mapStartIndex+i+1]);
			lands[i].SetPos(-20+i*80, _laneHors[0]-10);
		}
		
		
		bgObjects[0].colorR = 1.0f;
		bgObjects[0].colorG = 1.0f;
		bgObjects[0].colorB = 1.0f;
		bgObjects[0].RenderColor();
		
		shadow_pet.x = -1000;
		shadow_pet.y = -1000;
		shadow_pet.RenderPosition();
		
		// From this point Update runs game logic.
		isUpdateLock = false;
		
		_stageNumber = 0;
		// The stage is the saved mapSelect minus one, floored at 0; the tutorial always uses stage
		// 0. It selects tile, backdrop and monster animation names.
		if(playStatus != Main.STATUS_TUTORIAL)
		{
			_stageNumber = PlayerPrefs.GetInt("mapSelect") - 1;
			// Add 체크 소스
			if(_stageNumber <= 0)
			{
				_stageNumber = 0;
			}
		}
		
		EffectManager.GetInstance().InitSnowRenderer();
		
		devil.Init();
		
		//ItemStatus 초기화
		itemStatusManager.Init_SelectIndex();
		itemStatusManager.Init();
		// The starting shield count is read from the profile after itemStatusManager.Init.
		itemStatusManager.readyShieldNum = new Xint(PlayerInfo.GetInstance().GetStartShieldNum());
		
		//게임 시작시 이펙트 정지
		EffectManager.GetInstance().EndAllEffects();
		
		// Each handler is removed before it is added, so repeated Init calls leave exactly one
		// subscription per button.
		UIEventListener.Get(touchBtn.gameObject).onPress -= OnTouch;
		UIEventListener.Get(touchBtn.gameObject).onPress += OnTouch;

		UIEventListener.Get(AttacktouchBtn1.gameObject).onPress -= OnTouch;
		UIEventListener.Get(AttacktouchBtn1.gameObject).onPress += OnTouch;
		
		// AttackObj
		UIEventListener.Get(AttacktouchBtn2.gameObject).onPress -= OnAttackTouch;
		UIEventListener.Get(AttacktouchBtn2.gameObject).onPress  += OnAttackTouch;
		
		
		// The tutorial keeps isRunLock false, so distance advances at once. The intro locks
		// running, hides the tutorial UI and hands control to introManager.
		if(PlayerInfo.GetInstance().tutorialStep==0)
		{
			//튜토리얼 준비
			isRunLock = false;
			tutorialManager.Init();
			
			
			UIManager.GetInstance().distanceLabel.gameObject.SetActive(false);
			UIManager.GetInstance().speedGauge.gameObject.SetActive(false);
			
			
		}
		else
		{
			UIManager.GetInstance().distanceLabel.gameObject.SetActive(true);
			UIManager.GetInstance().speedGauge.gameObject.SetActive(true);
		
			tutorialManager.pnlTalkBack.SetActive(false);
		
			tutorialManager.finger.gameObject.SetActive(false);
			
			//인트로 준비
			isRunLock = true;
			
			tutorialManager.talkLabel.gameObject.SetActive(false);
		
			introManager.Init();
			
		}
		
		UIManager uimanager = UIManager.GetInstance();
		uimanager.InitGamePlayUI();
		
		passingFriendFaceUrls.Clear();
		
		for(int i=0; i<friendPanels.Length; i++)
		{
			friendPanels[i].isStart = false;
		}
		
		// Checkpoints are cleared every run. With the event on, each one falls in its own random
		// window, for example 50000 to 100000 raw units (5000 to 10000 in GameData distance), so
		// at most five event coins spawn.
		bigStarEventDistances = null;
		bigStarEventDistanceIndex = 0;
		if(PlayerInfo.GetInstance().isBigStarEvent == true)
		{
			bigStarEventDistances = new float[5];
			
			bigStarEventDistances[0] = UnityEngine.Random.Range(50000.0f, 100000.0f);
			bigStarEventDistances[1] = UnityEngine.Random.Range(150000.0f, 200000.0f);
			bigStarEventDistances[2] = UnityEngine.Random.Range(250000.0f, 300000.0f);
			bigStarEventDistances[3] = UnityEngine.Random.Range(350000.0f, 400000.0f);
			bigStarEventDistances[4] = UnityEngine.Random.Range(500000.0f, 550000.0f);
			
			
			for(int i=0; i<5; i++)
			{
				Debug.Log("EVENT DISTANCE : " + bigStarEventDistances[i] );
			}
		}
		
		
		bgObjects[0].ani.Play("depth" + _stageNumber + "_0");

		petSky.ani.Play("run");
		petLand.ani.Play("run");
		
		// 2013.09.24 안드로이드에서 간혹 터치 시 튕김 현상 고치기 위한 임시 패치
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		
		// Re-arms the map unlock and reward checks in Update.
		mapRecordLocker = false;
		effUnlockMapLocker = false;
		
		PlayerInfo.GetInstance().Rewards_Unlocked = false;
	}
	
	/// <summary>
	/// Sets up the sky or land pet from its data, depending on isSky. A locked pet stays not ready
	/// and takes no part in the run. An unlocked pet gets its revive and shield counts and its
	/// animation. At performance level 3 it also gets particle tails: one shared tail for type R
	/// pets, a code-specific tail otherwise, plus tail 10 for any pet with a revive count. The land
	/// pet is moved to y -1500 and given Jump(true).
	/// </summary>
	void SetStartPet(PetData petData_p)
	{
		if(petData_p.isSky == true)
		{
			if(!PlayerInfo.GetInstance().IsPetUnlock(petData_p.code))
			{
				petSky.isReady = false;
			}
			else
			{
				bool isSkyAnimation = false;
				
				petSky.isReady = true;
				
				petSky.nowPetData = petData_p;
				petSky.ChangeAnimation( petData_p.code );
				
				petSky.reviveFromLeftFallNum = petData_p.reviveFromLeftFallNum;
				petSky.reviveFromDownFallNum = petData_p.reviveFromDownFallNum;
				petSky.addShieldNum = petData_p.addShieldNum;	
				petSky.reviveNum = petData_p.reviveNum;
				
				
				if(Options.staticPerformanceLevel == 3)
				{
					if(petData_p.type == "R")
					{
						petSky.PlayParticleTail(2);
					}
					else
					{
						switch(petData_p.code)
						{
						case "PET_S_001":
							petSky.PlayParticleTail(0);
							break;
						case "PET_S_002":
							petSky.PlayParticleTail(1);
							break;
						case "PET_N_026":
							petSky.PlayParticleTail(3);
							break;
						case "PET_L_001":
							petSky.PlayParticleTail(5);
							break;
						case "PET_L_002":
							petSky.PlayParticleTail(6);
							break;
						case "PET_L_003":
							petSky.PlayParticleTail(7);
							break;
						case "PET_L_007":
							petSky.PlayParticleTail(8);
							break;
						case "PET_S_006":
							petSky.PlayParticleTail(9);
							break;
						case "PET_L_009":
							petSky.PlayParticleTail(11);
							break;
						case "PET_S_008":
							petSky.PlayParticleTail(12);
							break;
						case "PET_S_010":
							petSky.PlayParticleTail(13);
							break;
						case "PET_L_012":
							petSky.PlayParticleTail(14);
							isSkyAnimation = true;
							break;
						case "PET_P_001":
							petSky.PlayParticleTail(15);
							break;
						case "PET_P_002":
							petSky.PlayParticleTail(16);
							break;
						case "PET_P_003":
							petSky.PlayParticleTail(17);
							break;
						case "PET_X_004":
							petSky.PlayParticleTail(18);
							break;
						case "PET_P_007":
							petSky.PlayParticleTail(19);
							break;
						case "PET_L_014":
							petSky.PlayParticleTail(20);
							break;
						}
					}
					
					if(petSky.nowPetData.reviveFromDownFallNum > 0 ||
						petSky.nowPetData.reviveFromLeftFallNum > 0 ||
						petSky.nowPetData.reviveNum > 0)
					{
						petSky.PlayParticleTail(10);
					}
				}
				
				// isSkyAnimation is set only inside the performance-level-3 block. Below level 3,
				// every sky pet plays stop.
				if(isSkyAnimation)
				{
					petSky.animation.Play("pet_sky");
				}
				else
				{
					petSky.animation.Play("stop");
				}
			}
		}
		else
		{
			if(!PlayerInfo.GetInstance().IsPetUnlock(petData_p.code))
			{
				petLand.isReady = false;
			}
			else
			{
				petLand.isReady = true;
				
				petLand.nowPetData = petData_p;
				petLand.ChangeAnimation( petData_p.code );
				
				petLand.y = -1500;
				petLand.RenderPosition();
				
				petLand.Jump(true);
				
				petLand.reviveFromLeftFallNum = petData_p.reviveFromLeftFallNum;
				petLand.reviveFromDownFallNum = petData_p.reviveFromDownFallNum;		
				petLand.addShieldNum = petData_p.addShieldNum;	
				petLand.reviveNum = petData_p.reviveNum;
				
				
				if(Options.staticPerformanceLevel == 3)
				{
					if(petData_p.type == "R")
					{
						petLand.PlayParticleTail(3);
					}
					else
					{
						switch(petData_p.code)
						{
						case "PET_S_003":
						case "PET_X_003":
							petLand.PlayParticleTail(0);
							break;
						case "PET_S_004":
							petLand.PlayParticleTail(1);
							break;
						case "PET_S_005":
							petLand.PlayParticleTail(2);
							break;
						case "PET_L_004":
							petLand.PlayParticleTail(4);
							break;
						case "PET_L_005":
							petLand.PlayParticleTail(5);
							break;
						case "PET_L_006":
						case "PET_X_002":
							petLand.PlayParticleTail(6);
							break;
						case "PET_S_007":
							petLand.PlayParticleTail(7);
							break;
						case "PET_S_008":
							petLand.PlayParticleTail(8);
							break;
						case "PET_X_001":
							petLand.PlayParticleTail(9);
							break;
						case "PET_L_008":
						case "PET_P_006":
							petLand.PlayParticleTail(11);
							break;
						case "PET_L_010":
						case "PET_P_008":
							petLand.PlayParticleTail(12);
							break;
						case "PET_S_009":
							petLand.PlayParticleTail(13);
							break;
						case "PET_L_011":
							petLand.PlayParticleTail(14);
							break;
						case "PET_P_004":
							petLand.PlayParticleTail(15);
							break;
						case "PET_P_005":
							petLand.PlayParticleTail(16);
							break;
						case "PET_L_013":
							petLand.PlayParticleTail(17);
							break;
						case "PET_S_001":
							petLand.PlayParticleTail(17);
							break;
						}
					}
					
					if(petLand.nowPetData.reviveFromDownFallNum > 0 ||
						petLand.nowPetData.reviveFromLeftFallNum > 0 ||
						petLand.nowPetData.reviveNum > 0)
					{
						petLand.PlayParticleTail(10);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Seeds speedLast with the lowest speed level, so the first speed comparison in ManageGameData
	/// starts from 900. Start items are applied after a short delay.
	/// </summary>
	public void CheckStartItems()
	{
		player.speedLast = new Xfloat(speedLevels[0]);
		StartCoroutine(DoStartItems());
	}
	
	public int GetStageNum()
	{
		return _stageNumber;
	}
	
	/// <summary>
	/// Applies start-dash boosts and the start shield after 0.1 s. Every dash path sets
	/// isStartBooster, zeroes distance and runs a 60 s booster; the paths differ in dash length and
	/// camera shake. With the character's start-dash ability: lucky potion gives 6000 and a 15 s
	/// shake, else ready item 0 gives 4000 and 8.75 s, else the character's own distance and 3.75
	/// s. Without the ability: potion gives 6000 and 8.75 s, item gives 4000 and 5 s. The pet's
	/// extra time is added to every shake.
	/// </summary>
	IEnumerator DoStartItems()
	{
		yield return new WaitForSeconds(0.1f);
		
		PlayerInfo pi = PlayerInfo.GetInstance();
		
		if(pi.GetCharacterAbillity_playing().charAbillity_startdash == true)
		{
			PlayerInfo.GetInstance().WriteLog("ITEM_STARTDASH", GameData.GetDistance());
			
			itemStatusManager.isStartBooster = true;
			player.isStartBoosting.Set(true);
			distance = new Xfloat(0.0f);
			itemStatusManager.StartBoosterItem(60.0f, false);
			
			if(pi.IsLuckyPotion_StartDash())
			{
				CameraManager.GetInstance().StartEarthquake(15.0f + player.GetPetStartDashAddTime(), 5.0f, "H");
				UIManager.GetInstance().usingItems[0].animation.Play("icon_using");
				player.startDashDistance = new Xfloat(6000.0f);
			}
			else if(IsReadyItem(0))
			{
				CameraManager.GetInstance().StartEarthquake(8.75f + player.GetPetStartDashAddTime(), 5.0f, "H");
				UIManager.GetInstance().usingItems[0].animation.Play("icon_using");
				// Ready item 0 is used up only here and on the item-only path below. The potion
				// paths leave it in stock.
				pi.readyItems[0] = new Xint(0);
				player.startDashDistance = new Xfloat(4000.0f);
			}
			else
			{
				CameraManager.GetInstance().StartEarthquake(3.75f + player.GetPetStartDashAddTime(), 5.0f, "H");
				player.startDashDistance = pi.GetCharacterAbillity_playing().charAbillity_startdashDistance;
			}
		}
		else if(pi.IsLuckyPotion_StartDash())
		{
			PlayerInfo.GetInstance().WriteLog("ITEM_STARTDASH", GameData.GetDistance());
			
			itemStatusManager.isStartBooster = true;
			player.isStartBoosting.Set(true);
			player.startDashDistance = new Xfloat(6000.0f);
			distance = new Xfloat(0.0f);
			itemStatusManager.StartBoosterItem(60.0f, false);
			
			CameraManager.GetInstance().StartEarthquake(8.75f + player.GetPetStartDashAddTime(), 5.0f, "H");
		}
		else if(IsReadyItem(0))
		{
			PlayerInfo.GetInstance().WriteLog("ITEM_STARTDASH", GameData.GetDistance());
			
			itemStatusManager.isStartBooster = true;
			player.isStartBoosting.Set(true);
			player.startDashDistance = new Xfloat(4000.0f);
			distance = new Xfloat(0.0f);
			itemStatusManager.StartBoosterItem(60.0f, false);
			
			CameraManager.GetInstance().StartEarthquake(5.0f + player.GetPetStartDashAddTime(), 5.0f, "H");
			UIManager.GetInstance().usingItems[0].animation.Play("icon_using");
			pi.readyItems[0] = new Xint(0);
		}
		
		if(pi.GetStartShieldNum() > 0)
		{
			itemStatusManager.StartShieldItem();
		}
	}
	
	/// <summary>
	/// Per-frame driver. Game work needs a player, finished preprocessing and non-null map data.
	/// Intro or tutorial scripting runs first at a fixed 20 fps animation. Then come ManageGameData
	/// (distance, speed, items), ManageMouse, ManageMotion (tiles, landing, field objects) and the
	/// camera. This order matters because ManageMotion uses the distance and indices that
	/// ManageGameData has just computed.
	/// </summary>
	void Update()
	{
		// Attack mode only. An attack started by OnAttackTouch lasts AttackTimeLength seconds of
		// Time.deltaTime. After that, the effect is hidden and run animations are restored on the
		// player, or on the vehicle with its active decorations and wings, mirroring
		// OnAttackTouch.
		if(Player.GameType != 0 && Player.AttackDistance > 0)
		{
			Player.AttackTime += Time.deltaTime;
			
			if(Player.AttackTime >= Player.AttackTimeLength)
			{
				Player.AttackTime = 0;
				Player.AttackDistance = 0;
				
				player.Attack_eff.gameObject.SetActive(false);
				
				if(!player.vehicleObject.gameObject.activeSelf)
				{
					player.ani.Play("run");
					player.deco0.ani.Play("run");
				}
				else
				{
					player.vehicleObject.ani.Play("run");
					
					PlayerInfo playerInfo = PlayerInfo.GetInstance();
					if(playerInfo.GetVehicleLevel() > 0)
					{
						for(int i=1; i<=playerInfo.GetDecoVehicleLevel(); i++)
						{
							if(player.vehicleObject.decos[i-1].gameObject.activeSelf)
							{
								player.vehicleObject.decos[i-1].ani.Play("run");
								player.vehicleObject.decos[i-1].ani.CurrentClip.fps = player.ani.CurrentClip.fps;
							}
						}
					}
					
					if(player.vehicleObject.isWing)
					{
						player.vehicleObject.wing.ani.Play("run");
						
						if(player.vehicleObject.isWingDeco)
						{
							player.vehicleObject.decowing.ani.Play("run");
						}
					}
				}
			}
		}
		
		if(player != null && _isGamePreProcessing == false && mapData != null)
		{
			if(isUpdateLock == true && mapData.Count == 0)
			{
				return;
			}
			
			if(playStatus == Main.STATUS_INTRO)
			{
				if(player.ani.CurrentClip != null)
				{
					player.ani.CurrentClip.fps = 20.0f;
				}
				introManager.ManageIntroStory();
			}
			else if(playStatus == Main.STATUS_TUTORIAL)
			{
				if(player.ani.CurrentClip != null)
				{
					player.ani.CurrentClip.fps = 20.0f;
				}
				tutorialManager.ManageTutorialStep();
			}
			
			ManageGameData();
			ManageMouse();
			ManageMotion();
			
			CameraManager.GetInstance().UpdateCamera();
			
			// Map progress checks. They stop for the rest of the run once a new map is unlocked.
			if(mapRecordLocker == false && effUnlockMapLocker == false)
			{
				// Works in hundredths of raw distance: GameData keeps distance × 0.1 and this
				// takes a further tenth, so raw 300000 becomes 3000.
				int nowDistance = (int)(GameData.GetDistance() * 0.1f);
				
				//현재 맵 잠금 해제 체크
				int unlockNeedDistance = 0;
				int unlockedMap = PlayerPrefs.GetInt("isUnlockedMap");
				// Only fires when the selected map is at or beyond the highest unlocked map.
				// Running map m far enough sets isUnlockedMap to m + 1, using the next map's
				// required distance; for example, mapSelect 2 uses map3UnlockNeedDistance.
				for(int m=unlockedMap; m<5; m++)
				{
					if(PlayerPrefs.GetInt("mapSelect") == m)
					{
						if(m == 1)
						{
							unlockNeedDistance = UIMapManager.GetInstance().map2UnlockNeedDistance;
						}
						else if(m == 2)
						{
							unlockNeedDistance = UIMapManager.GetInstance().map3UnlockNeedDistance;
						}
						else if(m == 3)
						{
							unlockNeedDistance = UIMapManager.GetInstance().map4UnlockNeedDistance;
						}
						else if(m == 4)
						{
							unlockNeedDistance = UIMapManager.GetInstance().map5UnlockNeedDistance;
						}
						
						if(nowDistance >= unlockNeedDistance)
						{
							Debug.Log("current map is unlock!!!");
							PlayerPrefs.SetInt("isUnlockedMap", m + 1);
							effUnlockMapLocker = true;
							EffectManager.GetInstance().StartParticle(UIManager.GetInstance().effUnlockMap);
							UIMapManager.GetInstance().new_map_tips[m].gameObject.SetActive(true);
							PlayerInfo.GetInstance().IsNextUnlock = true;
						}
						break;
					}
				}
				
				//보상 거리 체크
				int rewardNeedDistance = 0;
				int mapSelect = PlayerPrefs.GetInt("mapSelect");
				int rewardReceived = PlayerPrefs.GetInt("map_jl_" + mapSelect);
				// The daily distance reward is flagged only when no map was unlocked this run, it
				// is not already flagged, the map's map_jl_ key is still 0, and IsSameday holds.
				// The loop matches on its first pass, because m starts at mapSelect.
				if(effUnlockMapLocker == false && PlayerInfo.GetInstance().Rewards_Unlocked == false && 
					rewardReceived == 0 && PlayerInfo.GetInstance().IsSameday)
				{
					for(int m=mapSelect; m<=5; m++)
					{
						if(mapSelect == m)
						{
							if(m == 1)
							{
								rewardNeedDistance = UIMapManager.GetInstance().Rewardmap1UnlockNeedDistance;
							}
							else if(m == 2)
							{
								rewardNeedDistance = UIMapManager.GetInstance().Rewardmap2UnlockNeedDistance;
							}
							else if(m == 3)
							{
								rewardNeedDistance = UIMapManager.GetInstance().Rewardmap3UnlockNeedDistance;
							}
							else if(m == 4)
							{
								rewardNeedDistance = UIMapManager.GetInstance().Rewardmap4UnlockNeedDistance;
							}
							else if(m == 5)
							{
								rewardNeedDistance = UIMapManager.GetInstance().Rewardmap5UnlockNeedDistance;
							}
							
							if(nowDistance >= rewardNeedDistance)
							{
								Debug.Log("More than unlock the length, to reward the gold!!!");
								PlayerInfo.GetInstance().Rewards_Unlocked = true;
							}
							break;
						}
					}
				}
			}
			
			// EndGame runs after this frame's work, so a SetEndGame call takes effect at the end
			// of the next Update.
			if(_isEndGame == true)
			{
				EndGame();
			}
		}
	}
	
	public void SetEndGame()
	{
		SetEndGame(null);
	}
	
	/// <summary>
	/// Marks the run over and, for known page names, routes the menu to that page. The field itself
	/// is torn down by EndGame on the next Update. A null or unknown page name only sets the flags.
	/// </summary>
	public void SetEndGame(string targetPageName_p)
	{
		PlayerInfo.GetInstance().RemoveTryMode();
		
		_isEndGame = true;
		playStatus = Main.STATUS_GAMEOVER;
		
		switch(targetPageName_p)
		{
		case "ranking":
			UIManager.GetInstance().GoRankingFromShop();
			break;
		case "shop":
			UIManager.GetInstance().RefreshMainMenu();
			UIManager.GetInstance().GoShopFromRanking();
			break;
		case "champSetting":
			UIManager.GetInstance().GoRankingFromShop();
			SceneManager.GetInstance().setReadyCampSettingOpen();
			break;
		}
	}
	
	/// <summary>
	/// Locks Update, frees every pooled field object, stops item effects and music, and returns to
	/// the menu through the loading scene. _isEndGame is cleared first, so the teardown runs once
	/// per SetEndGame.
	/// </summary>
	void EndGame()
	{
		isUpdateLock = true;
		_isEndGame = false;
		
		coinFieldManager.RemoveAllUsingObjectsFromMemory();
		hurdle1fFieldManager.RemoveAllUsingObjectsFromMemory();
		hurdle2fFieldManager.RemoveAllUsingObjectsFromMemory();
		tornadoFieldManager.RemoveAllUsingObjectsFromMemory();
		fireballFieldManager.RemoveAllUsingObjectsFromMemory();
		icevoltFieldManager.RemoveAllUsingObjectsFromMemory();
		effectFieldManager.RemoveAllUsingObjectsFromMemory();
		effect3DFieldManager.RemoveAllUsingObjectsFromMemory();
		labelFieldManager.RemoveAllUsingObjectsFromMemory();
		cloudFieldManager.RemoveAllUsingObjectsFromMemory();
		
		itemStatusManager.StopAllItemEffects();
		
		SoundManager.GetInstance().bgm_play.Stop();
		
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		
		SceneManager.GetInstance().GoMenuWithLoading();
	}
	
	/// <summary>
	/// Stores a run's results. The marathon and monster-kill saves run on every call, but the rest
	/// runs once, because the guard sets STATUS_GAMEOVER. A run already ended through SetEndGame
	/// has that status, so its results are skipped here.
	/// </summary>
	public void GameOver()
	{
		MarathonData.MapDistanceAccumulate();
		ActivityMonsterKill.SaveMonsterKilledData();
		
		if(ActivityMonsterKill.isPopupRewardWindow())
		{
			SceneManager.GetInstance().OnShowMonsterKillTip();
		}
		
		if(playStatus != Main.STATUS_GAMEOVER)
		{
			playStatus = Main.STATUS_GAMEOVER;
			
			// The post-spurt score is captured first. Together with the pre-spurt score, it gives
			// the spurt gain used below.
			GameData.display_score_lastspurt_after = (float)GameData.GetTotalScoreWithClassBonus();
			
			int totalScore = GameData.GetTotalScoreWithClassBonus();
			int gotMoney = GameData.GetGotMoney();
			
			// A positive nowPlayingMaxMoney caps the money credited; 0 or less means no cap. With
			// a cap of 500 and 730 earned, 500 is credited, and the capped value also feeds
			// missions and totals.
			if(PlayerInfo.GetInstance().nowPlayingMaxMoney > 0 && gotMoney > PlayerInfo.GetInstance().nowPlayingMaxMoney)
			{
				gotMoney = PlayerInfo.GetInstance().nowPlayingMaxMoney;
			}
			
			PlayerInfo.GetInstance().AddMoney(gotMoney);
			
			// A new best score advances the best-score mission and is saved as recordScore.
			if(totalScore > PlayerInfo.GetInstance().recordScore)
			{
				AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_MAX_MYBESTSCORE, 1, true);
				PlayerPrefs.SetInt("recordScore", totalScore);
				UIPopupAchievement.SetPlayerPrefsInt("MT24");
			}
			
			// Both last-spurt scores must be positive. The gain (after minus before, truncated to
			// ints) feeds the mission and is added to the running total under MT29.
			if(GameData.display_score_lastspurt_before > 0 && GameData.display_score_lastspurt_after > 0)
			{
				int lastSpurtScore = (int)(float)GameData.display_score_lastspurt_after - (int)(float)GameData.display_score_lastspurt_before;
				
				AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_LASTSPURTSCORE, lastSpurtScore, false);
				
				int lastSpurtTotal = PlayerPrefs.GetInt("MT29");
				lastSpurtTotal += lastSpurtScore;
				PlayerPrefs.SetInt("MT29", lastSpurtTotal);
			}
			
			AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_MAX_JUMPNUM, (int)player.totalJumpNum, true);
			AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_JUMPNUM, (int)player.totalJumpNum, false);
			AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_MONEY, gotMoney, false);
			AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_MAX_SCORE, totalScore, true);
			AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_SCORE, totalScore, false);
			AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_MAX_DISTANCE, GameData.GetDistance() / 10, true);
			AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_DISTANCE, GameData.GetDistance() / 10, false);
			
			// Achievement counters in PlayerPrefs. MT04 and MT03 keep the best distance (GameData
			// distance / 10) and the best score. MT02, MT041, MT031 and MT081 add up money,
			// distance, score and jumps across runs.
			int achievementValue = PlayerPrefs.GetInt("MT04");
			if(GameData.GetDistance() / 10 > achievementValue)
			{
				PlayerPrefs.SetInt("MT04", GameData.GetDistance() / 10);
			}
			
			achievementValue = PlayerPrefs.GetInt("MT03");
			if(totalScore > achievementValue)
			{
				PlayerPrefs.SetInt("MT03", totalScore);
			}
			
			achievementValue = PlayerPrefs.GetInt("MT02");
			achievementValue += gotMoney;
			PlayerPrefs.SetInt("MT02", achievementValue);
			
			achievementValue = PlayerPrefs.GetInt("MT041");
			achievementValue += GameData.GetDistance() / 10;
			PlayerPrefs.SetInt("MT041", achievementValue);
			
			achievementValue = PlayerPrefs.GetInt("MT031");
			achievementValue += totalScore;
			PlayerPrefs.SetInt("MT031", achievementValue);
			
			achievementValue = PlayerPrefs.GetInt("MT081");
			achievementValue += (int)player.totalJumpNum;
			PlayerPrefs.SetInt("MT081", achievementValue);
			
			itemStatusManager.CheckFirstItemMission();
			
			SceneManager.GetInstance().ShowResult();
			
			Tracer.Trace("GAME OVER : mapIndex : " + mapStartIndex);
		}
	}
	
	/// <summary>
	/// Returns the run's base speed, which only rises. A map speed replaces the cached value only
	/// if it exceeds the ceiling, and the ceiling is then set 10 above it. Trace: 900 caches 900
	/// with ceiling 910; a later 905 or 850 still returns 900; 1000 caches 1000 with ceiling 1010.
	/// Slower sections and zero-speed tiles keep the earlier speed, and the result is 0 only until
	/// a positive map speed appears.
	/// </summary>
	float GetNowSpeed()
	{
		if(_tmpGetLastSpeedMax < mapSpeedData[(int)mapStartIndex])
		{
			_tmpGetLastSpeedMax = mapSpeedData[(int)mapStartIndex] + 10;
			_tmpGetLastSpeed = mapSpeedData[(int)mapStartIndex];
		}
		
		return _tmpGetLastSpeed;
	}
	
	/// <summary>
	/// Advances distance and derives the per-frame state that ManageMotion relies on:
	/// mapStartIndex, the scroll offset, the player's map indices, gravity, item timers, base and
	/// actual speed, the player's drift back to baseX, and speed-up effects.
	/// </summary>
	void ManageGameData()
	{
		// Fires when a checkpoint lies between last frame's distance and this frame's. Each
		// checkpoint therefore yields exactly one coin even at high speed, and only the next
		// checkpoint in order is tested.
		if(PlayerInfo.GetInstance().isBigStarEvent == true && bigStarEventDistances != null &&
			bigStarEventDistances.Length > bigStarEventDistanceIndex &&
			(float)distance > bigStarEventDistances[bigStarEventDistanceIndex] &&
			bigStarEventDistances[bigStarEventDistanceIndex] > (float)lastDistance)
		{
			bigStarEventDistanceIndex++;
			CreateFieldWingCoin(1300, 400, 40);
		}
		
		lastDistance = distance;
		
		// Play frames advance with smoothDeltaTime and other frames with deltaTime. isRunLock
		// freezes distance entirely, as during the intro.
		if(isRunLock == false)
		{
			if(playStatus == Main.STATUS_PLAY)
			{
				distance = new Xfloat((float)distance + player.speed * Time.smoothDeltaTime);
			}
			else
			{
				distance = new Xfloat((float)distance + player.speed * Time.deltaTime);
			}
			
			UIManager.GetInstance().UpdateDistance();
		}
		
		// After death the stored GameData distance stops growing, while raw distance keeps rising
		// as the dead player slows.
		if(player.isDied == false)
		{
			GameData.SetDistance((int)((float)distance * 0.1f));
		}
		
		// Both values come from the same raw distance, so the offset wraps to 0 exactly when the
		// index steps to the next tile.
		_localDistanceForTile = (float)distance % (int)_tileWidth;
		mapStartIndex = new Xint((int)((float)distance / (int)_tileWidth));
		
		if(player.isDash == false && player.isDescent == false)
		{
			player.MoveGravityDropWithDeltaTime(g);
		}
		
		if(petLand.isReady == true)
		{
			petLand.MoveGravityDropWithDeltaTime(g * 0.2f);
		}
		
		// Body index 2 is selected only to read the body edges for the map indices, then set back
		// to 0. ManageMotion checks the right-edge tile first and falls back to the left-edge tile
		// when the right one is a gap.
		player.SetBodyIndex(2);
		_playerMapNowIndex = (int)(((float)distance + player.body_right - _marginX) / (int)_tileWidth);
		_playerMapNowIndex_spare = (int)(((float)distance + player.body_left - _marginX) / (int)_tileWidth);
		player.SetBodyIndex(0);
		
		if(!itemStatusManager.isBoosterAndUpdate() && player.isDash == true)
		{
			player.StopDash();
			player.jumpCount = new Xint(1);
		}
		
		itemStatusManager.CheckMagnetItem();
		itemStatusManager.CheckBrigde();
		itemStatusManager.CheckGhostItem();
		itemStatusManager.CheckBigStarItem();
		
		if(!itemStatusManager.isBombAndUpdate() && player.isBig == true)
		{
			player.goSmall();
		}
		
		itemStatusManager.CheckFever();
		itemStatusManager.isShieldAndUpdate();
		
		if(_isGamePreProcessing == false && player.isDied == false)
		{
			if(playStatus == Main.STATUS_PLAY || playStatus == Main.STATUS_TUTORIAL)
			{
				_tmpNowSpeed = GetNowSpeed();
				
				if(_tmpNowSpeed > 0)
				{
					player.baseSpeed = _tmpNowSpeed;
				}
				
				// Speed selection, first match wins. Fever adds 50 per frame up to 1500. With no
				// map speed yet, speed is baseSpeed. A dash multiplies baseSpeed by 10 for the
				// start booster, 2 while breathing, and 3 otherwise. In all other cases speed is
				// baseSpeed. For example, baseSpeed 1100 in a normal dash runs at 3300.
				if(itemStatusManager.isFever == true)
				{
					if(player.speed < 1500)
					{
						player.speed += 50;
					}
					else
					{
						player.speed = 1500;
					}
				}
				else if(GetNowSpeed() == 0)
				{
					player.speed = player.baseSpeed;
				}
				else if(player.isDash == true)
				{
					if(itemStatusManager.isStartBooster == true)
					{
						player.speed = player.baseSpeed * 10;
					}
					else if(player.isBreath == true)
					{
						player.speed = player.baseSpeed * 2;
					}
					else
					{
						player.speed = player.baseSpeed * 3;
					}
				}
				else
				{
					player.speed = player.baseSpeed;
				}
				
				// isChangeSpeed is true on every frame where base speed differs from speedLast.
				// speedLast is refreshed only outside fever and dash, so a change that happens
				// during them keeps the flag, and the gauge refresh, on until they end.
				if(player.baseSpeed != (float)player.speedLast)
				{
					player.isChangeSpeed = true;
				}
				else
				{
					player.isChangeSpeed = false;
				}
				
				if(player.baseSpeed > 0 && itemStatusManager.isFever == false && player.isDash == false)
				{
					player.speedLast = new Xfloat(player.baseSpeed);
				}
				
				player.RefreshRunFPS();
			}
		}
		
		player.RefreshDecoFps();
		
		// A dead player slows by 300 units per second and snaps to 0 below 0.5.
		if(player.isDied == true)
		{
			if(player.speed < 0.5f)
			{
				player.speed = 0;
			}
			else
			{
				player.speed -= 300 * Time.smoothDeltaTime;
			}
		}
		else if(playStatus != Main.STATUS_INTRO)
		{
			// Outside the intro the player drifts back to baseX: from behind at 1 unit per frame,
			// from ahead at 0.8 of run speed. Within 0.3 of baseX the player snaps onto it.
			if(player.x < (float)player.baseX - 0.3f)
			{
				player.x++;
			}
			else if(player.x > (float)player.baseX + 0.3f)
			{
				player.x -= player.speed * Time.smoothDeltaTime * 0.8f;
			}
			else
			{
				player.x = (float)player.baseX;
			}
		}
		
		// Speed-up detection in play compares GetNowSpeed with last frame's value. The particle,
		// animation and sound play only above the lowest speed level, but any rise refreshes the
		// gauge.
		if(playStatus == Main.STATUS_PLAY)
		{
			_isSpeedUp = false;
			_isSpeedDown = false;
			
			if(_lastNormalSpeed < GetNowSpeed())
			{
				_isSpeedUp = true;
			}
			else if(_lastNormalSpeed > GetNowSpeed())
			{
				_isSpeedDown = true;
			}
			
			if(_isSpeedUp == true)
			{
				if(player.baseSpeed > speedLevels[0])
				{
					EffectManager.GetInstance().StartParticle(UIManager.GetInstance().speedup.particle);
					UIManager.GetInstance().speedup.animation.Play();
					SoundManager.GetInstance().speedup.PlaySound();
				}
				
				UIManager.GetInstance().UpdateSpeedGauge();
			}
			
			if(player.isChangeSpeed == true)
			{
				UIManager.GetInstance().UpdateSpeedGauge();
			}
			
			if(GetNowSpeed() > 0)
			{
				_lastNormalSpeed = GetNowSpeed();
			}
		}
		
		// The pick-up effect scrolls with the field at run speed and is stopped once it is 300
		// units past the left edge.
		if(effGetItem.particle.IsAlive())
		{
			effGetItem.x -= player.speed * Time.deltaTime;
			effGetItem.RenderPosition();
			
			if(effGetItem.x < -300)
			{
				EffectManager.GetInstance().StopParticle(effGetItem.particle);
			}
		}
	}
	
	/// <summary>
	/// Attack-mode button. Outside a dash it starts a 200-unit attack, shows the attack effect and
	/// plays attack on whichever body is visible. Update ends the attack after AttackTimeLength.
	/// </summary>
	void OnAttackTouch(GameObject go, bool isTouch)
	{
		if(player.isDash == false && Player.GameType != 0)
		{
            player.Attack_eff.gameObject.SetActive(true);
            player.Attack_eff.Play();
            
            Player.AttackDistance = 200;
			
			if(!player.vehicleObject.gameObject.activeSelf)
			{
				player.ani.Play("attack");
				player.deco0.ani.Play("attack");
			}
			else
			{
				player.vehicleObject.ani.Play("attack");
				
				PlayerInfo playerInfo = PlayerInfo.GetInstance();
				if(playerInfo.GetVehicleLevel() > 0)
				{
					for(int i=1; i<=playerInfo.GetDecoVehicleLevel(); i++)
					{
						if(player.vehicleObject.decos[i-1].gameObject.activeSelf)
						{
							player.vehicleObject.decos[i-1].ani.Play("attack");
							player.vehicleObject.decos[i-1].ani.CurrentClip.fps = player.ani.CurrentClip.fps;
						}
					}
				}
				
				if(player.vehicleObject.isWing)
				{
					player.vehicleObject.wing.ani.Play("attack");
					
					if(player.vehicleObject.isWingDeco)
					{
						player.vehicleObject.decowing.ani.Play("attack");
					}
				}
			}
         }
	}
	
    /// <summary>
    /// Press handler shared by the touch button and the first attack button. A press acts when time
    /// is running, or in the tutorial even while time is paused. In play it jumps if jumps remain;
    /// otherwise it starts a descent or dash attack if one is available. Dead or control-locked
    /// players ignore presses. Any other call ends a running descent in play.
    /// </summary>
    void OnTouch(GameObject go, bool isTouch)
	{
		//일시 정지 상태가 아닐때.
		if(isTouch == true && (Time.timeScale > 0 || playStatus == Main.STATUS_TUTORIAL))
		{
			if(player.isDied == false && player.isControlLock == false)
			{
				if(playStatus == Main.STATUS_PLAY)
				{
					if(player.jumpCount == player.jumpCountMax)
					{
						if(player.isDescentable == true)
						{
							player.StartDescent();
						}
						else if(player.isDashAttackable == true)
						{
							player.StartDashAttack();
						}
					}
					else
					{
						player.Jump();
					}
				}
				else if(playStatus == Main.STATUS_TUTORIAL)
				{
					tutorialManager.OnTouch(true);
				}
			}
		}
		else
		{
			if(playStatus == Main.STATUS_PLAY)
			{
				if(player.isDescent == true)
				{
					player.EndDescent();
				}
			}
			else if(playStatus == Main.STATUS_TUTORIAL)
			{
				tutorialManager.OnTouch(false);
			}
		}
	}
	
	float CheckAutoProgram_lastPosX;
	float CheckAutoProgram_lastPosY;
	Vector2 CheckAutoProgram_touchPos;
	void CheckAutoProgram()
	{
		CheckAutoProgram_touchPos = Input.GetTouch(0).position;
		CheckAutoProgram_lastPosX = CheckAutoProgram_touchPos.x;
		CheckAutoProgram_lastPosY = CheckAutoProgram_touchPos.y;
		Debug.Log(CheckAutoProgram_lastPosX+ " , "+CheckAutoProgram_lastPosY);
	}
	
	/// <summary>
	/// Scratch fields reused across frames by ManageMotion and the spawn helpers instead of locals.
	/// </summary>
	Bounds _instantBounds;
	
	Coin _tmpCoin;
	Hurdle _tmpHurdle;
	Cloud _tmpCloud;
	Fireball _tmpFireball;
	
	Effect _tmpEffect;
	Particle3D _tmpParticle3D;
	
	FieldLabel _tmpFieldLabel;
	
	public float createNewMapDelayTime = 0.0f;
	
	void ManageMouse()
	{
    }
	
	/// <summary>
	/// Appends one chunk to every map list once fewer than 100 tiles remain beyond index length;
	/// for example, Count 1000 with length 901 triggers it. The tutorial asks for lowest-speed
	/// data, and normal play asks for data above the top speed level (1301). isUseFieldItem and
	/// mapMiddleData are padded so all lists keep the same length.
	/// </summary>
	void checkMapDataLength(int length)
	{
		if(mapData.Count - 100 < length)
		{
			MapDataArray mda;
			if(PlayerInfo.GetInstance().tutorialStep==0)
			{
				mda = mapDataList.getDataAtSpeed(speedLevels[0], PlayerInfo.GetInstance().mapType);
			}
			else
			{
				mda = mapDataList.getDataAtSpeed(speedLevels[4]+1, PlayerInfo.GetInstance().mapType);
			}
			
			Debug.Log("mapData.Count "+mapData.Count+"   "+length);
			
			mapSpeedData.AddRange(mda.mapSpeedDatas);
			mapData.AddRange(mda.mapDatas);
			mapFootHoldData.AddRange(mda.mapFootHoldDatas);
			mapItemData.AddRange(mda.mapItemDatas);
			mapHurdleData.AddRange(mda.mapHurdleDatas);
			
			while(isUseFieldItem.Count < mapData.Count)
			{
				isUseFieldItem.Add( false );
				mapMiddleData.Add(mapMiddleData.Count % 3);
			}
		}
	}
	/// <summary>
	/// During fever, and at most once every 1.5 s, adds a chunk while fewer than 5000 tiles lie
	/// ahead of length.
	/// </summary>
	void checkMapDataLengthInFever(int length)
	{
		if((bool)itemStatusManager.isFever && createNewMapDelayTime < Time.time)
		{
			if(mapData.Count < length + 5000)
			{
				checkMapDataLength( mapData.Count );
				createNewMapDelayTime = Time.time + 1.5f;
			}
		}
	}
	
	/// <summary>
	/// Frame-to-frame scratch state for ManageMotion and its landing and foothold helpers.
	/// </summary>
	float shadowY;
	string tileType;
	int lastLandLevel;
	bool isCreatedItem;
	int tmpCoinGroupNumIndex;
	float tmpBonusFever;
	
	int checkLandIndex;
	int checkLandIndex_spare;
	int landData0;
	int landData1;
	int landData = -1;
	int landData_front = -1000;
	
	float landY_tmp;
	float landY_min_tmp;
	float landY_front_tmp;
	float landY_foothold_tmp;
	
	int ManageMotion_tmpIndex;
	float ManageMotion_tdx;
	
	/// <summary>
	/// Set false when ManageMotion starts and true on both of its exits. Finding it still false on
	/// entry means the previous call stopped partway, and that is reported to
	/// PerformanceManager.SetCheater.
	/// </summary>
	Xbool2 isCompleteProcess = new Xbool2(true);
	
	/// <summary>
	/// Lays out the visible tiles, spawns each new tile's content, resolves the player's contact
	/// with ground and footholds, places shadows, moves every pooled field object and applies fall
	/// and bump deaths. It depends on mapStartIndex, _localDistanceForTile and the player map
	/// indices set earlier in the same frame by ManageGameData.
	/// </summary>
	void ManageMotion()
	{
		
		if(isCompleteProcess == false)
		{
			
			PerformanceManager.GetInstance().SetCheater();
		}
		isCompleteProcess.Set(false);
		
		
		player.UpdateMotion();

		petLand.MoveAndUpdate();
		petSky.MoveAndUpdate();
		
		// Keeps at least 100 tiles buffered beyond the first visible one before any look-ahead
		// below.
		checkMapDataLength( (int)mapStartIndex );
		checkMapDataLengthInFever( (int)mapStartIndex );
		
		shadowY = -1000; 
		
		for(int i=0; i<lands.Length; i++)
		{
			
			if(mapData.Count <= mapStartIndex + i)
			{
				break;
			}
			
			// A single tile whose level differs from both neighbours is flattened to its left
			// neighbour's value, so levels 2, 1, 2 become 2, 2, 2. Bridge codes (900 and up) are
			// left alone. The change is written into mapData, so it persists.
			if(i>0 && mapData[mapStartIndex+i-1] != mapData[mapStartIndex+i] && mapData[mapStartIndex+i] != mapData[mapStartIndex+i+1])
			{
				if(mapData[mapStartIndex+i] < 900)
				{
					mapData[mapStartIndex+i] = mapData[mapStartIndex+i-1];
				}
			}
			
			// Tile x comes from the scroll offset. With _marginX at -160, lands[i].x = -122 -
			// offset + 79 × i, so at offset 52 lands[0] is at -174 and lands[3] at 63.
			lands[i].x = 40 + _marginX + -(_localDistanceForTile)+i*(int)_tileWidth - 2.0f;
			
			if(mapData[mapStartIndex+i] == 0)
			{
				// A gap under an all-kill or bridge is permanently turned into 900 plus the level
				// of the nearest solid tile behind it, or 3 if there is none. The bridge therefore
				// continues at the level the player was running on.
				if(isAllKilling == true || itemStatusManager.isBridgeOn == true)
				{
					lands[i].ani.Play("item");
					
					lastLandLevel = 3;
					
					for(int j=(int)mapStartIndex+i; j>=0; j--)
					{
						if(mapData[j] > 900)
						{
							lastLandLevel = mapData[j] - 900;
							
							break;
						}
						else if(mapData[j] > 0)
						{
							lastLandLevel = mapData[j];
							
							break;
						}
					}
					
					mapData[(int)mapStartIndex+i] = 900 + lastLandLevel;
					
					if(lastLandLevel == 3)
					{
						lands[i].y = _laneHors[2] - 10;
					}
					else if(lastLandLevel == 2)
					{
						lands[i].y = _laneHors[1] - 10;
					}
					else
					{
						lands[i].y = _laneHors[0] - 10;
					}
				}
				else
				{
					lands[i].y = -2000;
				}
			}
			else if(mapData[mapStartIndex+i] > 900)
			{
				lands[i].ani.Play("item");
				
				lastLandLevel = mapData[mapStartIndex+i] - 900;
				
				if(lastLandLevel == 3)
				{
					lands[i].y = _laneHors[2] - 10;
				}
				else if(lastLandLevel == 2)
				{
					lands[i].y = _laneHors[1] - 10;
				}
				else
				{
					lands[i].y = _laneHors[0] - 10;
				}
			}
			else
			{
				if(mapData[mapStartIndex+i] == 3)
				{
					lands[i].y = _laneHors[2] - 10;
				}
				else if(mapData[mapStartIndex+i] == 2)
				{
					lands[i].y = _laneHors[1] - 10;
				}
				else
				{
					lands[i].y = _laneHors[0] - 10;
				}
				
				
				// Tile art: a level change on the left gives the start piece, a level change on
				// the right gives the end piece, and otherwise a middle variant is used.
				tileType = "middle" + _stageNumber + "_" + mapMiddleData[mapStartIndex+i+1];
                
                
				if(mapStartIndex > Main.STATUS_PLAY && mapData[mapStartIndex+i-1] != mapData[mapStartIndex+i])
				{
					tileType = "start"+_stageNumber;
				}
				else if(i < lands.Length-1 && mapData[mapStartIndex+i+1] != mapData[mapStartIndex+i])
				{
					tileType = "end"+_stageNumber;
				}
				else
				{
					tileType = "middle" + _stageNumber + "_" + mapMiddleData[mapStartIndex+i+1];
				}

				lands[i].ani.Play(tileType);
			}
			
			
			// Bridge tiles draw at z -5, in front of normal ground at 0.
			if(lands[i].ani.CurrentClip.name == "item")
			{
				lands[i].z = -5.0f;
			}
			else
			{
				lands[i].z = 0.0f;
			}
			
			lands[i].RenderPosition();
			
			
			// Records the top of the tile under the player's right edge for the shadow, 50 below
			// the drawn tile y.
			if( (_playerMapNowIndex - (int)mapStartIndex == i) )
			{
				//Y값 그림자 값 Land와 Player 간의 거리에 따라 대입 처리를 하려니 Land를 다 뒤져야함 Index 값이 Player값 이상일때에 한해 체크
				shadowY = lands[i].y - 50;
			}
			
			
			// Everything below runs only the first time a tile index enters the window.
			if(isUseFieldItem[(int)mapStartIndex+i] == true) 
			{
				continue;
			}
			
			
			//START
			{
				 
				isUseFieldItem[(int)mapStartIndex+i] = true;
				
				// Foothold art depends on neighbours: _0 when the tile before has no foothold, _2
				// when the tile after has none, _1 otherwise. It is drawn 20 above the foothold
				// height at depth 800.
				if(mapFootHoldData[mapStartIndex+i] > -9)
				{
					if(mapFootHoldData[mapStartIndex+i-1] <= -9)
					{
						_tmpEffect = CreateFieldEffect("foothold0_0", lands[i].x, mapFootHoldData[mapStartIndex+i] + 20, 800);
					}
					else if(mapFootHoldData[mapStartIndex+i+1] <= -9)
					{
						_tmpEffect = CreateFieldEffect("foothold0_2", lands[i].x, mapFootHoldData[mapStartIndex+i] + 20, 800);
					}
					else
					{
						_tmpEffect = CreateFieldEffect("foothold0_1", lands[i].x, mapFootHoldData[mapStartIndex+i] + 20, 800);
					}
				}
				
				
				
				// Items are spawned first, because whether any were made decides whether the
				// current coin group closes.
				isCreatedItem = CreateFieldItem(i, (int)mapStartIndex+i);
				CreateFieldHurdle(i, (int)mapStartIndex+i);
				
				// A tile without items ends the current coin group.
				if(!isCreatedItem)
				{
					
					
					if(Options.staticPerformanceLevel == 1)
					{
						//AddScore = 스타 갯수 * 3(여기서 3은 각 스타별 점수) * 0.4 = 추가점수
						//이게 너무 빠르게 올라가는 것 같습니다. 5를 곱하던 것을 3을 곱하는 것으로 차감
						if(coinGroupNumIndex > 2 && player.isStartBoosting == true && player.isDash == true && distance < 100000)
						{
							// Example: with 10 coins in group 0, this adds 12 fever and 12 times
							// the combo scale to the score.
							tmpBonusFever = coinGroupNums[0] * 3 * 0.4f;
							fever += tmpBonusFever;
							GameData.AddScore( (int)(tmpBonusFever * PlayerInfo.GetInstance().GetBonusStarComboScale()) ); //10*상점강화단계/2
							
							coinGroupGets[0] = 0;
							coinGroupNums[0] = 0;
							coinGroupFails[0] = false;
							
							tmpBonusFever = coinGroupNums[1] * 3 * 0.4f;
							fever += tmpBonusFever;
							GameData.AddScore( (int)(tmpBonusFever * PlayerInfo.GetInstance().GetBonusStarComboScale()) ); //10*상점강화단계/2
							
							coinGroupGets[1] = 0;
							coinGroupNums[1] = 0;
							coinGroupFails[1] = false;
							
							tmpBonusFever = coinGroupNums[2] * 3 * 0.4f;
							fever += tmpBonusFever;
							GameData.AddScore( (int)(tmpBonusFever * PlayerInfo.GetInstance().GetBonusStarComboScale()) ); //10*상점강화단계/2
							
							coinGroupGets[2] = 0;
							coinGroupNums[2] = 0;
							coinGroupFails[2] = false;
							
							tmpBonusFever = coinGroupNums[3] * 3 * 0.4f;
							fever += tmpBonusFever;
							GameData.AddScore( (int)(tmpBonusFever * PlayerInfo.GetInstance().GetBonusStarComboScale()) ); //10*상점강화단계/2
							
							coinGroupGets[3] = 0;
							coinGroupNums[3] = 0;
							coinGroupFails[3] = false;
							
							coinGroupNumIndex = 0;
						}
					}
					
					// Picks the first slot that is empty or whose last coin spawned more than 30 s
					// ago, clears it and makes it the current group. If no slot qualifies, the
					// current group stays open.
					for(int j=0; j<coinGroupNums.Length; j++)
					{
						if(coinGroupNums[j] == 0 || coinGroupLastTime[j] + 30 < Time.time)
						{
							coinGroupNums[j] = 0;
							coinGroupGets[j] = 0;
							coinGroupGetScores[j] = 0;
							coinGroupFails[j] = false;
							coinGroupNumIndex = j;
							break;
						}
					}
				}
				
				
				
				// Decoration at the top performance level only: a 1-in-10 chance on flat ground
				// (same level on both sides, not a bridge) after the first 10 tiles, with art
				// chosen per stage.
				if(PerformanceManager.performanceLevel == 3 &&
					UnityEngine.Random.Range(0, 10) == 0 && 
					mapStartIndex > 10 && 
					lands[i].ani.CurrentClip.name != "item" && 
					mapData[mapStartIndex+i-1] == mapData[mapStartIndex+i] && 
					mapData[mapStartIndex+i+1] == mapData[mapStartIndex+i])
				{
					
					if(_stageNumber==0)
					{
						_tmpEffect = CreateFieldEffect("landfront"+UnityEngine.Random.Range(0, 2), lands[i].x, lands[i].y - 3, 800-0.1f*(i%4)-0.1f);
					}
					else if(_stageNumber==1)
					{
						_tmpEffect = CreateFieldEffect("landfront"+UnityEngine.Random.Range(2, 5), lands[i].x, lands[i].y - 3, 800-0.1f*(i%4)-0.1f);
					}
					else if(_stageNumber==2)
					{
						_tmpEffect = CreateFieldEffect("landfront"+UnityEngine.Random.Range(9, 11), lands[i].x, lands[i].y - 3, 800-0.1f*(i%4)-0.1f);
					}
                    else if(_stageNumber==3)
					{
						_tmpEffect = CreateFieldEffect("landfront"+UnityEngine.Random.Range(5, 7), lands[i].x, lands[i].y - 3, 800-0.1f*(i%4)-0.1f);
					}
					else if(_stageNumber==4)
					{
						_tmpEffect = CreateFieldEffect("landfront"+UnityEngine.Random.Range(7, 9), lands[i].x, lands[i].y - 3, 800-0.1f*(i%4)-0.1f);
					}
				}
				
			}
			
		}
		
		// Landing checks use the right-edge tile and fall back to the left-edge tile when the
		// right one is a gap.
		checkLandIndex = _playerMapNowIndex;
		checkLandIndex_spare = _playerMapNowIndex_spare;
		
		
		//Null 참조 방지 if 문 추가 과정 중.
		if(checkLandIndex < 0 || checkLandIndex >= mapData.Count || 
			checkLandIndex_spare < 0 || checkLandIndex_spare >= mapData.Count)
		{
			isCompleteProcess.Set(true);
			return;
		}
		
		// Bridge codes are reduced to their level for the checks below.
		landData0 = mapData[checkLandIndex];
		landData1 = mapData[checkLandIndex_spare];
		
		if(landData0 > 900)
		{
			landData0 -= 900;
		}
		if(landData1 > 900)
		{
			landData1 -= 900;
		}
		
		if(checkLandIndex > 0 && checkLandIndex_spare > 0)
		{
			// On a foothold the player keeps standing only while either edge is still over a
			// foothold at the right height. Otherwise Jump(true) is called, the same call used
			// when the player runs off a ledge onto lower ground or a gap.
			if(player.isFootHold) //발판 착지 상태
			{
				if(IsLandingFootHold() == false && IsLandingFootHold2() == false)
				{
					player.Jump(true);
				}
			}
			else
			{
				//공중
				if(player.isAir == true)
				{
					
					landData = -1;
					landData_front = -1000;
					
					if(landData0 > 0)
					{
						landData = landData0;
						landData_front = mapData[checkLandIndex-1];
						
						if(landData_front > 900)
						{
							landData_front -= 900;
						}
					}
					else if(landData1 > 0)
					{
						landData = landData1;
						landData_front = mapData[checkLandIndex_spare-1];
						
						if(landData_front > 900)
						{
							landData_front -= 900;
						}
					}
					
					// Landing test. Trace: on a level-1 tile landY is 240, and falling at dy -10
					// at 60 fps gives landY_min 230. At y 235 the feet crossed the top this frame,
					// so the player lands at 240. At y 200 they did not, so unless the tile before
					// is at least as high (landY_front ≥ y), the player hit the side and is pushed
					// back to the tile's left edge. A big player lands 65 higher. In the tutorial
					// any fall under the top lands.
					if(landData > 0 && player.isLastBoosting == false)
					{
						landY_tmp = _landingHor_standard - 60 * (landData-1);
						
						landY_min_tmp = landY_tmp + player.dy * (Time.deltaTime / 0.0166666f);
						
						landY_front_tmp = (_landingHor_standard - 60 * (landData_front-1));
						
						// A gap before the tile cannot support a side landing.
						if(landData_front == 0)
						{
							landY_front_tmp = -1000;
						}
						
						if(player.isBig == true)
						{
							landY_tmp += 65;
							landY_min_tmp += 65;
						}
						
						if(landY_tmp >= player.y)
						{
							if(playStatus == Main.STATUS_TUTORIAL)
							{
								player.Land();
								player.y = landY_tmp;
								
								_playerLastStandingLevel = landData;
							}
							else
							{
								if(landY_min_tmp <= player.y || landY_front_tmp >= player.y)
								{
									player.Land();
									player.y = landY_tmp;
									
									_playerLastStandingLevel = landData;
									
									if(player.isBig == true)
									{
										CreateFieldEffect("pop", player.x + 40, landY_tmp + 60);
									}
								}
								else if(checkLandIndex >= mapStartIndex)
								{
									player.SetBodyIndex(2);
									
									ManageMotion_tdx = player.body_right - player.body_center_x;
									
									player.x = lands[checkLandIndex-mapStartIndex].x - ManageMotion_tdx;
									
									player.SetBodyIndex(0);
									
									
								}
							}
						}
					}
				}
				else if(landData0 != _playerLastStandingLevel && player.isDash == false)
				{
					// Running onto a different level. Higher ground ahead (a smaller level number)
					// pushes the player back. A gap or lower tile calls Jump(true) once the left
					// edge has also left the current level.
					if(landData0 != 0 && landData0 < _playerLastStandingLevel)
					{
						player.SetBodyIndex(2);
						
						ManageMotion_tdx = player.body_right - player.body_center_x;
						
						// Searches back for the last tile at the standing level and lines up the
						// player's right edge with the start of the following tile slot.
						for(ManageMotion_tmpIndex = checkLandIndex; ManageMotion_tmpIndex >= 0 ; ManageMotion_tmpIndex--)
						{
							if(_playerLastStandingLevel == mapData[ManageMotion_tmpIndex] || 
								(mapData[ManageMotion_tmpIndex] > 900 && _playerLastStandingLevel == mapData[ManageMotion_tmpIndex]-900) )
							{
								if(ManageMotion_tmpIndex - (int)mapStartIndex < 0)
								{
									player.x = lands[0].x - ManageMotion_tdx;
								}
								else
								{
									player.x = lands[ManageMotion_tmpIndex-(int)mapStartIndex+1].x - ManageMotion_tdx;
								}
								
								break;
							}
						}

						player.SetBodyIndex(0);
						
					}
					else if(landData1 != _playerLastStandingLevel)
					{
						player.Jump(true);
					}
				}
				
				// While falling, a foothold under either edge catches the player at its height
				// plus 78, or plus 138 when big. A foothold at 300 stops a small player at 378.
				if( player.isAir == true && player.dy<0.0f) //낙하 하는 상태
				{
					if(player.isBig == true)
					{
						landY_foothold_tmp = 120 + 20;
					}
					else
					{
						landY_foothold_tmp = 60 + 20;
					}
					
					if(player.isLastBoosting == false)
					{
						if(IsLandingFootHold())
						{
							player.y = mapFootHoldData[checkLandIndex]+landY_foothold_tmp-2;
							player.isFootHold = true;
							player.Land();
						}
						else if(IsLandingFootHold2())
						{
							player.y = mapFootHoldData[checkLandIndex_spare]+landY_foothold_tmp-2;
							player.isFootHold = true;
							player.Land();
						}
					}
				}
			}
		}
		
		// No shadow when the tile top is above the player's feet. Otherwise scale and alpha fall
		// with height: feet 140 above the shadow line give (700 - 140) / 700 = 0.8.
		if(shadowY > player.body_bottom)
		{
			shadow.x = player.x;
			shadow.y = -1000;
			shadow.RenderPosition();
		}
		else
		{
			if(player.vehicle == string.Empty)
			{
				_instantBounds = player.ani.GetBounds();
			}
			else
			{
				_instantBounds = player.GetVehicleObject().ani.GetBounds();
			}
			
			shadow.x = player.x + _instantBounds.center.x;
			shadow.y = shadowY;
			shadow.RenderPosition();
			
			_tmpShadowDistanceScale = (700 + shadowY - player.body_bottom ) / 700;
			if(player.y<0)
			{
				shadow.scaleX = 0;
			}
			else
			{
				// Width follows the sprite bounds against a 53-unit reference. Below y 0 the
				// shadow gets zero width.
				shadow.scaleX = _instantBounds.size.x * player.scaleX / 53.0f * 0.9f * _tmpShadowDistanceScale;
			}
			
			shadow.RenderScale();
			shadow.colorA = _tmpShadowDistanceScale;
			shadow.RenderColor();
		}
		
		//펫 땅 그림자
		checkLandIndex = 12;
		checkLandIndex_spare = 14;
		
		// The land pet always uses tile slot 12 for its ground and shadow, whatever the player's
		// index. It is clamped to stay 30 above that tile.
		if(playStatus == Main.STATUS_INTRO)
		{
			shadow_pet.x = petLand.x + _instantBounds.center.x;
			shadow_pet.y = -1000;
			shadow_pet.RenderPosition();
		}
		else
		{
			//펫 지상 고정
			if(petLand.y < lands[checkLandIndex].y+30)
			{
				petLand.Land();
				petLand.y = lands[checkLandIndex].y+30;
			}
			
			petLand.lastCheckedLandY = lands[checkLandIndex].y;
			
			
			
			_instantBounds = petLand.ani.GetBounds();
			shadow_pet.x = petLand.x + _instantBounds.center.x;
			
			shadow_pet.y = lands[checkLandIndex].y - 57;
			shadow_pet.RenderPosition();
			
			_tmpShadowDistanceScale = (700 + shadowY - player.body_bottom ) / 700;
			if(player.y<0)
			{
				shadow_pet.scaleX = 0;
			}
			else
			{
				shadow_pet.scaleX = _instantBounds.size.x * petLand.scaleX / 53.0f * 0.9f * _tmpShadowDistanceScale;
			}
			
			shadow_pet.RenderScale();
			shadow_pet.colorA = _tmpShadowDistanceScale;
			shadow_pet.RenderColor();
		}
		
		petSky.RenderPosition();
		
		player.RenderPosition();
		petLand.RenderPosition();
		
		//FieldItem & FieldHurdle
		coinFieldManager.InitSearch();
		// Each pool is walked with InitSearch, IsLeftNextObject and GetNext. A null entry counts
		// toward the quit limit and is skipped. Objects receive raw distance, so they scroll in
		// step with the tiles.
		while(coinFieldManager.IsLeftNextObject())
		{
			_tmpCoin = (Coin)coinFieldManager.GetNextFieldObject();
			
			if(_tmpCoin == null)
			{
				ActivationErrorCount();
				continue;
			}
			_tmpCoin.MoveAndUpdate(distance);
			_tmpCoin.RenderPosition();
			
		}
		
		hurdle1fFieldManager.InitSearch();
		while(hurdle1fFieldManager.IsLeftNextObject())
		{
			_tmpHurdle = (Hurdle)hurdle1fFieldManager.GetNextFieldObject();
			
			if(_tmpHurdle == null)
			{
				ActivationErrorCount();
				continue;
			}
			_tmpHurdle.MoveAndUpdate(distance, hurdle1fFieldManager);
			_tmpHurdle.RenderPosition();
			
		}
		
		hurdle2fFieldManager.InitSearch();
		while(hurdle2fFieldManager.IsLeftNextObject())
		{
			_tmpHurdle = (Hurdle)hurdle2fFieldManager.GetNextFieldObject();
			
			if(_tmpHurdle == null)
			{
				ActivationErrorCount();
				continue;
			}
			_tmpHurdle.MoveAndUpdate(distance, hurdle2fFieldManager);
			_tmpHurdle.RenderPosition();
			
		}
		
		tornadoFieldManager.InitSearch();
		while(tornadoFieldManager.IsLeftNextObject())
		{
			_tmpHurdle = (Hurdle)tornadoFieldManager.GetNextFieldObject();
			
			if(_tmpHurdle == null)
			{
				ActivationErrorCount();
				continue;
			}
			_tmpHurdle.MoveAndUpdate(distance, tornadoFieldManager);
			_tmpHurdle.RenderPosition();
			
		}
		
		icevoltFieldManager.InitSearch();
		while(icevoltFieldManager.IsLeftNextObject())
		{
			_tmpHurdle = (Hurdle)icevoltFieldManager.GetNextFieldObject();
			
			if(_tmpHurdle == null)
			{
				ActivationErrorCount();
				continue;
			}
			_tmpHurdle.MoveAndUpdate(distance, icevoltFieldManager);
			_tmpHurdle.RenderPosition();
			
		}
		
		cloudFieldManager.InitSearch();
		while(cloudFieldManager.IsLeftNextObject())
		{
			_tmpCloud = (Cloud)cloudFieldManager.GetNextFieldObject();
			
			if(_tmpCloud == null)
			{
				ActivationErrorCount();
				continue;
			}
			
			_tmpCloud.MoveAndUpdate(distance);
			_tmpCloud.RenderPosition();
			
		}
		
		fireballFieldManager.InitSearch();
		while(fireballFieldManager.IsLeftNextObject())
		{
			_tmpFireball = (Fireball)fireballFieldManager.GetNextFieldObject();
			
			if(_tmpFireball == null)
			{
				ActivationErrorCount();
				continue;
			}
			
			_tmpFireball.MoveAndUpdate(distance);
			_tmpFireball.RenderPosition();
			
		}
		
		effectFieldManager.InitSearch();
		while(effectFieldManager.IsLeftNextObject())
		{
			_tmpEffect = (Effect)effectFieldManager.GetNextFieldObject();
			
			if(_tmpEffect == null)
			{
				ActivationErrorCount();
				continue;
			}
			
			_tmpEffect.MoveAndUpdate(distance);
			_tmpEffect.RenderPosition();
			
		}
		
		effect3DFieldManager.InitSearch();
		while(effect3DFieldManager.IsLeftNextObject())
		{
			_tmpParticle3D = (Particle3D)effect3DFieldManager.GetNextFieldObject();
			
			if(_tmpParticle3D == null)
			{
				ActivationErrorCount();
				continue;
			}
			
			_tmpParticle3D.MoveAndUpdate(distance);
			_tmpParticle3D.RenderPosition();
			
		}
		
		labelFieldManager.InitSearch();
		while(labelFieldManager.IsLeftNextObject())
		{
			_tmpFieldLabel = labelFieldManager.GetNextFieldLabel();
			
			if(_tmpFieldLabel == null)
			{
				ActivationErrorCount();
				continue;
			}
			
			_tmpFieldLabel.MoveAndUpdate(distance);
			_tmpFieldLabel.RenderPosition();
			
		}
		
		// The all-kill ends on time, and its effect is hidden and parked off-screen.
		if(isAllKilling == true && allKillingEndTime < Time.time)
		{
			isAllKilling.Set(false);
			allKillingEndTime = 0.0f;
			
			allKillEffect.gameObject.SetActive(false);
			
			allKillEffect.x = -1000;
			allKillEffect.y = -1000;
			allKillEffect.RenderPosition();
		}
		
		EffectManager.GetInstance().RefreshSnowEmitterSpeed();
		
		//FALLING
		if(player.isDied == false && playStatus != Main.STATUS_INTRO)
		{
			
			//DEATH
			if(player.y < -200)
			{
				// Falling below y -200 or being pushed left past x -180 first tries StartBreath;
				// only if that fails does the player die.
				if(player.StartBreath())
				{
					player.y = -200;
					
					// A breath clears shields unless the player has an evolved vehicle and the
					// shield-saving flag is set.
					if(PlayerInfo.GetInstance().GetEvolutionVehicleLevel() == 0 || 
						PlayerInfo.GetInstance().isSaveShieldInBreath == false )
					{
						itemStatusManager.StopShieldAllGrade();
					}
				}
				else
				{
					if( player.isDash == false && player.isDied == false)
					{
						PlayerInfo.GetInstance().WriteLog("DIE_FALL", GameData.GetDistance());
					}
					
					player.isDieDownFall = true;
					GameData.number_TryPlayerDie++;
					player.Die();
				}
			}
			else if(player.x < -180)
			{
				// During fever a bump just puts the player back at x 100, except while a tornado
				// death is under way.
				if( (bool)itemStatusManager.isFever &&  player.isTornadoDying == false &&
					player.isTornadoDie == false )
				{
					player.x = 100;
				}
				else
				{
					if(player.StartBreath())
					{
						player.x = -250;
						player.vehicleObject.x = player.x;
						
						if(PlayerInfo.GetInstance().GetEvolutionVehicleLevel() == 0|| 
							PlayerInfo.GetInstance().isSaveShieldInBreath == false )
						{
							itemStatusManager.StopShieldAllGrade();
						}
					}
					else
					{
						player.x = -250;
						player.vehicleObject.x = player.x;
						
						if( player.isDash == false && player.isDied == false)
						{
							PlayerInfo.GetInstance().WriteLog("DIE_BUMP", GameData.GetDistance());
						}
						
						player.isDieLeftFall = true;
						GameData.number_TryPlayerDie++;
						player.Die();
					}
				}
			}
			else
			{
				// Hard ceiling: above raw distance 100,000,000 the run ends, with item effects
				// stopped.
				if(distance > 100000000)
				{
				
					itemStatusManager.StopAllItemEffects();
						
					GameData.number_TryPlayerDie++;
					player.Die();
				}
			}
		}
		
		isCompleteProcess.Set(true);
	}
	
	/// <summary>
	/// Counts null pool entries over a run. The sixth stops time and quits the application.
	/// </summary>
	public void ActivationErrorCount()
	{
		_errorCount++;
		
		if(_errorCount > 5)
		{
			
			Time.timeScale = 0;
			TalkingDataGA.OnEnd();
			Application.Quit();
		}
	}
	
	int[] fieldItems;
	
	bool returnValue1 = false;
	int _i_tmp2;
	
	int posData;
	float posGroup;
	
	int targetCoinIndex;
	
	int bigstarindex;
	
	/// <summary>
	/// Spawns one tile's coins and items and returns whether any were made. Each positive entry of
	/// mapItemData is an item code at a slot. Slot % 4 picks left or right (x ∓ 20) and upper or
	/// lower row, and slot / 4 moves the row down by 120. Slot 6 is left, lower row, group 1: y =
	/// 565 - 120 = 445, with its group position 60 above at 505.
	/// </summary>
	bool CreateFieldItem(int laneIndex_p, int mapIndex_p)
	{	
		returnValue1 = false;
		
		fieldItems = mapItemData[mapIndex_p];
		
		if(fieldItems != null)
		{
			for(_i_tmp2 = 0; _i_tmp2<fieldItems.Length; _i_tmp2++)
			{
				if(fieldItems[_i_tmp2] > 0)
				{
					
					returnValue1 = true;
					
					_tmpCoin = (Coin)coinFieldManager.GetNewObject();
					
					posData = _i_tmp2 % 4;
					posGroup = _i_tmp2 / 4;
					
					// Key shared by the coins of one tile and row group; tile 37, group 1 gives
					// 3710. bigStarList counts them, so each coin gets its running position within
					// that group.
					bigstarindex = mapIndex_p*100+((int)posGroup)*10;
					
					
					switch(posData)
					{
					case 0:
						_tmpCoin.x = lands[laneIndex_p].x - 20;
						_tmpCoin.y = 625.0f - 120*posGroup;
						
						_tmpCoin.Init(fieldItems[_i_tmp2], _tmpCoin.x, _tmpCoin.y, (float)distance, false);
						_tmpCoin.SetGroupPos(lands[laneIndex_p].x, _tmpCoin.y-60);
						break;
					case 1:
						_tmpCoin.x = lands[laneIndex_p].x + 20;
						_tmpCoin.y = 625.0f - 120*posGroup;
						
						_tmpCoin.Init(fieldItems[_i_tmp2], _tmpCoin.x, _tmpCoin.y, (float)distance, false);
						_tmpCoin.SetGroupPos(lands[laneIndex_p].x, _tmpCoin.y-60);
						break;
					case 2:
						_tmpCoin.x = lands[laneIndex_p].x - 20;
						_tmpCoin.y = 565.0f - 120*posGroup;
						
						_tmpCoin.Init(fieldItems[_i_tmp2], _tmpCoin.x, _tmpCoin.y, (float)distance, false);
						_tmpCoin.SetGroupPos(lands[laneIndex_p].x, _tmpCoin.y+60);
						break;
					case 3:
						_tmpCoin.x = lands[laneIndex_p].x + 20;
						_tmpCoin.y = 565.0f - 120*posGroup;
						
						_tmpCoin.Init(fieldItems[_i_tmp2], _tmpCoin.x, _tmpCoin.y, (float)distance, false);
						_tmpCoin.SetGroupPos(lands[laneIndex_p].x, _tmpCoin.y+60);
						break;
					}
					
					if(itemStatusManager.bigStarList.ContainsKey( (float)bigstarindex ) == false)
					{
						itemStatusManager.bigStarList.Add((float)bigstarindex, 0);
					}
					
					_tmpCoin.bigStarIndex = itemStatusManager.bigStarList[ bigstarindex ];
					itemStatusManager.bigStarList[ bigstarindex ] ++;
					
					
					// A coin joins the current coin group, resets the group's fail flag if the
					// group is new, and refreshes its time so the slot is not treated as stale.
					if(_tmpCoin.IsCoin())
					{
						if(coinGroupNums[coinGroupNumIndex] == 0)
						{
							coinGroupFails[coinGroupNumIndex] = false;
						}
						_tmpCoin.itemGroup = coinGroupNumIndex;
						coinGroupNums[coinGroupNumIndex] ++;
						coinGroupLastTime[coinGroupNumIndex] = Time.time;
					}
					
					// The sky pet follows coin rows. When any slot pair (0-1, 2-3, 4-5, 6-7) has
					// had two coins, the pet moves to a random height from 415 to 619 and all pair
					// counts restart. Slots 8 and up are not counted.
					if(petSky.isReady == true)
					{
						
						targetCoinIndex = -1; //정확하게 코인의 트리거 부분에서 처리되지 않고 현재 생성 부분에서 처리 경계를 고려하지 않고 flash idx를 잡음
						
						
						if(_i_tmp2 == 0 || _i_tmp2 == 1)
						{
							targetCoinIndex = 0;
						}
						else if(_i_tmp2 == 2 || _i_tmp2 == 3)
						{
							targetCoinIndex = 1;
						}
						else if(_i_tmp2 == 4 || _i_tmp2 == 5)
						{
							targetCoinIndex = 2;
						}
						else if(_i_tmp2 == 6 || _i_tmp2 == 7)
						{
							targetCoinIndex = 3;
						}
						
						if(targetCoinIndex > -1)
						{
							_airCoinCount[targetCoinIndex] ++;
							
							if(_airCoinCount[targetCoinIndex] >= 2)
							{
								petSky.SetTargetY(UnityEngine.Random.Range(415, 620), 1.0f);
								
								_airCoinCount[0] = 0;
								_airCoinCount[1] = 0;
								_airCoinCount[2] = 0;
								_airCoinCount[3] = 0;
							}
						}
					}
				}
			}
		}
		
		return returnValue1;
	}

	float IsLandingFootHold_landY;
	float[] hurdleVal;
	string hurdleType;
	/// <summary>
	/// True when the right-edge tile has a foothold, the player is not dashing, and the player's y
	/// is above the foothold but no more than 80 above it (140 when big). IsLandingFootHold2 does
	/// the same for the left-edge tile. Both read the indices ManageMotion set this frame.
	/// </summary>
	bool IsLandingFootHold()
	{
		if(mapFootHoldData[checkLandIndex] > -9 && player.isDash == false)
		{
			if(player.isBig == true)
			{
				IsLandingFootHold_landY = mapFootHoldData[checkLandIndex] + 120 + 20;
			}
			else
			{
				IsLandingFootHold_landY = mapFootHoldData[checkLandIndex] + 60 + 20;
			}
			
			
			if(IsLandingFootHold_landY >= player.y && mapFootHoldData[checkLandIndex] < player.y)
			{
				return true;
			}
		}
		
		return false;
	}
	
	bool IsLandingFootHold2()
	{
		if(mapFootHoldData[checkLandIndex_spare] > -9 && player.isDash == false)
		{
			if(player.isBig == true)
			{
				IsLandingFootHold_landY = mapFootHoldData[checkLandIndex_spare] + 120 + 20;
			}
			else
			{
				IsLandingFootHold_landY = mapFootHoldData[checkLandIndex_spare] + 60 + 20;
			}
			
			
			if(IsLandingFootHold_landY >= player.y && mapFootHoldData[checkLandIndex_spare] < player.y)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Wing coin with a per-profile chance: Random.Range(0, 100) below GetWingCoinPercent, so a
	/// percent of 25 spawns it a quarter of the time. Every wing coin here uses item code 30.
	/// </summary>
	public void CreateFieldWingCoin(float x_p, float y_p)
	{
		if(UnityEngine.Random.Range(0, 100)  < PlayerInfo.GetInstance().GetWingCoinPercent())
		{
			_tmpCoin = (Coin)coinFieldManager.GetNewObject();
			_tmpCoin.Init(30, x_p, y_p, (float)distance);
		}
	}
	
	/// <summary>
	/// Same chance roll, but passes Init the extra false argument that map coins also use.
	/// </summary>
	public void CreateFieldWingCoinFixedPos(float x_p, float y_p)
	{
		if(UnityEngine.Random.Range(0, 100)  < PlayerInfo.GetInstance().GetWingCoinPercent())
		{
			_tmpCoin = (Coin)coinFieldManager.GetNewObject();
			_tmpCoin.Init(30, x_p, y_p, (float)distance, false);
		}
	}
	
	/// <summary>
	/// Always spawns, unlike the two methods above, and turns the coin into a flying coin of the
	/// given type. The big-star event calls it with type 40.
	/// </summary>
	public void CreateFieldWingCoin(float x_p, float y_p, int coinType_p)
	{
		_tmpCoin = (Coin)coinFieldManager.GetNewObject();
		_tmpCoin.Init(30, x_p, y_p, (float)distance);
		
		_tmpCoin.SetFlyCoin(coinType_p);
	}
	
	/// <summary>
	/// After the chance roll, a positive type adds a second, flying coin at the same spot.
	/// </summary>
	public void CreateFieldWingCoinWithRainBow(float x_p, float y_p, int coinType_p)
	{
		if(UnityEngine.Random.Range(0, 100)  < PlayerInfo.GetInstance().GetWingCoinPercent())
		{
			_tmpCoin = (Coin)coinFieldManager.GetNewObject();
			_tmpCoin.Init(30, x_p, y_p, (float)distance);
			
			if(coinType_p > 0)
			{
				_tmpCoin = (Coin)coinFieldManager.GetNewObject();
				_tmpCoin.Init(30, x_p, y_p, (float)distance);
				_tmpCoin.SetFlyCoin(coinType_p);
			}
		}
	}
	
	float CreateFieldHurdle_goldenMonsterPercentMultiple = 0;
	Xfloat hurdleTypePercent = new Xfloat(0);
	/// <summary>
	/// Spawns one tile's hurdle from mapHurdleData. Nothing spawns during fever or hurdle lock, and
	/// since the tile is already marked used it never gets one later. The first value picks the
	/// kind: below 100, boxes, monsters and tornado (2 uses the two-floor pool, 4 is the tornado,
	/// others use the one-floor pool); below 300 icevolt; below 400 cloud; below 500 fireball, or a
	/// moving tornado for 402; below 600 spring. An optional second value is a row height: 90 + 120
	/// × row, plus an offset.
	/// </summary>
	void CreateFieldHurdle(int laneIndex_p, int mapIndex_p)
	{
		
		if(itemStatusManager.isFever == true || itemStatusManager.isHurdleLockOn == true)
		{
			return;
		}
		
		if(mapHurdleData[mapIndex_p] != null)
		{
			hurdleVal = mapHurdleData[mapIndex_p];
			
			// Golden odds in percent are a speed-based step times the pet multiplier, plus the
			// character bonus.
			CreateFieldHurdle_goldenMonsterPercentMultiple = PlayerInfo.GetInstance().GetGoldenMonsterPercentMultipleFromPet();
			int charAbilityPercentPlus=(int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_goldenMonsterPercentPlus;
			if(hurdleVal[0]>0)
			{
				if(hurdleVal[0]<100)
				{
					if(hurdleVal[0]==2)
					{
						//2칸 호밀박스
						_tmpHurdle = (Hurdle)hurdle2fFieldManager.GetNewObject();
					}
					else if( hurdleVal[0] == 4 )
					{
						//토네이도
						_tmpHurdle = (Hurdle)tornadoFieldManager.GetNewObject();
					}
					else
					{
						//1칸 호밀박스
						_tmpHurdle = (Hurdle)hurdle1fFieldManager.GetNewObject();
					}
					
					
					
					if( hurdleVal[0] == 4 )
					{
						//토네이도
						_tmpHurdle.Init(lands[laneIndex_p].x, distance, "tornado");
						_tmpHurdle.InitScore(50);
						
						// Without a row the tornado sits 430 above its tile. With a row, a level-2
						// tile adds 330 to the row height and other tiles add 270.
						if(hurdleVal.Length==1)
						{
							_tmpHurdle.y = lands[laneIndex_p].y + 430;
						}
						else
						{
							if(mapData[mapIndex_p]==2)
							{
								_tmpHurdle.y = 90 + hurdleVal[1]*120 + 330;
							}
							else
							{
								_tmpHurdle.y = 90 + hurdleVal[1]*120 + 270;
							}
						}
						
					}
					else
					{
						//Golden Monster
						//박스는 제외 몬스터만 해당.(1~9의 수)
						//Tornado는 위쪽에서 별개 처리 되므로 14가 미진입
						
						if(_stageNumber == 3)
						{
							// Stage 3 steps are 0, 3 and 4 by speed level. At top speed they
							// become 5, 6 or 7 as raw distance passes 450000 and then 600000.
							if(player.baseSpeed<speedLevels[2])
							{
								hurdleTypePercent = 0 * CreateFieldHurdle_goldenMonsterPercentMultiple + charAbilityPercentPlus;
							}
							else if(player.baseSpeed<speedLevels[3])
							{
								hurdleTypePercent = 3 * CreateFieldHurdle_goldenMonsterPercentMultiple + charAbilityPercentPlus;
							}
							else if(player.baseSpeed<speedLevels[4])
							{
								hurdleTypePercent = 4 * CreateFieldHurdle_goldenMonsterPercentMultiple + charAbilityPercentPlus;
							}
							else
							{
								if(distance > 1200*500)
								{
									hurdleTypePercent = 7 * CreateFieldHurdle_goldenMonsterPercentMultiple + charAbilityPercentPlus;
								}
								else if(distance > 900*500)
								{
									hurdleTypePercent = 6 * CreateFieldHurdle_goldenMonsterPercentMultiple + charAbilityPercentPlus;
								}
								else
								{
									hurdleTypePercent = 5 * CreateFieldHurdle_goldenMonsterPercentMultiple + charAbilityPercentPlus;
								}
							}
							
							
							if(UnityEngine.Random.Range(0, 100) < hurdleTypePercent)
							{
								//Golden Monster
								hurdleType = "golden";
							}
							else
							{
								//Normal Monster
								hurdleType = "normal";
							}
						}
						else
						{
							// Outside stage 3, trace: baseSpeed 1150 lies in [1100, 1200), so the
							// step is 3. With multiplier 1 and bonus 2 the odds are 5, so rolls 0
							// to 4 make the monster golden.
							if(player.baseSpeed<speedLevels[1])
							{
								hurdleTypePercent = 0 * CreateFieldHurdle_goldenMonsterPercentMultiple + charAbilityPercentPlus;
							}
							else if(player.baseSpeed<speedLevels[2])
							{
								hurdleTypePercent = 0 * CreateFieldHurdle_goldenMonsterPercentMultiple + charAbilityPercentPlus;
							}
							else if(player.baseSpeed<speedLevels[3])
							{
								hurdleTypePercent = 3 * CreateFieldHurdle_goldenMonsterPercentMultiple + charAbilityPercentPlus;
							}
							else if(player.baseSpeed<speedLevels[4])
							{
								hurdleTypePercent = 3 * CreateFieldHurdle_goldenMonsterPercentMultiple + charAbilityPercentPlus;
							}
							else
							{
								hurdleTypePercent = 4 * CreateFieldHurdle_goldenMonsterPercentMultiple + charAbilityPercentPlus;
							}
							
							
							if(UnityEngine.Random.Range(0, 100) < hurdleTypePercent)
							{
								//Golden Monster
								hurdleType = "golden";
							}
							else
							{
								//Normal Monster
								hurdleType = "normal";
							}
						}
						
						// The animation name is the kind, the stage and the monster number (code
						// minus 1), with an _attack suffix in attack mode; code 1 on stage 2 gives
						// normal2_0.
						if(epi.GAME_DATA.isThanksGivingMonster)
						{
							_tmpHurdle.Init(lands[laneIndex_p].x, distance, hurdleType+"6_"+((int)hurdleVal[0]-1));
						}
						else if (Player.GameType != 0)
						{
	                        //몬스터.
	                        _tmpHurdle.Init(lands[laneIndex_p].x, distance, hurdleType + _stageNumber + "_" + ((int)hurdleVal[0] - 1) + "_attack");
	                    }
	                    else 
						{
							_tmpHurdle.Init(lands[laneIndex_p].x, distance, hurdleType+_stageNumber+"_"+((int)hurdleVal[0]-1));
						}
						
						// Golden monsters score 100; tornadoes score 50.
						if(hurdleType == "golden")
						{
							_tmpHurdle.InitScore(100);
						}
						
						//몬스터...
						if(epi.GAME_DATA.isThanksGivingMonster)
						{
							_tmpHurdle.ani.Play(hurdleType+"4_"+(hurdleVal[0]-1));
						}
						else if (Player.GameType != 0)
						{
	                        _tmpHurdle.ani.Play(hurdleType + _stageNumber + "_" + (hurdleVal[0] - 1) + "_attack");
	                    }
	                    else 
						{
							_tmpHurdle.ani.Play(hurdleType+_stageNumber+"_"+(hurdleVal[0]-1));
						}
						
						if(hurdleVal.Length==1)
						{
							_tmpHurdle.y = lands[laneIndex_p].y + 430;
						}
						else
						{
							if(mapData[mapIndex_p]==2)
							{
								_tmpHurdle.y = 90 + hurdleVal[1]*120 + 330;
							}
							else
							{
								_tmpHurdle.y = 90 + hurdleVal[1]*120 + 270;
							}
						}
						
					}
				}
				else if(hurdleVal[0]<300)
				{
					_tmpHurdle = (Hurdle)icevoltFieldManager.GetNewObject();
					_tmpHurdle.Init(lands[laneIndex_p].x, distance, "icevolt");
					_tmpHurdle.y = lands[laneIndex_p].y + 330 + 90 - 160;
				}
				else if(hurdleVal[0]<400)
				{
					_tmpCloud = (Cloud)cloudFieldManager.GetNewObject();
					_tmpCloud.Init(lands[laneIndex_p].x, distance);
					_tmpCloud.y = 90 + hurdleVal[1]*120;
				}
				else if(hurdleVal[0]<500)
				{
					if(hurdleVal[0]==402)
					{	//토네이도
						_tmpHurdle = (Hurdle)tornadoFieldManager.GetNewObject();
						_tmpHurdle.Init(lands[laneIndex_p].x, distance, "tornado");
						_tmpHurdle.InitScore(50);
						
						if(hurdleVal.Length==1)
						{
							_tmpHurdle.y = lands[laneIndex_p].y + 430;
						}
						else
						{
							if(mapData[mapIndex_p]==2)
							{
								_tmpHurdle.y = 90 + hurdleVal[1]*120 + 330;
							}
							else
							{
								_tmpHurdle.y = 90 + hurdleVal[1]*120 + 270;
							}
						}
						
						_tmpHurdle.SetTornadoMoving();
					}
					else
					{
						_tmpFireball = (Fireball)fireballFieldManager.GetNewObject();
						_tmpFireball.Init(lands[laneIndex_p].x, distance);
						_tmpFireball.y = 90 + hurdleVal[1]*120;
					}
					
				}
				else if(hurdleVal[0]<600)
				{
					_tmpHurdle = (Hurdle)hurdle1fFieldManager.GetNewObject();
					_tmpHurdle.Init(lands[laneIndex_p].x, distance, "spring");
					_tmpHurdle.y = 90 + hurdleVal[1]*120 + 330;
				}
			}
		}
		
	}
	/// <summary>
	/// Without a depth, the effect takes the z of the pool's template.
	/// </summary>
	public Effect CreateFieldEffect(string type_p, float x_p, float y_p)
	{
		return CreateFieldEffect(type_p, x_p, y_p, effectFieldManager.targetObject.transform.localPosition.z);
	}
	
	/// <summary>
	/// Pooled effect tied to the current distance, so it scrolls with the field.
	/// </summary>
	public Effect CreateFieldEffect(string type_p, float x_p, float y_p, float depth_p)
	{
		
		_tmpEffect = (Effect)effectFieldManager.GetNewObject();
		_tmpEffect.Init(type_p, x_p, y_p, distance, depth_p);
		
		return _tmpEffect;
	}
	
	public Particle3D CreateFieldParticle(string type_p, float x_p, float y_p, float z_p)
	{
		_tmpParticle3D = (Particle3D)effect3DFieldManager.GetNewObject();
		_tmpParticle3D.Init(type_p, x_p, y_p, z_p, distance);
		
		return _tmpParticle3D;
	}

	/// <summary>
	/// Labels default to a random offset of 60 to 74 to the right and 20 to 34 up.
	/// </summary>
	public FieldLabel CreateFieldLabel(string text_p, float x_p, float y_p, string subText_p = null)
	{
		return CreateFieldLabel(text_p, x_p, y_p, true, subText_p);
	}
	
	public FieldLabel CreateFieldLabel(string text_p, float x_p, float y_p, bool isRandomPos_p, string subText_p)
	{
		if(isRandomPos_p == true)
		{
			x_p += UnityEngine.Random.Range(60, 75);
			y_p += UnityEngine.Random.Range(20, 35);
		}

		return CreateFieldLabel(text_p, x_p, y_p, labelFieldManager.targetLabel.z, subText_p);
	}
	
	/// <summary>
	/// At performance level 1 no label is made during a dash and null is returned, so callers must
	/// handle null.
	/// </summary>
	public FieldLabel CreateFieldLabel(string text_p, float x_p, float y_p, float depth_p, string subText_p)
	{
		if(Options.staticPerformanceLevel == 1 && player.isDash == true)
		{
			return null;
		}
		
		_tmpFieldLabel = labelFieldManager.GetNewObject();
		_tmpFieldLabel.Init(text_p, x_p, y_p, distance, depth_p, subText_p);
		return _tmpFieldLabel;
	}
	
	Vector3 _backgroundPosVector = new Vector3(0, 158, 0);
	
	/// <summary>
	/// Swaps the backdrop art only on frames where ManageGameData saw a speed rise: up to 1000
	/// gives depth _0, up to 1200 gives _1, above that _2. The backdrop scrolls at a fifth of
	/// distance and wraps every 1459 units; distance 10000 gives 2000 % 1459 = 541, so x = -541.
	/// </summary>
	public void UpdateBackground()
	{
		if(player == null)
		{
			return;
		}
		if(_isSpeedUp == true)
		{
			_isChangeBackgroundColor = true;
		}
		else
		{
			_isChangeBackgroundColor = false;
		}
		
		if(_isChangeBackgroundColor == true)
		{
			if(player.baseSpeed <= speedLevels[0])
			{
				bgObjects[0].ani.Play("depth"+_stageNumber+"_0");
			}
			else if(player.baseSpeed <= speedLevels[1])
			{
				bgObjects[0].ani.Play("depth"+_stageNumber+"_0");
			}
			else if(player.baseSpeed <= speedLevels[2])
			{
				bgObjects[0].ani.Play("depth"+_stageNumber+"_1");
			}
			else if(player.baseSpeed <= speedLevels[3])
			{
				bgObjects[0].ani.Play("depth"+_stageNumber+"_1");
			}
			else
			{
				bgObjects[0].ani.Play("depth"+_stageNumber+"_2");
			}
		}
		
		_backgroundPosVector.x = -((float)distance*0.2f%1459);
		
		background.localPosition = _backgroundPosVector;
	}
	
	/// <summary>
	/// True when the profile holds at least one of the ready item at index_p.
	/// </summary>
	public bool IsReadyItem(int index_p)
	{
		int itemNum = (int)PlayerInfo.GetInstance().readyItems[index_p];
		
		if(itemNum > 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	MapDataArray _tmpMapDataArray;
	/// <summary>
	/// Splices the fever chunk into the map lists just past the last visible tile (mapStartIndex +
	/// lands.Length), so tiles on screen keep their data. isUseFieldItem and mapMiddleData are only
	/// appended to; this stays consistent because no tile from the insertion point onward has been
	/// marked used yet. Returns mapStartIndex plus chunk length minus 6; for example, 200 + 40 - 6
	/// = 234.
	/// </summary>
	public int InsertFeverMap()
	{
		
		_tmpMapDataArray = mapDataList.getFeverData();
		
		//mapStartIndex.Get() + lands.Length 현재 InsertPos 파악
		mapSpeedData.InsertRange( (int)mapStartIndex + lands.Length, _tmpMapDataArray.mapSpeedDatas );
		
		mapFootHoldData.InsertRange( (int)mapStartIndex + lands.Length, _tmpMapDataArray.mapFootHoldDatas );
		mapData.InsertRange((int)mapStartIndex + lands.Length, _tmpMapDataArray.mapDatas );
		mapItemData.InsertRange( (int)mapStartIndex + lands.Length, _tmpMapDataArray.mapItemDatas );
		mapHurdleData.InsertRange( (int)mapStartIndex + lands.Length, _tmpMapDataArray.mapHurdleDatas );
			
		
		while(isUseFieldItem.Count < mapData.Count)
		{
			isUseFieldItem.Add( false );
			mapMiddleData.Add(mapMiddleData.Count % 3);
		}
		
		return (int)mapStartIndex + _tmpMapDataArray.mapDatas.Count-6;
	}
	
	/// <summary>
	/// Same splice as InsertFeverMap, using the super fever chunk.
	/// </summary>
	public int InsertSuperFeverMap()
	{
		_tmpMapDataArray = mapDataList.getSuperFeverData();
		
		//mapStartIndex.Get() + lands.Length 현재 InsertPos 파악
		mapSpeedData.InsertRange( (int)mapStartIndex + lands.Length, _tmpMapDataArray.mapSpeedDatas );
		
		mapFootHoldData.InsertRange( (int)mapStartIndex + lands.Length, _tmpMapDataArray.mapFootHoldDatas );
		mapData.InsertRange((int)mapStartIndex + lands.Length, _tmpMapDataArray.mapDatas );
		mapItemData.InsertRange( (int)mapStartIndex + lands.Length, _tmpMapDataArray.mapItemDatas );
		mapHurdleData.InsertRange( (int)mapStartIndex + lands.Length, _tmpMapDataArray.mapHurdleDatas );
			
		
		while(isUseFieldItem.Count < mapData.Count)
		{
			isUseFieldItem.Add( false );
			mapMiddleData.Add(mapMiddleData.Count % 3);
		}
		
		return (int)mapStartIndex + _tmpMapDataArray.mapDatas.Count-6;
	}
	
	/// <summary>
	/// Same splice as InsertFeverMap, using the daisy fever chunk.
	/// </summary>
	public int InsertDaisyFeverMap()
	{
		_tmpMapDataArray = mapDataList.getDaisyFeverData();
		
		//mapStartIndex.Get() + lands.Length 현재 InsertPos 파악
		mapSpeedData.InsertRange( (int)mapStartIndex + lands.Length, _tmpMapDataArray.mapSpeedDatas );
		
		mapFootHoldData.InsertRange( (int)mapStartIndex + lands.Length, _tmpMapDataArray.mapFootHoldDatas );
		mapData.InsertRange((int)mapStartIndex + lands.Length, _tmpMapDataArray.mapDatas );
		mapItemData.InsertRange( (int)mapStartIndex + lands.Length, _tmpMapDataArray.mapItemDatas );
		mapHurdleData.InsertRange( (int)mapStartIndex + lands.Length, _tmpMapDataArray.mapHurdleDatas );
			
		
		while(isUseFieldItem.Count < mapData.Count)
		{
			isUseFieldItem.Add( false );
			mapMiddleData.Add(mapMiddleData.Count % 3);
		}
		
		return (int)mapStartIndex + _tmpMapDataArray.mapDatas.Count-6;
	}
	
	/// <summary>
	/// Backgrounding the app during play opens the pause screen. OnApplicationFocus does the same
	/// when focus is lost.
	/// </summary>
	void OnApplicationPause(bool flag)
	{
		if(flag == true && playStatus == Main.STATUS_PLAY)
		{
			UIManager.GetInstance().Pause();
		}
	}
	
	void OnApplicationFocus(bool flag)
	{ 
		if(flag == false && playStatus == Main.STATUS_PLAY)
		{
			UIManager.GetInstance().Pause();
		}
	}

    /// <summary>
    /// Ends the TalkingDataGA session and quits at once, the same exit ActivationErrorCount takes
    /// after too many null objects.
    /// </summary>
    public void SuspendGameOutByCheat()
    {
        TalkingDataGA.OnEnd();
        Application.Quit();
    }
}
