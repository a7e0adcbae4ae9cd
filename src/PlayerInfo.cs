/*
 * Keeps the player's profile as one scene component: money and gold balances, unlocked characters,
 * rides and pets with their levels, the chosen loadout, run records, and the built-in tables of
 * rune stones, lucky potions, character abilities, grades and pet perks. Awake stores the instance
 * that GetInstance returns and calls Init, which resets state and rebuilds those tables.
 * LoadLocalDatas then reads the saved profile from PlayerPrefs once, and many changes end with
 * SaveLocalDatas writing it back. RefreshFromServerDatas folds in the game server's balance
 * changes and the pets and rides it holds, but only after the local load. ResetGameStartingStatus
 * copies the selection into the nowPlaying fields that the in-run bonus getters read, and a
 * separate group of methods keeps monthly and daily spending totals under derived PlayerPrefs keys
 * and asks a payment server in a coroutine whether a purchase may go ahead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using LitJson;

public class PlayerInfo : MonoBehaviour
{
    public const int NUM_TOTAL_CHARS = 11;
    /// <summary>
    /// Sets the length of unlockVehicles, vehicleLevels and vehicleEvolutionLevels. Those arrays
    /// are indexed by GetRideNum(code) - 1, so a ride code whose number is above this value would
    /// index past the end; adding RIDE23 means raising this constant too.
    /// </summary>
    public const int NUM_TOTAL_RIDES = 22;

    /// <summary>
    /// Character codes are compared as plain strings: they are the keys of charAbillityDic,
    /// gradeDic, unlockCharsDic and characterLevels, and the value saved under the "type"
    /// PlayerPrefs key. Code that picks a character should use these constants rather than building
    /// the string itself.
    /// </summary>
    public const string TYPE_CHLOE = "CHAR1";					//Chloe(Start 基本角色）
    public const string TYPE_STELLA = "CHAR2";					//Stella(Legendary 2) 精灵公主	
    public const string TYPE_LEO = "CHAR3";						//Leo(Legendary3 ) 小怪物	
    public const string TYPE_KYLIE = "CHAR4";					//Kylie(Elite1 ) 战士少女		
    public const string TYPE_LUKE = "CHAR5";					//Luke (Elite2 )	瑞士卫士
    public const string TYPE_PSY = "CHAR6";						//Psy (Rare2 )	滴水蜥蜴人
    public const string TYPE_SANDARA = "CHAR7";					//Sandara (Rare3 )	木耳
    public const string TYPE_GD = "CHAR8";						//G (Rare4 )	怪人
    public const string TYPE_SCARLETT = "CHAR9";				//Scarlett (Elite3) 酷女孩
    public const string TYPE_LILY = "CHAR10";					//Lily (Elite4) 小熊少女
    public const string TYPE_DAISY = "CHAR11";					//Daisy (Elite5)	 小妖精
    public const string TYPE_CHLOE2 = "CHAR12";					//Rare1
    public const string TYPE_CHRIS = "CHAR13";					//Evvi（Limited Character） 闪闪发光的恶魔小孩
    /// <summary>
    /// Equal to the empty string, which is what SelectVehicleNone stores in vehicle. The checks in
    /// this class compare vehicle against string.Empty to mean no ride, and GetVehicleLevel returns
    /// 0 for it.
    /// </summary>
    public const string TYPE_VEHICLE_NONE = "";					// 载具code - 取消选择
    /// <summary>
    /// Ride codes are "RIDE" followed by a number. GetRideNum strips the prefix and parses the
    /// rest, and that number minus one is the slot in every per-ride array, so new ride codes must
    /// keep this shape.
    /// </summary>
    public const string TYPE_VEHICLE_FENRIR = "RIDE1";			//芬里尔  
    public const string TYPE_VEHICLE_UNICON = "RIDE2";			//独角兽
    public const string TYPE_VEHICLE_GRIFFIN = "RIDE3";			//獅鷲
    public const string TYPE_VEHICLE_WHITETIGER = "RIDE4";		//白虎
    public const string TYPE_VEHICLE_FAUN = "RIDE5";			//牧神
    public const string TYPE_VEHICLE_DRAGON = "RIDE6";			//龙
    public const string TYPE_VEHICLE_PEGASUS = "RIDE7";			//天马	
    public const string TYPE_VEHICLE_SKYLION = "RIDE8";			//空狮
    public const string TYPE_VEHICLE_AXEBEAK = "RIDE9";			//战斧屠喙鹦
    public const string TYPE_VEHICLE_SMILODON = "RIDE10";		//剑齿虎T恤
    public const string TYPE_VEHICLE_ELK = "RIDE11";			//灰熊 
    public const string TYPE_VEHICLE_MANTICORE = "RIDE12";		//安库
    public const string TYPE_VEHICLE_HIPPOGRIFF = "RIDE13";		//兽鹫
    public const string TYPE_VEHICLE_HELLDOG = "RIDE14";		//地狱猎犬 
    public const string TYPE_VEHICLE_GOOMIHO = "RIDE15";		//九尾狐
    public const string TYPE_VEHICLE_BLACKDRAGON = "RIDE16";	//黑龙
    public const string TYPE_VEHICLE_BLUEDRAGON = "RIDE17";		//蓝龙
    public const string TYPE_VEHICLE_BONEDRAGON = "RIDE18";		//骨龙
    public const string TYPE_VEHICLE_GREENDRAGON = "RIDE19";	//绿龙
    public const string TYPE_VEHICLE_STARRUDOLPH = "RIDE20";	//星伦
    public const string TYPE_VEHICLE_MOONRUDOLPH = "RIDE21";	//默悠
    public const string TYPE_VEHICLE_SKYHORSE = "RIDE22";		//天马（夏天版）
    /// <summary>
    /// An empty pet code; SelectPet given an empty code clears a slot instead of equipping a pet.
    /// </summary>
    public const string TYPE_PET_NONE = "";						// 伴侣code - 取消选择
    /// <summary>
    /// Deco tier thresholds. TransformDecoLevel and the GetDeco*Level methods compare against
    /// DECOLEVEL2 and DECOLEVEL3 but use the literal 5 for the first boundary, so changing
    /// DECOLEVEL1 alone does not move that boundary.
    /// </summary>
    public const int DECOLEVEL1 = 5;
    /// <summary>
    /// Besides being a tier threshold, DECOLEVEL2 is the number each date character is XORed with
    /// when the payment total keys are built, so changing it renames those keys and totals already
    /// stored under the old names are no longer found.
    /// </summary>
    public const int DECOLEVEL2 = 15;
    /// <summary>
    /// The top tier threshold, and also the level that full level-up purchases, try mode and the
    /// PSY, SANDARA and GD unlocks use. Any level of 25 or more maps to deco tier 3.
    /// </summary>
    public const int DECOLEVEL3 = 25;
    /// <summary>
    /// Log labels. WriteLog appends whatever label it receives verbatim, followed by ':' and the
    /// distance, so these strings appear as they are in the run log that ResetGameStartingStatus
    /// clears.
    /// </summary>
    public const string LOG_DIE_FALL = "DIE_FALL";
    public const string LOG_DIE_BUMP = "DIE_BUMP";
    public const string LOG_DIE_MONSTER = "DIE_MONSTER";
    public const string LOG_DIE_FIREBALL = "DIE_FIREBALL";
    public const string LOG_DIE_CLOUD = "DIE_CLOUD";
    public const string LOG_DIE_ICEVOLT = "DIE_ICEVOLT";
    public const string LOG_REVIVE_RIDE = "REVIVE_RIDE";
    public const string LOG_REVIVE_RELAY = "REVIVE_RELAY";
    public const string LOG_REVIVE_PET_LEFT = "REVIVE_PET_LEFT";
    public const string LOG_REVIVE_PET_DOWN = "REVIVE_PET_DOWN";
    public const string LOG_REVIVE_PET = "REVIVE_PET";
    public const string LOG_ITEM_STARTDASH = "ITEM_STARTDASH";
    public const string LOG_ITEM_SHIELD = "ITEM_SHIELD";
    public const string LOG_ITEM_RELAY = "ITEM_RELAY";
    public const string LOG_ITEM_LASTSPURT = "ITEM_LASTSPURT";
    public const string LOG_RESULT_WING_STAR_NUM = "WING_NUM";
    public const string LOG_RESULT_MONSTER_KILL_NUM = "MONSTER_NUM";
    public const string LOG_RESULT_STARBONUS_NUM = "STARBONUS_NUM";
    public const string LOG_RESULT_TRYPLAYERDIE_NUM = "TPD_NUM";
    public const string LOG_RESULT_EXCUTEPLAYERDIE_NUM = "EPD_NUM";
    public const string LOG_RESULT_PAUSE_NUM = "PAUSE_NUM";
    public const string LOG_FEVER_NUM = "FEVER_NUM";
    public const string LOG_RESULT_OUTOFRANGE_LEFT_NUM = "OUT_LEFT_NUM";
    public const string LOG_RESULT_OUTOFRANGE_RIGHT_NUM = "OUT_RIGHT_NUM";
    public const string LOG_RESULT_OUTOFRANGE_UP_NUM = "OUT_UP_NUM";
    public const string LOG_RESULT_OUTOFRANGE_DOWN_NUM = "OUT_DOWN_NUM";
    public const string LOG_FEVER = "FEVER";
    public const string LOG_END = "END";
    public const string LOG_PAUSE = "PAUSE";

    public static bool isLoadedGame = false;

    /// <summary>
    /// Two descent flags, one per index. InitVehicleAbillity clears both and the ride selectors set
    /// them: Griffin, SkyLion and several others set both, while Pegasus sets only index 1. The
    /// selectors write indexes 0 and 1 directly, so the length must stay 2.
    /// </summary>
    public Xbool[] isDescents = new Xbool[2] { false, false };
    /// <summary>
    /// isRevivable and isRollingAttack are ride perks: InitVehicleAbillity sets them false, and
    /// isRevivable is turned on only by the selectors of rides that have revival.
    /// </summary>
    public Xbool isRevivable = false;
    public Xbool isRollingAttack = false;
    public Xbool2 isDestroyFireball = new Xbool2(false);
    public Xbool2 isSaveShieldInBreath = new Xbool2(false);
    /// <summary>
    /// Breath limits for the dragon rides. SelectDragon sets 35 and 25, the black, blue, bone and
    /// green dragons set 30 and 20, and InitVehicleAbillity resets both to 0 for every other ride.
    /// </summary>
    public Xfloat breathLimitSec0 = 0f;
    public Xfloat breathLimitSec1 = 0f;
    /// <summary>
    /// Turned on only by the two Rudolph ride selectors. SelectNextUseItemInPlaying reads this flag
    /// to decide whether to roll the next item number and schedule the next use.
    /// </summary>
    public Xbool2 isUseItemInPlaying = new Xbool2(false);
    public Xint useItemInPlaying_ItemNum = 0;
    public Xbool isDashAttack = false;

    /// <summary>
    /// The phone-side balances, saved under "money" and "gold". RefreshFromServerDatas adds the
    /// change in the server's totals to them. BuyItem and SendAddPetSlot clamp them at 0 after
    /// subtracting, while AddMoney, RemoveMoney, AddGold, RemoveGold, UnlockCharacter,
    /// UnlockVehicle and the potion buys add or subtract with no clamp and no balance check.
    /// </summary>
    public Xint money;
    public Xint gold;
    public int rank = 0;
    /// <summary>
    /// Baseline 2 from InitVehicleAbillity; SelectUnicon, SelectSmilodon, the Rudolph rides and
    /// several others raise it to 3.
    /// </summary>
    public Xint jumpCountMax;
    public Xfloat magnetPercent;
    public Xfloat boosterMagnetPercent;
    /// <summary>
    /// Set by UpdateLevelInfo from the character's level when no ride is chosen, or from the
    /// current ride otherwise; null until that runs.
    /// </summary>
    public LevelInfo levelInfo = null;
    /// <summary>
    /// Hold the selection to return to after try mode. RemoveTryMode selects them again and then
    /// sets them to empty, so an empty or null value means there is nothing to restore.
    /// </summary>
    public string savedType = null;
    /// <summary>
    /// The selected character code. SelectCharacter falls back to Chloe for a locked code outside
    /// try mode, and LoadLocalDatas reads it from the "type" key and uses Chloe when that is empty.
    /// </summary>
    public string type = null;
    public string savedVehicle = null;
    /// <summary>
    /// The selected ride code, or "" for none. GetLevel, GetDecoLevel and UpdateLevelInfo switch
    /// between character and ride values depending on whether this is empty.
    /// </summary>
    public string vehicle = null;
    /// <summary>
    /// SelectPet puts non-sky pets in pet and sky pets in pet2; an empty string means the slot is
    /// free. petData and petData2 hold the table entries for them and are set to null when a slot
    /// is cleared.
    /// </summary>
    public string pet = null;
    public string pet2 = null;
    public PetData petData = null;
    public PetData petData2 = null;
    /// <summary>
    /// Shields given by the ride, set by the ride selectors after InitVehicleAbillity zeroes it.
    /// GetStartShieldNum adds it to the item and pet shields.
    /// </summary>
    public Xint startShieldNum;
    /// <summary>
    /// "" for the normal map and "WORLD" after SelectWrMap; Init resets it to empty.
    /// </summary>
    public string mapType = null;
    public float useItemInPlayingCoolTime = 0f;
    public float useItemInPlaying_nextTime = 0f;

    public Xfloat descentTimeMax = 0f;

    /// <summary>
    /// Copy of tutorialStep as read at load; 0 means no tutorial step was ever saved, which
    /// LoadLocalDatas treats as a first launch.
    /// </summary>
    public int FirstLandGame = 0;

    public bool IsNextUnlock = false;

    public int NextUnlock_ID = 0;


    public bool Rewards_Unlocked = false;

    /// <summary>
    /// The date string last saved under "Date"; LoadLocalDatas compares it with today to decide
    /// whether to reset the daily map reward keys.
    /// </summary>
    private string HistoryDate;

    /// <summary>
    /// Set by LoadLocalDatas when today is the same as or later than the stored date; Awake starts
    /// it false.
    /// </summary>
    public bool IsSameday = false;


    /// <summary>
    /// LoadLocalDatas calls SetActive(true) on this object when the stored "Version_gp" string is
    /// missing or differs from the current one, so it needs to reference a scene object before a
    /// returning player's data is loaded.
    /// </summary>
    public GameObject version_window = null;

    /// <summary>
    /// Init sets -1 and LoadLocalDatas replaces it with the saved value, where PlayerPrefs gives 0
    /// for a missing key. CompleteTutorial and CompleteTutorial2 set 1, and SaveLocalDatas writes
    /// it under "tutorialStep".
    /// </summary>
    public int tutorialStep = 0;

    /// <summary>
    /// bestScore is saved under "bestScore", and AddHistoryData raises it together with recordScore
    /// when a run beats the record.
    /// </summary>
    public int bestScore = 0;
    public int weekScore = 0;

    public bool isAvailableTodayMission = false;

    public int friendPoint = 0;
    public int friendLeftTodayPoint = 0;

    /// <summary>
    /// Snapshot of the character and ride for the current run, copied by ResetGameStartingStatus.
    /// The playing-level, bonus and money-scale getters read these rather than type and vehicle, so
    /// changing the selection during a run does not change that run's bonuses.
    /// </summary>
    public string nowPlayingChar = null;
    public string nowPlayingVehicle = null;
    public int nowPlayingMaxMoney = 0;
    /// <summary>
    /// Number of pet slots. SelectPet and LoadLocalDatas set it to 2, SendAddPetSlot adds one, and
    /// SaveLocalDatas writes it under "totalPetSlot".
    /// </summary>
    public Xint totalPetSlot;
    /// <summary>
    /// Per-run rune stone values; ResetGameStartingStatus resets the bonuses to 0 and the types to
    /// empty at each run start.
    /// </summary>
    public Xfloat nowPlayingRuneStoneBonus0;
    public Xfloat nowPlayingRuneStoneBonus1;
    public string nowPlayingRuneStoneType0 = null;
    public string nowPlayingRuneStoneType1 = null;
    public Xint numTotalBigStarEvent = 0;
    public Xint numGotBigStarEvent = 0;
    public Xfloat nowPlayingRankPointBonusPercent = 0f;
    public Xfloat superFeverPercent = 0f;

    public bool isBigStarEvent = false;
    public bool isServerDataReceived = false;
    // The game server's coin and ruby totals at the last RefreshFromServerDatas, kept with the phone's.
    private int lastServerMoney = 0;
    /// <summary>
    /// Both are saved by SaveLocalDatas and read back by LoadLocalDatas, so the difference taken in
    /// RefreshFromServerDatas is measured from the last value seen, even across restarts. If these
    /// were zeroed while the server still held its totals, the next refresh would add the whole
    /// server total to the local balance.
    /// </summary>
    private int lastServerGold = 0;
	
	/// <summary>
	/// The character that takes over in a relay. SelectCharacter and SelectRelayChar keep it
	/// different from type by picking another unlocked character when the two would match.
	/// </summary>
	public string relayReadyCharacter; // 릴레이로 넘어갈 캐릭터
	
	public int totalShoes;
	public int shoesLeftTime;
	public DateTime shoesLastTime;
	public DateTime shoesRefreshTime;
	
	/// <summary>
	/// Owned item counts by slot 0 to 7, saved as "boughtItem" plus the index. readyItems marks
	/// which items are set for the next run and is not saved: LoadLocalDatas puts every ready slot
	/// back to 0.
	/// </summary>
	public Xint[] boughtItems;
    public Xint[] readyItems;
	/// <summary>
	/// The lucky potion in use and the one waiting to be bought; "EMPTY" marks none for both.
	/// BuyLockyPotionItemRhino and BuyLockyPotionItem move the reserved code into luckyPotion and
	/// reset the reservation to "EMPTY".
	/// </summary>
	public string luckyPotion;
	public string reserveluckyPotion;

	public Xint[] boughtPremiumItems;
	
	public Xint[] unlockVehicles;

	/// <summary>
	/// Per-ride level and evolution stage, indexed by GetRideNum(code) - 1 and saved as
	/// "vehicleLevels" and "vehicleEvolutionLevels" plus the index. Evolution is 0 or 1 in this
	/// class: EvolutionVehicle sets 1 and resets the level to 0.
	/// </summary>
	public Xint[] vehicleLevels;
    public Xint[] vehicleEvolutionLevels;
    /// <summary>
    /// Unlocked character codes mapped to "Y"; IsUnlockedCharacter counts any non-empty value as
    /// unlocked. UnlockCharacter and LoadLocalDatas add a characterLevels entry whenever they add a
    /// code here, and SaveLocalDatas reads characterLevels for every key in this dictionary.
    /// </summary>
    public Dictionary<string, string> unlockCharsDic = new Dictionary<string, string>();

    public Dictionary<string, Xint> characterLevels = new Dictionary<string, Xint>();
    /// <summary>
    /// Unlocked ride codes mapped to "Y", written by UnlockVehicle and RefreshFromServerDatas and
    /// saved as a numbered list with a count.
    /// </summary>
    public Dictionary<string, string> unlockVehicleDic = new Dictionary<string, string>();
	
	/// <summary>
	/// Per-rarity pet ownership: slot i holds the pet's code when owned. Init fills the slots with
	/// null, and LoadLocalDatas replaces them with the saved string, which is "" for a pet never
	/// bought; the Buy*Pet methods fill only a slot that holds "".
	/// </summary>
	public string[] unlockPetsNormal;
    public int[] unlockPetsNormalHaveCount;
	
	public string[] unlockPetsRare;
    public int[] unlockPetsRarelHaveCount;
	
	public string[] unlockPetsSuperrare;
    public int[] unlockPetsSuperrareHaveCount;
	
	public string[] unlockPetsLegend;
    public int[] unlockPetsLegendHaveCount;

	public string[] unlockPetsLimited;
    public int[] unlockPetsLimitedHaveCount;

	public string[] unlockPetsSuperlegend;
    public int[] unlockPetsSuperlegendHaveCount;

	public Xint rankPointLevel = 0;
	public Xint rankPointExp = 0;
    public Xint rankPointExpMin = 0;
    public Xint rankPointExpMax = 0;

    // savedatas 초기화시 다시 넣어줄 데이타
    public int last_level = 0;
	public int last_bestscore = 0;
	public int last_rank = 0;

	/// <summary>
	/// The last PlayerInfo whose Awake ran; GetInstance returns it, and several methods here call
	/// back through it.
	/// </summary>
	private static PlayerInfo instance = null;
	
	/// <summary>
	/// Built by Init, from character code to that character's perks and rune stone bonuses;
	/// GetCharacterAbillity falls back to Chloe's entry for any code not in it.
	/// </summary>
	public Dictionary<string, CharacterAbillity> charAbillityDic = null;

	public Dictionary<string, string> gradeDic = null;

	public int levelCharacter = 0;
	public int levelVehicle = 0;
	
	/// <summary>
	/// Run history saved under keys of the same names. AddHistoryData counts plays and raises the
	/// maximums, and LoadLocalDatas reads them back.
	/// </summary>
	public int recordScore = 0;
    public int recordDistance = 0;
    public int recordScoreSub = 0;
	public int recordPlayCount = 0;
	public int recordGetMoney = 0;
	
	public int messageCount = 0;
    /// <summary>
    /// Try mode. While set, SelectCharacter and the ride selectors accept locked codes, and with a
    /// try code set the level getters report DECOLEVEL3 and the evolution getter 1. RemoveTryMode
    /// clears it and restores the saved selection.
    /// </summary>
    public Xbool isTry = false;

	/// <summary>
	/// Pet table built by Init, keyed by codes such as PET_N_001. Owned counts are attached to
	/// these same PetData objects through serverPetData, so a new Init replaces them with fresh
	/// objects until LoadLocalDatas fills the counts again.
	/// </summary>
	public Dictionary<string, PetData> petDatasDic;

	public List<string> rewardedItems;
	public List<int> rewardedItemCounts;
	
	public bool isShoesCheckLock = true;

	/// <summary>
	/// Created once in Awake, so Init does not clear them. ResetGameStartingStatus empties each
	/// list and adds one entry such as "+12%" holding the starting level bonus.
	/// </summary>
	public List<string> levelBonusScoreStack;
	public List<string> levelBonusMoneyStack;
	/// <summary>
	/// Run log built by WriteLog as label:distance pairs separated by commas;
	/// ResetGameStartingStatus empties it.
	/// </summary>
	public StringBuilder log;
	
	/// <summary>
	/// Codes used while trying a character or ride. A non-empty value together with isTry makes the
	/// level and deco getters return their top values; RemoveTryMode sets both to empty.
	/// </summary>
	public string tryCharCode = null;
	public string tryVehicleCode = null;
	Xbool[] _isTrys = null;
	
	/// <summary>
	/// Reset to empty by Init and by ResetGameStartingStatus at each run start.
	/// </summary>
	public string usedRelayChar = null;
	
	/// <summary>
	/// Built by Init: each potion code sets one effect value and a price. GetLuckyPotionData, the
	/// relay-dash and star-bonus checks and the buy methods look potions up here.
	/// </summary>
	public Dictionary<string, LuckyPotionData> luckyPotionDatas = null;
	
	/// <summary>
	/// Built by Init: rune stone type code to a set of 40 per-level values.
	/// GetRuneStoneAbillityTextByRuneStoneCode indexes it directly, so a type missing here throws
	/// there.
	/// </summary>
	public Dictionary<string, RuneStoneAbillity> runeStoneAbillities = null;
	
	/// <summary>
	/// Counts of owned pets per rarity. The Buy*Pet methods and the LoadLocalDatas loops add one
	/// for each slot they fill; nothing in this class lowers them.
	/// </summary>
	public int unlocknormalpetscount = 0;
	public int unlockrarepetscount = 0;
	public int unlocksuperrarepetscount = 0;
	public int unlocklegendpetscount = 0;

    #region local 초기화
    /// <summary>
    /// Returns the user id held by epi.GAME_DATA's local user; this class keeps no id of its own.
    /// </summary>
    public string GetUserID()
    {
        return epi.GAME_DATA.localUser.userID;
    }

    #endregion
    /// <summary>
    /// Server-supplied date strings, "1" until CheckPaymentOver gets a reply. The four local cap
    /// checks use them in place of the device date, so once set, the month and day keys follow the
    /// server's calendar.
    /// </summary>
    private string targetMonth = string.Empty;
    private string targetDay = string.Empty;
    /// <summary>
    /// True only from CompleteTutorial2 until TutorialReward ends or setHavedTutorialRewardClear
    /// runs; Awake and Init also clear it.
    /// </summary>
    private bool bHaveTutorialReward = false;
    /// <summary>
    /// Guards LoadLocalDatas against running twice, and RefreshFromServerDatas returns without
    /// doing anything while it is false.
    /// </summary>
    private bool bAlreadyLoad = false;
    /// <summary>
    /// Flag set and read through setWhenStartBuy and isWhenStartBuy; Awake clears it.
    /// </summary>
    private bool bWhenStartBuy = false;
    /// <summary>
    /// Shared result of the payment checks. isOverServerPayment, CheckPaymentOver,
    /// isOverPaymentBefore and isOverPayment all write it, and the coroutine can change it on a
    /// later frame after a caller has already read it.
    /// </summary>
    private bool isOver = false;
    private int leftLifeTime = 0;

    public bool isPetProductIssue;
    public bool isRuneStoneProductIssue;
    public bool isHybridizationIssue;

    /// <summary>
    /// Scratch fields overwritten by the bonus getters on each call; they carry nothing from one
    /// call to the next.
    /// </summary>
    private LevelInfo _tmpLevelInfoChar;
    private LevelInfo _tmpLevelInfoVehile;
    private CharacterAbillity _tmpCharAbillity;
    private PetData _tmpPetData;
    private float _tmpFloat;

    #region 전체초기화

    /// <summary>
    /// Returns the instance stored by Awake.
    /// </summary>
    public static PlayerInfo GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Sets the singleton that GetInstance returns. Anything calling GetInstance before this Awake
    /// runs gets null.
    /// </summary>
    void Awake()
    {
        instance = this;

        // UnityEngine.Random.Range with ints excludes the upper bound, so the length is 50 to 79.
        _isTrys = new Xbool[UnityEngine.Random.Range(50, 80)];

        for (int i = 0; i < _isTrys.Length; i++)
        {
            _isTrys[i] = false;
        }

        isShoesCheckLock = true;

        // Created in Awake rather than Init, so a later Init keeps these objects.
        levelBonusScoreStack = new List<string>();
        levelBonusMoneyStack = new List<string>();
        log = new StringBuilder();

        // Init runs here so the tables and a default selection exist from the first frame, before
        // LoadLocalDatas applies the saved profile.
        Init();
        bHaveTutorialReward = false;

        IsSameday = false;

        bWhenStartBuy = false;
        // "1" is a placeholder meaning no server date yet. The payment checks compare against it
        // and fall back to the device clock.
        targetMonth = "1";
        targetDay = "1";
    }

    /// <summary>
    /// Result is the base range plus 4 per level. For Chloe at level 10 that is 100 + 40 = 140.
    /// Codes not listed here, including PSY, SANDARA, GD, CHLOE2 and CHRIS, get 0.
    /// </summary>
    public int AttackDistance(string CharType, int Lv)
    {
        int ExAck = 0;

        if (CharType == TYPE_CHLOE)
        {
            // Lv * 2 * 2 is Lv * 4: Chloe at level 25 reaches 100 + 100 = 200.
            ExAck = 100 + Lv * 2 * 2;
        }
        else if (CharType == TYPE_STELLA)
        {
            ExAck = 110 + Lv * 2 * 2;
        }
        else if (CharType == TYPE_LEO)
        {
            ExAck = 110 + Lv * 2 * 2;
        }
        else if (CharType == TYPE_KYLIE)
        {
            ExAck = 120 + Lv * 2 * 2;
        }
        else if (CharType == TYPE_LUKE)
        {
            ExAck = 130 + Lv * 2 * 2;
        }
        else if (CharType == TYPE_SCARLETT)
        {
            ExAck = 130 + Lv * 2 * 2;
        }
        else if (CharType == TYPE_LILY)
        {
            ExAck = 130 + Lv * 2 * 2;
        }
        else if (CharType == TYPE_DAISY)
        {
            ExAck = 130 + Lv * 2 * 2;
        }
        return ExAck;
    }

    public bool isOverServerPayment(int pay)
    {
        Debug.Log("isOverServerPayment... start");

        // Cleared first so a true left from an earlier server reply is not what this call returns.
        isOver = false;

        // With no network the server check is skipped and only the local month and day totals
        // decide.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            isOver = false;
            return isOver;
        }

        // StartCoroutine runs CheckPaymentOver only up to its first yield, so the value returned
        // here is what isOver holds at that moment. The server's answer arrives on later frames
        // and only changes isOver and the target month and day afterwards.
        StartCoroutine(CheckPaymentOver(pay));

        Debug.Log("isOverServerPayment... end");

        return isOver;
    }

    /// <summary>
    /// Asks the server whether this device is over its spending cap. On success it also stores the
    /// server's monthly and daily totals under the same keys that the local checks read, and it
    /// replaces the "1" placeholder in targetMonth and targetDay with the server's date.
    /// </summary>
    public IEnumerator CheckPaymentOver(int pay)
    {
        Debug.Log("CheckPaymentOver... start");

        isOver = false;

        // deviceUniqueIdentifier and the stored "PhoneSerial" string identify the device to the
        // server. A missing "PhoneSerial" key reads as "", and the same value is appended to every
        // total key, so both the keys and the identity change if the serial is stored later.
        string uuid = SystemInfo.deviceUniqueIdentifier;
        string suid = PlayerPrefs.GetString("PhoneSerial");

        // The Before checks send a pay of 0, and isOverPayment sends the purchase's value.
        WWWForm form = new WWWForm();
        form.AddField("duid", uuid);
        form.AddField("suid", suid);
        form.AddField("pay", pay);

        // Posts the form to the payment server. The reply is read as JSON with result, year, month
        // and day, plus a data object when result is "0".
        WWW www = new WWW("http://203.0.113.10:3082/isoverpayment", form);

        // Keeps polling every half second until the request finishes or reports an error; there is
        // no timeout of its own.
        while (!www.isDone && www.error == null)
        {
            yield return new WaitForSeconds(0.5f);
        }

        // Both the unfinished case and the error case leave isOver false, so a failed request
        // never blocks a purchase.
        if (!www.isDone)
        {
            isOver = false;
        }
        else if (www.error != null)
        {
            isOver = false;
        }
        else
        {
            Debug.Log("isoverservercheck : " + www.text);
            // Any exception while parsing or reading a field ends the coroutine at that point,
            // leaving isOver false as set above and anything not yet written unchanged.
            JsonData wText = JsonMapper.ToObject(www.text);
            string result = wText["result"].ToString();
            string year = wText["year"].ToString();
            string month = wText["month"].ToString();
            string day = wText["day"].ToString();

            // targetMonth is year+month and targetDay is year+month+day, built from the server's
            // fields exactly as sent. The local checks turn these into keys the same way, so they
            // must match the layout of the local yyyyMM and yyyyMMdd strings.
            targetMonth = year + month;
            targetDay = year + month + day;

            // Any result other than "0" still replaces targetMonth and targetDay but leaves the
            // stored totals and isOver as they were.
            if (result == "0")
            {
                // Both server totals overwrite the phone's stored ones below, so after a
                // successful reply the local checks start from the server's figures rather than
                // the phone's own.
                JsonData jData = wText["data"];

                string v_result = jData["v_result"].ToString();
                string v_mamount = jData["v_mamount"].ToString();
                string v_damount = jData["v_damount"].ToString();

                string strPhoneSerial = PlayerPrefs.GetString("PhoneSerial");
                string strMonth = targetMonth;

                string strSecurityMonth = string.Empty;
                // Builds the storage key one character at a time: each character code is XORed
                // with DECOLEVEL2 (15) and the resulting number is appended as decimal text. For
                // example '2' (50) gives 61 and '0' (48) gives 63. The phone serial is then added
                // at the end.
                for (int i = 0; i < strMonth.Length; i++)
                {
                    strSecurityMonth += strMonth[i] ^ DECOLEVEL2;
                }

                strSecurityMonth += strPhoneSerial;

                // Convert.ToInt32 throws on text that is not a whole number, which ends the
                // coroutine before either total is written.
                int checkValue = Convert.ToInt32(v_mamount);
                // Totals are stored XORed with 65535, and reading reverses it. For example a total
                // of 12 is stored as 65523.
                int MonthPayment = checkValue ^ 65535;

                PlayerPrefs.SetInt(strSecurityMonth, MonthPayment);

                string strToday = targetDay;

                string strSecurityToday = String.Empty;
                for (int i = 0; i < strToday.Length; i++)
                {
                    strSecurityToday += strToday[i] ^ DECOLEVEL2;
                }

                strSecurityToday += strPhoneSerial;

                int dcheckvale = Convert.ToInt32(v_damount);
                int todayPayment = dcheckvale ^ 65535;

                // The day total goes under the key built from targetDay in the same way as the
                // month key.
                PlayerPrefs.SetInt(strSecurityToday, todayPayment);

                // v_result "1" and "2" both count as over the cap. "0" and any other value count
                // as not over.
                if (v_result == "0")
                {
                    isOver = false;

                }
                else if (v_result == "1")
                {
                    isOver = true;
                }
                else if (v_result == "2")
                {
                    isOver = true;
                }
                else
                {
                    isOver = false;
                }
            }
        }

        Debug.Log("CheckPaymentOver... end");
    }

    /// <summary>
    /// Checks before a purchase starts, adding nothing to the totals (pay is 0). Returns true when
    /// the month or day total has already passed its cap.
    /// </summary>
    public bool isOverPaymentBefore()
    {
        Debug.Log("isOverPaymentBefore... start");

        // Nothing is added before a purchase, so this only reads the totals; the two local checks
        // below write the unchanged values back.
        int pay =0;

        isOver = false;

        // The server result is normally not back yet when isOver is read below (see
        // isOverServerPayment), so in practice the local totals decide here.
        isOverServerPayment(pay);

        if (!isOver)
        {
            // The month is checked first; if it is over, the day check does not run.
            if (isOverMonthPaymentBefore(pay)) return true;
            if (isOverTodaypaymentBefore(pay)) return true;
        }

        Debug.Log("isOverPaymentBefore... end");

        return isOver;
    }

    /// <summary>
    /// The monthly cap is a total above 300. Uses the server's month once CheckPaymentOver has
    /// filled targetMonth; until then ("1" from Awake) it uses the device clock.
    /// </summary>
    public bool isOverMonthPaymentBefore(int pay)
    {
        string temp = string.Empty;

        // Prefers the server's year and month once a reply has arrived, so a device clock set to
        // another month does not move the key.
        if (targetMonth != "1")
        {
            temp = targetMonth;
        }
        else
        {
            temp = DateTime.Now.ToString("yyyyMM");
        }

        // The key ends with the stored phone serial, so totals are kept per serial as well as per
        // month.
        string strPhoneSerial = PlayerPrefs.GetString("PhoneSerial");

        string strSecurity = string.Empty;
        for (int i = 0; i < temp.Length; i++)
        {
            strSecurity += temp[i] ^ DECOLEVEL2;
        }

        strSecurity += strPhoneSerial;

        int checkvalue = 0;

        int Payment = 0;

        if (PlayerPrefs.HasKey(strSecurity))
        {
            checkvalue = PlayerPrefs.GetInt(strSecurity);

            // A missing key counts as 0 spent.
            Payment = checkvalue ^ 65535;
        }

        // Strictly above: a stored total of exactly 300 still passes.
        if (Payment > 300)
        {
            return true;
        }
        
        // Writes the unchanged total back, which creates the key at 0 the first time this runs for
        // a month.
        checkvalue = Payment ^ 65535;

        PlayerPrefs.SetInt(strSecurity, checkvalue);

        return false;
    }

    /// <summary>
    /// The daily cap is a total above 100. The key is built the same way as the monthly one, but
    /// from yyyyMMdd.
    /// </summary>
    public bool isOverTodaypaymentBefore(int pay)
    {
        string temp = string.Empty;

        if (targetDay != "1")
        {
            temp = targetDay;
        }
        else
        {
            temp = DateTime.Now.ToString("yyyyMMdd");
        }

        string strPhoneSerial = PlayerPrefs.GetString("PhoneSerial");

        string strSecurity = string.Empty;
        for (int i = 0; i < temp.Length; i++)
        {
            strSecurity += temp[i] ^ DECOLEVEL2;
        }

        strSecurity += strPhoneSerial;

        int checkvalue = 0;

        int Payment = 0;

        if (PlayerPrefs.HasKey(strSecurity))
        {
            checkvalue = PlayerPrefs.GetInt(strSecurity);

            Payment = checkvalue ^ 65535;
        }

        // A total of exactly 100 still passes; 101 or more blocks.
        if (Payment > 100)
        {
            return true;
        }

        checkvalue = Payment ^ 65535;

        PlayerPrefs.SetInt(strSecurity, checkvalue);

        return false;
    }

    /// <summary>
    /// msg is split on ':'. Field 1 is the purchase kind, field 2 its amount or item code, and
    /// field 3 the tier for full level-up purchases. Unknown kinds, amounts or tiers return true,
    /// which the caller treats as blocked. Fewer fields than a branch reads will throw.
    /// </summary>
    public bool isOverPayment(string msg)
    {
        // Field 0 is not read. Every branch reads msgs[1], and the branches below read msgs[2] or
        // msgs[3], so a message must carry enough ':'-separated parts for its kind.
        string[] msgs = msg.Split(':');

        int pay = 0;

        // The amount fields are compared as exact strings, so "050" or " 50" fall into the else
        // branch and block the purchase.
        if (msgs[1] == AndroidManager.PURCHASE_BUY_RUBY)
        {
            if (msgs[2] == "50")
            {
                pay = 5;
            }
            else if (msgs[2] == "120")
            {
                pay = 10;
            }
            else if (msgs[2] == "195")
            {
                pay = 15;
            }
            else if (msgs[2] == "280")
            {
                pay = 20;
            }
            else if (msgs[2] == "450")
            {
                pay = 30;
            }
            else
            {
                return true;
            }
        }
        else if (msgs[1] == AndroidManager.PURCHASE_BUY_CHAR)
        {
            pay = 12;
        }
        else if (msgs[1] == AndroidManager.PURCHASE_BUY_RIDE)
        {
            // Only the white tiger and Pegasus rides are priced here; any other ride code blocks.
            if (msgs[2] == TYPE_VEHICLE_WHITETIGER)
            {
                pay = 6;
            }
            else if (msgs[2] == TYPE_VEHICLE_PEGASUS)
            {
                pay = 12;
            }
            else
            {
                return true;
            }
        }
        else if (msgs[1] == AndroidManager.PURCHASE_BUY_CHAR_FULLLEVELUP ||
            msgs[1] == AndroidManager.PURCHASE_BUY_RIDE_FULLLEVELUP)
        {
            // For full level-up purchases the tier is read from field 3, and field 2 is not
            // checked.
            if (msgs[3] == "1") //_BTN
            {
                pay = 5;
            }
            else if (msgs[3] == "2") //_BTN
            {
                pay = 10;
            }
            else
            {
                return true;
            }
        }
        else if (msgs[1] == AndroidManager.PURCHASE_BUY_RIVIVE)
        {
            if (msgs[2] == "1") //_BTN
            {
                pay = 1;
            }
            else if (msgs[2] == "2") //_BTN
            {
                pay = 2;
            }
            else
            {
                return true;
            }
        }
        else if (msgs[1] == AndroidManager.PURCHASE_BUY_JINHUA)
        {
            pay = 6;
        }
        else if (msgs[1] == AndroidManager.PURCHASE_BUY_DALIBAO)
        {
            pay = 10;
        }
        else if (msgs[1] == AndroidManager.PURCHASE_BUY_SHOUCHONGLIBAO)
        {
            pay = 3;
        }
        else
        {
            return true;
        }

        // A pay of 0 is also treated as blocked.
        if (pay == 0) return true;

        isOver = false;

        // Starts the server request with this purchase's value; as with the Before check, isOver
        // is read right after, before the reply can arrive.
        isOverServerPayment(pay);

        // Only adds pay to the stored totals when the server has not already flagged the device as
        // over.
        if (!isOver)
        {
            // The monthly total is updated before the daily one. If the month is over, the daily
            // total is left untouched for this purchase.
            if (isOverMonthPayment(pay)) return true;
            if (isOverTodaypayment(pay)) return true;
        }

        return false;
    }

    /// <summary>
    /// The cap is tested before pay is added, so one purchase may cross it. For example 295 + 30
    /// stores 325, and only the next call returns true.
    /// </summary>
    public bool isOverMonthPayment(int pay)
    {
        string temp = string.Empty;

        if (targetMonth != "1")
        {
            temp = targetMonth;
        }
        else
        {
            temp = DateTime.Now.ToString("yyyyMM");
        }

        string strPhoneSerial = PlayerPrefs.GetString("PhoneSerial");

        string strSecurity = string.Empty;
        for (int i = 0; i < temp.Length; i++)
        {
            strSecurity += temp[i] ^ DECOLEVEL2;
        }

        strSecurity += strPhoneSerial;

        int checkvalue = 0;

        int Payment = 0;

        if (PlayerPrefs.HasKey(strSecurity))
        {
            checkvalue = PlayerPrefs.GetInt(strSecurity);

            Payment = checkvalue ^ 65535;
        }

        if (Payment > 300)
        {
            return true;
        }

        // pay is added after the check, so the stored total becomes the amount already accepted
        // including this purchase.
        Payment += pay;

        checkvalue = Payment ^ 65535;

        PlayerPrefs.SetInt(strSecurity, checkvalue);

        return false;
    }

    /// <summary>
    /// Same rule as isOverMonthPayment but with the daily cap of 100: for example 95 + 10 stores
    /// 105, and the next call is refused.
    /// </summary>
    public bool isOverTodaypayment(int pay)
    {
        string temp = string.Empty;

        if (targetDay != "1")
        {
            temp = targetDay;
        }
        else
        {
            temp = DateTime.Now.ToString("yyyyMMdd");
        }

        string strPhoneSerial = PlayerPrefs.GetString("PhoneSerial");

        string strSecurity = string.Empty;
        for (int i = 0; i < temp.Length; i++)
        {
            strSecurity += temp[i] ^ DECOLEVEL2;
        }

        strSecurity += strPhoneSerial;

        int checkvalue = 0;

        int Payment = 0;

        if (PlayerPrefs.HasKey(strSecurity))
        {
            checkvalue = PlayerPrefs.GetInt(strSecurity);

            Payment = checkvalue ^ 65535;
        }

        if (Payment > 100)
        {
            return true;
        }

        // Same accumulation as the monthly method. The month total was already raised for this
        // purchase when this runs, so a day refusal here does not undo the month's addition.
        Payment += pay;

        checkvalue = Payment ^ 65535;

        PlayerPrefs.SetInt(strSecurity, checkvalue);

        return false;
    }

    public bool isWhenStartBuy()
    {
        return bWhenStartBuy;
    }

    public void setWhenStartBuy(bool b)
    {
        bWhenStartBuy = b;
    }

    public bool IsHavedTutorialReward()
    {
        return bHaveTutorialReward;
    }

    /// <summary>
    /// Clears the flag without granting anything; TutorialReward clears it too at its end.
    /// </summary>
    public void setHavedTutorialRewardClear()
    {
        bHaveTutorialReward = false;
    }

    void OnApplicationPause(bool flag)
    {
        
    }

    void Update()
    {

    }

    /// <summary>
    /// Resets all state and rebuilds the static tables: rune stones, lucky potions, character
    /// abilities, grades and pets. It also clears bAlreadyLoad, so LoadLocalDatas will read
    /// PlayerPrefs again after this.
    /// </summary>
    public void Init()
    {
        bHaveTutorialReward = false;
        bAlreadyLoad = false;
        rank = 0;
        money = 0;
        gold = 0;
        // Ride perk fields get the same baseline values InitVehicleAbillity sets, so the profile
        // starts as if no ride were chosen.
        jumpCountMax = 2;
        magnetPercent = 100.0f;
        boosterMagnetPercent = 100.0f;
        for (int i = 0; i < isDescents.Length; i++)
        {
            isDescents[i] = false;
        }
        isUseItemInPlaying.Set(false);
        descentTimeMax = 0f;
        isRevivable = false;
        isRollingAttack = false;

        isAvailableTodayMission = false;

        recordScore = 0;
        recordDistance = 0;
        recordScoreSub = 0;
        recordPlayCount = 0;
        recordGetMoney = 0;

        // -1 stands for no progress read yet; LoadLocalDatas overwrites it with the saved value.
        tutorialStep = -1;
        totalPetSlot = 1;

        breathLimitSec0 = 0f;
        breathLimitSec1 = 0f;
        isServerDataReceived = false;
        superFeverPercent = 0f;

        mapType = string.Empty;

        // Empty means no relay character was used in the current run.
        usedRelayChar = string.Empty;
        //runestone

        #region
        runeStoneAbillities = new Dictionary<string, RuneStoneAbillity>();

        // Every rune stone table holds 40 entries, indexed by level 0 to 39.
        // GetRuneStoneAbillityTextByRuneStoneCode shows an entry multiplied by 100.
        runeStoneAbillities.Add("RSTA1", new RuneStoneAbillity());//스코어 부스트 - 작은 몬스터
        // Each value is a fraction: level 0 of RSTA1 holds 0.31, which the ability text shows as
        // about 31 after multiplying by 100. A level index outside 0 to 39 throws when the text is
        // built.
        runeStoneAbillities["RSTA1"].score_monster_small =
            new float[40] { 
                0.31f, 0.43f, 0.55f, 0.68f, 0.80f, 0.99f, 1.18f, 1.36f, 1.55f, 1.74f,
                1.98f, 2.23f, 2.48f, 2.73f, 2.98f, 3.29f, 3.6f, 3.91f, 4.22f, 4.53f,
                4.91f, 5.28f, 5.65f, 6.03f, 6.4f, 6.77f, 7.15f, 7.52f, 7.89f, 8.26f,
                8.64f, 9.01f, 9.38f, 9.76f, 10.13f, 10.5f, 10.88f, 11.25f, 11.62f, 12.0f};

        // One array is assigned per code here, and the text builder appends a line for each array
        // it finds set, so each code describes its own effect.
        runeStoneAbillities.Add("RSTA2", new RuneStoneAbillity());//스코어 부스트 - 모든 몬스터
        runeStoneAbillities["RSTA2"].score_monster_all =
            new float[40] { 
                0.41f, 0.58f, 0.74f, 0.91f, 1.07f, 1.32f, 1.57f, 1.82f, 2.07f, 2.32f,
                2.65f, 2.98f, 3.31f, 3.64f, 3.97f, 4.39f, 4.8f, 5.22f, 5.63f, 6.05f,
                6.54f, 7.04f, 7.54f, 8.04f, 8.53f, 9.03f, 9.53f, 10.03f, 10.52f, 11.02f,
                11.52f, 12.02f, 12.51f, 13.01f, 13.51f, 14.01f, 14.5f, 15.0f, 15.5f, 16.0f};

        runeStoneAbillities.Add("RSTA3", new RuneStoneAbillity());//스코어 부스트 - 장애물
        runeStoneAbillities["RSTA3"].score_hurdle_all =
            new float[40] { 
                0.51f, 0.72f, 0.93f, 1.13f, 1.34f, 1.65f, 1.96f, 2.27f, 2.59f, 2.9f,
                3.31f, 3.73f, 4.14f, 4.55f, 4.97f, 5.49f, 6.01f, 6.52f, 7.04f, 7.56f,
                8.18f, 8.8f, 9.43f, 10.05f, 10.67f, 11.29f, 11.91f, 12.53f, 13.16f, 13.78f,
                14.4f, 15.02f, 15.64f, 16.26f, 16.89f, 17.51f, 18.13f, 18.75f, 19.37f, 20.0f};

        runeStoneAbillities.Add("RSTB1", new RuneStoneAbillity());//효율 부스트 - - 오브
        runeStoneAbillities["RSTB1"].score_star_normal =
            new float[40] { 
                0.16f, 0.22f, 0.29f, 0.35f, 0.42f, 0.52f, 0.62f, 0.71f, 0.81f, 0.91f,
                1.04f, 1.17f, 1.3f, 1.43f, 1.56f, 1.73f, 1.89f, 2.05f, 2.21f, 2.38f,
                2.57f, 2.77f, 2.97f, 3.16f, 3.36f, 3.55f, 3.75f, 3.94f, 4.14f, 4.34f,
                4.53f, 4.73f, 4.92f, 5.12f, 5.32f, 5.51f, 5.71f, 5.9f, 6.1f, 6.3f};

		runeStoneAbillities.Add("RSTB2", new RuneStoneAbillity());//효율 부스트 - - 날개
		runeStoneAbillities["RSTB2"].score_star_wing = 
			new float[40] {
                0.16f, 0.22f, 0.29f, 0.35f, 0.42f, 0.52f, 0.62f, 0.71f, 0.81f, 0.91f,
                1.04f, 1.17f, 1.3f, 1.43f, 1.56f, 1.73f, 1.89f, 2.05f, 2.21f, 2.38f,
                2.57f, 2.77f, 2.97f, 3.16f, 3.36f, 3.55f, 3.75f, 3.94f, 4.14f, 4.34f,
                4.53f, 4.73f, 4.92f, 5.12f, 5.32f, 5.51f, 5.71f, 5.9f, 6.1f, 6.3f};
		
		runeStoneAbillities.Add("RSTB3", new RuneStoneAbillity());//효율 부스트 - - 모두
		runeStoneAbillities["RSTB3"].score_star_all = 
			new float[40] {
                0.16f, 0.22f, 0.29f, 0.35f, 0.42f, 0.52f, 0.62f, 0.71f, 0.81f, 0.91f,
                1.04f, 1.17f, 1.3f, 1.43f, 1.56f, 1.73f, 1.89f, 2.05f, 2.21f, 2.38f,
                2.57f, 2.77f, 2.97f, 3.16f, 3.36f, 3.55f, 3.75f, 3.94f, 4.14f, 4.34f,
                4.53f, 4.73f, 4.92f, 5.12f, 5.32f, 5.51f, 5.71f, 5.9f, 6.1f, 6.3f};

		runeStoneAbillities.Add("RSTC1", new RuneStoneAbillity());//특화 부스트 - 피버타임(일반)
		runeStoneAbillities["RSTC1"].score_fever_normal = 
			new float[40] {
                0.23f, 0.33f, 0.42f, 0.52f, 0.61f, 0.76f, 0.9f, 1.04f, 1.19f, 1.33f,
                1.52f, 1.71f, 1.9f, 2.09f, 2.28f, 2.52f, 2.76f, 3.0f, 3.24f, 3.47f,
                3.76f, 4.05f, 4.33f, 4.62f, 4.9f, 5.19f, 5.48f, 5.76f, 6.05f, 6.33f,
                6.62f, 6.91f, 7.19f, 7.48f, 7.76f, 8.05f, 8.34f, 8.62f, 8.91f, 9.2f};
		
		runeStoneAbillities.Add("RSTC2", new RuneStoneAbillity());//특화 부스트 - 피버타임(슈퍼)
		runeStoneAbillities["RSTC2"].score_fever_super = 
			new float[40] {
                0.23f, 0.33f, 0.42f, 0.52f, 0.61f, 0.76f, 0.9f, 1.04f, 1.19f, 1.33f,
                1.52f, 1.71f, 1.9f, 2.09f, 2.28f, 2.52f, 2.76f, 3.0f, 3.24f, 3.47f,
                3.76f, 4.05f, 4.33f, 4.62f, 4.9f, 5.19f, 5.48f, 5.76f, 6.05f, 6.33f,
                6.62f, 6.91f, 7.19f, 7.48f, 7.76f, 8.05f, 8.34f, 8.62f, 8.91f, 9.2f};
		
		runeStoneAbillities.Add("RSTC3", new RuneStoneAbillity());//특화 부스트 - 피버타임(모두)
		runeStoneAbillities["RSTC3"].score_fever_all = 
			new float[40] {
                0.35f, 0.5f, 0.64f, 0.78f, 0.92f, 1.14f, 1.35f, 1.57f, 1.78f, 2.0f,
                2.28f, 2.57f, 2.86f, 3.14f, 3.43f, 3.78f, 4.14f, 4.5f, 4.86f, 5.21f,
                5.64f, 6.07f, 6.5f, 6.93f, 7.36f, 7.79f, 8.22f, 8.65f, 9.08f, 9.5f,
                9.93f, 10.36f, 10.79f, 11.22f, 11.65f, 12.08f, 12.51f, 12.94f, 13.37f, 13.8f};

		runeStoneAbillities.Add("RSTD1", new RuneStoneAbillity());//대쉬 사거리 증가 - 종료대쉬
		runeStoneAbillities["RSTD1"].score_dash_last = 
			new float[40] {
                0.1f, 0.15f, 0.19f, 0.23f, 0.28f, 0.34f, 0.41f, 0.47f, 0.54f, 0.6f,
                0.69f, 0.78f, 0.87f, 0.95f, 1.04f, 1.15f, 1.26f, 1.37f, 1.47f, 1.58f,
                1.71f, 1.84f, 1.98f, 2.11f, 2.24f, 2.37f, 2.5f, 2.63f, 2.76f, 2.89f,
                3.02f, 3.15f, 3.28f, 3.41f, 3.54f, 3.67f, 3.8f, 3.93f, 4.06f, 4.2f};
		
		runeStoneAbillities.Add("RSTD2", new RuneStoneAbillity());//대쉬 사거리 증가 -시작대쉬
		runeStoneAbillities["RSTD2"].score_dash_start = 
			new float[40] {
                0.1f, 0.15f, 0.19f, 0.23f, 0.28f, 0.34f, 0.41f, 0.47f, 0.54f, 0.6f,
                0.69f, 0.78f, 0.87f, 0.95f, 1.04f, 1.15f, 1.26f, 1.37f, 1.47f, 1.58f,
                1.71f, 1.84f, 1.98f, 2.11f, 2.24f, 2.37f, 2.5f, 2.63f, 2.76f, 2.89f,
                3.02f, 3.15f, 3.28f, 3.41f, 3.54f, 3.67f, 3.8f, 3.93f, 4.06f, 4.2f};
		
		runeStoneAbillities.Add("RSTD3", new RuneStoneAbillity());//대쉬 사거리 증가- 모두
		runeStoneAbillities["RSTD3"].score_dash_all = 
			new float[40] {
                0.1f, 0.15f, 0.19f, 0.23f, 0.28f, 0.34f, 0.41f, 0.47f, 0.54f, 0.6f,
                0.69f, 0.78f, 0.87f, 0.95f, 1.04f, 1.15f, 1.26f, 1.37f, 1.47f, 1.58f,
                1.71f, 1.84f, 1.98f, 2.11f, 2.24f, 2.37f, 2.5f, 2.63f, 2.76f, 2.89f,
                3.02f, 3.15f, 3.28f, 3.41f, 3.54f, 3.67f, 3.8f, 3.93f, 4.06f, 4.2f};
		
		runeStoneAbillities.Add("RSTE1", new RuneStoneAbillity());//아이템 효율 - 자석
		runeStoneAbillities["RSTE1"].score_item_magnet = 
			new float[40] {
                0.1f, 0.15f, 0.19f, 0.23f, 0.28f, 0.34f, 0.41f, 0.47f, 0.54f, 0.6f,
                0.69f, 0.78f, 0.87f, 0.95f, 1.04f, 1.15f, 1.26f, 1.37f, 1.47f, 1.58f,
                1.71f, 1.84f, 1.98f, 2.11f, 2.24f, 2.37f, 2.5f, 2.63f, 2.76f, 2.89f,
                3.02f, 3.15f, 3.28f, 3.41f, 3.54f, 3.67f, 3.8f, 3.93f, 4.06f, 4.2f};

		runeStoneAbillities.Add("RSTE2", new RuneStoneAbillity());//아이템 효율 - 폭탄
		runeStoneAbillities["RSTE2"].score_item_big = 
			new float[40] {
                0.1f, 0.15f, 0.19f, 0.23f, 0.28f, 0.34f, 0.41f, 0.47f, 0.54f, 0.6f,
                0.69f, 0.78f, 0.87f, 0.95f, 1.04f, 1.15f, 1.26f, 1.37f, 1.47f, 1.58f,
                1.71f, 1.84f, 1.98f, 2.11f, 2.24f, 2.37f, 2.5f, 2.63f, 2.76f, 2.89f,
                3.02f, 3.15f, 3.28f, 3.41f, 3.54f, 3.67f, 3.8f, 3.93f, 4.06f, 4.2f};
		
		runeStoneAbillities.Add("RSTE3", new RuneStoneAbillity());//아이템 효율 - 모두
		runeStoneAbillities["RSTE3"].score_item_all = 
			new float[40] {
                0.1f, 0.15f, 0.19f, 0.23f, 0.28f, 0.34f, 0.41f, 0.47f, 0.54f, 0.6f,
                0.69f, 0.78f, 0.87f, 0.95f, 1.04f, 1.15f, 1.26f, 1.37f, 1.47f, 1.58f,
                1.71f, 1.84f, 1.98f, 2.11f, 2.24f, 2.37f, 2.5f, 2.63f, 2.76f, 2.89f,
                3.02f, 3.15f, 3.28f, 3.41f, 3.54f, 3.67f, 3.8f, 3.93f, 4.06f, 4.2f};
		
		// The F series holds the smallest values: level 39 reaches 2.0, shown as 200.
		runeStoneAbillities.Add("RSTF1", new RuneStoneAbillity());//특수 능력 추가 - 사거리 보너스
		runeStoneAbillities["RSTF1"].score_distance = 
			new float[40] {
                0.05f, 0.07f, 0.09f, 0.11f, 0.13f, 0.16f, 0.19f, 0.22f, 0.25f, 0.29f,
                0.33f, 0.37f, 0.41f, 0.45f, 0.49f, 0.54f, 0.6f, 0.65f, 0.7f, 0.75f,
                0.81f, 0.88f, 0.94f, 1.0f, 1.06f, 1.12f, 1.19f, 1.25f, 1.31f, 1.37f,
                1.44f, 1.5f, 1.56f, 1.62f, 1.68f, 1.75f, 1.81f, 1.87f, 1.93f, 2.0f};
		
		runeStoneAbillities.Add("RSTF2", new RuneStoneAbillity());//특수 능력 추가 - 획득 점수 보너스
		runeStoneAbillities["RSTF2"].score_getscore =
			new float[40] {
                0.05f, 0.07f, 0.09f, 0.11f, 0.13f, 0.16f, 0.19f, 0.22f, 0.25f, 0.29f,
                0.33f, 0.37f, 0.41f, 0.45f, 0.49f, 0.54f, 0.6f, 0.65f, 0.7f, 0.75f,
                0.81f, 0.88f, 0.94f, 1.0f, 1.06f, 1.12f, 1.19f, 1.25f, 1.31f, 1.37f,
                1.44f, 1.5f, 1.56f, 1.62f, 1.68f, 1.75f, 1.81f, 1.87f, 1.93f, 2.0f};
		
		runeStoneAbillities.Add("RSTF3", new RuneStoneAbillity());//특수 능력 추가 - 총 점수 보너스
		runeStoneAbillities["RSTF3"].score_totalscore =
			new float[40] {
                0.05f, 0.07f, 0.09f, 0.11f, 0.13f, 0.16f, 0.19f, 0.22f, 0.25f, 0.29f,
                0.33f, 0.37f, 0.41f, 0.45f, 0.49f, 0.54f, 0.6f, 0.65f, 0.7f, 0.75f,
                0.81f, 0.88f, 0.94f, 1.0f, 1.06f, 1.12f, 1.19f, 1.25f, 1.31f, 1.37f,
                1.44f, 1.5f, 1.56f, 1.62f, 1.68f, 1.75f, 1.81f, 1.87f, 1.93f, 2.0f};
        #endregion

        //lucky potion
        #region
        luckyPotionDatas = new Dictionary<string, LuckyPotionData>();

        // Each potion sets one effect value plus its price in money. The relay-dash and star-bonus
        // checks count a potion only when its relayDashTime or starBonusPlus is above 0.
        luckyPotionDatas.Add("LP001", new LuckyPotionData());
        luckyPotionDatas["LP001"].startDashDistance = 6000.0f;
        luckyPotionDatas["LP001"].money = 400;

        luckyPotionDatas.Add("LP002", new LuckyPotionData());
        luckyPotionDatas["LP002"].startDashDistance = 7000.0f;
        luckyPotionDatas["LP002"].money = 7000;

        luckyPotionDatas.Add("LP003", new LuckyPotionData());
        luckyPotionDatas["LP003"].startDashDistance = 8000.0f;
        luckyPotionDatas["LP003"].money = 8000;

        luckyPotionDatas.Add("LP004", new LuckyPotionData());
        luckyPotionDatas["LP004"].startDashDistance = 9000.0f;
        luckyPotionDatas["LP004"].money = 9000;

        luckyPotionDatas.Add("LP005", new LuckyPotionData());
        luckyPotionDatas["LP005"].startDashDistance = 10000.0f;
        luckyPotionDatas["LP005"].money = 10000;

        // LP011 to LP015 set lastSpurtTime from 5.0 to 9.0 in steps of 1.
        luckyPotionDatas.Add("LP011", new LuckyPotionData());
        luckyPotionDatas["LP011"].lastSpurtTime = 5.0f;
        luckyPotionDatas["LP011"].money = 6000;

        luckyPotionDatas.Add("LP012", new LuckyPotionData());
        luckyPotionDatas["LP012"].lastSpurtTime = 6.0f;
        luckyPotionDatas["LP012"].money = 500;

        luckyPotionDatas.Add("LP013", new LuckyPotionData());
        luckyPotionDatas["LP013"].lastSpurtTime = 7.0f;
        luckyPotionDatas["LP013"].money = 8000;

        luckyPotionDatas.Add("LP014", new LuckyPotionData());
        luckyPotionDatas["LP014"].lastSpurtTime = 8.0f;
        luckyPotionDatas["LP014"].money = 9000;

        luckyPotionDatas.Add("LP015", new LuckyPotionData());
        luckyPotionDatas["LP015"].lastSpurtTime = 9.0f;
        luckyPotionDatas["LP015"].money = 10000;

        // LP021 is the only entry that sets isRelayShield.
        luckyPotionDatas.Add("LP021", new LuckyPotionData());
        luckyPotionDatas["LP021"].isRelayShield = true;
        luckyPotionDatas["LP021"].money = 3000;

        luckyPotionDatas.Add("LP031", new LuckyPotionData());
        luckyPotionDatas["LP031"].relayDashTime = 3.0f;
        luckyPotionDatas["LP031"].money = 6000;

        luckyPotionDatas.Add("LP032", new LuckyPotionData());
        luckyPotionDatas["LP032"].relayDashTime = 4.0f;
        luckyPotionDatas["LP032"].money = 7000;

        luckyPotionDatas.Add("LP033", new LuckyPotionData());
        luckyPotionDatas["LP033"].relayDashTime = 5.0f;
        luckyPotionDatas["LP033"].money = 8000;

        luckyPotionDatas.Add("LP034", new LuckyPotionData());
        luckyPotionDatas["LP034"].relayDashTime = 6.0f;
        luckyPotionDatas["LP034"].money = 9000;

        luckyPotionDatas.Add("LP035", new LuckyPotionData());
        luckyPotionDatas["LP035"].relayDashTime = 7.0f;
        luckyPotionDatas["LP035"].money = 10000;

        luckyPotionDatas.Add("LP041", new LuckyPotionData());
        luckyPotionDatas["LP041"].starBonusPlus = 1.0f;
        luckyPotionDatas["LP041"].money = 6000;

        luckyPotionDatas.Add("LP042", new LuckyPotionData());
        luckyPotionDatas["LP042"].starBonusPlus = 2.0f;
        luckyPotionDatas["LP042"].money = 7000;

        luckyPotionDatas.Add("LP043", new LuckyPotionData());
        luckyPotionDatas["LP043"].starBonusPlus = 3.0f;
        luckyPotionDatas["LP043"].money = 8000;

        luckyPotionDatas.Add("LP044", new LuckyPotionData());
        luckyPotionDatas["LP044"].starBonusPlus = 4.0f;
        luckyPotionDatas["LP044"].money = 9000;

        luckyPotionDatas.Add("LP045", new LuckyPotionData());
        luckyPotionDatas["LP045"].starBonusPlus = 5.0f;
        luckyPotionDatas["LP045"].money = 10000;

        // "EMPTY" rather than null or "" marks no potion. GetLuckyPotionData and the buy methods
        // test for this exact string.
        luckyPotion = "EMPTY";
        reserveluckyPotion = "EMPTY";
        #endregion

        //character
        #region
        //캐릭터 레벨 배율 - character abillity
        charAbillityDic = new Dictionary<string, CharacterAbillity>();

        // Each character gets its own CharacterAbillity, and only the fields set below are changed
        // from its initial values. Chloe sets only rune stone bonuses, no multipliers.
        charAbillityDic.Add(TYPE_CHLOE, new CharacterAbillity());//TYPE_CHLOE
        // A character's runeStoneBonus keys must be rune stone codes that exist in
        // runeStoneAbillities.
        charAbillityDic[TYPE_CHLOE].runeStoneBonus.Add("RSTF1", 0.05f);
        charAbillityDic[TYPE_CHLOE].runeStoneBonus.Add("RSTF2", 0.05f);
        charAbillityDic[TYPE_CHLOE].runeStoneBonus.Add("RSTF3", 0.05f);

        // Stella's monster kill value 2 is what GetBonusMonsterScoreScale returns while she is the
        // playing character.
        charAbillityDic.Add(TYPE_STELLA, new CharacterAbillity());//TYPE_STELLA
        charAbillityDic[TYPE_STELLA].charAbillity_monsterkillDoubleBonus = 2;
        charAbillityDic[TYPE_STELLA].runeStoneBonus.Add("RSTA1", 0.05f);
		charAbillityDic[TYPE_STELLA].runeStoneBonus.Add("RSTA2", 0.05f);
		charAbillityDic[TYPE_STELLA].runeStoneBonus.Add("RSTA3", 0.05f);

        charAbillityDic.Add(TYPE_LEO, new CharacterAbillity());//TYPE_LEO
        charAbillityDic[TYPE_LEO].charAbillity_starBonusMultiple = 5;
        charAbillityDic[TYPE_LEO].runeStoneBonus.Add("RSTB1", 0.05f);
		charAbillityDic[TYPE_LEO].runeStoneBonus.Add("RSTB2", 0.05f);
		charAbillityDic[TYPE_LEO].runeStoneBonus.Add("RSTB3", 0.05f);

        charAbillityDic.Add(TYPE_KYLIE, new CharacterAbillity());//TYPE_KYLIE
        // Kylie and every character set after her here turn on charAbillity_startdash; Chloe,
        // Stella and Leo do not.
        charAbillityDic[TYPE_KYLIE].charAbillity_startdash = true;
        charAbillityDic[TYPE_KYLIE].charAbillity_feverScoreBonus = 3;
        charAbillityDic[TYPE_KYLIE].runeStoneBonus.Add("RSTC1", 0.05f);
		charAbillityDic[TYPE_KYLIE].runeStoneBonus.Add("RSTC2", 0.05f);
		charAbillityDic[TYPE_KYLIE].runeStoneBonus.Add("RSTC3", 0.05f);

        charAbillityDic.Add(TYPE_LUKE, new CharacterAbillity());//TYPE_LUKE
        charAbillityDic[TYPE_LUKE].charAbillity_startdash = true;
        charAbillityDic[TYPE_LUKE].charAbillity_dashScoreBonusMultiple = 3;
        charAbillityDic[TYPE_LUKE].runeStoneBonus.Add("RSTD1", 0.05f);
		charAbillityDic[TYPE_LUKE].runeStoneBonus.Add("RSTD2", 0.05f);
		charAbillityDic[TYPE_LUKE].runeStoneBonus.Add("RSTD3", 0.05f);
		charAbillityDic[TYPE_LUKE].runeStoneBonus.Add("RSTE1", 0.05f);
		charAbillityDic[TYPE_LUKE].runeStoneBonus.Add("RSTE2", 0.05f);
		charAbillityDic[TYPE_LUKE].runeStoneBonus.Add("RSTE3", 0.05f);

        // PSY, SANDARA and GD add no rune stone bonuses, so GetCharaterAbillityRunestoneBonus
        // returns 0 for them with any stone.
        charAbillityDic.Add(TYPE_PSY, new CharacterAbillity());//TYPE_PSY
        charAbillityDic[TYPE_PSY].charAbillity_startdash = true;
        charAbillityDic[TYPE_PSY].charAbillity_startdashDistance = 4000;
        charAbillityDic[TYPE_PSY].charAbillity_starBonusMultiple = 7;

        charAbillityDic.Add(TYPE_SANDARA, new CharacterAbillity());//TYPE_SANDARA
        charAbillityDic[TYPE_SANDARA].charAbillity_startdash = true;
        charAbillityDic[TYPE_SANDARA].chatAbillity_scoreBonusMultipleDuringBomb = 2;

        charAbillityDic.Add(TYPE_GD, new CharacterAbillity());//TYPE_GD
        charAbillityDic[TYPE_GD].charAbillity_startdash = true;
        charAbillityDic[TYPE_GD].charAbillity_monsterkillDoubleBonus = 5;

        charAbillityDic.Add(TYPE_SCARLETT, new CharacterAbillity());//TYPE_SCARLETT
        charAbillityDic[TYPE_SCARLETT].charAbillity_startdash = true;
        charAbillityDic[TYPE_SCARLETT].charAbillity_startdashScoreBonusMultiple = 2;
        charAbillityDic[TYPE_SCARLETT].runeStoneBonus.Add("RSTD1", 0.05f);
		charAbillityDic[TYPE_SCARLETT].runeStoneBonus.Add("RSTD2", 0.05f);
		charAbillityDic[TYPE_SCARLETT].runeStoneBonus.Add("RSTD3", 0.05f);
		charAbillityDic[TYPE_SCARLETT].runeStoneBonus.Add("RSTE1", 0.05f);
		charAbillityDic[TYPE_SCARLETT].runeStoneBonus.Add("RSTE2", 0.05f);
		charAbillityDic[TYPE_SCARLETT].runeStoneBonus.Add("RSTE3", 0.05f);

        charAbillityDic.Add(TYPE_LILY, new CharacterAbillity());//TYPE_LILY
        charAbillityDic[TYPE_LILY].charAbillity_startdash = true;
        charAbillityDic[TYPE_LILY].charAbillity_starBonusMultiple = 10;
        charAbillityDic[TYPE_LILY].charAbillity_timeBigStarDuringUseItem = 5.0f;
        charAbillityDic[TYPE_LILY].runeStoneBonus.Add("RSTB1", 0.05f);
		charAbillityDic[TYPE_LILY].runeStoneBonus.Add("RSTB2", 0.05f);
		charAbillityDic[TYPE_LILY].runeStoneBonus.Add("RSTB3", 0.05f);

        charAbillityDic.Add(TYPE_DAISY, new CharacterAbillity());//TYPE_DAISY
        charAbillityDic[TYPE_DAISY].charAbillity_startdash = true;
        charAbillityDic[TYPE_DAISY].charAbillity_startdashScoreBonusMultiple = 4;
        charAbillityDic[TYPE_DAISY].charAbillity_scoreBonusMultipleDuringUseItem = 4;
        charAbillityDic[TYPE_DAISY].runeStoneBonus.Add("RSTB1", 0.05f);
		charAbillityDic[TYPE_DAISY].runeStoneBonus.Add("RSTB2", 0.05f);
		charAbillityDic[TYPE_DAISY].runeStoneBonus.Add("RSTB3", 0.05f);
		charAbillityDic[TYPE_DAISY].runeStoneBonus.Add("RSTC1", 0.05f);
		charAbillityDic[TYPE_DAISY].runeStoneBonus.Add("RSTC2", 0.05f);
		charAbillityDic[TYPE_DAISY].runeStoneBonus.Add("RSTC3", 0.05f);

        charAbillityDic.Add(TYPE_CHLOE2, new CharacterAbillity());//TYPE_CHLOE2
        charAbillityDic[TYPE_CHLOE2].charAbillity_startdash = true;
        charAbillityDic[TYPE_CHLOE2].charAbillity_startdashDistance = 4000;
        charAbillityDic[TYPE_CHLOE2].charAbillity_starScoreMultiple = 8;
        charAbillityDic[TYPE_CHLOE2].charAbillity_distanceScoreMultiple = 5;
        charAbillityDic[TYPE_CHLOE2].runeStoneBonus.Add("RSTF1", 0.05f);
        charAbillityDic[TYPE_CHLOE2].runeStoneBonus.Add("RSTF2", 0.05f);
        charAbillityDic[TYPE_CHLOE2].runeStoneBonus.Add("RSTF3", 0.05f);

        charAbillityDic.Add(TYPE_CHRIS, new CharacterAbillity());//TYPE_CHRIS
        charAbillityDic[TYPE_CHRIS].charAbillity_startdash = true;
        charAbillityDic[TYPE_CHRIS].charAbillity_startdashDistance = 4000;
        charAbillityDic[TYPE_CHRIS].charAbillity_monsterkillDoubleBonus = 13;
        charAbillityDic[TYPE_CHRIS].charAbillity_goldenMonsterPercentPlus = 10;
        charAbillityDic[TYPE_CHRIS].runeStoneBonus.Add("RSTA1", 0.05f);
        charAbillityDic[TYPE_CHRIS].runeStoneBonus.Add("RSTA2", 0.05f);
        charAbillityDic[TYPE_CHRIS].runeStoneBonus.Add("RSTA3", 0.05f);

        // Holds both character and ride codes in one dictionary. GetCharGrade indexes it directly,
        // so a code missing here throws.
        gradeDic = new Dictionary<string, string>();

        // Every character and ride constant above has an entry, so GetCharGrade throws only for
        // codes outside these constants.
        gradeDic.Add(TYPE_CHLOE, "D");
        gradeDic.Add(TYPE_STELLA, "C");
        gradeDic.Add(TYPE_LEO, "C");
        gradeDic.Add(TYPE_KYLIE, "B");
        gradeDic.Add(TYPE_PSY, "B");
        gradeDic.Add(TYPE_GD, "B");
        gradeDic.Add(TYPE_SANDARA, "B");
        gradeDic.Add(TYPE_LUKE, "A");
        gradeDic.Add(TYPE_SCARLETT, "A");
        gradeDic.Add(TYPE_LILY, "A");
        gradeDic.Add(TYPE_DAISY, "A");
        gradeDic.Add(TYPE_CHLOE2, "S");
        gradeDic.Add(TYPE_CHRIS, "S");

        gradeDic.Add(TYPE_VEHICLE_GRIFFIN, "D");
		gradeDic.Add(TYPE_VEHICLE_UNICON, "D");
		gradeDic.Add(TYPE_VEHICLE_WHITETIGER, "B");
		gradeDic.Add(TYPE_VEHICLE_FENRIR, "C");
		gradeDic.Add(TYPE_VEHICLE_FAUN, "A");
		gradeDic.Add(TYPE_VEHICLE_SKYLION, "B");
		gradeDic.Add(TYPE_VEHICLE_AXEBEAK, "B");
		gradeDic.Add(TYPE_VEHICLE_SMILODON, "B");
		gradeDic.Add(TYPE_VEHICLE_ELK, "B");
		gradeDic.Add(TYPE_VEHICLE_DRAGON, "A");
		gradeDic.Add(TYPE_VEHICLE_PEGASUS, "A");
		gradeDic.Add(TYPE_VEHICLE_SKYHORSE,"A");
		gradeDic.Add(TYPE_VEHICLE_MANTICORE, "S");
		gradeDic.Add(TYPE_VEHICLE_HIPPOGRIFF, "S");
		gradeDic.Add(TYPE_VEHICLE_HELLDOG, "S");
		gradeDic.Add(TYPE_VEHICLE_GOOMIHO, "S");
		gradeDic.Add(TYPE_VEHICLE_BLACKDRAGON, "S");
		gradeDic.Add(TYPE_VEHICLE_BLUEDRAGON, "S");
		gradeDic.Add(TYPE_VEHICLE_BONEDRAGON, "S");
		gradeDic.Add(TYPE_VEHICLE_GREENDRAGON, "S");
		gradeDic.Add(TYPE_VEHICLE_STARRUDOLPH, "S");
        gradeDic.Add(TYPE_VEHICLE_MOONRUDOLPH, "S");
#endregion
        
		isShoesCheckLock = true;
		
		// Slot meanings: 3 is the tutorial step item, 4 to 6 are lucky potions, and 7 is double
		// score. BuyLockyPotionItemRhino and the IsLuckyPotion checks rely on these indexes.
		readyItems = new Xint[8];
		
        // LoadLocalDatas zeroes these slots again, so a ready selection never survives a restart.
        readyItems[0] = 0;
        readyItems[1] = 0;
        readyItems[2] = 0;
        readyItems[3] = 0;//step
        readyItems[4] = 0;//lucky1
        readyItems[5] = 0;//lucky2
        readyItems[6] = 0;//lucky3
        readyItems[7] = 0;//doublescore
		// Item counts start at 0 here; LoadLocalDatas replaces them with the saved counts.
		boughtItems = new Xint[8];
		
        for (int i = 0; i < 8; i++)
        {
            boughtItems[i] = 0;
        }
		
		boughtPremiumItems = new Xint[8];
		
		for (int i = 0; i < 8; i++)
		{
			boughtPremiumItems[i] = 0;
		}
		
		// Ride arrays are indexed by GetRideNum(code) - 1, so RIDE1 to RIDE22 map to 0 to 21 and
		// the length must stay NUM_TOTAL_RIDES.
		unlockVehicles = new Xint[NUM_TOTAL_RIDES];
		
		for (int i = 0; i < unlockVehicles.Length; i++)
		{
			unlockVehicles[i] = 0;
		}
		
		// An array's length is the number of pet codes of that rarity. The pet data loops below
		// generate codes from 1 to that length, so changing a length adds or removes pets.
		unlockPetsNormal = new string[23]; 
		// Slots start null; LoadLocalDatas overwrites them with the saved strings.
		for (int i = 0; i < unlockPetsNormal.Length; i++)
		{
			unlockPetsNormal[i] = null;
		}
		
		unlockPetsRare = new string[15];
		for (int i = 0; i < unlockPetsRare.Length; i++)
		{
			unlockPetsRare[i] = null;
		}
		
		unlockPetsSuperrare = new string[13];
		for (int i = 0; i < unlockPetsSuperrare.Length; i++)
		{
			unlockPetsSuperrare[i] = null;
		}
		
		unlockPetsLegend = new string[15];
		for (int i = 0; i < unlockPetsLegend.Length; i++)
		{
			unlockPetsLegend[i] = null;
		}
	
		unlockPetsLimited = new string[7];
		for (int i = 0; i < unlockPetsLimited.Length; i++)
		{
			unlockPetsLimited[i] = null;
		}

		unlockPetsSuperlegend = new string[11];
		for (int i = 0; i < unlockPetsSuperlegend.Length; i++)
		{
			unlockPetsSuperlegend[i] = null;
		}
	   
		characterLevels.Clear();
		 
		// Ride levels and evolution stages start at 0 for all 22 rides.
		vehicleLevels = new Xint[NUM_TOTAL_RIDES];
        for (int i = 0; i < vehicleLevels.Length; i++)
        {
            vehicleLevels[i] = 0;
        }

        vehicleEvolutionLevels = new Xint[NUM_TOTAL_RIDES];
        for (int i = 0; i < vehicleEvolutionLevels.Length; i++)
        {
            vehicleEvolutionLevels[i] = 0;
        }

		// Rebuilt from scratch, so any owned counts attached to the old PetData objects are
		// dropped with them.
		petDatasDic = new Dictionary<string, PetData>();

        #region pet datas

        #region GENERAL
        for (int i = 0; i < unlockPetsNormal.Length; i++)
        {
            // Produces codes like PET_N_001. index is the pet's slot in unlockPetsNormal, and the
            // purchase and unlock checks read it.
            string code = string.Format("PET_N_{0:D3}", (i + 1));
            // Codes are padded to three digits, so slot 0 becomes PET_N_001 and slot 22 becomes
            // PET_N_023.
            petDatasDic[code] = new PetData();
            petDatasDic[code].code = code;
            petDatasDic[code].index = i;
            petDatasDic[code].type = "N";

            // isSky decides which slot SelectPet uses: sky pets go to pet2, the others to pet.
            switch (i + 1)
            {
                case 2: 
                case 3: 
                case 5: 
                case 6: 
                case 7: 
                case 8: 
                case 10:
                case 11: 
                case 23: 
                    petDatasDic[code].isSky = true;
                    break;
                default: 
                    petDatasDic[code].isSky = false;
                    break;
            }
        }
        #endregion

        #region RARE
        for (int i = 0; i < unlockPetsRare.Length; i++)
        {
            string code = string.Format("PET_R_{0:D3}", (i + 1));
            petDatasDic[code] = new PetData();
            petDatasDic[code].code = code;
            petDatasDic[code].index = i;
            petDatasDic[code].type = "R";

            switch (i + 1)
            {
                case 1: 
                case 2: 
                case 3: 
                case 4: 
                case 5: 
                case 11: 
                case 13: 
                    petDatasDic[code].isSky = true;
                    break;
                default: 
                    petDatasDic[code].isSky = false;
                    break;
            }
        }
        #endregion

        #region SUPERRARE
        for (int i = 0; i < unlockPetsSuperrare.Length; i++)
        {
            string code = string.Format("PET_S_{0:D3}", (i + 1));
            petDatasDic[code] = new PetData();
            petDatasDic[code].code = code;
            petDatasDic[code].index = i;
            petDatasDic[code].type = "S";

            switch (i + 1)
            {
                case 2: 
                case 6:
                case 8: 
                case 10: 
                case 11: 
                case 12:
                    petDatasDic[code].isSky = true;
                    break;
                default: 
                    petDatasDic[code].isSky = false;
                    break;
            }
        }
        #endregion

        #region LEGEND
        for (int i = 0; i < unlockPetsLegend.Length; i++)
        {
            string code = string.Format("PET_L_{0:D3}", (i + 1));
            petDatasDic[code] = new PetData();
            petDatasDic[code].code = code;
            petDatasDic[code].index = i;
            petDatasDic[code].type = "L";

            switch (i + 1)
            {
                case 1: 
                case 2: 
                case 3: 
                case 7: 
                case 9: 
                case 12: 
                case 14: 
                    petDatasDic[code].isSky = true;
                    break;
                default: 
                    petDatasDic[code].isSky = false;
                    break;
            }
        }
        #endregion

        #region LIMITED
        for (int i = 0; i < unlockPetsLimited.Length; i++)
        {
            string code = string.Format("PET_X_{0:D3}", (i + 1));
            petDatasDic[code] = new PetData();
            petDatasDic[code].code = code;
            petDatasDic[code].index = i;
            petDatasDic[code].type = "X";

            switch (i + 1)
            {
                case 4:
                    petDatasDic[code].isSky = true;
                    break;
                default:
                    petDatasDic[code].isSky = false;
                    break;
            }
        }
        #endregion

        #region SUPERLEGEND
        for (int i = 0; i < unlockPetsSuperlegend.Length; i++)
        {
            string code = string.Format("PET_P_{0:D3}", (i + 1));
            petDatasDic[code] = new PetData();
            petDatasDic[code].code = code;
            petDatasDic[code].index = i;
            petDatasDic[code].type = "P";

            switch (i + 1)
            {
                case 1:
                case 2:
                case 3:
                case 7:
                    petDatasDic[code].isSky = true;
                    break;
                default:
                    petDatasDic[code].isSky = false;
                    break;
            }
        }
        #endregion
        #endregion

        #region pet abillity - super legend

        // Perks are set only for the codes listed; PET_P_009 to PET_P_011 exist in the table from
        // the loop above but get no perk values here.
        petDatasDic["PET_P_001"].wingCoinMultiple = 11;
        petDatasDic["PET_P_001"].moneyBonusPercent = 10;
        petDatasDic["PET_P_001"].reviveNum = 1;

        petDatasDic["PET_P_002"].wingCoinMultiple = 13;
        petDatasDic["PET_P_002"].moneyBonusPercent = 10;
        petDatasDic["PET_P_002"].feverMagnetPercent = 75;
        petDatasDic["PET_P_002"].superFeverPercentMultiple = 2f;

        petDatasDic["PET_P_003"].wingCoinMultiple = 12;
        petDatasDic["PET_P_003"].moneyBonusPercent = 10;
        petDatasDic["PET_P_003"].addShieldNum = 1;

        petDatasDic["PET_P_004"].wingCoinMultiple = 14;
        petDatasDic["PET_P_004"].moneyBonusPercent = 10;
        petDatasDic["PET_P_004"].bombTime = 15;
        petDatasDic["PET_P_004"].bombItemPercentMultiple = 2f;

        petDatasDic["PET_P_005"].wingCoinMultiple = 13;
        petDatasDic["PET_P_005"].moneyBonusPercent = 10;
        petDatasDic["PET_P_005"].boosterTime = 3.0f;
        petDatasDic["PET_P_005"].boosterItemPercentMultiple = 2f;

        petDatasDic["PET_P_006"].wingCoinMultiple = 15;
        petDatasDic["PET_P_006"].moneyBonusPercent = 10;
        petDatasDic["PET_P_006"].wingCoinPercent = 10;
        petDatasDic["PET_P_006"].goldMonsterPercentMultiple = 3f;

        petDatasDic["PET_P_007"].wingCoinMultiple = 13;
        petDatasDic["PET_P_007"].moneyBonusPercent = 10;
        petDatasDic["PET_P_007"].shieldNumWhenRelay = 1;
        petDatasDic["PET_P_007"].bombTimeWhenRelay = 15;

        petDatasDic["PET_P_008"].wingCoinMultiple = 15;
        petDatasDic["PET_P_008"].moneyBonusPercent = 10;
        petDatasDic["PET_P_008"].boosterTime = 2.0f;
        petDatasDic["PET_P_008"].bombTime = 10;

        #endregion

        #region pet abillity - limited

        // PET_X_005 to PET_X_007 likewise exist in the table with no perks set here.
        petDatasDic["PET_X_001"].wingCoinMultiple = 7;
        petDatasDic["PET_X_001"].moneyBonusPercent = 4;
        petDatasDic["PET_X_001"].boosterTime = 0.5f;

        petDatasDic["PET_X_002"].wingCoinMultiple = 8;
        petDatasDic["PET_X_002"].moneyBonusPercent = 3;
        petDatasDic["PET_X_002"].wingCoinPercent = 10;

        petDatasDic["PET_X_003"].wingCoinMultiple = 7;
        petDatasDic["PET_X_003"].wingCoinPercent = 10;
        petDatasDic["PET_X_003"].bombTime = 1;

        petDatasDic["PET_X_004"].wingCoinMultiple = 10;
        petDatasDic["PET_X_004"].moneyBonusPercent = 5;
        petDatasDic["PET_X_004"].magicFeverPercent = 100;

        #endregion

        #region pet abillity - legend

        // Legend pets pair a wing coin multiple with one special perk; PET_L_008 and PET_L_013 set
        // no moneyBonusPercent and raise the golden monster multiple instead.
        petDatasDic["PET_L_001"].wingCoinMultiple = 9;
        petDatasDic["PET_L_001"].moneyBonusPercent = 5;
        petDatasDic["PET_L_001"].reviveFromLeftFallNum = 1;

        petDatasDic["PET_L_002"].wingCoinMultiple = 8;
        petDatasDic["PET_L_002"].moneyBonusPercent = 8;
        petDatasDic["PET_L_002"].bombTime = 1.2f;

        petDatasDic["PET_L_003"].wingCoinMultiple = 10;
        petDatasDic["PET_L_003"].moneyBonusPercent = 5;
        petDatasDic["PET_L_003"].feverMagnetPercent = 40;

        petDatasDic["PET_L_004"].wingCoinMultiple = 9;
        petDatasDic["PET_L_004"].moneyBonusPercent = 6;
        petDatasDic["PET_L_004"].bombTime = 10;

        petDatasDic["PET_L_005"].wingCoinMultiple = 11;
        petDatasDic["PET_L_005"].moneyBonusPercent = 6;
        petDatasDic["PET_L_005"].magnetTime = 1.2f;

        petDatasDic["PET_L_006"].wingCoinMultiple = 12;
        petDatasDic["PET_L_006"].moneyBonusPercent = 5;
        petDatasDic["PET_L_006"].bridgeTime = 1.5f;

        petDatasDic["PET_L_007"].wingCoinMultiple = 8;
        petDatasDic["PET_L_007"].moneyBonusPercent = 7;
        petDatasDic["PET_L_007"].magnetTime = 1.5f;

        petDatasDic["PET_L_008"].wingCoinMultiple = 11;
        petDatasDic["PET_L_008"].wingCoinPercent = 10;
        petDatasDic["PET_L_008"].goldMonsterPercentMultiple = 2f;

        petDatasDic["PET_L_009"].wingCoinMultiple = 8;
        petDatasDic["PET_L_009"].moneyBonusPercent = 7;
        petDatasDic["PET_L_009"].reviveFromDownFallNum = 1;

        petDatasDic["PET_L_010"].wingCoinMultiple = 9;
        petDatasDic["PET_L_010"].moneyBonusPercent = 7;
        petDatasDic["PET_L_010"].lastSpurtAddSec = 2f;

        petDatasDic["PET_L_011"].wingCoinMultiple = 7;
        petDatasDic["PET_L_011"].moneyBonusPercent = 5;
        petDatasDic["PET_L_011"].boosterTime = 2f;

        petDatasDic["PET_L_012"].wingCoinMultiple = 9;
        petDatasDic["PET_L_012"].moneyBonusPercent = 5;
        petDatasDic["PET_L_012"].bombTime = 5f;
        petDatasDic["PET_L_012"].isMotionAni = true;

        petDatasDic["PET_L_013"].wingCoinMultiple = 9;
        petDatasDic["PET_L_013"].wingCoinPercent = 10;
        petDatasDic["PET_L_013"].goldMonsterPercentMultiple = 2f;

        petDatasDic["PET_L_014"].wingCoinMultiple = 8;
        petDatasDic["PET_L_014"].moneyBonusPercent = 5;
        petDatasDic["PET_L_014"].addShieldNum = 1;

        #endregion

        #region pet abillity - superrare

        petDatasDic["PET_S_001"].wingCoinMultiple = 6;
        petDatasDic["PET_S_001"].moneyBonusPercent = 3;
        petDatasDic["PET_S_001"].boosterTime = 0.5f;

        petDatasDic["PET_S_002"].wingCoinMultiple = 5;
        petDatasDic["PET_S_002"].moneyBonusPercent = 7;
        petDatasDic["PET_S_002"].wingCoinPercent = 10;

        petDatasDic["PET_S_003"].wingCoinMultiple = 8;
        petDatasDic["PET_S_003"].moneyBonusPercent = 4;

        petDatasDic["PET_S_004"].wingCoinMultiple = 7;
        petDatasDic["PET_S_004"].moneyBonusPercent = 4;
        petDatasDic["PET_S_004"].bombTime = 1f;

        petDatasDic["PET_S_005"].wingCoinMultiple = 6;
        petDatasDic["PET_S_005"].moneyBonusPercent = 5;
        petDatasDic["PET_S_005"].magnetTime = 1f;

        petDatasDic["PET_S_006"].wingCoinMultiple = 6;
        petDatasDic["PET_S_006"].moneyBonusPercent = 5;
        petDatasDic["PET_S_006"].bombTime = 1f;

        petDatasDic["PET_S_007"].wingCoinMultiple = 7;
        petDatasDic["PET_S_007"].moneyBonusPercent = 6;
        petDatasDic["PET_S_007"].bridgeTime = 1f;

        petDatasDic["PET_S_008"].wingCoinMultiple = 6;
        petDatasDic["PET_S_008"].moneyBonusPercent = 5;
        petDatasDic["PET_S_008"].bombTime = 1f;

        petDatasDic["PET_S_009"].wingCoinMultiple = 7;
        petDatasDic["PET_S_009"].moneyBonusPercent = 5;
        petDatasDic["PET_S_009"].magnetTime = 1f;

        petDatasDic["PET_S_010"].wingCoinMultiple = 6;
        petDatasDic["PET_S_010"].moneyBonusPercent = 3;
        petDatasDic["PET_S_010"].boosterTime = 1f;

        petDatasDic["PET_S_011"].wingCoinMultiple = 6;
        petDatasDic["PET_S_011"].moneyBonusPercent = 2;
        petDatasDic["PET_S_011"].boosterTime = 0.2f;

        petDatasDic["PET_S_012"].wingCoinMultiple = 6;
        petDatasDic["PET_S_012"].moneyBonusPercent = 2;
        petDatasDic["PET_S_012"].boosterTime = 0.5f;

        petDatasDic["PET_S_013"].wingCoinMultiple = 6;
        petDatasDic["PET_S_013"].moneyBonusPercent = 2;
        petDatasDic["PET_S_013"].boosterTime = 0.5f;

        #endregion

        #region pet abillity - rare

        petDatasDic["PET_R_001"].wingCoinMultiple = 3;
        petDatasDic["PET_R_001"].bombTime = 0.5f;
        petDatasDic["PET_R_001"].magnetTime = 1.0f;

        petDatasDic["PET_R_002"].wingCoinMultiple = 3;
        petDatasDic["PET_R_002"].bombTime = 0.5f;
        petDatasDic["PET_R_002"].boosterTime = 0.5f;

        petDatasDic["PET_R_003"].wingCoinMultiple = 3;
        petDatasDic["PET_R_003"].magnetTime = 0.5f;
        petDatasDic["PET_R_003"].moneyBonusPercent = 3;

        petDatasDic["PET_R_004"].wingCoinMultiple = 4;
        petDatasDic["PET_R_004"].moneyBonusPercent = 2;

        petDatasDic["PET_R_005"].wingCoinMultiple = 3;
        petDatasDic["PET_R_005"].magnetTime = 1.0f;
        petDatasDic["PET_R_005"].bombTime = 0.5f;

        petDatasDic["PET_R_006"].wingCoinMultiple = 5;
        petDatasDic["PET_R_006"].bombTime = 0.5f;

        petDatasDic["PET_R_007"].wingCoinMultiple = 5;
        petDatasDic["PET_R_007"].magnetTime = 0.5f;
        petDatasDic["PET_R_007"].moneyBonusPercent = 1;

        petDatasDic["PET_R_008"].wingCoinMultiple = 4;
        petDatasDic["PET_R_008"].moneyBonusPercent = 1;

        petDatasDic["PET_R_009"].wingCoinMultiple = 3;
        petDatasDic["PET_R_009"].magnetTime = 1;
        petDatasDic["PET_R_009"].moneyBonusPercent = 2;

        petDatasDic["PET_R_010"].wingCoinMultiple = 4;
        petDatasDic["PET_R_010"].bombTime = 0.5f;
        petDatasDic["PET_R_010"].moneyBonusPercent = 1;

        petDatasDic["PET_R_011"].wingCoinMultiple = 3;
        petDatasDic["PET_R_011"].magnetTime = 0.5f;
        petDatasDic["PET_R_011"].moneyBonusPercent = 3;

        petDatasDic["PET_R_012"].wingCoinMultiple = 4;
        petDatasDic["PET_R_012"].bombTime = 0.5f;
        petDatasDic["PET_R_012"].moneyBonusPercent = 1;

        petDatasDic["PET_R_013"].wingCoinMultiple = 3;
        petDatasDic["PET_R_013"].bombTime = 0.5f;
        petDatasDic["PET_R_013"].magnetTime = 1;

        petDatasDic["PET_R_014"].wingCoinMultiple = 5;
        petDatasDic["PET_R_014"].magnetTime = 0.5f;
        petDatasDic["PET_R_014"].moneyBonusPercent = 1;

        petDatasDic["PET_R_015"].wingCoinMultiple = 5;
        petDatasDic["PET_R_015"].bombTime = 0.5f;

        #endregion

        #region pet abillity - normal

        // Normal pets have the smallest values; PET_N_006, PET_N_010, PET_N_013, PET_N_015,
        // PET_N_017, PET_N_019 and PET_N_022 set no wingCoinMultiple.
        petDatasDic["PET_N_001"].wingCoinMultiple = 3;

        petDatasDic["PET_N_002"].wingCoinMultiple = 2;
        petDatasDic["PET_N_002"].moneyBonusPercent = 1;

        petDatasDic["PET_N_003"].wingCoinMultiple = 3;
        petDatasDic["PET_N_003"].boosterTime = 0.3f;

        petDatasDic["PET_N_004"].wingCoinMultiple = 3;
        petDatasDic["PET_N_004"].moneyBonusPercent = 1;

        petDatasDic["PET_N_005"].wingCoinMultiple = 2;
        petDatasDic["PET_N_005"].bombTime = 0.5f;

        petDatasDic["PET_N_006"].bombTime = 0.5f;
        petDatasDic["PET_N_006"].magnetTime = 0.5f;

        petDatasDic["PET_N_007"].wingCoinMultiple = 2;
        petDatasDic["PET_N_007"].magnetTime = 1f;

        petDatasDic["PET_N_008"].wingCoinMultiple = 2;
        petDatasDic["PET_N_008"].moneyBonusPercent = 1;

        petDatasDic["PET_N_009"].wingCoinMultiple = 3;
        petDatasDic["PET_N_009"].bombTime = 0.4f;

        petDatasDic["PET_N_010"].moneyBonusPercent = 1;
        petDatasDic["PET_N_010"].boosterTime = 0.4f;

        petDatasDic["PET_N_011"].wingCoinMultiple = 2;
        petDatasDic["PET_N_011"].magnetTime = 0.4f;

        petDatasDic["PET_N_012"].wingCoinMultiple = 2;
        petDatasDic["PET_N_012"].bombTime = 0.3f;

        petDatasDic["PET_N_013"].moneyBonusPercent = 1;
        petDatasDic["PET_N_013"].bombTime = 1f;

        petDatasDic["PET_N_014"].wingCoinMultiple = 3;
        petDatasDic["PET_N_014"].moneyBonusPercent = 1;

        petDatasDic["PET_N_015"].moneyBonusPercent = 1;
        petDatasDic["PET_N_015"].magnetTime = 1f;

        petDatasDic["PET_N_016"].wingCoinMultiple = 3;
        petDatasDic["PET_N_016"].wingCoinPercent = 5;

        petDatasDic["PET_N_017"].moneyBonusPercent = 1;
        petDatasDic["PET_N_017"].bombTime = 0.5f;

        petDatasDic["PET_N_018"].wingCoinMultiple = 3;
        petDatasDic["PET_N_018"].bombTime = 0.7f;

        petDatasDic["PET_N_019"].bombTime = 0.5f;
        petDatasDic["PET_N_019"].magnetTime = 0.7f;

        petDatasDic["PET_N_020"].wingCoinMultiple = 3;
        petDatasDic["PET_N_020"].moneyBonusPercent = 1;

        petDatasDic["PET_N_021"].wingCoinMultiple = 4;
        petDatasDic["PET_N_021"].moneyBonusPercent = 1;

        petDatasDic["PET_N_022"].moneyBonusPercent = 1;
        petDatasDic["PET_N_022"].bombTime = 1;

        petDatasDic["PET_N_023"].isSky = true;
        petDatasDic["PET_N_023"].wingCoinMultiple = 2;
        petDatasDic["PET_N_023"].moneyBonusPercent = 2;

        #endregion

        // Selection runs last because SelectCharacter and SelectPet read the dictionaries and
        // arrays built above.
        SelectCharacter(TYPE_CHLOE);
        // On the first Init, pet and pet2 are still null, so an empty code matches neither empty
        // check and the call clears pet2; pet stays null until LoadLocalDatas sets it.
        SelectPet(string.Empty);
        // Clears the ride and resets every ride perk to its baseline.
        SelectVehicleNone();
    }
    #endregion

    /// <summary>
    /// Multiplies the two pets' bonuses together, and only multipliers above 1 count. For example 2
    /// and 3 give 6, and no qualifying pet gives 1.
    /// </summary>
    public float GetGoldenMonsterPercentMultipleFromPet()
    {
        // Starts at 1 on each call; the product lives in a field but carries nothing between
        // calls.
        GetGoldenMonsterPercentFromPet_return = 1.0f;

        // An empty slot, missing data or a multiple of 1 or less leaves the product unchanged.
        if (pet != string.Empty && petData != null && petData.goldMonsterPercentMultiple > 1)
        {
            GetGoldenMonsterPercentFromPet_return *= (float)petData.goldMonsterPercentMultiple;
        }
        if (pet2 != string.Empty && petData2 != null && petData2.goldMonsterPercentMultiple > 1)
        {
            GetGoldenMonsterPercentFromPet_return *= (float)petData2.goldMonsterPercentMultiple;
        }
        return GetGoldenMonsterPercentFromPet_return;
    }
    /// <summary>
    /// Holds the running product between the two pet checks.
    /// </summary>
    private Xfloat GetGoldenMonsterPercentFromPet_return = 0.0f;

	public string GetSettingRuneStoneTypeNowPlayingChar()
	{
        // Any missing character or rune stone entry, including a null nowPlayingChar, ends up as
        // an empty string through the catch.
        try
        {
            // Looks up the character's equipped stone id in the server data, then that stone's
            // type code.
            if (string.IsNullOrEmpty(epi.GAME_DATA.localUser.characterData[nowPlayingChar].runeStone))
            {
                return string.Empty;
            }
            return epi.GAME_DATA.runeStoneDatas[epi.GAME_DATA.localUser.characterData[nowPlayingChar].runeStone].type;
		}
        catch
        {
            return string.Empty;
        }
	}
	
	/// <summary>
	/// Takes a snapshot of the current selection for the run about to start. Later changes to type
	/// or vehicle do not affect nowPlayingChar or nowPlayingVehicle.
	/// </summary>
	public void ResetGameStartingStatus()
	{
        // Level info comes from the current selection, the same one copied just below.
        GetInstance().UpdateLevelInfo();
        //game start
        nowPlayingChar = GetInstance().type;
        // After this copy, the in-run getters ignore type and vehicle until the next run start.
        nowPlayingVehicle = GetInstance().vehicle;
        nowPlayingRuneStoneType0 = string.Empty;
        nowPlayingRuneStoneType1 = string.Empty;
        nowPlayingRuneStoneBonus0 = 0;
        nowPlayingRuneStoneBonus1 = 0;
        usedRelayChar = string.Empty;
        // The percent getters read nowPlayingChar and nowPlayingVehicle, so these entries must be
        // built after the two assignments above. A float such as 12.5 gives "+12.5%".
        levelBonusScoreStack.Clear();
        levelBonusScoreStack.Add("+" + GetPlayingLevelBonusScorePercent() + "%");
        levelBonusMoneyStack.Clear();
        levelBonusMoneyStack.Add("+" + GetPlayingLevelBonusMoneyPercent() + "%");
        numGotBigStarEvent = 0;
        // Remove(0, Length) empties the builder so the new run's log starts blank.
        log.Remove(0, log.Length);
	}
	public void AddNewbieGuideButtonNumber()
	{
		// Counter kept only in PlayerPrefs; a missing key reads as 0, so the first call stores 1.
		int temp=PlayerPrefs.GetInt("xinshouyindao_btn");
		temp+=1;
		PlayerPrefs.SetInt("xinshouyindao_btn",temp);
	}
	
	public void AddNewbieGuideViewNumber()
	{
        // Same counter pattern as the button count, for views.
        int temp = PlayerPrefs.GetInt("xinshouyindao_view");
		temp+=1;
		PlayerPrefs.SetInt("xinshouyindao_view",temp);
	}

	/// <summary>
	/// Runs only once until Init clears bAlreadyLoad. Missing PlayerPrefs keys read as 0 or "",
	/// which is what the first-launch branch relies on.
	/// </summary>
	public void LoadLocalDatas()
    {
        // A second call returns here, so nothing is reread or reapplied until Init clears the
        // flag.
        if (bAlreadyLoad) return;
        bAlreadyLoad = true;

        // PlayerPrefs returns 0 for a missing key, which is the first-launch value checked below.
        tutorialStep = PlayerPrefs.GetInt("tutorialStep");// 초기화 진행도

        FirstLandGame = tutorialStep;

        // tutorialStep 0 means nothing has been saved yet, so the per-install keys are seeded.
        if (FirstLandGame == 0)
        {
            // Seeds the keys a fresh install needs; the five map_jl_ keys are the daily map reward
            // values reset below when the day changes.
            PlayerPrefs.SetString("banben", "1.10");
            PlayerPrefs.SetInt("StartGameNumber", 0);
            PlayerPrefs.SetInt("GameOverNumber", 0);
            PlayerPrefs.SetString("Date", System.DateTime.Now.ToString("d"));
            for (int i = 1; i <= 5; i++)
            {
                PlayerPrefs.SetInt("map_jl_" + i, 0);
            }
            PlayerPrefs.SetInt("PrivilegeGift5", 0);

            PlayerPrefs.SetString("Version_gp", "1.3.0");

            PlayerPrefs.SetInt("xinshouyindao_btn", 0);
            PlayerPrefs.SetInt("xinshouyindao_view", 0);
            

            PlayerPrefs.SetInt("FirstPet", 0);
        }
        else
        {
            // Returning players: a "Newfeature" value of 1 opens that popup; otherwise the newbie
            // guide opens when its view count key exists and is not negative.
            if (PlayerPrefs.GetInt("Newfeature") == 1)
            {
                UIManager.GetInstance().popupnewfeature.Open();
            }
            else
            {
                if (PlayerPrefs.HasKey("xinshouyindao_view"))
                {
                    if (PlayerPrefs.GetInt("xinshouyindao_view") >= 0)
                    {
                        UIPopupNewbieGuide.GetInstance().Open();
                    }
                }
            }
            // A missing or different "Version_gp" string is replaced with the current one and the
            // version window is shown, so the window appears once after each change.
            if (!PlayerPrefs.HasKey("Version_gp"))
            {
                PlayerPrefs.SetString("Version_gp", "1.3.0");
                version_window.SetActive(true);
            }
            else
            {
                if (PlayerPrefs.GetString("Version_gp") != "1.3.0")
                {
                    PlayerPrefs.SetString("Version_gp", "1.3.0");
                    version_window.SetActive(true);
                }
            }

        }

        // For each achievement, both a 1-based ISAchievementList flag and a key taken from the
        // text before the first '|' are created at 0 when missing; existing values are kept.
        for (int i = 0; i < UIPopupAchievement.strAchievementList.Length; i++)
        {
            if (!PlayerPrefs.HasKey("ISAchievementList" + (i + 1)))
            {
                PlayerPrefs.SetInt("ISAchievementList" + (i + 1), 0);
            }
            string[] tempAchievement = UIPopupAchievement.strAchievementList[i].Split('|');

            if (!PlayerPrefs.HasKey(tempAchievement[0]))
            {
                PlayerPrefs.SetInt(tempAchievement[0], 0);
            }
        }


        // These blocks only create keys that are missing, so they change nothing on a profile that
        // already has them.
        if (!PlayerPrefs.HasKey("Newfeature"))
        {
            PlayerPrefs.SetInt("Newfeature", 0);
        }

        if (!PlayerPrefs.HasKey("StartAttackGame"))
        {
            PlayerPrefs.SetInt("StartAttackGame", 0);
        }

        if (!PlayerPrefs.HasKey("AD_id"))
        {
            PlayerPrefs.SetInt("AD_id", 0);
        }

        // The coroutine runs on this component, so it stops if this object is deactivated or
        // destroyed.
        StartCoroutine(NetWorkADManager.GetInstance().GetAD_Info());

        if (!PlayerPrefs.HasKey("StartGameNumber"))
        {
            PlayerPrefs.SetInt("StartGameNumber", 0);
        }

        if (!PlayerPrefs.HasKey("GameOverNumber"))
        {
            PlayerPrefs.SetInt("GameOverNumber", 0);
        }

        if (!PlayerPrefs.HasKey("Date"))
        {
            PlayerPrefs.SetString("Date", System.DateTime.Now.ToString("d"));
        }

        if (!PlayerPrefs.HasKey("PrivilegeGift5"))
        {
            PlayerPrefs.SetInt("PrivilegeGift5", 0);
        }

        for (int i = 1; i <= 5; i++)
        {
            if (!PlayerPrefs.HasKey("map_jl_" + i))
            {
                PlayerPrefs.SetInt("map_jl_" + i, 0);
            }
        }

        if (!PlayerPrefs.HasKey("Version"))
        {
            PlayerPrefs.SetString("Version","110");
        }

        StartCoroutine(NewEvent.GetInstance().GetDataInfo(1));

        // The "Date" key exists by now because the block above writes it when missing.
        HistoryDate = PlayerPrefs.GetString("Date");
		
        // The date is written and parsed with the current culture's short date format. The stored
        // value is compared at day precision.
        string today=System.DateTime.Now.ToString("d");
        // Converting the "d" string back drops the time of day, so both values are at midnight and
        // the comparison is by calendar day.
        DateTime TodayDate =  System.Convert.ToDateTime(today);
		Debug.Log("TodayDate == "+TodayDate); 
        DateTime HistoryDatetime = System.Convert.ToDateTime(HistoryDate);
		Debug.Log("HistoryDate == "+HistoryDatetime);

        // Daily map rewards reset when today is later than the stored date. IsSameday is true both
        // then and on the same day; it stays false only if the stored date is later than today.
        if (DateTime.Compare(TodayDate, HistoryDatetime) > 0)
        {
            for (int i = 1; i <= 5; i++)
            {
                PlayerPrefs.SetInt("map_jl_" + i, 0);
            }
            IsSameday = true;
        }
        else if (DateTime.Compare(TodayDate, HistoryDatetime) == 0)
        {
            IsSameday = true;
        }

        // Today's date is stored on each load, so the next load compares against this one.
        PlayerPrefs.SetString("Date", System.DateTime.Now.ToString("d"));

        // Runs after the map reward keys may have been reset above, so the UI shows the reset
        // state.
        UIMapManager.GetInstance().SetMapRewardUI();
        // Balances are read before RefreshFromServerDatas at the end applies the server's change
        // on top of them.
        money = PlayerPrefs.GetInt("money");
        gold = PlayerPrefs.GetInt("gold");
        // The server totals seen last time; RefreshFromServerDatas measures the change from these.
        lastServerMoney = PlayerPrefs.GetInt("lastServerMoney");
        lastServerGold = PlayerPrefs.GetInt("lastServerGold");

        bestScore = PlayerPrefs.GetInt("bestScore");
		recordScore = PlayerPrefs.GetInt("recordScore");
        recordDistance = PlayerPrefs.GetInt("recordDistance");
        recordScoreSub = PlayerPrefs.GetInt("recordScoreSub");
		recordPlayCount = PlayerPrefs.GetInt("recordPlayCount");

        // -1 is Init's "not loaded" value.
        if (tutorialStep == -1)//초기화 되지 않았을 경우
        {
            tutorialStep = recordPlayCount;
        }

		recordGetMoney = PlayerPrefs.GetInt("recordGetMoney");
		
		relayReadyCharacter = PlayerPrefs.GetString("relayReadyCharacter");
		
        // Ready items are not kept between sessions.
        readyItems[0] = 0;
        readyItems[1] = 0;
        readyItems[2] = 0;
        readyItems[3] = 0;
        readyItems[4] = 0;
        readyItems[5] = 0;
        readyItems[6] = 0;
        readyItems[7] = 0;
		
        // A missing count reads as 0.
        for (int i = 0; i < boughtItems.Length; i++)
        {
            boughtItems[i] = PlayerPrefs.GetInt("boughtItem" + i);
        }
		
		for (int i = 0; i < unlockVehicles.Length; i++)
		{
			unlockVehicles[i] = PlayerPrefs.GetInt("unlockVehicles" + i);
		}
		
		// The pet arrays are read again further down, where the owned counts are also attached.
		for (int i = 0; i < unlockPetsNormal.Length; i++)
		{
			unlockPetsNormal[i] = PlayerPrefs.GetString("unlockPetsNormal" + i);
		}
		for (int i = 0; i < unlockPetsRare.Length; i++)
		{
			unlockPetsRare[i] = PlayerPrefs.GetString("unlockPetsRare" + i);
		}
		for (int i = 0; i < unlockPetsSuperrare.Length; i++)
		{
			unlockPetsSuperrare[i] = PlayerPrefs.GetString("unlockPetsSuperrare" + i);
		}
		for (int i = 0; i < unlockPetsSuperlegend.Length; i++)
		{
			unlockPetsSuperlegend[i] = PlayerPrefs.GetString("unlockPetsSuperlegend" + i);
		}
		
		// Ride levels and evolution stages by ride slot; missing keys give 0.
		for (int i = 0; i < vehicleLevels.Length; i++)
		{
			vehicleLevels[i] = PlayerPrefs.GetInt("vehicleLevels" + i);
		}
		
		for (int i = 0; i < vehicleEvolutionLevels.Length; i++)
		{	
			vehicleEvolutionLevels[i] = PlayerPrefs.GetInt("vehicleEvolutionLevels" + i);
		}
		
		string temp = PlayerPrefs.GetString("type");

		if (temp == null || temp == string.Empty)
		{
			type = temp;
		}
		
		string temp2 = PlayerPrefs.GetString("vehicle");

		if (temp2 == null || temp2 == string.Empty)
		{
			type = temp2;
		}
		

		string temp3 = PlayerPrefs.GetString("pet");
		
		if (temp3 == null || temp3 == string.Empty)
		{
			type = temp3;
		}
	
		// This read overwrites whatever the blocks above assigned to type. An empty saved value
		// falls back to Chloe.
		type = PlayerPrefs.GetString("type");
		if (type == string.Empty)
		{
			type = TYPE_CHLOE;
		}
		// Vehicle and pets are taken as saved; SelectVehicle and SelectPet below apply them to the
		// ride perks and pet data.
		vehicle = PlayerPrefs.GetString("vehicle");
		pet = PlayerPrefs.GetString("pet");
		pet2 = PlayerPrefs.GetString("pet2");
        
		int level = PlayerPrefs.GetInt("level");
        string tempString;
        // The selected character always counts as unlocked, with the level saved under "level".
        if (!unlockCharsDic.TryGetValue(type, out tempString))
        {
            unlockCharsDic.Add(type, "Y");
            characterLevels.Add(type, level);
        }
        else
        {
            unlockCharsDic[type] = "Y";
            characterLevels[type] = level;
        }

		// Reads the list SaveLocalDatas wrote. A listed code that is the selected character
		// replaces the level just set with the level saved under its own key, and a repeated code
		// only overwrites.
		int unlockCharsCount = PlayerPrefs.GetInt("unlockCharsCount");
		
		if (unlockCharsCount > 0)
		{
			for (int i = 0; i < unlockCharsCount; i++)
			{
				string code = PlayerPrefs.GetString("unlockChars" + i);
				// Levels are keyed by code, not by list position.
				int lv = PlayerPrefs.GetInt("unlockCharsLv" + code);
                if (!unlockCharsDic.TryGetValue(code, out tempString))
                {
                    unlockCharsDic.Add(code, "Y");
                    characterLevels.Add(code, lv);
                }
                else
                {
                    unlockCharsDic[code] = "Y";
                    characterLevels[code] = lv;
                }
			}
		}
		
		// Ride unlocks are stored as a list of codes; their levels come from vehicleLevels read
		// above.
		int unlockVehicleCount = PlayerPrefs.GetInt("unlockVehicleCount");
		
		if (unlockVehicleCount > 0)
		{
			for (int i = 0; i < unlockVehicleCount; i++)
			{
				string code = PlayerPrefs.GetString("unlockVehicle" + i);

                if (!unlockVehicleDic.TryGetValue(code, out tempString))
                {
                    unlockVehicleDic.Add(code, "Y");
                }
                else
                {
                    unlockVehicleDic[code] = "Y";
                }
			}
		}
		
		int PetsCount = 0;

		// Each owned slot adds to the rarity count and attaches its saved owned count through
		// serverPetData.
		for (int i = 0; i < unlockPetsNormal.Length; i++)
        {
			unlockPetsNormal[i] = PlayerPrefs.GetString("unlockPetsNormal" + i);
			
			if (unlockPetsNormal[i] != string.Empty)
			{
				unlocknormalpetscount++;
				// The count key is "unlockPetscount" plus the pet code, shared by every rarity.
				PetsCount = PlayerPrefs.GetInt("unlockPetscount" + unlockPetsNormal[i]);
				var tempPetData = GetPetData(unlockPetsNormal[i]);
				if (tempPetData.serverPetData == null)
				{
					tempPetData.serverPetData = new P_Pet();
                    tempPetData.serverPetData.count = PetsCount;
                    // A record created from local data starts with leftProductSec -1.
                    tempPetData.serverPetData.leftProductSec = -1;
					tempPetData.serverPetData.product = unlockPetsNormal[i];
				}
				else
				{
					tempPetData.serverPetData.count = PetsCount;
				}
			}   
        }
		
	
		for (int i = 0; i < unlockPetsRare.Length; i++)
		{	
			unlockPetsRare[i] = PlayerPrefs.GetString("unlockPetsRare" + i);
			
			if (unlockPetsRare[i] != string.Empty)
			{
				unlockrarepetscount++;
				PetsCount = PlayerPrefs.GetInt("unlockPetscount" + unlockPetsRare[i]);
				var tempPetData = GetPetData(unlockPetsRare[i]);
				if (tempPetData.serverPetData == null)
				{
					tempPetData.serverPetData = new P_Pet();
                    tempPetData.serverPetData.count = PetsCount;
                    tempPetData.serverPetData.leftProductSec = -1;
					tempPetData.serverPetData.product = unlockPetsRare[i];
				}
				else
				{
					tempPetData.serverPetData.count = PetsCount;
				}
			}	
		}
		
		for (int i = 0; i < unlockPetsSuperrare.Length; i++)
		{
			unlockPetsSuperrare[i] = PlayerPrefs.GetString("unlockPetsSuperRare" + i);
			
			if (unlockPetsSuperrare[i] != string.Empty)
			{
				unlocksuperrarepetscount++;
				PetsCount = PlayerPrefs.GetInt("unlockPetscount" + unlockPetsSuperrare[i]);
				var tempPetData = GetPetData(unlockPetsSuperrare[i]);
				if (tempPetData.serverPetData == null)
				{
					tempPetData.serverPetData = new P_Pet();
                    tempPetData.serverPetData.count = PetsCount;
                    tempPetData.serverPetData.leftProductSec = -1;
					tempPetData.serverPetData.product = unlockPetsSuperrare[i];
				}
				else
				{
					tempPetData.serverPetData.count = PetsCount;
				}
			}	
		}
		
		for (int i = 0; i < unlockPetsLegend.Length; i++)
		{
			unlockPetsLegend[i] = PlayerPrefs.GetString("unlockPetsLegend" + i);
			if (unlockPetsLegend[i] != string.Empty)
			{
				unlocklegendpetscount++;
				PetsCount = PlayerPrefs.GetInt("unlockPetscount" + unlockPetsLegend[i]);
				var tempPetData = GetPetData(unlockPetsLegend[i]);
				if (tempPetData.serverPetData == null)
				{
					tempPetData.serverPetData = new P_Pet();
                    tempPetData.serverPetData.count = PetsCount;
                    tempPetData.serverPetData.leftProductSec = -1;
					tempPetData.serverPetData.product = unlockPetsLegend[i];
				}
				else
				{
					tempPetData.serverPetData.count = PetsCount;
				}
			}
		}
        // The pet slot count is fixed at 2 here, so the check below never lowers it.
        totalPetSlot = 2;

        if (totalPetSlot < 1)
        {
            totalPetSlot = 1;
        }

		// The relay character is chosen before the main character. SelectCharacter then rerolls it
		// if the two match.
		SelectRelayChar(relayReadyCharacter);
        SelectCharacter(type);
        SelectVehicle(vehicle);
		if (pet == null || pet == string.Empty || pet == string.Empty)
		{
			pet = string.Empty;
		}
		// pet is applied before pet2; SelectPet routes each code to a slot by isSky, not by which
		// variable it came from.
		SelectPet(pet);
		if (pet2 == null || pet2 == string.Empty || pet2 == string.Empty)
		{
			pet2 = string.Empty;
		}
        // totalPetSlot was just set to 2, so pet2 is applied here.
        if (totalPetSlot > 1)
        {
            SelectPet(pet2);
        }
		// An empty saved potion becomes "EMPTY", the marker the potion code tests for.
		luckyPotion = PlayerPrefs.GetString("luckyPotion");
		if (luckyPotion == string.Empty)
		{
			luckyPotion = "EMPTY";
		}

		// What the server replied before the phone's data was loaded (the sign-in) is taken now.
		RefreshFromServerDatas();
	}

    /// <summary>
    /// Takes the shop price with no balance check here, so callers must check funds first. PSY,
    /// SANDARA and GD start at DECOLEVEL3 (25) and every other character at 0.
    /// </summary>
    public void UnlockCharacter(string code_p)
    {
        // The local money and gold shadow the balance fields, which is why the deduction uses
        // this.money and this.gold. The price is looked up once for each currency.
        int money = ShopDatas.GetInstance().GetCharacterPrice(code_p).money;// UnlockCharacter
        int gold = ShopDatas.GetInstance().GetCharacterPrice(code_p).gold;

        if (money > 0)
        {
            this.money -= money;
        }

        if (gold > 0)
        {
            this.gold -= gold;
        }


        // This local type is the starting level for the new unlock, not the selected character.
        int type = 0;
        if (code_p == TYPE_PSY || code_p == TYPE_SANDARA || code_p == TYPE_GD)
        {
            type = DECOLEVEL3;
        }

        string temp;

        if (!unlockCharsDic.TryGetValue(code_p, out temp))
        {
            unlockCharsDic.Add(code_p, "Y");
            characterLevels.Add(code_p,type);

        }
        else
        {
            unlockCharsDic[code_p] = "Y";
            characterLevels[code_p] = type;
        }

        // UI refreshes run before saving; they read the balances and unlocks just changed.
        UIManager.GetInstance().popupChangeChartacter.RefreshMyCharacters();
        UIManager.GetInstance().popupChangeChartacter.RefreshMyMoneyAndGold();
        UIManager.GetInstance().RefreshAllInformations(true);

        SaveLocalDatas();
    }

    /// <summary>
    /// Deducts gold without a balance check. An already unlocked ride keeps its current level.
    /// </summary>
    public void UnlockVehicle(string code_p)
    {
        int gold = ShopDatas.GetInstance().GetVehiclePrice(code_p).gold;
        this.gold -= gold;

        string temp;
        int lv = 0;

        if (!unlockVehicleDic.TryGetValue(code_p, out temp))
        {
            unlockVehicleDic.Add(code_p, "Y");
            // A new ride starts at level 0 in its slot.
            vehicleLevels[GetRideNum(code_p) - 1] = 0;
        }

        UIManager.GetInstance().popupChangeVehicle.RefreshMyVehicle();
        UIManager.GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
        UIManager.GetInstance().RefreshAllInformations(true);

        SaveLocalDatas();
    }

    #region 购买的相关宠物	

    /// <summary>
    /// Returns false when this pet's slot is already filled. No currency is deducted here, and
    /// needmoney is not read.
    /// </summary>
    public bool BuyNormalPet(string code_p,int needmoney)
    {
		// code_p must be a code in petDatasDic. Only a slot holding "" counts as free;
		// LoadLocalDatas writes "" into every unowned slot while Init leaves them null, so buying
		// relies on LoadLocalDatas having run.
		PetData petdata=GetPetData(code_p);

        if (unlockPetsNormal[petdata.index] != string.Empty)
        {
            return false;
        }

		unlockPetsNormal[petdata.index] = code_p;
		// The owned count goes up by one either way; a record created here also gets
		// leftProductSec -1 and the code as its product.
		if (petdata.serverPetData == null)
		{
			petdata.serverPetData = new P_Pet();
            petdata.serverPetData.count++;
            petdata.serverPetData.leftProductSec = -1;
			petdata.serverPetData.product = code_p;
		}
		else
		{
			petdata.serverPetData.count++;
		}
		
		unlocknormalpetscount++;
		
		return true;
    }

    /// <summary>
    /// Same steps as BuyNormalPet, on the rare slots and counter.
    /// </summary>
    public bool BuyRarePet(string code_p,int needmoney)
    {
		PetData petdata=GetPetData(code_p);

        if (unlockPetsRare[petdata.index] != string.Empty)
        {
            return false;
        }
		unlockPetsRare[petdata.index] = code_p;
		if (petdata.serverPetData == null)
		{
			petdata.serverPetData = new P_Pet();
            petdata.serverPetData.count++;
            petdata.serverPetData.leftProductSec = -1;
			petdata.serverPetData.product = code_p;
		}
		else
		{
			petdata.serverPetData.count++;
		}
		
		unlockrarepetscount++;

        return true;	
    }

    /// <summary>
    /// Same steps as BuyNormalPet, on the super-rare slots and counter.
    /// </summary>
    public bool BuySuperRarePet(string code_p,int needmoney)
    {
		PetData petdata=GetPetData(code_p);

        if (unlockPetsSuperrare[petdata.index] != string.Empty)
        {
            return false;
        }
		unlockPetsSuperrare[petdata.index] = code_p;
		if (petdata.serverPetData == null)
		{
			petdata.serverPetData = new P_Pet();
            petdata.serverPetData.count++;
            petdata.serverPetData.leftProductSec = -1;
			petdata.serverPetData.product = code_p;
		}
		else
		{
			petdata.serverPetData.count++;
		}
		
		unlocksuperrarepetscount++;

        return true;	
    }

    /// <summary>
    /// Same steps as BuyNormalPet, on the legend slots and counter.
    /// </summary>
    public bool BuyLegendPet(string code_p, int needmoney)
    {
		PetData petdata=GetPetData(code_p);

        if (unlockPetsLegend[petdata.index] != string.Empty)
        {
            return false;
        }

		unlockPetsLegend[petdata.index] = code_p;
		if (petdata.serverPetData == null)
		{
			petdata.serverPetData = new P_Pet();
            petdata.serverPetData.count++;
            petdata.serverPetData.leftProductSec = -1;
			petdata.serverPetData.product = code_p;
		}
		else
		{
			petdata.serverPetData.count++;
		}
		
		unlocklegendpetscount++;
        return true;	
    }	

    #endregion
    #region character & vehicle

    /// <summary>
    /// Does nothing for a character that is not unlocked.
    /// </summary>
    public void CharacterLevelUp(string code_p)
    {
        string temp;
        if (!unlockCharsDic.TryGetValue(code_p, out temp))
        {
            return;
        }

        // No upper limit; a level past DECOLEVEL3 still shows deco tier 3. The unlock check above
        // also means the characterLevels entry exists, since levels are added together with
        // unlocks.
        characterLevels[code_p]++;
    }

    public void CharacterAllLevelUp(string code_p)
    {
        string temp;
        if (!unlockCharsDic.TryGetValue(code_p, out temp))
        {
            return;
        }

        // Sets the level straight to DECOLEVEL3 (25), the value GetDecoCharacterLevel maps to deco
        // 3.
        characterLevels[code_p] = DECOLEVEL3;
    }

    /// <summary>
    /// No unlock check or limit. An empty code goes to slot 0 through GetRideNum.
    /// </summary>
    public void RideLevelUp(string code_p)
    {
        vehicleLevels[GetRideNum(code_p) - 1]++;
    }

	/// <summary>
	/// Sets DECOLEVEL3 (25), the top deco tier, in one step.
	/// </summary>
	public void RideAllLevelUp(string code_p)
    {
        vehicleLevels[GetRideNum(code_p) - 1] = DECOLEVEL3;
    }
	
	/// <summary>
	/// Evolving resets the ride level to 0 and sets evolution to 1. GetLevelInfoVehicle then reads
	/// both together.
	/// </summary>
	public void EvolutionVehicle(string code_p)
	{
		// Both arrays use the same slot from GetRideNum.
		vehicleLevels[GetRideNum(code_p) - 1] = 0;
	
		vehicleEvolutionLevels[GetRideNum(code_p) - 1] = 1;
	}
    #endregion
    public void SendAddPetSlot()
    {
        // Checks gold against the shop's slot price; when short, it opens the buy popup and
        // returns with nothing changed.
        int needGold = (int)gold;
        int buyPrice = (int)ShopDatas.GetInstance().petSlotPrice;

        if (needGold < buyPrice)
        {
            UISystemPopup.GetInstance().sendBuyNotEnoughGold(buyPrice);
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().sendBuyMoney, false, 3);
            return;
        }
        // Only gold is spent here; the money clamp below leaves an unchanged non-negative balance
        // as it is.
        totalPetSlot += 1;
        gold -= buyPrice;

        if (money <= 0)
        {
            money = 0;
        }
        if (gold <= 0)
        {
            gold = 0;
        }
		
		UIManager.GetInstance().RefreshAllInformations(true);
        SaveLocalDatas();
		
    }

    #region 购买功能
    /// <summary>
    /// Balances are clamped to 0 after subtracting instead of being rejected. code indexes
    /// boughtItems and must be 0 to 7.
    /// </summary>
    public void BuyItem(int code, int buycount,int reqMoney = 0,int reqGold = 0)
    {
        //소지 금액
        money -= reqMoney;
        // reqMoney and reqGold default to 0, so a call with only code and count grants the items
        // free, as TutorialReward does.
        gold -= reqGold;

        if (money <= 0)
        {
            money = 0;
        }
        if (gold <= 0)
        {
            gold = 0;
        }
        // A code outside 0 to 7 throws here, after the balances were already changed.
        boughtItems[code] += buycount;

        SaveLocalDatas();
    }

    /// <summary>
    /// Moves a reserved potion into luckyPotion, charging for it only when isBuy is set.
    /// DoubleScore costs a fixed 2000, and the other potions use their table price. Only LP001,
    /// LP012, LP021 and DoubleScore have a count slot.
    /// </summary>
    public void BuyLockyPotionItemRhino(int buycount, bool isBuy = false)
    {
        // With nothing reserved, no charge is made and only the current potion's count is raised.
        if (reserveluckyPotion != "EMPTY")
        {
            luckyPotion = reserveluckyPotion;

            if (isBuy)
            {
                if (reserveluckyPotion != "DoubleScore")
                {
                    // DoubleScore has no entry in luckyPotionDatas, which is why it takes the
                    // fixed-price branch; any other reserved code must be a key of that table.
                    money -= luckyPotionDatas[luckyPotion].money;
                }
                else
                {
                    money -= 2000;//더블 스코어 설 연휴 특별 50%할인 임시
                }
            }

            reserveluckyPotion = "EMPTY";
        }
        //적절하게 증가
        if (luckyPotion == "LP001")
        {
            // Potions other than LP001, LP012, LP021 and DoubleScore are moved into luckyPotion,
            // but no count is raised for them.
            boughtItems[4] += buycount;
        }
        else if (luckyPotion == "LP012")
        {
            boughtItems[5] += buycount;
        }
        else if (luckyPotion == "LP021")
        {
            boughtItems[6] += buycount;
        }
        else if (luckyPotion == "DoubleScore")
        {
            boughtItems[7] += buycount;
        }

        // Only count slots 4 to 7 are saved here; the other fields wait for SaveLocalDatas.
        for (int i = 4; i < 8; i++)
        {
            PlayerPrefs.SetInt("boughtItem" + i, boughtItems[i]);
        }
    }
	
	/// <summary>
	/// With a table potion already held, charges half its price and switches to the first key the
	/// enumeration yields that differs from it. With none held, a reserved potion is moved in at
	/// full price and the reservation is cleared.
	/// </summary>
	public void BuyLockyPotionItem()
	{
		if (GetLuckyPotionData() != null)
		{
			foreach (string key in luckyPotionDatas.Keys)
			{
				if (luckyPotion != key)
				{
					money -= luckyPotionDatas[luckyPotion].money/2;
					luckyPotion = key;
					
					break;
				}
			}
		}
		else
		{
			if (reserveluckyPotion != "EMPTY")
			{
				luckyPotion = reserveluckyPotion;
				reserveluckyPotion = "EMPTY";
				
				money -= luckyPotionDatas[luckyPotion].money;
			}
		}
		
		// Saved on both paths, including when nothing changed.
		SaveLocalDatas();
	}
	#endregion


    /// <summary>
    /// The phone keeps the coins and rubies: what the game server charged or paid since the last
    /// refresh (the change in its totals) is taken here, and the pets and rides the server holds
    /// that the phone does not own are added. Until the phone's data is loaded it waits for
    /// LoadLocalDatas.
    /// </summary>
    public void RefreshFromServerDatas()
    {
        if (!bAlreadyLoad)
        {
            return;
        }

        // The server values are strings; both keys must be present for the balances to change.
        Dictionary<string, string> serverDatas = epi.GAME_DATA.playerDatas;
        if (serverDatas != null && serverDatas.ContainsKey("MONEY") && serverDatas.ContainsKey("GOLD"))
        {
            // int.Parse throws on text that is not a whole number. Example: lastServerMoney 100
            // and a server MONEY of 130 add 30 to money; a server value of 80 would subtract 20,
            // with no clamp at 0.
            int serverMoney = int.Parse(serverDatas["MONEY"]);
            int serverGold = int.Parse(serverDatas["GOLD"]);
            money += serverMoney - lastServerMoney;
            gold += serverGold - lastServerGold;
            // Updated only after the change has been applied, so a second refresh with the same
            // server values adds nothing.
            lastServerMoney = serverMoney;
            lastServerGold = serverGold;
        }

        if (epi.GAME_DATA.petDatas != null)
        {
            foreach (string code in epi.GAME_DATA.petDatas.Keys)
            {
                // Codes unknown to the table and pets already in their slot are skipped; the null
                // check comes first because IsPetUnlock uses the lookup result directly.
                PetData data = GetPetData(code);
                if (data == null || IsPetUnlock(code))
                {
                    continue;
                }
                // Limited ("X") codes match no case and are not added here.
                switch (data.type)
                {
                    case "L": BuyLegendPet(code, 0); break;
                    case "S": BuySuperRarePet(code, 0); break;
                    case "R": BuyRarePet(code, 0); break;
                    case "N": BuyNormalPet(code, 0); break;
                    case "P":
                        // Superlegend pets are placed directly and take the server's pet data,
                        // instead of going through a buy method.
                        unlockPetsSuperlegend[data.index] = code;
                        data.SetServerPetData(epi.GAME_DATA.petDatas[code]);
                        break;
                }
            }
        }

        if (epi.GAME_DATA.rideDatas != null)
        {
            foreach (string code in epi.GAME_DATA.rideDatas.Keys)
            {
                if (!unlockVehicleDic.ContainsKey(code))
                {
                    unlockVehicleDic.Add(code, "Y");
                    // A ride the server adds starts at level 0; one already unlocked keeps its
                    // level.
                    vehicleLevels[GetRideNum(code) - 1] = 0;
                }
            }
        }

        // Saves even when nothing changed, which also writes the updated last server totals.
        SaveLocalDatas();
    }

    /// <summary>
    /// Every mutation in this class relies on this method to persist state. Unlocked characters are
    /// written as an index list plus a count, which LoadLocalDatas reads back in the same order.
    /// </summary>
    public void SaveLocalDatas()
    {
        PlayerPrefs.SetInt("tutorialStep", tutorialStep);

        PlayerPrefs.SetInt("money", money);
		
		PlayerPrefs.SetInt("gold", gold);
		
        // Saved so the next session measures server changes from the same point.
        PlayerPrefs.SetInt("lastServerMoney", lastServerMoney);
        PlayerPrefs.SetInt("lastServerGold", lastServerGold);

		PlayerPrefs.SetInt("bestScore", bestScore);

        PlayerPrefs.SetString("type", type);

        PlayerPrefs.SetString("vehicle", vehicle);

        PlayerPrefs.SetString("pet", pet);

        PlayerPrefs.SetString("pet2", pet2);
		
		PlayerPrefs.SetInt("recordScore",recordScore);
        PlayerPrefs.SetInt("recordDistance", recordDistance);
        PlayerPrefs.SetInt("recordScoreSub", recordScoreSub);
		PlayerPrefs.SetInt("recordPlayCount",recordPlayCount);
		PlayerPrefs.SetInt("recordGetMoney",recordGetMoney);
		
		PlayerPrefs.SetString("relayReadyCharacter", relayReadyCharacter);

        // All eight item counts; BuyLockyPotionItemRhino also writes slots 4 to 7 on its own.
        for (int i = 0; i < boughtItems.Length; i++)
        {
            PlayerPrefs.SetInt("boughtItem" + i, boughtItems[i]);
        }
		
        // ii is the list position; keys are written in the dictionary's enumeration order, which
        // need not match the order of unlocking.
        int ii = 0;
		//解锁的人物列表
		foreach(string key in unlockCharsDic.Keys)
		{
			PlayerPrefs.SetString("unlockChars" + ii, key);
			// Every unlocked code needs a characterLevels entry, or this indexer throws.
			PlayerPrefs.SetInt("unlockCharsLv" + key, characterLevels[key]);
			ii++;
		}
		
        // Entries past the new count from an earlier, longer save stay in PlayerPrefs but are not
        // read, because loading stops at the count.
        PlayerPrefs.SetInt("unlockCharsCount", ii);

        ii = 0;
        foreach (string key in unlockVehicleDic.Keys)
        {
            PlayerPrefs.SetString("unlockVehicle" + ii, key);
            ii++;
        }

        PlayerPrefs.SetInt("unlockVehicleCount", ii);

        for (int i = 0; i < unlockPetsNormal.Length; i++)
        {
            PlayerPrefs.SetString("unlockPetsNormal" + i, unlockPetsNormal[i]);
			
			// An empty slot is written as "". GetPetData returns null for it, so no count is saved
			// for empty slots.
			PetData tempPetData = GetPetData(unlockPetsNormal[i]);
			if (tempPetData != null && tempPetData.serverPetData != null)
			{
				PlayerPrefs.SetInt("unlockPetscount" + unlockPetsNormal[i], tempPetData.serverPetData.count);
			}
        }

        for (int i = 0; i < unlockPetsRare.Length; i++)
        {
            PlayerPrefs.SetString("unlockPetsRare" + i, unlockPetsRare[i]);
			PetData tempPetData = GetPetData(unlockPetsRare[i]);
			if (tempPetData != null && tempPetData.serverPetData != null)
			{
				PlayerPrefs.SetInt("unlockPetscount" + unlockPetsRare[i], tempPetData.serverPetData.count);
			}
        }

        for (int i = 0; i < unlockPetsSuperrare.Length; i++)
        {
            // Written under "unlockPetsSuperRare", the key the second super-rare loop in
            // LoadLocalDatas reads.
            PlayerPrefs.SetString("unlockPetsSuperRare" + i, unlockPetsSuperrare[i]);
			PetData tempPetData = GetPetData(unlockPetsSuperrare[i]);
			if (tempPetData != null && tempPetData.serverPetData != null)
			{
				PlayerPrefs.SetInt("unlockPetscount" + unlockPetsSuperrare[i], tempPetData.serverPetData.count);
			}
        }

        for (int i = 0; i < unlockPetsLegend.Length; i++)
        {
            PlayerPrefs.SetString("unlockPetsLegend" + i, unlockPetsLegend[i]);
			PetData tempPetData = GetPetData(unlockPetsLegend[i]);
			if (tempPetData != null && tempPetData.serverPetData != null)
			{
				PlayerPrefs.SetInt("unlockPetscount" + unlockPetsLegend[i], tempPetData.serverPetData.count);
			}
        }

        for (int i = 0; i < vehicleLevels.Length; i++)
        {
            PlayerPrefs.SetInt("vehicleLevels" + i, vehicleLevels[i]);
        }
		
		for (int i = 0; i < vehicleEvolutionLevels.Length; i++)
		{
			PlayerPrefs.SetInt("vehicleEvolutionLevels" + i, vehicleEvolutionLevels[i]);
		}
        PlayerPrefs.SetInt("totalPetSlot", totalPetSlot);
        // Potion code, or "EMPTY" when none is held.
        PlayerPrefs.SetString("luckyPotion", luckyPotion);
    }

    public int GetStartGameNumber()
    {
        return PlayerPrefs.GetInt("StartGameNumber");
    }

    /// <summary>
    /// Returns the new count, which starts from 0 when the key is missing; AddGameOver works the
    /// same way.
    /// </summary>
    public int AddStarGame()
    {
        int StartGameNumber = PlayerPrefs.GetInt("StartGameNumber");
        StartGameNumber++;

        PlayerPrefs.SetInt("StartGameNumber", StartGameNumber);

        return StartGameNumber;
    }

    public int GetGameOverNumber()
    {
        return PlayerPrefs.GetInt("GameOverNumber");
    }

    public int AddGameOver()
    {
        int GameOverNumber = PlayerPrefs.GetInt("GameOverNumber");
        GameOverNumber++;

        PlayerPrefs.SetInt("GameOverNumber", GameOverNumber);

        return GameOverNumber;
    }

    /// <summary>
    /// Writes only the three selection keys, not pet2 or the balances; SaveLocalDatas writes the
    /// full profile.
    /// </summary>
    public void SaveOptions()
    {
        PlayerPrefs.SetString("type", type);

        PlayerPrefs.SetString("vehicle", vehicle);

        PlayerPrefs.SetString("pet", pet);
    }

	/// <summary>
	/// Any non-empty value in unlockCharsDic counts as unlocked.
	/// </summary>
	public bool IsUnlockedCharacter(string code_p)
	{
        string temp;
        unlockCharsDic.TryGetValue(code_p, out temp);
		if (string.IsNullOrEmpty(temp))
		{
			return false;
		}
		
		return true;
	}
	
	public string GetRuneStoneAbillityText(string runeStoneId_p, int levelIndex_p)
	{
		string r = string.Empty;
		
		// The indexer throws for an id not in the server's rune stone data.
		P_RuneStoneData data = epi.GAME_DATA.runeStoneDatas[runeStoneId_p];

		// POWER and SUPER stones have fixed texts; their type codes have no entry in
		// runeStoneAbillities, so returning here keeps the table lookup from running for them.
		if (data.type == "POWER")
		{
			return TextDatas.INFO_POWERSTONE;
		}
		if (data.type == "SUPER")
		{
			return TextDatas.INFO_SUPERSTONE;
		}
		
		r = GetRuneStoneAbillityTextByRuneStoneCode(data.type, levelIndex_p);
		
		return r;
	}
	
	public string GetRuneStoneAbillityTextByRuneStoneCode(string type_p, int levelIndex_p)
	{
		string r = string.Empty;
		
		// Reads the table through the singleton, then appends one formatted line for each array
		// the entry has set.
		RuneStoneAbillity ra = GetInstance().runeStoneAbillities[type_p];
		
		if (ra.score_monster_small != null)
		{
			// Values are fractions, so multiplying by 100 turns RSTA1 level 9 (1.74) into about
			// 174.
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_MONSTER_SMALL, ra.score_monster_small[levelIndex_p] * 100);
		}
		if (ra.score_monster_all != null)
		{
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_MONSTER_ALL, ra.score_monster_all[levelIndex_p] * 100);
		}
		if (ra.score_hurdle_all != null)
		{
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_HURDLE_ALL, ra.score_hurdle_all[levelIndex_p] * 100);
		}
		if (ra.score_star_normal != null)
		{
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_STAR_NORMAL, ra.score_star_normal[levelIndex_p] * 100);
		}
		if (ra.score_star_wing != null)
		{
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_STAR_WING, ra.score_star_wing[levelIndex_p] * 100);
		}
		if (ra.score_star_all != null)
		{
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_STAR_ALL, ra.score_star_all[levelIndex_p] * 100);
		}
		if (ra.score_fever_normal != null)
		{
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_FEVER_NORMAL, ra.score_fever_normal[levelIndex_p] * 100);
		}
		if (ra.score_fever_super != null)
		{
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_FEVER_SUPER, ra.score_fever_super[levelIndex_p] * 100);
		}
		if (ra.score_fever_all != null)
		{
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_FEVER_ALL, ra.score_fever_all[levelIndex_p] * 100);
		}
		if (ra.score_dash_last != null)
		{
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_DASH_LAST, ra.score_dash_last[levelIndex_p] * 100);
		}
		if (ra.score_dash_start != null)
		{
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_DASH_START, ra.score_dash_start[levelIndex_p] * 100);
		}
		if (ra.score_dash_all != null)
		{
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_DASH_ALL, ra.score_dash_all[levelIndex_p] * 100);
		}
		if (ra.score_item_magnet != null)
		{
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_ITEM_MAGNET, ra.score_item_magnet[levelIndex_p] * 100);
		}
		if (ra.score_item_big != null)
		{
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_ITEM_BIG, ra.score_item_big[levelIndex_p] * 100);
		}
		if (ra.score_item_all != null)
		{
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_ITEM_ALL, ra.score_item_all[levelIndex_p] * 100);
		}
		if (ra.score_distance != null)
		{
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_DISTANCE, ra.score_distance[levelIndex_p] * 100);
		}
		if (ra.score_getscore != null)
		{
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_GETSCORE, ra.score_getscore[levelIndex_p] * 100);
		}
		if (ra.score_totalscore != null)
		{
			r += string.Format(TextDatas.INFO_RUNESTONE_ABILLITY_SCORE_TOTAL, ra.score_totalscore[levelIndex_p] * 100);
		}
		
		return r;
	}
	
	/// <summary>
	/// Returns the highest level among all server rune stones, or 0 when that data is null or
	/// empty.
	/// </summary>
	public int GetRuneStoneMaxLevel()
	{
		int r = 0;
		
		if (epi.GAME_DATA.runeStoneDatas != null)
		{
			foreach (string key in epi.GAME_DATA.runeStoneDatas.Keys)
			{
				// The level is computed again for the assignment; both calls give the same result.
				if (r < GetRuneStoneLevel(key))
				{
					r = GetRuneStoneLevel(key);
				}
			}
		}
		
		return r;
	}
	
	
	/// <summary>
	/// Unknown codes give 0, unlike GetRuneStoneExpPercent(string), which indexes directly.
	/// </summary>
	public int GetRuneStoneLevel(string runeCode_p)
	{
		if(epi.GAME_DATA.runeStoneDatas.ContainsKey(runeCode_p))
		{
			return GetRuneStoneLevelFromExp(epi.GAME_DATA.runeStoneDatas[runeCode_p].exp);
		}

        return 0;
	}
	
	/// <summary>
	/// Returns the number of thresholds that exp has reached. With thresholds [0,100,300], exp 150
	/// gives 2 and exp 500 gives 3; an empty list gives 1.
	/// </summary>
	public int GetRuneStoneLevelFromExp(int exp_p)
	{
		int r = 1;
		
		for (int i = 0; i < epi.GAME_DATA.runeStoneExpGuids.Length; i++)
		{
			r = i;
			
			if (exp_p < epi.GAME_DATA.runeStoneExpGuids[i])
			{
				break;
			}
			
			if (i + 1 >= epi.GAME_DATA.runeStoneExpGuids.Length)
			{
				r = i + 1;
			}
		}
		
		return r;
	}
	
	/// <summary>
	/// The indexer throws for a code missing from the server data.
	/// </summary>
	public int GetRuneStoneExpPercent(string runeStoneCode_p)
	{
		return GetRuneStoneExpPercent(epi.GAME_DATA.runeStoneDatas[runeStoneCode_p].exp);
	}
	
	/// <summary>
	/// Progress inside the current threshold band. With [0,100,300], exp 150 gives
	/// (150-100)/(300-100) = 25. At or past the last threshold, min equals max and the result is 0.
	/// </summary>
	public int GetRuneStoneExpPercent(int exp_p)
	{
		int minExp = exp_p;
        int curExp = minExp;
        int maxExp = minExp;
		
		for (int i = 0; i < epi.GAME_DATA.runeStoneExpGuids.Length; i++)
		{
			if (minExp < epi.GAME_DATA.runeStoneExpGuids[i])
			{
				minExp = epi.GAME_DATA.runeStoneExpGuids[i - 1];
				if (i + 1 <= epi.GAME_DATA.runeStoneExpGuids.Length)
				{
					maxExp = epi.GAME_DATA.runeStoneExpGuids[i];
				}
				else
				{
					maxExp = minExp;
				}
				break;
			}
		}
		
		if (minExp == maxExp)
		{
			return 0;
		}
		
		return (int)(((float)(curExp - minExp) / (float)(maxExp - minExp)) * 100.0f);
	}
	public void SelectCharacter(string charCode_p)
    {
        // In try mode any code is accepted, including locked ones. Otherwise a locked code falls
        // back to Chloe.
        if (unlockCharsDic.ContainsKey(charCode_p) || true == isTry)
        {
            type = charCode_p;
        }
        else
        {
            type = TYPE_CHLOE;
        }

        // The relay character must differ from the one being played, so a clash rerolls the relay
        // character.
        if (!string.IsNullOrEmpty(relayReadyCharacter) && type == relayReadyCharacter)
        {
            AutoSelectRelayChar();
        }
    }

    /// <summary>
    /// Uses the run snapshot; before the first ResetGameStartingStatus, nowPlayingChar is null, and
    /// Dictionary.ContainsKey throws on a null key.
    /// </summary>
    public CharacterAbillity GetCharacterAbillity_playing()
    {
        return GetCharacterAbillity(nowPlayingChar);
    }

    /// <summary>
    /// Example: Stella with RSTA1 gives 0.05, and Stella with RSTB1, or an unknown character, gives
    /// 0.
    /// </summary>
    public float GetCharaterAbillityRunestoneBonus(string charCode_p, string runestoneCode_p)
    {
        if (charAbillityDic.ContainsKey(charCode_p) && charAbillityDic[charCode_p].runeStoneBonus.ContainsKey(runestoneCode_p))
        {
            return charAbillityDic[charCode_p].runeStoneBonus[runestoneCode_p];
        }

        return 0.0f;
    }

    /// <summary>
    /// Unknown codes get Chloe's abilities instead of null.
    /// </summary>
    public CharacterAbillity GetCharacterAbillity(string code_p)
    {
        if (charAbillityDic.ContainsKey(code_p))
        {
            return charAbillityDic[code_p];
        }

        return charAbillityDic[TYPE_CHLOE];
    }


    #region select vehicle

    /// <summary>
    /// Each ride selector first resets every ride field through InitVehicleAbillity and then sets
    /// only its own perks. A locked ride outside try mode clears the ride.
    /// </summary>
    public void SelectFenrir()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_FENRIR) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_FENRIR;
            InitVehicleAbillity();
            isRevivable = true;
        }
    }

    /// <summary>
    /// SelectUnicon raises the jump limit to 3 and sets nothing else.
    /// </summary>
    public void SelectUnicon()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_UNICON) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_UNICON;
            InitVehicleAbillity();
            jumpCountMax = 3;
        }

    }
    /// <summary>
    /// Combines the extra jump with revival.
    /// </summary>
    public void SelectSkyhorse()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_SKYHORSE) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_SKYHORSE;
            InitVehicleAbillity();
            jumpCountMax = 3;
            isRevivable = true;
        }
    }

    /// <summary>
    /// Turns on both descent flags with descentTimeMax 1.
    /// </summary>
    public void SelectGriffin()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_GRIFFIN) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_GRIFFIN;
            InitVehicleAbillity();
            isDescents[0] = true;
            isDescents[1] = true;
            descentTimeMax = 1f;
        }
    }

    /// <summary>
    /// One starting shield is its only perk.
    /// </summary>
    public void SelectWhiteTiger()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_WHITETIGER) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_WHITETIGER;
            InitVehicleAbillity();
            startShieldNum = 1;
        }
    }

    public void SelectFaun()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_FAUN) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            // vehicle is set before InitVehicleAbillity and the shield count because
            // GetEvolutionVehicleLevel() reads it; in try mode with a try ride code that level is
            // 1, giving 3 shields.
            vehicle = TYPE_VEHICLE_FAUN;
            InitVehicleAbillity();
            // One extra shield per evolution level: unevolved gives 2 and evolved gives 3.
            startShieldNum = 2 + GetEvolutionVehicleLevel();
        }
    }

    /// <summary>
    /// Unlike the four other dragons, this one sets isSaveShieldInBreath true and uses the longer
    /// 35 and 25 limits.
    /// </summary>
    public void SelectDragon()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_DRAGON) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_DRAGON;
            InitVehicleAbillity();
            breathLimitSec0 = 35f;
            breathLimitSec1 = 25f;
            isSaveShieldInBreath.Set(true);
        }
    }

    /// <summary>
    /// Only descent index 1 is set, plus fireball destruction; SelectPegasusTutorial sets the same
    /// perks without the unlock check.
    /// </summary>
    public void SelectPegasus()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_PEGASUS) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_PEGASUS;
            InitVehicleAbillity();
            isDescents[0] = false;
            isDescents[1] = true;
            descentTimeMax = 1f;
            isDestroyFireball.Set(true);
        }
    }
	
	/// <summary>
	/// Skips the unlock check so the tutorial can use this ride before it is owned.
	/// </summary>
	public void SelectPegasusTutorial()
	{
		vehicle = TYPE_VEHICLE_PEGASUS;
		InitVehicleAbillity();
		isDescents[0] = false;
		isDescents[1] = true;
		descentTimeMax = 1f;
		isDestroyFireball.Set(true);
	}

    /// <summary>
    /// Same descent perks as the griffin, with revival added.
    /// </summary>
    public void SelectSkyLion()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_SKYLION) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_SKYLION;
            InitVehicleAbillity();
            isDescents[0] = true;
            isDescents[1] = true;
            descentTimeMax = 1f;
            isRevivable = true;
        }
    }

    /// <summary>
    /// Descent flags plus 3 starting shields.
    /// </summary>
    public void SelectAxeBeak()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_AXEBEAK) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_AXEBEAK;
            InitVehicleAbillity();
            isDescents[0] = true;
            isDescents[1] = true;
            descentTimeMax = 1f;
            startShieldNum = 3;
        }
    }

    /// <summary>
    /// Extra jump plus revival, the same perks as SelectSkyhorse.
    /// </summary>
    public void SelectSmilodon()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_SMILODON) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_SMILODON;
            InitVehicleAbillity();
            jumpCountMax = 3;
            isRevivable = true;
        }
    }

    /// <summary>
    /// Extra jump plus 3 starting shields.
    /// </summary>
    public void SelectElk()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_ELK) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_ELK;
            InitVehicleAbillity();
            jumpCountMax = 3;
            startShieldNum = 3;
        }
    }

    /// <summary>
    /// Descent, revival and fireball destruction.
    /// </summary>
    public void SelectManticore()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_MANTICORE) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_MANTICORE;
            InitVehicleAbillity();
            isDescents[0] = true;
            isDescents[1] = true;
            descentTimeMax = 1f;
            isRevivable = true;
            isDestroyFireball.Set(true);
        }
    }

    /// <summary>
    /// Descent, fireball destruction and 3 starting shields.
    /// </summary>
    public void SelectHippogriff()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_HIPPOGRIFF) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_HIPPOGRIFF;
            InitVehicleAbillity();
            isDescents[0] = true;
            isDescents[1] = true;
            descentTimeMax = 1f;
            isDestroyFireball.Set(true);
            startShieldNum = 3;
        }
    }

    /// <summary>
    /// Extra jump, revival and fireball destruction.
    /// </summary>
    public void SelectHelldog()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_HELLDOG) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_HELLDOG;
            InitVehicleAbillity();
            jumpCountMax = 3;
            isRevivable = true;
            isDestroyFireball.Set(true);
        }
    }

    /// <summary>
    /// Extra jump, 3 starting shields and fireball destruction.
    /// </summary>
    public void SelectGoomiho()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_GOOMIHO) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_GOOMIHO;
            InitVehicleAbillity();
            jumpCountMax = 3;
            startShieldNum = 3;
            isDestroyFireball.Set(true);
        }
    }

    /// <summary>
    /// The black, blue, bone and green dragons share the 30 and 20 breath limits with shield saving
    /// off; they differ in descent, revival, extra jump and starting shields.
    /// </summary>
    public void SelectBlackDragon()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_BLACKDRAGON) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_BLACKDRAGON;
            InitVehicleAbillity();
            isDescents[0] = true;
            isDescents[1] = true;
            descentTimeMax = 1f;
            isRevivable = true;
            breathLimitSec0 = 30.0f;
            breathLimitSec1 = 20f;
            isSaveShieldInBreath.Set(false);
        }
    }

    public void SelectBlueDragon()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_BLUEDRAGON) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_BLUEDRAGON;
            InitVehicleAbillity();
            isDescents[0] = true;
            isDescents[1] = true;
            descentTimeMax = 1f;
            startShieldNum = 3;
            breathLimitSec0 = 30.0f;
            breathLimitSec1 = 20f;
            isSaveShieldInBreath.Set(false);
        }
    }

    public void SelectBoneDragon()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_BONEDRAGON) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_BONEDRAGON;
            InitVehicleAbillity();
            jumpCountMax = 3;
            isRevivable = true;
            breathLimitSec0 = 30.0f;
            breathLimitSec1 = 20f;
            isSaveShieldInBreath.Set(false);
        }
    }

    public void SelectGreenDragon()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_GREENDRAGON) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_GREENDRAGON;
            InitVehicleAbillity();
            jumpCountMax = 3;
            startShieldNum = 3;
            breathLimitSec0 = 30.0f;
            breathLimitSec1 = 20f;
            isSaveShieldInBreath.Set(false);
        }
    }

    /// <summary>
    /// The two Rudolph rides turn on the in-play item with a cooldown of 30 and a first item chosen
    /// at random; nextTime starts at 0 and SelectNextUseItemInPlaying later sets it from Time.time.
    /// </summary>
    public void SelectStarRudolph()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_STARRUDOLPH) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_STARRUDOLPH;
            InitVehicleAbillity();
            isDescents[0] = true;
            isDescents[1] = true;
            descentTimeMax = 1f;
            isUseItemInPlaying.Set(true);
            useItemInPlayingCoolTime = 30f;
            // Random.Range with ints excludes 5, so the item number is 0 to 4.
            useItemInPlaying_ItemNum = UnityEngine.Random.Range(0, 5);
            useItemInPlaying_nextTime = 0;
            startShieldNum = 3;
        }
    }

    /// <summary>
    /// Same item settings as SelectStarRudolph, with the extra jump instead of the descent flags.
    /// </summary>
    public void SelectMoonRudolph()
    {
        if (!IsUnlockedVehicle(TYPE_VEHICLE_MOONRUDOLPH) && isTry == false)
        {
            SelectVehicleNone();
        }
        else
        {
            vehicle = TYPE_VEHICLE_MOONRUDOLPH;
            InitVehicleAbillity();
            jumpCountMax = 3;
            isUseItemInPlaying.Set(true);
            useItemInPlayingCoolTime = 30f;
            useItemInPlaying_ItemNum = UnityEngine.Random.Range(0, 5);
            useItemInPlaying_nextTime = 0;
            startShieldNum = 3;
        }
    }

    /// <summary>
    /// An unknown code, "" included, matches no case and leaves the current ride and its perks
    /// unchanged.
    /// </summary>
    public void SelectVehicle(string vehicleCode_p)
    {
        switch (vehicleCode_p)
        {
            case TYPE_VEHICLE_FENRIR:
                SelectFenrir();
                break;
            case TYPE_VEHICLE_GRIFFIN:
                SelectGriffin();
                break;
            case TYPE_VEHICLE_UNICON:
                SelectUnicon();
                break;
            case TYPE_VEHICLE_WHITETIGER:
                SelectWhiteTiger();
                break;
            case TYPE_VEHICLE_FAUN:
                SelectFaun();
                break;
            case TYPE_VEHICLE_DRAGON:
                SelectDragon();
                break;
            case TYPE_VEHICLE_PEGASUS:
                SelectPegasus();
                break;
            case TYPE_VEHICLE_SKYLION:
                SelectSkyLion();
                break;
            case TYPE_VEHICLE_AXEBEAK:
                SelectAxeBeak();
                break;
            case TYPE_VEHICLE_SMILODON:
                SelectSmilodon();
                break;
            case TYPE_VEHICLE_ELK:
                SelectElk();
                break;

            case TYPE_VEHICLE_MANTICORE:
                SelectManticore();
                break;
            case TYPE_VEHICLE_HIPPOGRIFF:
                SelectHippogriff();
                break;
            case TYPE_VEHICLE_HELLDOG:
                SelectHelldog();
                break;
            case TYPE_VEHICLE_GOOMIHO:
                SelectGoomiho();
                break;
            case TYPE_VEHICLE_BLACKDRAGON:
                SelectBlackDragon();
                break;
            case TYPE_VEHICLE_BLUEDRAGON:
                SelectBlueDragon();
                break;
            case TYPE_VEHICLE_BONEDRAGON:
                SelectBoneDragon();
                break;
            case TYPE_VEHICLE_GREENDRAGON:
                SelectGreenDragon();
                break;
            case TYPE_VEHICLE_STARRUDOLPH:
                SelectStarRudolph();
                break;

            case TYPE_VEHICLE_MOONRUDOLPH:
                SelectMoonRudolph();
                break;
            case TYPE_VEHICLE_SKYHORSE:
                SelectSkyhorse();
                break;


        }
    }

    /// <summary>
    /// InitVehicleAbillity already clears both descent flags; the two assignments after it set the
    /// same values.
    /// </summary>
    public void SelectVehicleNone()
    {
        vehicle = string.Empty;
        InitVehicleAbillity();
        isDescents[0] = false;
        isDescents[1] = false;
    }

    /// <summary>
    /// This is the baseline every ride starts from. Any new ride perk field must be reset here, or
    /// it carries over from the previous ride.
    /// </summary>
    void InitVehicleAbillity()
    {
        jumpCountMax = 2;
        magnetPercent = 100.0f;
        boosterMagnetPercent = 100.0f;
        for (int i = 0; i < isDescents.Length; i++)
        {
            isDescents[i] = false;
        }
        isUseItemInPlaying.Set(false);
        descentTimeMax = 0f;
        isRevivable = false;
        isDashAttack = false;
        isRollingAttack = false;
        startShieldNum = 0;
        breathLimitSec0 = 0f;
        breathLimitSec1 = 0f;
        isSaveShieldInBreath.Set(false);
        isDestroyFireball.Set(false);
    }
    #endregion

    /// <summary>
    /// Rolls the next item number from 0 to 4 and schedules it one cooldown from now: Time.time 100
    /// with a cooldown of 30 gives 130. Does nothing while the flag is off.
    /// </summary>
    public void SelectNextUseItemInPlaying()
    {
        if ((bool)isUseItemInPlaying)
        {
            useItemInPlaying_ItemNum = UnityEngine.Random.Range(0, 5);
            useItemInPlaying_nextTime = UnityEngine.Time.time + useItemInPlayingCoolTime;
        }
    }

    /// <summary>
    /// Any non-empty value counts as unlocked.
    /// </summary>
    public bool IsUnlockedVehicle(string code_p)
    {
        string temp;
        unlockVehicleDic.TryGetValue(code_p, out temp);
        if (string.IsNullOrEmpty(temp))
        {
            return false;
        }

        return true;
    }

    #region information - level - email - 

    public void UpdateInfoFromServerData()
    {
        return;

    }

    /// <summary>
    /// Uses the current selection, not the run snapshot.
    /// </summary>
    public void UpdateLevelInfo()
    {
        #region 기존 레벨 적용
        if (vehicle == string.Empty)
        {
            levelInfo = LevelDatas.GetInstance().GetLevelInfoChar(GetLevel());
        }
        else
        {
            levelInfo = LevelDatas.GetInstance().GetLevelInfoNowVehicle();
        }
        #endregion
    }

    public void SetLastInfo()
    {
        last_level = 0;
        last_bestscore = 0;
    }

    /// <summary>
    /// Clears the held potion only; the reservation is kept.
    /// </summary>
    public void ClearLuckyPosition()
    {
        luckyPotion = "EMPTY";
    }

    #endregion

    #region
    /// <summary>
    /// Returns null for "EMPTY", null, "" or a code not in the table, which includes "DoubleScore".
    /// </summary>
    public LuckyPotionData GetLuckyPotionData()
    {
        if (luckyPotion == "EMPTY")
        {
            return null;
        }

        if (!string.IsNullOrEmpty(luckyPotion) && luckyPotionDatas.ContainsKey(luckyPotion))
        {
            return luckyPotionDatas[luckyPotion];
        }

        return null;
    }

    /// <summary>
    /// These three checks read the ready slot, which must equal exactly 1, and the shop slot's
    /// checkbox, not the luckyPotion field; UINewShopItemSlot must have an instance when they run.
    /// </summary>
    public bool IsLuckyPotion_StartDash()
    {
        if (readyItems[4] == 1 && boughtItems[4] >= 0 && UINewShopItemSlot.GetInstance().checkBox[4].isChecked)
        {
            return true;
        }

        return false;
    }

    public bool IsLuckyPotion_LastSpurt()
    {
        if (readyItems[5] == 1 && boughtItems[5] >= 0 && UINewShopItemSlot.GetInstance().checkBox[5].isChecked)
        {
            return true;
        }

        return false;
    }

    public bool IsLuckyPotion_RelayShield()
    {
        if (readyItems[6] == 1 && boughtItems[6] >= 0 && UINewShopItemSlot.GetInstance().checkBox[6].isChecked)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// These two checks read the held luckyPotion's table values instead of the ready slots.
    /// </summary>
    public bool IsLuckyPotion_RelayDash()
    {
        if (luckyPotion != null && luckyPotionDatas.ContainsKey(luckyPotion) && luckyPotionDatas[luckyPotion].relayDashTime > 0.0f)
        {
            return true;
        }

        return false;
    }

    public bool IsLuckyPotion_StarBonus()
    {
        if (luckyPotion != null && luckyPotionDatas.ContainsKey(luckyPotion) && luckyPotionDatas[luckyPotion].starBonusPlus > 0.0f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Adds shields from four sources. Example: a ready shield item gives 1, a land pet with
    /// addShieldNum 1 gives 1 and a ride with 3 gives 3, for 5 in total.
    /// </summary>
    public int GetStartShieldNum()
    {
        int n = 0;
        // Any positive ready count adds just 1.
        if (readyItems[1] > 0)
        {
            n += 1;
        }
        if (Main.GetInstance().petLand.isReady && Main.GetInstance().petLand.addShieldNum > 0)
        {
            n += (int)Main.GetInstance().petLand.addShieldNum;
        }
        if (Main.GetInstance().petSky.isReady && Main.GetInstance().petSky.addShieldNum > 0)
        {
            n += (int)Main.GetInstance().petSky.addShieldNum;
        }
        if (startShieldNum > 0)
        {
            n += (int)startShieldNum;
        }

        return n;
    }

    public int GetLeftShieldNum()
    {
        return (int)Main.GetInstance().itemStatusManager.readyShieldNum;
    }
    #endregion

    #region tutorial & local reward

    /// <summary>
    /// Ends the tutorial on the standard path; unlike CompleteTutorial2 it grants no gold and opens
    /// the daily reward flag here.
    /// </summary>
    public void CompleteTutorial()
    {
        //튜토리얼 스텝은 1로
        tutorialStep = 1;

        //튜토리얼때 개변수는 0으로 놓고
        readyItems[3] = 0;//튜토리얼 종료
        relayReadyCharacter = string.Empty;
        vehicle = string.Empty;
        // Only the fireball flag is cleared by hand; the descent perks set for the tutorial ride
        // stay until a ride selector or SelectVehicleNone runs.
        isDestroyFireball.Set(false);

        //savedatas 갱신
        SaveLocalDatas();

        // Stored with DateTime's default ToString, in the current culture's format.
        PlayerPrefs.SetString("BeginGameTime", System.DateTime.Now.ToString());

        SceneManager.GetInstance().OpenDailyRewardFlag();

    }

    public void CompleteTutorial2()
    {
        //튜토리얼 스텝은 1로
        tutorialStep = 1;//튜토리얼 종료

        //튜토리얼에서 사용하는 개변수는 0으로 함
        readyItems[3] = 0;
        relayReadyCharacter = string.Empty;
        vehicle = string.Empty;
        isDestroyFireball.Set(false);

        // Sets gold to 20, replacing the balance rather than adding to it.
        gold = 20;

        //savedatas 갱신
        SaveLocalDatas();

        // Set after saving; TutorialReward clears it again at its end.
        bHaveTutorialReward = true;

        PlayerPrefs.SetString("BeginGameTime", System.DateTime.Now.ToString());

    }

    /// <summary>
    /// Finishes the tutorial on either path, then grants one each of items 0 to 3 at no cost; each
    /// BuyItem call saves, and the save after them writes the final state once more.
    /// </summary>
    public void TutorialReward(bool bRubyReward)
    {
        if (bRubyReward)
        {
            CompleteTutorial2();
        }
        else
        {
            CompleteTutorial();
        }

        BuyItem(0, 1,0,0);
        BuyItem(1,1,0,0);
        BuyItem(2,1,0,0);
        BuyItem(3,1,0,0);

        SaveLocalDatas();
		
		UIManager.GetInstance().RefreshAllInformations();
		
		UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(false);

        // Resumes normal time before the daily reward popup opens.
        UnityEngine.Time.timeScale = 1;

        SceneManager.GetInstance().OpenDailyRewardFlag();
        SceneManager.GetInstance().popupDR.Open();

        bHaveTutorialReward = false;
    }
    #endregion

    #region 레드 골드 관련
    /// <summary>
    /// These four balance methods neither clamp nor check: removing more than the balance leaves it
    /// negative. Each call saves the whole profile.
    /// </summary>
    public void AddMoney(int m_p)
    {
        money += m_p;

        SaveLocalDatas();
    }

    public void RemoveMoney(int m_p)
    {
        money -= m_p;

        SaveLocalDatas();
    }

    public void AddGold(int m_p)
    {
        gold += m_p;

        SaveLocalDatas();
    }

    public void RemoveGold(int m_p)
    {
        gold -= m_p;

        SaveLocalDatas();
    }

    /// <summary>
    /// Clears both slots and their data, then saves.
    /// </summary>
    public void SelectPetAllNone()
    {
        pet = string.Empty;
        pet2 = string.Empty;
        petData = null;
        petData2 = null;
        SaveLocalDatas();
    }

    public void RemoveTryMode()
    {
        // isTry is cleared before restoring, so SelectCharacter and SelectVehicle apply their
        // unlock checks to the saved codes.
        isTry = false;
        tryCharCode = string.Empty;
        tryVehicleCode = string.Empty;
		
        // Nothing is restored when the saved code is empty.
        if (!string.IsNullOrEmpty(savedType))
        {
            SelectCharacter(savedType);
            savedType = string.Empty;
        }
		
        if (!string.IsNullOrEmpty(savedVehicle))
        {
            SelectVehicle(savedVehicle);
            savedVehicle = string.Empty;
        }
    }
    #endregion

    #region 选择宠物	

    /// <summary>
    /// The slot is fixed at 2. A sky pet goes to pet2 and any other pet to pet. An empty code
    /// clears pet if it is empty, otherwise pet2. When both are filled, the leftover value 0 routes
    /// it to the pet2 branch, which clears pet2.
    /// </summary>
    public void SelectPet(string petCode_p)
    {
        int spare = 0;

        totalPetSlot = 2;

        if (totalPetSlot == 1)
        {
            spare = 1;
        }
        else
        {
            if (petCode_p == string.Empty)
            {
                if (pet == string.Empty)
                {
                    spare = 1;
                }
                else if (pet2 == string.Empty)
                {
                    spare = 2;
                }
            }
            else
            {
                // GetPetData returns null for unknown codes, so the next line throws on such a
                // code.
                PetData petdata = GetPetData(petCode_p);
                if (petdata.isSky)
                {
                    spare = 2;
                }
                else
                {
                    spare = 1;
                }
            }
        }

        // 사용중인 빈슬롯에 장착
        if (spare == 1)
        {
            pet = petCode_p;
            if (pet == string.Empty || pet == string.Empty)
            {
                pet = string.Empty;
                petData = null;
            }
            else
            {
                // The switch tests the rarity's slot for null and drops the data when it is; a
                // null petData then empties pet just below.
                petData = GetPetData(petCode_p);
                switch (petData.type)
                {
                    case "R": if (unlockPetsRare[petData.index] == null) petData = null; break;
                    case "S": if (unlockPetsSuperrare[petData.index] == null) petData = null; break;
                    case "L": if (unlockPetsLegend[petData.index] == null) petData = null; break;
                    case "X": if (unlockPetsLimited[petData.index] == null) petData = null; break;
                    case "P": if (unlockPetsSuperlegend[petData.index] == null) petData = null; break;
                    default: if (unlockPetsNormal[petData.index] == null) petData = null; break;
                }
            }

            if (petData == null)
            {
                pet = string.Empty;
            }
        }
        else
        {

            pet2 = petCode_p;
            if (pet2 == string.Empty || pet2 == string.Empty)
            {
                pet2 = string.Empty;
                petData2 = null;
            }
            else
            {
                petData2 = GetPetData(petCode_p);
                switch (petData2.type)
                {
                    case "R": if (unlockPetsRare[petData2.index] == null) petData2 = null; break;
                    case "S": if (unlockPetsSuperrare[petData2.index] == null) petData2 = null; break;
                    case "L": if (unlockPetsLegend[petData2.index] == null) petData2 = null; break;
                    case "X": if (unlockPetsLimited[petData2.index] == null) petData2 = null; break;
                    case "P": if (unlockPetsSuperlegend[petData2.index] == null) petData2 = null; break;
                    default: if (unlockPetsNormal[petData2.index] == null) petData2 = null; break;
                }
            }

            if (petData2 == null)
            {
                pet2 = string.Empty;
            }
        }
    }
    #endregion
    /// <summary>
    /// Level ranges map to deco tiers: below 5 is 0, 5 to 14 is 1, 15 to 24 is 2, and 25 or more is
    /// 3.
    /// </summary>
    public int TransformDecoLevel(int lv)
    {
        if (lv < 5)
        {
            return 0;
        }
        else if (lv < DECOLEVEL2)
        {
            return 1;
        }
        else if (lv < DECOLEVEL3)
        {
            return 2;
        }
        else
        {
            return 3;
        }
    }

    /// <summary>
    /// Uses the ride's tier when a ride is chosen, otherwise the character's.
    /// </summary>
    public int GetDecoLevel()
    {
        if (vehicle == string.Empty)
        {
            return GetDecoCharacterLevel();
        }
        else
        {
            return GetDecoVehicleLevel();
        }
    }

    public int GetDecoCharacterLevel()
    {
        return GetDecoCharacterLevel(type);
    }

    /// <summary>
    /// Try mode always shows the top tier, matching the DECOLEVEL3 level GetCharacterLevel returns.
    /// </summary>
    public int GetDecoCharacterLevel(string type_p)
    {
        if (isTry == true && !string.IsNullOrEmpty(tryCharCode))
        {
            return 3;
        }

        int level = GetCharacterLevel(type_p);

        if (level < 5)
        {
            return 0;
        }
        else if (level < DECOLEVEL2)
        {
            return 1;
        }
        else if (level < DECOLEVEL3)
        {
            return 2;
        }
        else
        {
            return 3;
        }
    }

    public int GetDecoVehicleLevel()
    {
        return GetDecoVehicleLevel(vehicle);
    }

    /// <summary>
    /// Same tiers as the character version, from the ride's level.
    /// </summary>
    public int GetDecoVehicleLevel(string type_p)
    {
        if (isTry == true && !string.IsNullOrEmpty(tryVehicleCode))
        {
            return 3;
        }

        int level = GetVehicleLevel(type_p);

        if (level < 5)
        {
            return 0;
        }
        else if (level < DECOLEVEL2)
        {
            return 1;
        }
        else if (level < DECOLEVEL3)
        {
            return 2;
        }
        else
        {
            return 3;
        }
    }

    public int GetEvolutionVehicleLevel()
    {
        return GetEvolutionVehicleLevel(vehicle);
    }

    /// <summary>
    /// An empty code reads slot 0 through GetRideNum.
    /// </summary>
    public int GetEvolutionVehicleLevel(string type_p)
    {
        if (isTry == true && !string.IsNullOrEmpty(tryVehicleCode))
        {
            return 1;
        }
        else
        {
            return vehicleEvolutionLevels[GetRideNum(type_p) - 1];
        }

    }
    #region level about player  - LevelInfo
    //获取正在游戏中的级别
    public int GetPlayingLevel()
    {
        // The ride's level wins when the run has a ride; otherwise the character's level is used.
        if (nowPlayingVehicle == string.Empty)
        {
            return GetCharacterLevel(nowPlayingChar);
        }
        else
        {
            return GetVehicleLevel(nowPlayingVehicle);
        }
    }

    //获取正在游戏等级信息
    public LevelInfo GetPlayingLevelInfo()
    {
        // Same choice as GetPlayingLevel, returning the level table entry; rides also pass their
        // evolution stage.
        if (nowPlayingVehicle == string.Empty)
        {
            return LevelDatas.GetInstance().GetLevelInfoChar(GetCharacterLevel(nowPlayingChar));
        }
        else
        {
            return LevelDatas.GetInstance().GetLevelInfoVehicle(GetVehicleLevel(nowPlayingVehicle), GetEvolutionVehicleLevel(nowPlayingVehicle));
        }
    }

    /// <summary>
    /// Adds the character's and the ride's score bonus. With no ride, GetVehicleLevel gives 0, so
    /// the ride term comes from the level 0 entry.
    /// </summary>
    public float GetPlayingLevelBonusScorePercent()
    {
        _tmpLevelInfoChar = LevelDatas.GetInstance().GetLevelInfoChar(GetCharacterLevel(nowPlayingChar));
        _tmpLevelInfoVehile = LevelDatas.GetInstance().GetLevelInfoVehicle(GetVehicleLevel(nowPlayingVehicle), GetEvolutionVehicleLevel(nowPlayingVehicle));
        return (_tmpLevelInfoChar.bonusScorePercent + _tmpLevelInfoVehile.bonusScorePercent);
    }

    public float GetPlayingLevelBonusScorePercentUseRound()
    {
        return Mathf.Round(GetPlayingLevelBonusScorePercent());
    }

    /// <summary>
    /// Same sum for money, rounded with Mathf.Round, so 7.5 + 2.4 = 9.9 gives 10.
    /// </summary>
    public float GetPlayingLevelBonusMoneyPercent()
    {
        _tmpLevelInfoChar = LevelDatas.GetInstance().GetLevelInfoChar(GetCharacterLevel(nowPlayingChar));
        _tmpLevelInfoVehile = LevelDatas.GetInstance().GetLevelInfoVehicle(GetVehicleLevel(nowPlayingVehicle), GetEvolutionVehicleLevel(nowPlayingVehicle));
        return Mathf.Round(_tmpLevelInfoChar.bonusMoneyPercent + _tmpLevelInfoVehile.bonusMoneyPercent);
    }

    public float GetPlayingLevelBonusMoneyPercentUseRound()
    {
        return Mathf.Round(GetPlayingLevelBonusMoneyPercent());
    }

    /// <summary>
    /// Uses the current selection, not the run snapshot, and is not rounded.
    /// </summary>
    public float GetSelectLevelBonusMoneyPercent()
    {
        _tmpLevelInfoChar = LevelDatas.GetInstance().GetLevelInfoChar(GetCharacterLevel(type));
        _tmpLevelInfoVehile = LevelDatas.GetInstance().GetLevelInfoVehicle(GetVehicleLevel(vehicle), GetEvolutionVehicleLevel(vehicle));
        return (_tmpLevelInfoChar.bonusMoneyPercent + _tmpLevelInfoVehile.bonusMoneyPercent);
    }

    public float GetSelectLevelBonusMoneyPercentUseRound()
    {
        return Mathf.Round(GetSelectLevelBonusMoneyPercent());
    }

    //获取当前选择角色或者载具的等级
    public int GetLevel()
    {
        if (vehicle == string.Empty)
        {
            return GetCharacterLevel();
        }
        else
        {
            return GetVehicleLevel();
        }
    }

    public int GetCharacterLevel()
    {
        return GetCharacterLevel(type);
    }

    /// <summary>
    /// In try mode with a try character set, every character reports DECOLEVEL3 (25). Characters
    /// that are not unlocked report 0.
    /// </summary>
    public int GetCharacterLevel(string type_p)
    {
        if (isTry == true && !string.IsNullOrEmpty(tryCharCode))
        {
            return DECOLEVEL3;
        }
        else if (!characterLevels.ContainsKey(type_p))
        {
            return 0;
        }
        else
        {
            return characterLevels[type_p];
        }
    }

    public int GetVehicleLevel()
    {
        return GetVehicleLevel(vehicle);
    }

    /// <summary>
    /// No ride gives level 0, which is why callers can pass an empty vehicle.
    /// </summary>
    public int GetVehicleLevel(string type_p)
    {
        if (string.IsNullOrEmpty(type_p))
        {
            return 0;
        }
        else if (isTry == true && !string.IsNullOrEmpty(tryVehicleCode))
        {
            return DECOLEVEL3;
        }
        else if (isTry == true && !string.IsNullOrEmpty(tryVehicleCode))
        {
            return DECOLEVEL3;
        }
        else
        {
            return vehicleLevels[GetRideNum(type_p) - 1];
        }
    }

    /**
     * 当前選択しているキャラクターor乗り物のLVを設定
     */
    public void SetLevel(int value)
    {
        // Changes the level in memory only; a later SaveLocalDatas stores it.
        if (vehicle == string.Empty)
        {   // キャラクター
            if (!characterLevels.ContainsKey(type))
            {
                characterLevels.Add(type, 0);
            }

            characterLevels[type] = value;
        }
        else
        {   // 乗り物
            vehicleLevels[GetRideNum(vehicle) - 1] = value;
        }
    }
    #endregion

    /// <summary>
    /// A code equal to the selected character, or one that is not unlocked (empty included), gets a
    /// random other character; otherwise the code is taken as it is.
    /// </summary>
    public void SelectRelayChar(string charCode_p)//　任意の릴레이 캐릭터를 메모리에 저장 
    {
        if (type == charCode_p)
        {
            AutoSelectRelayChar();
        }
        else if (!string.IsNullOrEmpty(charCode_p) && unlockCharsDic.ContainsKey(charCode_p))
        {
            relayReadyCharacter = charCode_p;
        }
        else
        {
            AutoSelectRelayChar();
        }
    }

    /// <summary>
    /// Sets "" when only one character is unlocked.
    /// </summary>
    public void AutoSelectRelayChar()
    {
        relayReadyCharacter = GetAutoSelectRelayChar();
    }

    /// <summary>
    /// Picks a random unlocked character other than the selected one. Returns "" when only one
    /// character is unlocked.
    /// </summary>
    public string GetAutoSelectRelayChar()
    {
        List<string> charList = new List<string>();

        foreach (string key in unlockCharsDic.Keys)
        {
            if (key != type)
            {
                charList.Add(key);
            }
        }

        if (charList.Count > 0)
        {
            int rand = UnityEngine.Random.Range(0, charList.Count);
            return charList[rand];
        }

        return string.Empty;
    }

    /// <summary>
    /// Highest level among unlocked characters and all ride slots; 0 when all are 0.
    /// </summary>
    public int GetAllCharactersAndVehiclesMaxLevel()
    {
        int a = 0;
        foreach (string key in characterLevels.Keys)
        {
            if (characterLevels[key] > a)
            {
                a = characterLevels[key];
            }
        }

        for (int i = 0; i < vehicleLevels.Length; i++)
        {
            if (vehicleLevels[i] > a)
            {
                a = vehicleLevels[i];
            }
        }

        return a;
    }

    #region pet about方法
    /// <summary>
    /// petCode must not be null, because Dictionary.ContainsKey throws on a null key.
    /// </summary>
    public PetData GetPetData(string petCode)
    {
        if (petDatasDic.ContainsKey(petCode))
        {
            return petDatasDic[petCode];
        }

        return null;
    }
	
    /// <summary>
    /// Shop pets minus owned slots. Example: 60 shop pets with 12 owned gives 48. Owned slots are
    /// counted whether or not the shop lists them.
    /// </summary>
    public int GetLeftLockPetNum()
    {
        int num = 0;
		
		for (int i = 0; i < unlockPetsNormal.Length; i++)
		{
			if (unlockPetsNormal[i] != null && unlockPetsNormal[i] !=string.Empty)
			{
				num++;
			}
		}
		for (int i = 0; i < unlockPetsRare.Length; i++)
		{
			if (unlockPetsRare[i] != null && unlockPetsRare[i] !=string.Empty)
			{
				num++;
			}
		}
		for (int i = 0; i < unlockPetsSuperrare.Length; i++)
		{
			if (unlockPetsSuperrare[i] != null && unlockPetsSuperrare[i] !=string.Empty)
			{
				num++;
			}
		}
		for (int i = 0; i < unlockPetsLegend.Length; i++)
		{
			if (unlockPetsLegend[i] != null && unlockPetsLegend[i] !=string.Empty)
			{
				num++;
			}
		}
		for (int i = 0; i < unlockPetsLimited.Length; i++)
		{
			if (unlockPetsLimited[i] != null && unlockPetsLimited[i] != string.Empty)
			{
				num++;
			}
		}
		for (int i = 0; i < unlockPetsSuperlegend.Length; i++)
		{
			if (unlockPetsSuperlegend[i] != null && unlockPetsSuperlegend[i] != string.Empty)
			{
				num++;
			}
		}
		
        return ShopDatas.GetInstance().petList.Count - num;
    }
	
	/// <summary>
	/// Linear search through the shop's pet list.
	/// </summary>
	public bool IsPetServiced(string petId)
	{
		for (int i = 0; i < ShopDatas.GetInstance().petList.Count; i++)
		{
			if (ShopDatas.GetInstance().petList[i] == petId)
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// The slot at the pet's index must hold this exact code. The lookup result is used without a
	/// null check, so petId must be a table code.
	/// </summary>
	public bool IsPetUnlock(string petId)
	{
        PetData temp = GetPetData(petId);
		switch (temp.type)
		{
		case "L" : if (unlockPetsLegend[temp.index] == petId) return true; break ; 
		case "S" : if (unlockPetsSuperrare[temp.index] == petId) return true; break ; 
		case "R" : if (unlockPetsRare[temp.index] == petId) return true; break ; 
        case "X": if (unlockPetsLimited[temp.index] == petId) return true; break;
        case "P": if (unlockPetsSuperlegend[temp.index] == petId) return true; break;
		default : if (unlockPetsNormal[temp.index] == petId) return true; break ; 
		}
		
		return false;
	}
	#endregion
    #region BonusAboutThings

    /// <summary>
    /// Returns the character's multiplier when it is set, otherwise 1.
    /// </summary>
    public float GetBonusMonsterScoreScale()
    {
        // Example: Chris gives 13, GD 5 and Stella 2.
        _tmpCharAbillity = GetCharacterAbillity_playing();

        if (_tmpCharAbillity.charAbillity_monsterkillDoubleBonus > 0)
        {
            return _tmpCharAbillity.charAbillity_monsterkillDoubleBonus;
        }

        return 1;
    }

    /// <summary>
    /// A star bonus potion adds to the character's rounded multiplier. For example Leo's 5 plus
    /// LP043's 3 gives 8, and the potion alone gives its own value.
    /// </summary>
    public float GetBonusStarComboScale()
    {
        _tmpCharAbillity = GetCharacterAbillity_playing();

        if (IsLuckyPotion_StarBonus())
        {
            if (_tmpCharAbillity.charAbillity_starBonusMultiple > 0)
            {
                return Mathf.Round(_tmpCharAbillity.charAbillity_starBonusMultiple) + GetLuckyPotionData().starBonusPlus;
            }

            return GetLuckyPotionData().starBonusPlus;
        }
        else
        {
            if (_tmpCharAbillity.charAbillity_starBonusMultiple > 0)
            {
                return Mathf.Round(_tmpCharAbillity.charAbillity_starBonusMultiple);
            }
        }

        return 1;
    }

    /// <summary>
    /// Fenrir doubles money, and every other choice gives 1.
    /// </summary>
    public float GetMoneyScale()
    {
        // Reads the run snapshot, so choosing Fenrir after the run starts has no effect until the
        // next ResetGameStartingStatus.
        if (nowPlayingVehicle == PlayerInfo.TYPE_VEHICLE_FENRIR)
        {
            return 2.0f;
        }

        return 1.0f;
    }

	/// <summary>
	/// The level's wing coin rate plus each equipped pet's percent, truncated to an int. For
	/// example 20 + 10 + 5 gives 35.
	/// </summary>
	public int GetWingCoinPercent()
	{
		// The level rate comes from the run snapshot, while the pets come from the current pet and
		// pet2 fields.
		_tmpFloat = GetPlayingLevelInfo().rateWingCoin;
		
		if (pet != string.Empty)
		{
			_tmpPetData = GetPetData(pet);
			_tmpFloat += _tmpPetData.wingCoinPercent;
		}
		if (pet2 != string.Empty)
		{
			_tmpPetData = GetPetData(pet2);
			_tmpFloat += _tmpPetData.wingCoinPercent;
		}
		
		return (int)_tmpFloat;
	}
    #endregion
    #region Log StringBuilder
    /// <summary>
    /// Re-reads the stored total before adding, so the PlayerPrefs value is the source of truth
    /// here, not the field.
    /// </summary>
    public void AddHistoryMoneyData(int money_p)
    {
        recordGetMoney = PlayerPrefs.GetInt("recordGetMoney");
        recordGetMoney += money_p;
        PlayerPrefs.SetInt("recordGetMoney", recordGetMoney);
    }

    /// <summary>
    /// Every call counts as one play. A new high score also records the character, ride and pets
    /// used for it.
    /// </summary>
    public void AddHistoryData(int score_p, int distance_p, int money_p)
    {
        recordPlayCount++;
		
        // recordScore and recordScoreSub both keep the highest score_p; only the first also sets
        // the best-score popup flag and records the loadout.
        int tempScore = score_p;
		
        if (recordScore < tempScore)
        {
            UIManager.GetInstance().popupResult.isBest = true;
            recordScore = tempScore;
            bestScore = tempScore;
            
            // ハイスコアプレイしたキャラ情報を保存する
            PlayerPrefs.SetString("recordChrid", GetInstance().nowPlayingChar);
            PlayerPrefs.SetInt("recordChrlv", GetInstance().GetCharacterLevel(GetInstance().nowPlayingChar));
            PlayerPrefs.SetString("recordRidid", GetInstance().nowPlayingVehicle);
            PlayerPrefs.SetInt("recordRidlv", GetInstance().GetVehicleLevel(GetInstance().nowPlayingVehicle));
            PlayerPrefs.SetString("recordPt1id", GetInstance().pet);
            PlayerPrefs.SetString("recordPt2id", GetInstance().pet2);
            PlayerPrefs.SetInt("recordRidev", GetInstance().GetEvolutionVehicleLevel(GetInstance().nowPlayingVehicle));
            PlayerPrefs.SetString("recordRune", string.Empty);
        }

        if (recordScoreSub < score_p)
        {
            recordScoreSub = score_p;
        }

        if (recordDistance < distance_p)
        {
            recordDistance = distance_p;
        }
		
		// Unlike AddHistoryMoneyData, this adds to the field without rereading the stored total.
		recordGetMoney += money_p;

        PlayerPrefs.SetInt("bestScore", bestScore);
        PlayerPrefs.SetInt("recordScore", recordScore);
        PlayerPrefs.SetInt("recordDistance", recordDistance);
        PlayerPrefs.SetInt("recordScoreSub", recordScoreSub);
        PlayerPrefs.SetInt("recordPlayCount", recordPlayCount);
        PlayerPrefs.SetInt("recordGetMoney", recordGetMoney);
    }

    /// <summary>
    /// Example: WriteLog(LOG_DIE_FALL, 1200) appends "DIE_FALL:1200,", so the log ends with a
    /// trailing comma.
    /// </summary>
    public void WriteLog(string type, int distance)
    {
        log.Append(type);
        log.Append(":");
        log.Append(distance.ToString());
        log.Append(",");
    }
    #endregion
    public void SelectNormalMap()
    {
        mapType = string.Empty;
    }

    public void SelectWrMap()
    {
        mapType = "WORLD";
    }
		
	#region other type convert about character/vehicle
	/// <summary>
	/// Example: RIDE7 gives "RE07" and RIDE12 gives "RE12".
	/// </summary>
	public string GetHybridLevelUpItem(string rideCode_p)
	{
		return "RE" + GetRideNumDoubleDigitString(rideCode_p);
	}

    /// <summary>
    /// Parses the number after "RIDE": "RIDE7" gives 7. An empty or null code gives 1. A
    /// non-numeric suffix gives 0 because TryParse writes 0, so callers that subtract 1 get -1.
    /// </summary>
    public int GetRideNum(string rideCode_p)
    {
        if (string.IsNullOrEmpty(rideCode_p)) return 1;

        int n = 1;

        string str = rideCode_p.Replace("RIDE", string.Empty);

        int.TryParse(str, out n);

        return n;
    }

    /// <summary>
    /// Zero-pads the ride number to two digits: RIDE7 gives "07".
    /// </summary>
    public string GetRideNumDoubleDigitString(string rideCode_p)
    {
        return string.Format("{0:D2}", GetRideNum(rideCode_p));
    }
	
	public string GetCharGrade(string code_p)
	{
        return gradeDic[code_p];
	}
	
	// キャラクター、乗り物が利用可能か
	public bool IsEnableChar(string charCode_p)
	{
		return true;
	}
	
	public bool IsEnableVehicle(string vehicleCode_p)
	{
		return true;
	}
	#endregion
}
