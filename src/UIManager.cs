/*
 * Drives the game's NGUI front end from one scene component: the main menu with its ranking page,
 * the shop panel that slides in beside it, dozens of popups, and the in-run HUD of distance,
 * score, gauges and item icons. Awake publishes the instance through a static field, and Start
 * wires every button to its handler with a remove-then-add pair. The start buttons go through
 * OpenVehiclePlan and, on a first launch, FirstOpenVehiclePlan, which may open an offer popup
 * instead of starting. Otherwise StartGame rebuilds the map data and hands off to the scene
 * loader. Menu refreshes read the PlayerInfo and GAME_DATA singletons and rewrite labels, sprites
 * and button states, while the in-game methods redraw the HUD from Main's and GameData's current
 * values each time they are called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using lormevex;

/// <summary>
/// Holds one scene-wired reference per widget, and its methods use these references without null
/// checks, so a reference left unset throws NullReferenceException the first time it is touched.
/// The static instance is whichever component ran Awake last.
/// </summary>
public class UIManager : MonoBehaviour
{
  //Member Constant
  public const string PAGE_RANK_WEEKLY = "";
  /// <summary>
  /// RefreshRankPage compares rankPageType against this value; any other value, including the one
  /// SetWeekelyRank stores, selects the weekly page.
  /// </summary>
  public const string PAGE_RANK_WORLDRANKING = "WORLD";

  /// <summary>
  /// Start and UIAnimationGoToMain store this in nowPageName; UIAnimationGoToShop stores PAGE_SHOP.
  /// </summary>
  public const string PAGE_MAIN = "PAGE_MAIN";
  public const string PAGE_SHOP = "PAGE_SHOP";
  //MemberVariables_Object

  public UISlicedSprite pnlCharSprite;
  public UISlicedSprite pnlRideSprite;
  public UILabel lblCharSprite;
  public UILabel lblRideSprite;
  //MemberVariables
  private static UIManager instance = null;

  /// <summary>
  /// Written when a slide animation starts, not when it ends, so during the slide it already names
  /// the destination page.
  /// </summary>
  public string nowPageName; //PAGE_MAIN PAGE_SHOP
  /// <summary>
  /// Chooses which ranking view RefreshRankPage shows; in this class only SetWeekelyRank and
  /// SetWrRank write it.
  /// </summary>
  public string rankPageType = string.Empty;

  public GameObject rankPageObject_weekely;
  public GameObject rankPageObject_wr;
  public GameObject mainPanelShop;
  public UIDraggablePanel panel;
  public GameObject bonus;
  public GameObject pnlBigStarEvent;

  public FieldObject speedup;
  public UILabel distanceLabel;
  public UILabel scoreLabel;
  public UISlider speedGauge;
  public UISlider feverGauge;
  public UISlider friendPointGauge;
  public UILabel loadingGuidMessageLabel;
  public UILabel lblCharLevel;
  public UILabel lblVehicleLevel;
  public UILabel lblCharName;
  public UILabel lblVehicleName;
  public UILabel lblPetSkyName;
  public UILabel lblPetLandName;
  public UILabel feverNumberLabel;
  public UILabel lblBonus;
  public UILabel lblBigStarEvent;
  public UILabel lblBonusMultiple;
  public UILabel lblFriendPoint;
  public UILabel lblWorldPoint;
  public UILabel lblMessageCount;

  public UILabel[] lblRankingLeftTimes_weekly;

  public UILabel[] lblRankingLeftTimes_wr;

  public UIButton btnStartNormalInMain;
  public UIButton btnStartWrInMain;
  public UIButton btnStartNormalInShop;
  public UIButton btnStartWrInShop;
  public UIButton changeVehicleBtn;
  public UIButton changeCharacterBtn;
  public UIButton pauseBtn;
  //TopMenu
  public UISprite comIcon_Mission;

  public UIButton btnOpenMission;
  public UIButton btnOpenGift;
  public UIButton btnOpenEvent;
  public UIButton btnOpenInvite;
  public UIButton btnOpenMessage;
  public UIButton btnOpenEtc;
  //ShopPage
  public UIButton goShopInMainBtn;
  public UIButton goMainInShopBtn;
  public UIButton btnMoreShoes;
  //RankMenu
  public UIButton btnRankPageWeekly;
  public UIButton btnRankPageWr;
  public UIButton btnWhatIsWr;
  //Popups
  public UIButton btnOpenFindRuneStone;
  public UIButton btnOpenHybridization;
  public UIButton btnOpenChampSetting;
  public UISlider wrExpGage;

  public UIAtlas[] charAtlases;
  public GameObject popupCover;
  public UIPopupChangeCharcater popupChangeChartacter;
  public UIPopupChangeVehicle popupChangeVehicle;
  public UIPopupChangePet popupChangePet;
  public UIPopupMission popupMission;
  public UIPopupEtc popupEtc;
  public UIPopupMessage popupMessage;
  public UIPopupInvite popupInvite;
  public UIPopupLevelup popupLevelup;
  public UIPopupLastRanking popupLastRanking;
  public UIPopupEvolution popupEvolution;
  public UIPopupGiftList popupGiftList;
  public UIPopupTry popupTry;
  public UIPopupCPMarket popupCPMarket;
  public UIPopupSaleMarket popupSaleMarket;
  public UIPopupEventsViewer popupEventsViewer;
  public UIPopupFindRuneStone popupFindRuneStone;
  public UIPopupRuneStoneBack popupRuneStoneBack;
  public UIPopupHybridizationPlace popupHybridizationPlace;
  public UISprite lblCharIssueIcon;
  public UISprite lblRideIssueIcon;
  public UIPopupHybridization popupHybridization;
  public UIPopupChampSetting popupChampSetting;

  //Tutorial
  public UIPopupTutorial popupTutorialStart;
  public UIPopupTutorialReward popupTutorialReward;
  public UIPopupResult popupResult;
  //Tutorial
  public UIPopupRivie popupRivie;

  public UIPopupPaused popupPaused;

  public UIShopPanel uiShopPanel;
  public UIMainShopManager uiMainShopPanel;

  public UIPopupBigGift popupBigGift;
  public UIPopupFirstBigGift popupFirstBigGift;
  public UIButton btnOpenBigGift2;

  public UIPopupDrawLottery popupDrawLottery;

  //WorldRank
  public UIPopupWorldRank_360 popupWorldRank;

  public UIButton btnOpenDrawLottery;

  public UILabel lblFps;

  public NoticeRolling noticeRolling;

  public GameObject[] usingItems;
  public GameObject[] usingItems_back;
  public UISprite[] usingItemsSprite;

  public GameObject[] usingSkills;
  public GameObject[] usingSkills_back;

  public UISlider[] sldSkills;

  public UISlider sldUseItemAbillity;
  public UIButton btnUseItemAbillity;
  public UISprite pnlUseItemAbillity_gauge;
  public UISprite pnlUseItemAbillity_back;

  public GameObject pnlUseItemAbillity;

  public UISprite pnlVehicleName;
  public UISprite pnlPetName;

  //MemberVariables_PlayingInGame
  //Display
  public Player displayPlayer;
  public Vehicle displayVehicle;
  public PetSky displayPetSky;
  public PetLand displayPetLand;

  //DisplayMaterials
  public Material vehicleMaterial;
  public Material petSkyMaterial;
  public Material petLandMaterial;

  public Shader shaderNormal;
  public Shader shaderNone;

  //PetSelect
  public UIPetSelectPanelInMain uiPetSelectPanel;

  // Effects
  public ParticleSystem effFeverTime;
  public ParticleSystem effFeverTime_super;
  public ParticleSystem effFeverTime_magic;
  public ParticleSystem effRudolphReady;
  public ParticleSystem effUnlockMap;

  //PreviewPanel
  public UIPreviewPanel previewPanel;

  public GameObject mainPanel;
  public GameObject shopPanel;

  public GameObject pnlMissionInfo;
  public UILabel lblMissionTitle;
  public UILabel lblMissionTitle_sub;
  public UILabel lblMissionTitle2;
  public MissionInfo missionInfoPanel;
  public UISlicedSprite missionPanelBack;
  public UISprite missionCharName;
  public UISprite missionCharName_sub;

  public UISprite pnlRankPointIcon;
  public UILabel lblRankPointName;
  public UILabel lblRankPointExpBar;
  public UISprite pnlWrIconInGage;
  public UISprite pnlWrNameInGage;
  //TopMenu

  public UIMoneyViewer leftGold;
  public UIMoneyViewer leftMoney;
  public UIMoneyViewer leftShoes2;
  public UILabel lblLeftShoes0;
  public UILabel lblLeftShoes1;

  public UILabel lblSpecialProductTitle;
  public UILabel lblSpecialProductContent;
  public UILabel lblEventName;
  public UISprite pnlSpecialProductIcon;
  public VehicleSlot pnlSpecialProductIcon_vehicle;
  public VehicleSlot pnlSpecialProductIcon_vehicle2;
  public CharacterSlot pnlSpecialProductIcon_char;
  public CharacterSlot pnlSpecialProductIcon_char2;
  public UIButton btnSpecialProduct;
  public UISprite pnlSpecialBtnBack;
  public UISprite pnlSpecialBtnBack_577k;
  /// <summary>
  /// Decides what OnOpenSpecialProduct opens: 'special' opens the sale-market popup, and any other
  /// value is passed as an event key to the events viewer. RefreshMainMenu overwrites it with an
  /// event key or resets it to 'special'.
  /// </summary>
  string specialBtnType = "special";

  public RuneStoneSlot playingRuneStone;

  //Private_Transforms
  private Transform _bonusMultipleTransform;
  /// <summary>
  /// Cached in Start so RefreshBonusPosition can place the multiplier label without looking the
  /// transforms up again; calling RefreshBonusPosition before Start runs throws on the null
  /// transforms.
  /// </summary>
  private Transform _bonusTransform;

  //Private_Positions
  private Vector3 _bonusMultiplePos;
  //Use In Playing Item
  public UIButton btnExitGame;

  public UIButton btnShouChongLibao;

  //private
  private Main _main;

  //for InGame
  private Vector3 _scorePosSmall = new Vector3(22.0f, 554.0f, 1009.0f);

  /// <summary>
  /// Score label placement pairs. UpdateScore uses the small pair below a total score of 10000 and
  /// the big pair at or above it. The small pair carries the larger scale, 32 against 24, so the
  /// label shrinks as the score gains digits.
  /// </summary>
  private Vector3 _scoreScaleSmall = new Vector3(32.0f, 32.0f, 1.0f);
  private Vector3 _scorePosBig = new Vector3(43.0f, 554.0f, 1009.0f);

  private Vector3 _scoreScaleBig = new Vector3(24.0f, 24.0f, 1.0f);

  private int _rankingLeftTime;
  private int _rankingLeftDay;
  private int _rankingLeftHour;
  private int _rankingLeftMin;

  /// <summary>
  /// Passed by the parameterless StartRemoveUsingItems. Nothing in this class writes its four
  /// entries, so they stay false and removal depends only on each item's live state.
  /// </summary>
  private bool[] allFreeItemCheck = new bool[4];

  private int _rankingLeftTime_wr;
  private int _rankingLeftDay_wr;
  private int _rankingLeftHour_wr;
  private int _rankingLeftMin_wr;

  /// <summary>
  /// Last count passed to updateRebirthIcon, kept so InitUsingSkills can redraw that icon after it
  /// hides every skill icon.
  /// </summary>
  private int _rebirthCount;

  /// <summary>
  /// Latch that lets PlayRudolphItemReadyEffect fire its effect, sound and full gauge once per
  /// cooldown; OnUseItemInPlaying and InitGamePlayUI clear it.
  /// </summary>
  private bool _isRudolphItemEffected = false;

  /// <summary>
  /// The offer popups used by OpenVehiclePlan and FirstOpenVehiclePlan. Both methods read indexes 0
  /// to 3, so the array needs at least four entries. A character_vehicle value of '1' marks a
  /// character code and '2' marks a vehicle code.
  /// </summary>
  public UIPopup_character_vehicle[] Pop_vehicle;

  public UIPopup_unlock_next popupNext;
  public UIPopup_EventPanel popupEvent;
  //Ad
  public AdvertisementImageDownLoader[] advertises_btn;
  public AdvertisementImageDownLoader[] advertises_box;
  private bool wasInitAdv = false;
  private bool isStartAdv = false;
  // Temp variable
  private static Dictionary<string, int> mapLockFlags;
  private static Dictionary<string, int> mapAltLockFlags;
  private static Dictionary<string, int> mapOpenFlags;
  private static Dictionary<string, int> mapIndexes;
  private static Dictionary<string, int> mapPrices;
  private static Dictionary<string, int> mapRequiredLevels;
  private static Dictionary<string, int> mapOpenTimes;
  private static Dictionary<string, int> mapExtraPrices;

  public UIButton btn_activity;
  public GameObject netLoadingPanel;

  public UIButton btnStartAttack;
  public UIPopupTaskRoot popup_task;
  private float adverriseTime = 7.0f;

  public AchievementReward achReward;

  public UIPopupNewfeature popupnewfeature;

  public NewbieGuideAttackView newbieAttack;
  public UIPopup_IAPconfirm popup_IAPConfirm;

  public GameObject exclamMark_Icon;

  /// <summary>
  /// Returns null until some UIManager has run Awake.
  /// </summary>
  public static UIManager GetInstance()
  {
    return instance;
  }

  /// <summary>
  /// Formats an integer with a comma every three digits by splitting off the last three digits on
  /// each pass and zero-padding them. For 1234567 the loop yields '567', then '234,567' with num
  /// left at 1, giving '1,234,567'; 1005 gives '1,005'. A negative number never enters the loop, so
  /// -1234567 comes back as '-1234567' without separators.
  /// </summary>
  public static string GetCommaScore(int score)
  {
    string text = string.Empty;
    int num = score;
    while (num >= 1000)
    {
      int num2 = num % 1000;
      string text2 = string.Empty;
      // Zero-padding keeps the inner groups three digits wide: a remainder of 5 becomes '005' and
      // 42 becomes '042'.
      if (num2 < 10)
      {
        text2 = "00" + num2;
      }
      else if (num2 < 100)
      {
        text2 = "0" + num2;
      }
      else
      {
        text2 = string.Empty + num2;
      }
      num /= 1000;
      if (text == string.Empty)
      {
        text = text2;
      }
      else
      {
        text = text2 + "," + text;
      }
    }
    // The leading group is under 1000 and is written without padding. When the score was under
    // 1000 to begin with, this group is the whole result, so 0 gives '0'.
    if (text == string.Empty)
    {
      text = num.ToString();
    }
    else
    {
      text = num.ToString() + "," + text;
    }
    return text;
  }

  /// <summary>
  /// Cuts any string longer than seven characters to its first seven plus an ellipsis, so
  /// 'abcdefghij' becomes 'abcdefg...'. A string of seven characters or fewer comes back unchanged.
  /// A null argument throws on the Length check.
  /// </summary>
  public static string GetShortID(string idStr)
  {
    string text = idStr;
    if (idStr.Length > 7)
    {
      text = text.Substring(0, 7);
      text += "...";
    }
    return text;
  }

  private void Awake()
  {
    // Publishes this component for the static GetInstance that the handlers and the refresh
    // methods call through.
    instance = this;
  }

  private void Start()
  {
    // Cached once here. Pause, UseItemInPlaying, the gauges and the item icons all read _main, so
    // they must not run before Start.
    _main = Main.GetInstance();
    nowPageName = UIManager.PAGE_MAIN;

    // Opens on the weekly ranking view, which also redraws the ranking list through UIMapManager.
    SetWeekelyRank();
    // Each handler is removed before it is added, so if this wiring runs again on the same
    // listener, a click still fires each handler once and not twice.
    UIEventListener.Get(btn_activity.gameObject).onClick -= OnActivity;
    UIEventListener.Get(btn_activity.gameObject).onClick += OnActivity;
    UIEventListener.Get(btnStartAttack.gameObject).onClick -= OnStartWrGameAttack;
    UIEventListener.Get(btnStartAttack.gameObject).onClick += OnStartWrGameAttack;
    UIEventListener.Get(btnStartNormalInMain.gameObject).onClick -= OnStartNormalGameInMain;
    UIEventListener.Get(btnStartNormalInMain.gameObject).onClick += OnStartNormalGameInMain;
    UIEventListener.Get(btnStartWrInMain.gameObject).onClick -= OnStartWrGameInMain;
    UIEventListener.Get(btnStartWrInMain.gameObject).onClick += OnStartWrGameInMain;
    UIEventListener.Get(btnStartNormalInShop.gameObject).onClick -= OnStartNormalGameInShop;
    UIEventListener.Get(btnStartNormalInShop.gameObject).onClick += OnStartNormalGameInShop;
    UIEventListener.Get(btnStartWrInShop.gameObject).onClick -= OnStartWrGameInShop;
    UIEventListener.Get(btnStartWrInShop.gameObject).onClick += OnStartWrGameInShop;
    UIEventListener.Get(changeCharacterBtn.gameObject).onClick -= OnChangeCharacter;
    UIEventListener.Get(changeCharacterBtn.gameObject).onClick += OnChangeCharacter;
    UIEventListener.Get(changeVehicleBtn.gameObject).onClick -= OnChangeVehicle;
    UIEventListener.Get(changeVehicleBtn.gameObject).onClick += OnChangeVehicle;
    UIEventListener.Get(pauseBtn.gameObject).onClick -= OnSelectPause;
    UIEventListener.Get(pauseBtn.gameObject).onClick += OnSelectPause;
    UIEventListener.Get(btnRankPageWeekly.gameObject).onClick -= OnRankPageWeekly;
    UIEventListener.Get(btnRankPageWeekly.gameObject).onClick += OnRankPageWeekly;
    UIEventListener.Get(btnRankPageWr.gameObject).onClick -= OnRankPageWr;
    UIEventListener.Get(btnRankPageWr.gameObject).onClick += OnRankPageWr;
    // The gift button and btnOpenBigGift2 share one handler, so both open the same big-gift popup.
    UIEventListener.Get(btnOpenGift.gameObject).onClick -= OnSelectShop0_1;
    UIEventListener.Get(btnOpenGift.gameObject).onClick += OnSelectShop0_1;
    UIEventListener.Get(btnOpenBigGift2.gameObject).onClick -= OnSelectShop0_1;
    UIEventListener.Get(btnOpenBigGift2.gameObject).onClick += OnSelectShop0_1;
    UIEventListener.Get(btnOpenDrawLottery.gameObject).onClick -= OnSelectShopDrawLottery;
    UIEventListener.Get(btnOpenDrawLottery.gameObject).onClick += OnSelectShopDrawLottery;
    UIEventListener.Get(btnOpenEvent.gameObject).onClick -= OnSelectShop0_2;
    UIEventListener.Get(btnOpenEvent.gameObject).onClick += OnSelectShop0_2;
    UIEventListener.Get(btnOpenMission.gameObject).onClick -= OnSelectShop0;
    UIEventListener.Get(btnOpenMission.gameObject).onClick += OnSelectShop0;
    UIEventListener.Get(btnOpenInvite.gameObject).onClick -= OnSelectShop1;
    UIEventListener.Get(btnOpenInvite.gameObject).onClick += OnSelectShop1;
    UIEventListener.Get(btnOpenMessage.gameObject).onClick -= OnSelectShop2;
    UIEventListener.Get(btnOpenMessage.gameObject).onClick += OnSelectShop2;
    UIEventListener.Get(btnOpenEtc.gameObject).onClick -= OnSelectShop3;
    UIEventListener.Get(btnOpenEtc.gameObject).onClick += OnSelectShop3;
    UIEventListener.Get(goShopInMainBtn.gameObject).onClick -= onGoShopInMainBtn;
    UIEventListener.Get(goShopInMainBtn.gameObject).onClick += onGoShopInMainBtn;
    UIEventListener.Get(goMainInShopBtn.gameObject).onClick -= onGoMainInShopBtn;
    UIEventListener.Get(goMainInShopBtn.gameObject).onClick += onGoMainInShopBtn;
    UIEventListener.Get(btnMoreShoes.gameObject).onClick -= OnMoreShoes;
    UIEventListener.Get(btnMoreShoes.gameObject).onClick += OnMoreShoes;
    UIEventListener.Get(btnWhatIsWr.gameObject).onClick -= OnWhatIsWr;
    UIEventListener.Get(btnWhatIsWr.gameObject).onClick += OnWhatIsWr;
    UIEventListener.Get(btnSpecialProduct.gameObject).onClick -= OnOpenSpecialProduct;
    UIEventListener.Get(btnSpecialProduct.gameObject).onClick += OnOpenSpecialProduct;

    UIEventListener.Get(btnOpenFindRuneStone.gameObject).onClick -= OnOpenFindRuneStone;
    UIEventListener.Get(btnOpenFindRuneStone.gameObject).onClick += OnOpenFindRuneStone;
    UIEventListener.Get(btnOpenHybridization.gameObject).onClick -= OnOpenHybridizationPlace;
    UIEventListener.Get(btnOpenHybridization.gameObject).onClick += OnOpenHybridizationPlace;

    UIEventListener.Get(btnUseItemAbillity.gameObject).onClick -= OnUseItemInPlaying;
    UIEventListener.Get(btnUseItemAbillity.gameObject).onClick += OnUseItemInPlaying;
    UIEventListener.Get(btnOpenChampSetting.gameObject).onClick -= OnOpenChampSetting;
    UIEventListener.Get(btnOpenChampSetting.gameObject).onClick += OnOpenChampSetting;
    UIEventListener.Get(btnExitGame.gameObject).onClick -= OnGameExit;
    UIEventListener.Get(btnExitGame.gameObject).onClick += OnGameExit;
    UIEventListener.Get(btnShouChongLibao.gameObject).onClick -= OnOpenShouConglibao;
    UIEventListener.Get(btnShouChongLibao.gameObject).onClick += OnOpenShouConglibao;

    // GetInt returns 0 for a missing key, so the first-purchase gift button stays visible until
    // the stored flag is exactly 1.
    int number = PlayerPrefs.GetInt("isFirstBuyBigGift");
    if (number == 1)
    { ShowShouchonglibaoBtn(false); }
    else { ShowShouchonglibaoBtn(true); }

    // The multiplier label's starting position is copied from the bonus label, not from the
    // multiplier itself; RefreshBonusPosition later overwrites its x and y.
    _bonusTransform = lblBonus.transform;
    _bonusMultipleTransform = lblBonusMultiple.transform;
    _bonusMultiplePos = lblBonus.transform.localPosition;
  }

  public bool IsEnoughShoesAndPopup()
  {
    return true;
  }

  /// <summary>
  /// Runs the TryOut time checks for characters and vehicles every frame, whether the menu or a run
  /// is showing.
  /// </summary>
  private void Update()
  {
    TryOut.GetInstance().TimeLeft_Char_Check();
    TryOut.GetInstance().TimeLeft_vehicle_Check();
  }

  /// <summary>
  /// Starts a normal run at once: it rebuilds the map data, selects the normal map, plays the shop
  /// slide and begins the loading transition. Unlike StartGame, it does not refresh the shop item
  /// slots first.
  /// </summary>
  private void OnStartNormalGameInMain(GameObject go)
  {
    Main.GetInstance().mapDataList.setMapDatas();
    PlayerInfo.GetInstance().SelectNormalMap();
    UIAnimationGoToShop();
    SceneManager.GetInstance().GoGameWithLoading();
  }
  public void OnActivity(GameObject go)
  {
    popupEvent.Open();
  }
  /// <summary>
  /// Common launch path used after the offer checks. The item slots are refreshed with false before
  /// the map data is built. Then the normal map is selected, the shop slide plays and SceneManager
  /// begins the loading transition. NextStartGame runs the same five steps.
  /// </summary>
  public void StartGame()
  {
    UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(false);
    Main.GetInstance().mapDataList.setMapDatas();
    PlayerInfo.GetInstance().SelectNormalMap();
    UIAnimationGoToShop();
    SceneManager.GetInstance().GoGameWithLoading();
  }

  public void NextStartGame()
  {
    UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(false);
    Main.GetInstance().mapDataList.setMapDatas();
    PlayerInfo.GetInstance().SelectNormalMap();
    UIAnimationGoToShop();
    SceneManager.GetInstance().GoGameWithLoading();
  }

  //Vehicle_Plan ON/OFF
  public void FirstOpenVehiclePlan()
  {

    // First pass: all_open stays true only while every offer's code is already unlocked. An entry
    // whose character_vehicle is neither '1' nor '2' is skipped here.
    bool all_open = true;

    // Random.Range with integer bounds excludes the upper bound, so id is 0, 1, 2 or 3.
    int id = UnityEngine.Random.Range(0, 4);

    UnityEngine.Debug.Log("Pop_vehicle[id] == " + id);

    for (int i = 0; i < 4; i++)
    {

      if (Pop_vehicle[i].character_vehicle == "1")
      {
        bool isUnlocked = PlayerInfo.GetInstance().IsUnlockedCharacter(Pop_vehicle[i].code);
        if (!isUnlocked)
        {
          all_open = false;
        }
      }

      else if (Pop_vehicle[i].character_vehicle == "2")
      {
        bool isUnlocked = PlayerInfo.GetInstance().IsUnlockedVehicle(Pop_vehicle[i].code);
        if (!isUnlocked)
        {
          all_open = false;
        }
      }
    }
    // Counts the minutes since the time saved under BeginGameTime. When the key is missing, the
    // default is the current time, so mins is about 0 and no offer is shown. The stored string is
    // parsed with the current culture, and a string that does not parse throws FormatException.
    double mins = (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("BeginGameTime", System.DateTime.Now.ToString()))).TotalMinutes;
    // An offer appears only when something is still locked and at least three minutes have passed.
    // Otherwise the run starts at once and AddStarGame is called after it.
    if (!all_open && mins >= 3)
    {
      if (Pop_vehicle[id].character_vehicle == "1")
      {
        bool isUnlocked = PlayerInfo.GetInstance().IsUnlockedCharacter(Pop_vehicle[id].code);

        // If the randomly picked offer is already unlocked, the method calls itself to draw again.
        // The first pass found at least one locked entry, so a later draw can land on it.
        if (isUnlocked)
        {
          FirstOpenVehiclePlan();
          return;
        }
        if (Pop_vehicle[id] != null)
          Pop_vehicle[id].Open();

      }
      else
      {
        bool isUnlocked = PlayerInfo.GetInstance().IsUnlockedVehicle(Pop_vehicle[id].code);

        if (isUnlocked)
        {
          FirstOpenVehiclePlan();
          return;
        }
        if (Pop_vehicle[id] != null)
          Pop_vehicle[id].Open();
      }

    }
    else
    {
      StartGame();
      PlayerInfo.GetInstance().AddStarGame();
    }
  }
  /// <summary>
  /// Gate checked by the start handlers: true means go on starting, and false means an offer popup
  /// was opened instead. An offer is considered only when the start count is a multiple of four (0,
  /// 4, 8 and so on); a count such as 5 or 7 returns true at once.
  /// </summary>
  public bool OpenVehiclePlan()
  {
    int number = PlayerInfo.GetInstance().GetStartGameNumber();

    UnityEngine.Debug.Log("number == " + number);

    if (number % 4 == 0)
    {
      // A pending purchase-at-start flag is used up here. It is cleared and this start goes ahead
      // with no offer, so the next multiple of four runs the check again.
      if (PlayerInfo.GetInstance().isWhenStartBuy())
      {
        PlayerInfo.GetInstance().setWhenStartBuy(false);
        return true;
      }

      // Applies the same unlock scan, three-minute rule and random pick as FirstOpenVehiclePlan,
      // but this method reports its choice to the caller and does not start the run itself.
      bool all_open = true;

      int id = UnityEngine.Random.Range(0, 4);

      UnityEngine.Debug.Log("Pop_vehicle[id] == " + id);
      for (int i = 0; i < 4; i++)
      {
        if (Pop_vehicle[i].character_vehicle == "1")
        {
          bool isUnlocked = PlayerInfo.GetInstance().IsUnlockedCharacter(Pop_vehicle[i].code);
          if (!isUnlocked)
          {
            all_open = false;
          }
        }
        else if (Pop_vehicle[i].character_vehicle == "2")
        {
          bool isUnlocked = PlayerInfo.GetInstance().IsUnlockedVehicle(Pop_vehicle[i].code);
          if (!isUnlocked)
          {
            all_open = false;
          }
        }
      }
      double mins = (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("BeginGameTime", System.DateTime.Now.ToString()))).TotalMinutes;
      if (!all_open && mins >= 3)
      {
        if (Pop_vehicle[id].character_vehicle == "1")
        {
          bool isUnlocked = PlayerInfo.GetInstance().IsUnlockedCharacter(Pop_vehicle[id].code);

          if (isUnlocked)
          {
            OpenVehiclePlan();
            return false;
          }
          // Opening the popup returns false, so the caller stops and the player decides from the
          // popup.
          if (Pop_vehicle[id] != null)
          {
            Pop_vehicle[id].Open();
            return false;
          }
        }
        else
        {
          bool isUnlocked = PlayerInfo.GetInstance().IsUnlockedVehicle(Pop_vehicle[id].code);

          if (isUnlocked)
          {
            OpenVehiclePlan();
            return false;
          }
          if (Pop_vehicle[id] != null)
          {
            Pop_vehicle[id].Open();
            return false;
          }
        }
      }
      else
      {
        // Nothing is left to offer, or less than three minutes have passed, so the start goes
        // ahead.
        return true;
      }
    }
    else
    {
      return true;
    }
    return false;
  }
  /// <summary>
  /// Starts the attack mode. The very first press only shows the newbie dialogue and saves
  /// StartAttackGame as 1, so the run begins on the second press. GameMode is set to 2 before that
  /// check, so it is already 2 while the dialogue shows.
  /// </summary>
  public void OnStartWrGameAttack(GameObject go)
  {
    ActivityMonsterKill.GameMode = 2;
    if (PlayerPrefs.GetInt("StartAttackGame") == 0)
    {
      UIPopupNewbieGuide.GetInstance().DialogueView.SetActive(true);
      UIPopupNewbieGuide.GetInstance().SetDialogueViewOpen(true);
      UIPopupNewbieGuide.GetInstance().lbl_Meun_duihua.text = "新的模式，敢于挑战的你一定不能错过哦~~";
      PlayerPrefs.SetInt("StartAttackGame", 1);
      return;
    };
    // Sets GameType to 1 for this launch. OnStartWrGameInMain sets GameType 0 and GameMode 1
    // instead, and otherwise runs the same steps.
    Player.GameType = 1;
    // A false result means an offer popup is now open, so this press does nothing more.
    if (!OpenVehiclePlan())
    {
      return;
    }
    // On the first launch ever, isFirstGoGame is set and the eight shop item check boxes are
    // inspected. Any ticked item starts the run. If none is ticked, the start goes through
    // FirstOpenVehiclePlan, which may show an offer instead.
    if (!PlayerPrefs.HasKey("isFirstGoGame") || PlayerPrefs.GetInt("isFirstGoGame") == 0)
    {
      PlayerPrefs.SetInt("isFirstGoGame", 1);

      bool b = false;
      // Needs checkBox to hold at least eight entries. The loop does not stop at the first ticked
      // box, but the result is the same.
      for (int i = 0; i < 8; i++)
      {
        if (UINewShopItemSlot.GetInstance().checkBox[i].isChecked)
        {
          b = true;
        }
      }

      if (b)
      {
        StartGame();
        PlayerInfo.GetInstance().AddStarGame();
      }
      else
      {
        FirstOpenVehiclePlan();
      }
    }
    else
    {
      StartGame();
      PlayerInfo.GetInstance().AddStarGame();
    }
  }
  private void OnStartWrGameInMain(GameObject go)
  {
    ActivityMonsterKill.GameMode = 1;
    Player.GameType = 0;
    if (!OpenVehiclePlan())
    {
      return;
    }
    if (!PlayerPrefs.HasKey("isFirstGoGame") || PlayerPrefs.GetInt("isFirstGoGame") == 0)
    {
      PlayerPrefs.SetInt("isFirstGoGame", 1);

      bool b = false;
      for (int i = 0; i < 8; i++)
      {
        if (UINewShopItemSlot.GetInstance().checkBox[i].isChecked)
        {
          b = true;
        }
      }

      if (b)
      {
        StartGame();
        PlayerInfo.GetInstance().AddStarGame();
      }
      else
      {
        FirstOpenVehiclePlan();
      }
    }
    else
    {
      StartGame();
      PlayerInfo.GetInstance().AddStarGame();
    }
  }

  /// <summary>
  /// Coroutine that polls every 0.1 seconds until the system popup object is inactive, then runs
  /// the same four launch steps as OnStartNormalGameInMain. It only runs when started through
  /// StartCoroutine.
  /// </summary>
  private IEnumerator FirstGoGameWithOutItems()
  {
    while (UISystemPopup.GetInstance().gameObject.activeSelf)
    {
      yield return new WaitForSeconds(0.1f);
    }

    Main.GetInstance().mapDataList.setMapDatas();
    PlayerInfo.GetInstance().SelectNormalMap();
    UIAnimationGoToShop();
    SceneManager.GetInstance().GoGameWithLoading();
  }

  /// <summary>
  /// Sets the eight item slots to a fixed pattern, with items 1, 2 and 4 on and the rest off, then
  /// launches a run with the usual four steps.
  /// </summary>
  private void FirstGoGameWithItems()
  {
    UINewShopItemSlot.GetInstance().OnActivate1(true);
    UINewShopItemSlot.GetInstance().OnActivate2(true);
    UINewShopItemSlot.GetInstance().OnActivate3(false);
    UINewShopItemSlot.GetInstance().OnActivate4(true);
    UINewShopItemSlot.GetInstance().OnActivate5(false);
    UINewShopItemSlot.GetInstance().OnActivate6(false);
    UINewShopItemSlot.GetInstance().OnActivate7(false);
    UINewShopItemSlot.GetInstance().OnActivate8(false);
    Main.GetInstance().mapDataList.setMapDatas();
    PlayerInfo.GetInstance().SelectNormalMap();
    UIAnimationGoToShop();
    SceneManager.GetInstance().GoGameWithLoading();
  }

  /// <summary>
  /// Slides the main panel in from the left while the shop leaves to the right; UIAnimationGoToShop
  /// plays the mirror pair. Both need the panels' Animation components to hold clips with these
  /// names.
  /// </summary>
  public void UIAnimationGoToMain()
  {
    nowPageName = UIManager.PAGE_MAIN;
    mainPanel.animation.Play("menu_leftToCenter");
    shopPanel.animation.Play("menu_centerToRight");
  }

  public void UIAnimationGoToShop()
  {
    nowPageName = UIManager.PAGE_SHOP;
    mainPanel.animation.Play("menu_centerToLeft");
    shopPanel.animation.Play("menu_rightToCenter");
  }

  /// <summary>
  /// Launches from the shop page. The ranking view is reset to weekly before loading, and unlike
  /// the world-ranking shop button, no slide animation plays.
  /// </summary>
  private void OnStartNormalGameInShop(GameObject go)
  {
    Main.GetInstance().mapDataList.setMapDatas();
    PlayerInfo.GetInstance().SelectNormalMap();
    SetWeekelyRank();
    SceneManager.GetInstance().GoGameWithLoading();
  }

  private void OnStartWrGameInShop(GameObject go)
  {
    Main.GetInstance().mapDataList.setMapDatas();
    PlayerInfo.GetInstance().SelectNormalMap();
    UIAnimationGoToShop();
    SetWeekelyRank();
    SceneManager.GetInstance().GoGameWithLoading();
  }

  private void OnChangeCharacter(GameObject go)
  {
    popupChangeChartacter.Open();
  }

  private void OnChangeVehicle(GameObject go)
  {
    popupChangeVehicle.Open();
  }

  private void OnSelectPause(GameObject go)
  {
    this.Pause();
  }

  private void OnRankPageWeekly(GameObject go)
  {
    SetWeekelyRank();
  }

  private void OnRankPageWr(GameObject go)
  {
    SetWrRank();
  }

  /// <summary>
  /// Pauses only while play status is 20 and time is running. It pauses the music, drops timeScale
  /// to 0, bumps the pause counter, logs PAUSE with the distance and opens the pause popup. If
  /// those conditions fail but play status is 5 and the tutorial is unlocked, it asks whether to
  /// cancel the tutorial instead. In any other state the press does nothing.
  /// </summary>
  public void Pause()
  {
    if (Time.timeScale > 0f && ((_main.playStatus == 20)))
    {
      SoundManager.GetInstance().bgm_play.Pause();
      Time.timeScale = 0f;

      GameData.number_Pause++;


      PlayerInfo.GetInstance().WriteLog("PAUSE", GameData.GetDistance());
      popupPaused.Open();
    }
    else
    if ((_main.playStatus == 5) && !Main.GetInstance().tutorialManager.isTutorialLock)
    {
      UISystemPopup.OpenPopup(string.Empty, TextDatas.TUTORIAL_ISCANCEL, "ok_cancel", OnCancelTutorial);
    }
  }

  /// <summary>
  /// Confirm callback of the tutorial-cancel popup. The tutorial step is set to 1 and saved before
  /// the reward popup opens with false. Time is then forced back to 1 in case it had been stopped,
  /// the run is locked, and Main ends the game with 'ranking'.
  /// </summary>
  private void OnCancelTutorial()
  {
    PlayerInfo playerInfo = PlayerInfo.GetInstance();

    playerInfo.tutorialStep = 1;

    playerInfo.SaveLocalDatas();
    GetInstance().popupTutorialReward.Open(false);
    Time.timeScale = 1f;
    Main.GetInstance().isRunLock = true;
    Main.GetInstance().SetEndGame("ranking");
  }

  private void OnSelectShop0(GameObject go)
  {
    popup_task.Open();
  }
  private void OnSelectShop0_1(GameObject go)
  {
    // The popup's GameObject is activated before Open, so Open runs on an active object even if
    // the popup was left hidden. The draw-lottery handler does the same.
    if (popupBigGift.gameObject.active == false)
    {
      popupBigGift.gameObject.SetActive(true);
    }
    popupBigGift.Open();
  }


  private void OnSelectShopDrawLottery(GameObject go)
  {
    if (popupDrawLottery.gameObject.active == false)
    {
      popupDrawLottery.gameObject.SetActive(true);
    }
    popupDrawLottery.Open();
  }

  private void OnSelectShop0_2(GameObject go)
  {
  }

  /// <summary>
  /// When the stored whoareyou string equals one specific value, the record score is sent to the
  /// Android side with the ranking command. A score of zero or less is sent as '0', so -5 becomes
  /// '0'. For every other value, the world-rank popup opens.
  /// </summary>
  private void OnSelectShop1(GameObject go)
  {
    if (PlayerPrefs.GetString("whoareyou") == "Soco_wdj")
    {
      PlayerInfo info = PlayerInfo.GetInstance();

      string message = string.Empty;
      if (info.recordScore <= 0)
      {
        message = AndroidManager.ANDROID_SEND_SHOW_WDJ_RANKING + AndroidManager.ANDROID_SPLIT
        + "0";
      }
      else
      {
        message = AndroidManager.ANDROID_SEND_SHOW_WDJ_RANKING + AndroidManager.ANDROID_SPLIT
        + info.recordScore.ToString();
      }
      AndroidManager.Instance.sendToAndroid(message);
    }
    else
    {
      popupWorldRank.Open();
    }
  }

  private void OnSelectShop2(GameObject go)
  {
    popupMessage.Open();
  }

  private void OnSelectShop3(GameObject go)
  {
    popupEtc.Open();
  }

  private void onGoShopInMainBtn(GameObject go)
  {
    GoShopFromRanking();
  }

  private void onGoMainInShopBtn(GameObject go)
  {
    GoRankingFromShop();
  }

  private void OnMoreShoes(GameObject go)
  {
    UISystemPopup.OpenPopupShopShoes();
  }

  /// <summary>
  /// The explanation popup opens only when wrInfoURL holds text, and the URL string itself is shown
  /// as the popup's message. A null or empty value makes the button do nothing.
  /// </summary>
  private void OnWhatIsWr(GameObject go)
  {
    if (!string.IsNullOrEmpty(GAME_DATA.wrInfoURL))
    {
      UISystemPopup.OpenPopup(string.Empty, GAME_DATA.wrInfoURL, "ok");
    }
  }

  /// <summary>
  /// For 'special', the sale-market popup gets the promotion data and opens only if a special
  /// product with a non-empty productType exists; otherwise nothing opens. Every other value is an
  /// event key chosen in RefreshMainMenu and goes to the events viewer with index 0.
  /// </summary>
  private void OnOpenSpecialProduct(GameObject go)
  {
    switch (specialBtnType)
    {
      default:
        popupEventsViewer.Open(specialBtnType, 0);
        break;
      case "special":
        if (GAME_DATA.specialProduct != null && !string.IsNullOrEmpty(GAME_DATA.specialProduct.productType))
        {
          popupSaleMarket.promotionPopupData = GAME_DATA.specialProduct;
          popupSaleMarket.Open();
        }
        break;
    }
  }
  /// <summary>
  /// Applies a full character level-up for the code and saves before any UI reads the new levels.
  /// The sound is queued by method name through Invoke to play 0.5 seconds later. The change popups
  /// are refreshed only while active, and the level-up popup, main menu and shop panel are always
  /// refreshed. RideAllLevlUp follows the same order for a vehicle.
  /// </summary>
  public void CharAllLevlUp(string code)
  {

    this.Invoke("PopupLevelUpSound", 0.5f);

    PlayerInfo.GetInstance().CharacterAllLevelUp(code);
    PlayerInfo.GetInstance().UpdateLevelInfo();
    PlayerInfo.GetInstance().SaveLocalDatas();

    if (GetInstance().popupChangeChartacter.gameObject.activeSelf)
    {
      GetInstance().popupChangeChartacter.RefreshMyCharacters();
      GetInstance().popupChangeChartacter.RefreshMyMoneyAndGold();
    }

    if (GetInstance().popupChangeVehicle.gameObject.activeSelf)
    {
      GetInstance().popupChangeVehicle.RefreshMyVehicle();
      GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
    }

    GetInstance().popupLevelup.Open(code, true);
    GetInstance().RefreshMainMenu();
    GetInstance().RefreshMyMoneyAndGold();
    GetInstance().uiShopPanel.RefreshMyItems();
    GetInstance().uiShopPanel.RefreshMyLevel();
    GetInstance().uiShopPanel.RefreshMyMoneyAndGold();
  }
  /// <summary>
  /// Sends the Android side a full-level-up purchase request for the selected character. Nothing is
  /// sent when that character is at level 25 or above, or when LevelDatas reports it cannot level
  /// up. The product is '2' for grade 'A' and '1' otherwise, and the message joins the command, the
  /// character type and the product with ANDROID_SPLIT.
  /// </summary>
  private void OnOpenFindRuneStone(GameObject go)
  {
    PlayerInfo info = PlayerInfo.GetInstance();

    int selectCharLv = PlayerInfo.GetInstance().GetCharacterLevel((PlayerInfo.GetInstance().type));
    if (selectCharLv >= 25)
    {
      return;
    }

    bool charLvMax = false;
    if (LevelDatas.GetInstance().CanLevelUpCharacter(info.type))
    {
      charLvMax = true;
    }

    if (!charLvMax)
    {
      return;
    }
    string product = string.Empty;
    if (info.GetCharGrade(info.type) == "A")
    {
      product = "2";
    }
    else
    {
      product = "1";
    }

    string message = AndroidManager.PURCHASE_BUY_CHAR_FULLLEVELUP + AndroidManager.ANDROID_SPLIT
    + info.type + AndroidManager.ANDROID_SPLIT + product;
    AndroidManager.Instance.sendToAndroid(message);
  }
  public void RideAllLevlUp(string code)
  {

    this.Invoke("PopupLevelUpSound", 0.5f);
    PlayerInfo.GetInstance().RideAllLevelUp(code);
    PlayerInfo.GetInstance().UpdateLevelInfo();
    PlayerInfo.GetInstance().SaveLocalDatas();
    if (GetInstance().popupChangeVehicle.gameObject.activeSelf)
    {
      GetInstance().popupChangeVehicle.RefreshMyVehicle();
      GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
    }
    GetInstance().popupLevelup.Open(code, true);
    GetInstance().RefreshMainMenu();
    GetInstance().RefreshMyMoneyAndGold();
    GetInstance().uiShopPanel.RefreshMyItems();
    GetInstance().uiShopPanel.RefreshMyLevel();
    GetInstance().uiShopPanel.RefreshMyMoneyAndGold();
  }

  /// <summary>
  /// Ride version of OnOpenFindRuneStone, with extra cases. An empty vehicle code opens the vehicle
  /// picker. Level 25 with evolution 0 opens the evolution popup. Level 25 after evolution stops
  /// when the shop has a price link for the code plus '_EX'. Otherwise, when LevelDatas allows a
  /// level-up, it sends a ride full-level-up request with product '2' or '1' by grade.
  /// </summary>
  private void OnOpenHybridizationPlace(GameObject go)
  {

    PlayerInfo info = PlayerInfo.GetInstance();

    if (info.vehicle == string.Empty)
    {
      popupChangeVehicle.Open();
      return;
    }

    bool rideLvMax = false;

    string vehicleCode = info.vehicle;
    int selectRideLv = PlayerInfo.GetInstance().GetVehicleLevel(vehicleCode);
    if (selectRideLv >= 25)
    {
      int evoLv = PlayerInfo.GetInstance().GetEvolutionVehicleLevel(vehicleCode);
      if (evoLv == 0)
      {
        //? do you want evolution
        GetInstance().popupEvolution.Open(vehicleCode);
        return;
      }
    }

    // The evolution-popup case above has already returned, so from here a vehicle at level 25 or
    // above has an evolution level other than 0.
    if (LevelDatas.GetInstance().CanLevelUpVehicle(vehicleCode))
    {
      //ride and evolution Max
      if (selectRideLv >= 25)
      {
        int evoLv = PlayerInfo.GetInstance().GetEvolutionVehicleLevel(vehicleCode);
        if (evoLv > 0)
        {
          if (ShopDatas.GetInstance().levelupPriceLink.ContainsKey(vehicleCode + "_EX"))
          {
            return;
          }
        }
      }
      rideLvMax = true;
    }

    if (!rideLvMax)
    {
      return;
    }
    string product = string.Empty;
    if (info.GetCharGrade(vehicleCode) == "A")
    {
      product = "2";
    }
    else
    {
      product = "1";
    }

    string message = AndroidManager.PURCHASE_BUY_RIDE_FULLLEVELUP + AndroidManager.ANDROID_SPLIT
    + vehicleCode + AndroidManager.ANDROID_SPLIT + product;
    AndroidManager.Instance.sendToAndroid(message);
  }
  /// <summary>
  /// Fires the item armed by ReadyNextUseItemInPlaying through the item status manager, passing 100
  /// to the magnet. A value outside the five cases does nothing.
  /// </summary>
  private void UseItemInPlaying()
  {
    switch (PlayerInfo.GetInstance().useItemInPlaying_ItemNum)
    {
      case EpUseItem.BOOSTER: _main.itemStatusManager.StartBoosterItem(true); break;
      case EpUseItem.BOMB: _main.itemStatusManager.StartBombItem(true); break;
      case EpUseItem.MAGNET: _main.itemStatusManager.StartMagnetItem(100f, true); break;
      case EpUseItem.BRIDGE: _main.itemStatusManager.StartBridgeItem(true); break;
      case EpUseItem.BOX: _main.itemStatusManager.StartBigStarItem(); break;
    }
  }

  /// <summary>
  /// Arms the next use. The ready time is the cooldown plus the current Time.time, so a 30-second
  /// cooldown at Time.time 100 gives 130. Random.Range(0, 5) picks one of five items, 0 to 4, and
  /// the button's gauge and back sprites switch to that item's icon.
  /// </summary>
  private void ReadyNextUseItemInPlaying()
  {
    PlayerInfo.GetInstance().useItemInPlaying_nextTime = PlayerInfo.GetInstance().useItemInPlayingCoolTime + Time.time;
    PlayerInfo.GetInstance().useItemInPlaying_ItemNum = (Xint)UnityEngine.Random.Range(0, 5);

    switch (PlayerInfo.GetInstance().useItemInPlaying_ItemNum)
    {
      case EpUseItem.BOOSTER:
        pnlUseItemAbillity_gauge.spriteName = "btn_game_item01";
        pnlUseItemAbillity_back.spriteName = "btn_game_item01";
        break;
      case EpUseItem.BOMB:
        pnlUseItemAbillity_gauge.spriteName = "btn_game_item02";
        pnlUseItemAbillity_back.spriteName = "btn_game_item02";
        break;
      case EpUseItem.MAGNET:
        pnlUseItemAbillity_gauge.spriteName = "btn_game_item03";
        pnlUseItemAbillity_back.spriteName = "btn_game_item03";
        break;
      case EpUseItem.BRIDGE:
        pnlUseItemAbillity_gauge.spriteName = "btn_game_item04";
        pnlUseItemAbillity_back.spriteName = "btn_game_item04";
        break;
      case EpUseItem.BOX:
        pnlUseItemAbillity_gauge.spriteName = "btn_game_item05";
        pnlUseItemAbillity_back.spriteName = "btn_game_item05";
        break;
    }
  }

  /// <summary>
  /// Uses the item only when the feature is on, fever is not active and the ready time has passed.
  /// It then arms the next random item and clears the ready latch so the effect can play again for
  /// the next cooldown.
  /// </summary>
  private void OnUseItemInPlaying(GameObject go)
  {
    if (PlayerInfo.GetInstance().isUseItemInPlaying
        && !_main.itemStatusManager.isFever
        && PlayerInfo.GetInstance().useItemInPlaying_nextTime <= Time.time)
    {
      UseItemInPlaying();
      ReadyNextUseItemInPlaying();
      _isRudolphItemEffected = false;
    }
  }

  private void OnOpenChampSetting(GameObject go)
  {
    popupChampSetting.Open();
  }

  /// <summary>
  /// For the listed whoareyou values, the exit button loads the loading scene asynchronously and
  /// stores GDSOUND as 1. For every other value, it asks for confirmation and closes through
  /// OnCloseApp.
  /// </summary>
  private void OnGameExit(GameObject go)
  {
    if (PlayerPrefs.GetString("whoareyou") == "YidongMM" || PlayerPrefs.GetString("whoareyou") == "YidongGD"
        || PlayerPrefs.GetString("whoareyou") == "Dianxin" || PlayerPrefs.GetString("whoareyou") == "Liantong" || PlayerPrefs.GetString("whoareyou") == "360GWB")
    {
      Application.LoadLevelAsync("scene_loading");
      PlayerPrefs.SetInt("GDSOUND", 1);
    }
    else
    {
      UISystemPopup.OpenPopup(string.Empty, TextDatas.APPLICATION_CLOSE, "ok_cancel", OnCloseApp);
    }
  }

  /// <summary>
  /// Confirm callback. For one whoareyou value, it sends an advertisement command to the Android
  /// side instead of ending; for all others, it runs the system popup's app-ending sequence.
  /// </summary>
  private void OnCloseApp()
  {
    if (PlayerPrefs.GetString("whoareyou") == "Soco_wdj")
    {

      string message = AndroidManager.ANDROID_SEND_SHOW_WDJ_AD;
      AndroidManager.Instance.sendToAndroid(message);
    }
    else
    {
      UISystemPopup.GetInstance().StartEndApp();
    }
  }

  private void OnOpenShouConglibao(GameObject go)
  {
    popupFirstBigGift.OpenOuter();
  }

  /// <summary>
  /// Shows or hides the button from the flag alone. Start passes false once isFirstBuyBigGift is 1.
  /// </summary>
  public void ShowShouchonglibaoBtn(bool b)
  {
    if (b)
    {
      btnShouChongLibao.gameObject.SetActive(true);
    }
    else
    { btnShouChongLibao.gameObject.SetActive(false); }
  }

  /// <summary>
  /// Plays the ready effect and sound and fills the item gauge to 1, but only during play status 20
  /// and only once until the latch is cleared. Repeated calls within one cooldown do nothing.
  /// </summary>
  public void PlayRudolphItemReadyEffect()
  {
    if (!_isRudolphItemEffected && _main.playStatus == 20)
    {
      _isRudolphItemEffected = true;
      effRudolphReady.Play();
      SoundManager.GetInstance().rudolphReady.PlaySound();
      this.sldUseItemAbillity.sliderValue = 1.0f;
    }
  }

  public void GoShopFromRanking()
  {
    // Sets timeScale back to 1 first, because Pause may have stopped time and a stopped timeScale
    // would freeze the slide animations.
    Time.timeScale = 1f;
    this.UIAnimationGoToShop();
    this.uiShopPanel.OpenShop();
  }

  /// <summary>
  /// Returns to the main page: restores time, plays the slide, resets the shop's preview effect,
  /// redraws the ranking page and refreshes the main menu with true.
  /// </summary>
  public void GoRankingFromShop()
  {
    Time.timeScale = 1f;
    this.UIAnimationGoToMain();
    this.uiShopPanel.ResetPrevItemEffect();
    this.RefreshRankPage();
    this.RefreshMainMenu(true);
  }

  /// <summary>
  /// Hides the cover and a fixed list of popups by deactivating their GameObjects directly, without
  /// calling any close method on them. Popups not in the list, such as the result, pause, big-gift
  /// and tutorial ones, keep their current state.
  /// </summary>
  public void CloseAllPopups()
  {
    popupCover.SetActive(false);
    popupChangePet.gameObject.SetActive(false);
    popupChangeChartacter.gameObject.SetActive(false);
    popupChangeVehicle.gameObject.SetActive(false);
    popupMission.gameObject.SetActive(false);
    popupEtc.gameObject.SetActive(false);
    popupMessage.gameObject.SetActive(false);
    popupInvite.gameObject.SetActive(false);
    popupLevelup.gameObject.SetActive(false);
    popupLastRanking.gameObject.SetActive(false);
    popupEvolution.gameObject.SetActive(false);
    popupGiftList.gameObject.SetActive(false);
    popupTry.gameObject.SetActive(false);
    popupCPMarket.gameObject.SetActive(false);
    popupSaleMarket.gameObject.SetActive(false);
    popupEventsViewer.gameObject.SetActive(false);
    popupFindRuneStone.gameObject.SetActive(false);
    popupRuneStoneBack.gameObject.SetActive(false);
    popupHybridizationPlace.gameObject.SetActive(false);
    popupHybridization.gameObject.SetActive(false);
    popupChampSetting.gameObject.SetActive(false);
    UnityEngine.Debug.Log("CloseAllPopups");
  }

  /// <summary>
  /// Reports only whether popupCover is active, so a popup opened without the cover counts as
  /// nothing open.
  /// </summary>
  public bool IsOpenedSomething()
  {
    return popupCover.gameObject.activeSelf;
  }

  //inGame
  public void InitGamePlayUI()
  {
    // Redraws every HUD element from the current Main and GameData values, so it shows starting
    // values only if it is called after they are reset.
    noticeRolling.init();
    UpdateDistance();
    UpdateScore();
    UpdateFeverGauge();
    UpdateSpeedGauge();

    InitUsingItems();
    InitUsingSkills();
    // Arms an item so the button shows its icon, then forces the ready time to 0, so the first use
    // is available at once and not after one cooldown.
    ReadyNextUseItemInPlaying();
    PlayerInfo.GetInstance().useItemInPlaying_nextTime = 0f;

    // Rechecks all four item slots; slot 4 is rechecked on every call as well.
    UpdateUsingItems(true, true, true, true);

    pnlMissionInfo.SetActive(false);
    _isRudolphItemEffected = false;
  }

  public void UpdateDistance()
  {
    // Scales distance by 0.1 and truncates toward zero before formatting: 12345 becomes 1234.5,
    // then 1234, shown as '1,234m'.
    distanceLabel.text = GetCommaScore((int)((GameData.GetDistance()) * 0.1f)) + "m";
  }

  public void UpdateScore()
  {
    // Tutorial step 0 shows a fixed 0. Otherwise the label shows the score without its distance
    // part, while the size switch below tests the full score from GetScore.
    if (PlayerInfo.GetInstance().tutorialStep == 0)
    {
      scoreLabel.text = "0";
    }
    else
    {
      scoreLabel.text = GetCommaScore(GameData.GetScoreExceptedDistance());
    }

    if (GameData.GetScore() < 10000)
    {
      scoreLabel.transform.localPosition = _scorePosSmall;
      scoreLabel.transform.localScale = _scoreScaleSmall;
    }
    else
    {
      scoreLabel.transform.localPosition = _scorePosBig;
      scoreLabel.transform.localScale = _scoreScaleBig;
    }
  }

  public void UpdateSpeedGauge()
  {
    // Maps speed to one of six fixed gauge fills, each band ending 10 below a speedLevels entry.
    // If speedLevels[0] were 100 and speedLevels[1] were 200, a speed of 95 passes the first test
    // (95 is not below 90) and fails the second (95 is below 190), giving 0.113. speedLevels needs
    // at least five entries.
    if (_main.player.speed < (_main.speedLevels[0] - 10.0f))
    {
      speedGauge.sliderValue = 0.0f;
    }
    else
      if (_main.player.speed < (_main.speedLevels[1] - 10.0f))
      {
        speedGauge.sliderValue = 0.113f;
      }
      else
        if (_main.player.speed < (_main.speedLevels[2] - 10.0f))
        {
          speedGauge.sliderValue = 0.267f;
        }
        else
          if (_main.player.speed < (_main.speedLevels[3] - 10.0f))
          {
            speedGauge.sliderValue = 0.457f;
          }
          else
            if (_main.player.speed < (_main.speedLevels[4] - 10.0f))
            {
              speedGauge.sliderValue = 0.719f;
            }
            else
            {
              speedGauge.sliderValue = 1f;
            }
  }

  public void UpdateFeverGauge()
  {
    // Fever above its maximum is clamped in Main itself, not just in the display, so this call
    // also changes game state.
    if (_main.fever > _main.feverMax)
      _main.fever = _main.feverMax;

    // Fill and percentage use the same ratio: 45 of 60 gives 0.75 and '75%'. The percentage is
    // truncated, so 59 of 60 shows '98%'.
    feverGauge.sliderValue = (float)_main.fever / (float)_main.feverMax;
    feverNumberLabel.text = ((int)(((float)_main.fever / (float)_main.feverMax) * 100)).ToString() + "%";
  }

  public void InitUsingSkills()
  {
    // Hides every skill icon and any non-null back first. Then it turns these back on from current
    // data: the rune stone in slot 0, slot 2 when breathLimitSec0 is positive, the item-use panel,
    // and the slot 1 counter.
    for (int i = 0; i < usingSkills.Length; i++)
    {
      usingSkills[i].SetActive(false);
      if (usingSkills_back[i] != null)
      {
        usingSkills_back[i].SetActive(false);
      }
    }
    RefreshPlayingRuneStone();

    if (PlayerInfo.GetInstance().breathLimitSec0 > 0)
    {
      usingSkills[2].SetActive(true);
      usingSkills_back[2].SetActive(true);
    }

    if (PlayerInfo.GetInstance().isUseItemInPlaying)
    {
      pnlUseItemAbillity.gameObject.SetActive(true);
    }
    else
    {
      pnlUseItemAbillity.gameObject.SetActive(false);
    }

    // _rebirthCount keeps its last value across runs, so a count set through updateRebirthIcon
    // shows again after this reset.
    if (_rebirthCount > 0)
    {
      this.updateRebirthIcon(_rebirthCount);
    }
  }
  /// <summary>
  /// Stores the count and shows slot 1 only for a positive count; its child label then reads 'x'
  /// plus the number, so 3 gives 'x3'. A count of 0 or less hides the icon and leaves the label
  /// text unchanged.
  /// </summary>
  public void updateRebirthIcon(int n)
  {
    _rebirthCount = n;
    this.usingSkills[1].SetActive(n > 0);
    if (n > 0)
    {
      UILabel label = this.usingSkills[1].GetComponentInChildren<UILabel>();
      if (label != null)
      {
        label.text = 'x' + n.ToString();
      }
    }
  }

  public void RefreshPlayingRuneStone()
  {
    // Slot 0 is hidden when there is no character data, no entry for the character now playing, or
    // an empty rune stone code. Otherwise its icon is drawn from that code.
    if (lormevex.GAME_DATA.localUser.characterData == null
        || !lormevex.GAME_DATA.localUser.characterData.ContainsKey(PlayerInfo.GetInstance().nowPlayingChar)
        || string.IsNullOrEmpty(lormevex.GAME_DATA.localUser.characterData[PlayerInfo.GetInstance().nowPlayingChar].runeStone))
    {
      usingSkills[0].SetActive(false);
      return;
    }

    usingSkills[0].SetActive(true);
    playingRuneStone.SetDataOnlyIcon(lormevex.GAME_DATA.localUser.characterData[PlayerInfo.GetInstance().nowPlayingChar].runeStone);
  }

  public void InitUsingItems()
  {
    for (int i = 0; i < usingItems.Length; i++)
    {
      usingItems[i].SetActive(false);
    }
  }

  /// <summary>
  /// Each flag asks for one of slots 0 to 3 to be rechecked, and a false flag leaves that slot
  /// untouched. Slot 4 is rechecked on every call, driven by ready item 7.
  /// </summary>
  public void UpdateUsingItems(bool isItem0_p, bool isItem1_p, bool isItem2_p, bool isItem3_p)
  {
    if (isItem0_p)
    {

      // Slot 0 shows while its item is ready or the start-dash lucky potion applies, and only
      // until start boosting begins. A ready item wins the sprite choice, so it gets the normal
      // sprite even when the potion also applies.
      if ((_main.IsReadyItem(0) || PlayerInfo.GetInstance().IsLuckyPotion_StartDash()) && _main.player.isStartBoosting == false)
      {
        if (_main.IsReadyItem(0))
        {
          usingItemsSprite[0].spriteName = "item_slot01";
        }
        else if (PlayerInfo.GetInstance().IsLuckyPotion_StartDash())
        {
          usingItemsSprite[0].spriteName = "item_slot01_super";
        }

        // Plays icon_start only when the icon turns from hidden to shown, so repeated updates do
        // not restart the animation.
        if (!(usingItems[0].active))
        {
          usingItems[0].SetActive(true);
          usingItems[0].animation.Play("icon_start");
        }
        usingItems_back[0].gameObject.SetActive(true);
      }
      else
      {
        usingItems[0].gameObject.SetActive(false);
        usingItems_back[0].gameObject.SetActive(false);
      }
    } //End_0
    // Slot 1 has no lucky-potion alternative and follows ready item 1 alone.
    if (isItem1_p)
    {
      if (_main.IsReadyItem(1))
      {
        if (!(usingItems[1].active))
        {
          usingItems[1].SetActive(true);
          usingItems[1].animation.Play("icon_start");
        }
        usingItems_back[1].gameObject.SetActive(true);
      }
      else
      {
        usingItems[1].gameObject.SetActive(false);
        usingItems_back[1].gameObject.SetActive(false);
      }
    }//End_1
    if (isItem2_p)
    {
      // Slot 2 works like slot 0 but uses the last-spurt potion, and it stops showing once last
      // boosting starts.
      if ((_main.IsReadyItem(2) || PlayerInfo.GetInstance().IsLuckyPotion_LastSpurt()) && _main.player.isLastBoosting == false)
      {
        if (_main.IsReadyItem(2))
        {
          usingItemsSprite[2].spriteName = "item_slot02";
        }
        else if (PlayerInfo.GetInstance().IsLuckyPotion_LastSpurt())
        {
          usingItemsSprite[2].spriteName = "item_slot02_super";
        }

        if (!(usingItems[2].active))
        {
          usingItems[2].SetActive(true);
          usingItems[2].animation.Play("icon_start");
        }
        usingItems_back[2].gameObject.SetActive(true);
      }
      else
      {
        usingItems[2].gameObject.SetActive(false);
        usingItems_back[2].gameObject.SetActive(false);
      }
    }//End_2
    if (isItem3_p)
    {
      // Slot 3 uses the relay-shield potion, disappears while relaying, and draws from the
      // item_slot04 sprites.
      if ((_main.IsReadyItem(3) || PlayerInfo.GetInstance().IsLuckyPotion_RelayShield()) && _main.player.isRelaying == false)
      {
        if (_main.IsReadyItem(3))
        {
          usingItemsSprite[3].spriteName = "item_slot04";
        }
        else if (PlayerInfo.GetInstance().IsLuckyPotion_RelayShield())
        {
          usingItemsSprite[3].spriteName = "item_slot04_super";
        }

        if (!(usingItems[3].active))
        {
          usingItems[3].gameObject.SetActive(true);
          usingItems[3].animation.Play("icon_start");
        }
        usingItems_back[3].gameObject.SetActive(true);
      }
      else
      {
        usingItems[3].gameObject.SetActive(false);
        usingItems_back[3].gameObject.SetActive(false);
      }
    }//End_3
    if (_main.IsReadyItem(7))
    {
      if (!(usingItems[4].active))
      {
        usingItems[4].gameObject.SetActive(true);
        usingItems[4].animation.Play("icon_start");
      }
      usingItems_back[4].gameObject.SetActive(true);
    }
    else
    {
      usingItems[4].gameObject.SetActive(false);
      usingItems_back[4].gameObject.SetActive(false);
    }
  }

  public void StartRemoveUsingItems()
  {
    this.StartRemoveUsingItems(this.allFreeItemCheck);
  }

  /// <summary>
  /// Plays icon_remove on each of slots 0 to 3 when its forced flag is set, or when the icon is
  /// showing and its item has just taken effect: start boost active, shield off, last boost active,
  /// or relaying. It only plays the animation and does not change the icon's active state. The
  /// array needs at least four entries.
  /// </summary>
  public void StartRemoveUsingItems(bool[] absoluteRemoves)
  {
    if ((absoluteRemoves[0]) || (usingItems[0].active && (_main.player.isStartBoosting == true)))
    {
      usingItems[0].animation.Play("icon_remove");
    }
    if ((absoluteRemoves[1]) || (usingItems[1].active && (_main.itemStatusManager.isShieldOn == false)))
    {
      usingItems[1].animation.Play("icon_remove");
    }
    if ((absoluteRemoves[2]) || (usingItems[2].active && (_main.player.isLastBoosting == true)))
    {
      usingItems[2].animation.Play("icon_remove");
    }
    if ((absoluteRemoves[3]) || (usingItems[3].active && (_main.player.isRelaying == true)))
    {
      usingItems[3].animation.Play("icon_remove");
    }
  }

  /// <summary>
  /// Redraws the big-star count as '*' plus the number, so 7 gives '*7', but only while the event
  /// is on; otherwise the label keeps its last text.
  /// </summary>
  public void RefreshEventInGame()
  {
    if (PlayerInfo.GetInstance().isBigStarEvent)
    {
      lblBigStarEvent.text = "*" + PlayerInfo.GetInstance().numGotBigStarEvent;
    }
  }

  /// <summary>
  /// Clears the distance and score text before the first update. It shows the big-star panel with
  /// its current count only when the event is on.
  /// </summary>
  public void InitInGame()
  {
    distanceLabel.text = string.Empty;
    scoreLabel.text = string.Empty;
    if (PlayerInfo.GetInstance().isBigStarEvent)
    {
      pnlBigStarEvent.gameObject.SetActive(true);
      lblBigStarEvent.text = "*" + (PlayerInfo.GetInstance().numGotBigStarEvent.ToString());
    }
    else
    {
      pnlBigStarEvent.gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Shows today's mission in the info panel. The back is placed at a fixed spot and is 40 wider
  /// than the mission panel, so a 300-wide panel gets a 340-wide back. Both character-name sprites
  /// are hidden.
  /// </summary>
  public void PlayMissionInGame()
  {
    pnlMissionInfo.SetActive(true);
    MissionData mission = MissionData.GetTodayMission();
    lblMissionTitle.text = TextDatas.POPUP_MISSION_TITLE;
    lblMissionTitle2.text = string.Empty;
    lblMissionTitle_sub.text = string.Empty;
    pnlMissionInfo.animation.Play();

    this.missionInfoPanel.gameObject.SetActive(true);
    this.missionInfoPanel.SetData(mission, "LEFT");
    missionPanelBack.transform.localPosition = new Vector3(-184f, 172f, 225f);
    missionPanelBack.transform.localScale = new Vector3((missionInfoPanel.GetWidth() + 40.0f), 108f, 1f);

    missionCharName.gameObject.SetActive(false);
    missionCharName_sub.gameObject.SetActive(false);
  }

  /// <summary>
  /// Shows the playing level and bonus lines in the same info panel. With an empty vehicle code,
  /// the title is the character level and the back is 216 by 108. With a vehicle, the title is the
  /// vehicle level, the sub-title is the character level, and the back grows to 138 high and moves
  /// up to y 205 to fit the extra line.
  /// </summary>
  public void PlayNowCharacterInGame()
  {
    pnlMissionInfo.SetActive(true);
    PlayerInfo info = PlayerInfo.GetInstance();

    pnlMissionInfo.animation.Play();

    // Both bonus lines go into one label, separated by a newline.
    lblMissionTitle2.text = string.Format(TextDatas.LEVELUP_NEXT_BONUS_POINT, info.GetPlayingLevelBonusScorePercentUseRound());
    lblMissionTitle2.text += "\n" + string.Format(TextDatas.LEVELUP_NEXT_BONUS_MONEY, info.GetPlayingLevelBonusMoneyPercentUseRound());

    this.missionInfoPanel.gameObject.SetActive(false);
    if (info.nowPlayingVehicle == string.Empty) //char
    {
      lblMissionTitle.text = string.Format(TextDatas.SHOP_MYINFO_LEVEL, info.GetCharacterLevel(info.nowPlayingChar));
      lblMissionTitle_sub.text = string.Empty;
      this.missionPanelBack.transform.localPosition = new Vector3(-184f, 172f, 225f);
      this.missionPanelBack.transform.localScale = new Vector3(216f, 108f, 1f);
      switch (info.nowPlayingChar)
      {
        case "CHAR1": missionCharName.spriteName = "font_characterName_01"; break;
        case "CHAR2": missionCharName.spriteName = "font_characterName_02"; break;
        case "CHAR3": missionCharName.spriteName = "font_characterName_03"; break;
        case "CHAR4": missionCharName.spriteName = "font_characterName_04"; break;
        case "CHAR5": missionCharName.spriteName = "font_characterName_05"; break;
        case "CHAR6": missionCharName.spriteName = "font_characterName_06"; break;
        case "CHAR7": missionCharName.spriteName = "font_characterName_07"; break;
        case "CHAR8": missionCharName.spriteName = "font_characterName_08"; break;
        case "CHAR9": missionCharName.spriteName = "font_characterName_09"; break;
        case "CHAR10": missionCharName.spriteName = "font_characterName_10"; break;
        case "CHAR11": missionCharName.spriteName = "font_characterName_11"; break;
        case "CHAR12": missionCharName.spriteName = "font_characterName_12"; break;
        case "CHAR13": missionCharName.spriteName = "font_characterName_13"; break;
        default: missionCharName.gameObject.SetActive(false); break;
      }

      this.missionCharName_sub.gameObject.SetActive(false);
    }
    else
    {
      lblMissionTitle.text = string.Format(TextDatas.SHOP_MYINFO_LEVEL, info.GetVehicleLevel(info.nowPlayingVehicle));
      lblMissionTitle_sub.text = string.Format(TextDatas.SHOP_MYINFO_LEVEL, info.GetCharacterLevel(info.nowPlayingChar));
      this.missionPanelBack.transform.localPosition = new Vector3(-184f, 205f, 225f);
      this.missionPanelBack.transform.localScale = new Vector3(216f, 138f, 1f);

      switch (info.nowPlayingChar)
      {
        case "CHAR1": missionCharName_sub.spriteName = "font_characterName_01"; break;
        case "CHAR2": missionCharName_sub.spriteName = "font_characterName_02"; break;
        case "CHAR3": missionCharName_sub.spriteName = "font_characterName_03"; break;
        case "CHAR4": missionCharName_sub.spriteName = "font_characterName_04"; break;
        case "CHAR5": missionCharName_sub.spriteName = "font_characterName_05"; break;
        case "CHAR6": missionCharName_sub.spriteName = "font_characterName_06"; break;
        case "CHAR7": missionCharName_sub.spriteName = "font_characterName_07"; break;
        case "CHAR8": missionCharName_sub.spriteName = "font_characterName_08"; break;
        case "CHAR9": missionCharName_sub.spriteName = "font_characterName_09"; break;
        case "CHAR10": missionCharName_sub.spriteName = "font_characterName_10"; break;
        case "CHAR11": missionCharName_sub.spriteName = "font_characterName_11"; break;
        case "CHAR12": missionCharName_sub.spriteName = "font_characterName_12"; break;
        case "CHAR13": missionCharName_sub.spriteName = "font_characterName_13"; break;
        default: missionCharName.gameObject.SetActive(false); break;
      }

      this.missionCharName_sub.gameObject.SetActive(true);
      // With a vehicle, the main name sprite shows the vehicle, built from a two-digit ride
      // number, and the sub sprite carries the character name set just above.
      this.missionCharName.spriteName = "font_petName_" + info.GetRideNumDoubleDigitString(info.nowPlayingVehicle);
    }

    // Shows the main name sprite and resizes both sprites to their pixel size after the names
    // change, then refreshes the rune stone icon.
    this.missionCharName.gameObject.SetActive(true);
    this.missionCharName.MakePixelPerfect();
    this.missionCharName_sub.MakePixelPerfect();

    this.RefreshPlayingRuneStone();
  }

  private void GoMain()
  {
    _main.SetEndGame();
  }

  /// <summary>
  /// Switches the ranking view to weekly and redraws it at once.
  /// </summary>
  public void SetWeekelyRank()
  {
    rankPageType = string.Empty;
    this.RefreshRankPage();
  }

  public void SetWrRank()
  {
    rankPageType = UIManager.PAGE_RANK_WORLDRANKING;
    this.RefreshRankPage();
  }

  /// <summary>
  /// Refreshes the mission displays in the result popup, the mission popup and the mission badge.
  /// </summary>
  public void RefreshAllMissions()
  {
    this.popupResult.RefreshMissions();
    this.popupMission.Refresh();
    this.refreshMissionInfo();
  }
  public void RefreshAllInformations()
  {
    this.RefreshAllInformations(false);
  }
  /// <summary>
  /// Broad refresh after money, items or levels change. It covers the shop-shoes popup only if
  /// open, both shop panels, the draw-lottery money viewers, the result missions, the money on four
  /// popups, the main menu with the flag passed through, and then the missions.
  /// </summary>
  public void RefreshAllInformations(bool isExceptRanking_p)
  {
    if (UISystemPopup.IsPopupShop())
    {
      UISystemPopup.RefreshMyMoneyAndGold();
    }

    uiShopPanel.RefreshMyItems();
    uiShopPanel.RefreshSelectedItemInfo();
    uiShopPanel.RefreshMyLevel();
    uiShopPanel.RefreshMyMoneyAndGold();

    uiMainShopPanel.RefreshMyLevel();
    uiMainShopPanel.RefreshMyItems();
    uiMainShopPanel.RefreshSelectedItemInfo();
    uiMainShopPanel.RefreshMyMoneyAndGold();

    popupDrawLottery.viewerGold.RefreshValues();
    popupDrawLottery.viewerMoney.RefreshValues();

    this.popupResult.RefreshMissions();

    this.popupChangeChartacter.RefreshMyMoneyAndGold();
    this.popupChangeVehicle.RefreshMyMoneyAndGold();
    this.popupChangePet.RefreshMyMoneyAndGold();
    this.popupHybridizationPlace.RefreshMyMoneyAndGold();
    this.RefreshMainMenu(isExceptRanking_p);
    this.popupMission.Refresh();
    this.refreshMissionInfo();
  }

  public void RefreshSocialScore()
  {
    PlayerInfo info = PlayerInfo.GetInstance();
    lblFriendPoint.text = string.Format(TextDatas.INFO_FRIENDPOINT, info.friendPoint, info.friendLeftTodayPoint);
    // The gauge fill is friendPoint times 0.01, so 50 friend points give 0.5.
    friendPointGauge.sliderValue = info.friendPoint * 0.01f;
  }

  /// <summary>
  /// Updates the shoe count in the top menu, the result popup and the shop panel.
  /// </summary>
  public void RefreshAllShoes()
  {
    leftShoes2.RefreshValues();
    popupResult.RefreshShoesNum();
    uiShopPanel.RefreshShoesNum();
  }

  /// <summary>
  /// Passes the reset-position flag straight to UIMapManager; RefreshRankPage always passes true.
  /// </summary>
  public void RefreshRanking(bool isResetPos_p)
  {
    UIMapManager.GetInstance().SetDrawRanking(isResetPos_p);
  }

  /// <summary>
  /// Always redraws the ranking with its position reset, then swaps views. World ranking shows its
  /// own page and the shop panel and hides the list grid, the scrolling panel and its scroll bar.
  /// Any other type shows the weekly page and reverses each of those.
  /// </summary>
  public void RefreshRankPage()
  {
    UIMapManager.GetInstance().SetDrawRanking(true);
    switch (rankPageType)
    {
      case PAGE_RANK_WORLDRANKING:
        rankPageObject_wr.gameObject.SetActive(true);
        rankPageObject_weekely.gameObject.SetActive(false);
        UIMapManager.GetInstance().listGrid.gameObject.SetActive(false);
        mainPanelShop.gameObject.SetActive(true);
        panel.gameObject.SetActive(false);
        panel.verticalScrollBar.gameObject.SetActive(false);
        break;
      default:
        rankPageObject_weekely.gameObject.SetActive(true);
        rankPageObject_wr.gameObject.SetActive(false);
        UIMapManager.GetInstance().listGrid.gameObject.SetActive(true);
        mainPanelShop.gameObject.SetActive(false);
        panel.gameObject.SetActive(true);
        panel.verticalScrollBar.gameObject.SetActive(true);
        break;
    }
  }

  public void RefreshMessageCount()
  {
    // The unread-count label appears only for a positive count; zero or less hides it.
    if (PlayerInfo.GetInstance().messageCount > 0)
    {
      lblMessageCount.gameObject.SetActive(true);
      lblMessageCount.text = PlayerInfo.GetInstance().messageCount.ToString();
    }
    else
    {
      lblMessageCount.gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Redraws only the top-menu money and gold viewers.
  /// </summary>
  public void RefreshMyMoneyAndGold()
  {
    PlayerInfo info = PlayerInfo.GetInstance();
    this.leftMoney.RefreshValues();
    this.leftGold.RefreshValues();
  }

  public void RefreshMainMenu()
  {
    this.RefreshMainMenu(false);
  }

  /// <summary>
  /// Rebuilds the main menu from PlayerInfo and GAME_DATA in order: money, character and vehicle
  /// names and levels, the preview of character, ride and pets, the special-product or event
  /// button, the two level-up buttons, and finally the mission badge.
  /// </summary>
  public void RefreshMainMenu(bool isExceptionRanking_p)
  {
    PlayerInfo info = PlayerInfo.GetInstance();

    this.RefreshMyMoneyAndGold();

    // Every refresh hides each news marker on the shop panel and enables and shows the gift
    // button.
    for (int i = 0; i < uiShopPanel.pnlNews.Length; i++)
    {
      uiShopPanel.pnlNews[i].gameObject.SetActive(false);
    }
    btnOpenGift.isEnabled = true;
    btnOpenGift.gameObject.SetActive(true);

    int selectCharLv = info.GetDecoCharacterLevel() + 1;
    this.lblCharLevel.text = string.Format(TextDatas.SHOP_MYINFO_LEVEL, info.GetCharacterLevel());
    // Rebuilds the character, ride and pets shown in the menu on every refresh.
    displayCharAndRideAndPet();
    this.lblCharName.text = TextDatas.GetInstance().CHAR_NAMES[info.type];

    switch(info.type){
        case "CHAR1":
            this.lblCharLevel.text = string.Format(TextDatas.SHOP_MYINFO_LEVEL, info.GetCharacterLevel());
            break;

        case "CHAR2":
            this.lblCharLevel.text = string.Format(TextDatas.SHOP_MYINFO_LEVEL, info.GetCharacterLevel());
            break;

        case "CHAR3":
            this.lblCharLevel.text = string.Format(TextDatas.SHOP_MYINFO_LEVEL, info.GetCharacterLevel());
            break;

        case "CHAR4":
            this.lblCharLevel.text = string.Format(TextDatas.SHOP_MYINFO_LEVEL, info.GetCharacterLevel());
            break;

        default:
            break;
    }


    previewPanel.gameObject.SetActive(false);
    lblVehicleLevel.gameObject.SetActive(true);
    lblVehicleName.gameObject.SetActive(true);
    int rideLv = info.GetDecoVehicleLevel() + 1;
    // Looks the name up only when the vehicle code is non-empty. The switch below then replaces it
    // with the no-vehicle text for any code outside RIDE1 to RIDE22.
    if (info.vehicle != string.Empty)
    {
      lblVehicleName.text = TextDatas.GetInstance().CHAR_NAMES[info.vehicle];
    }
    // RIDE1 to RIDE22 show the vehicle level. Any other code, including an empty one, hides the
    // level and shows the no-vehicle name.
    switch (info.vehicle)
    {

      case "RIDE1":
      case "RIDE3":
      case "RIDE2":
      case "RIDE4":
      case "RIDE5":
      case "RIDE6":
      case "RIDE7":
      case "RIDE8":
      case "RIDE9":
      case "RIDE10":
      case "RIDE11":
      case "RIDE12":
      case "RIDE13":
      case "RIDE14":
      case "RIDE15":
      case "RIDE16":
      case "RIDE17":
      case "RIDE18":
      case "RIDE19":
      case "RIDE20":
      case "RIDE21":
      case "RIDE22":
        lblVehicleLevel.text = string.Format(TextDatas.SHOP_MYINFO_LEVEL, info.GetVehicleLevel());
        break;
      default:
        lblVehicleLevel.gameObject.SetActive(false);
        lblVehicleName.text = TextDatas.GetInstance().VEHICLE_NONE;
        break;
    }

    lblWorldPoint.text = string.Empty;

    pnlSpecialProductIcon.gameObject.SetActive(false);
    pnlSpecialProductIcon_vehicle.gameObject.SetActive(false);
    pnlSpecialProductIcon_vehicle2.gameObject.SetActive(false);
    pnlSpecialProductIcon_char.gameObject.SetActive(false);
    pnlSpecialProductIcon_char2.gameObject.SetActive(false);
    lblSpecialProductTitle.text = string.Empty;
    lblSpecialProductContent.text = string.Empty;
    lblEventName.text = string.Empty;
    // With neither special product nor event data, the button is hidden. When both exist, event
    // data wins, so the special product is shown only when eventDatas is null.
    if (GAME_DATA.specialProduct == null && GAME_DATA.eventDatas == null)
    {
      btnSpecialProduct.gameObject.SetActive(false);
    }
    else
      if (GAME_DATA.eventDatas != null)
      {
        btnSpecialProduct.gameObject.SetActive(true);
        UnvisibleSpeicalBack();
        // Each key overwrites specialBtnType and the event name, so the last key enumerated
        // decides what the button opens. Backs switched on by earlier keys stay on.
        foreach (string eventKey in GAME_DATA.eventDatas.Keys)
        {
          specialBtnType = eventKey;

          switch (eventKey)
          {
            case "EVT_577K": // KR EVENT
              lblEventName.text = string.Empty;
              pnlSpecialBtnBack_577k.gameObject.SetActive(true);
              break;
            default:
              lblEventName.text = eventKey;
              pnlSpecialBtnBack.gameObject.SetActive(true);
              break;
          }
        }
      }
      else
      {
        // With no events, the button opens the special product and its icon is chosen by
        // productType. An unknown type leaves every icon hidden.
        specialBtnType = "special";
        btnSpecialProduct.gameObject.SetActive(true);
        UnvisibleSpeicalBack();
        pnlSpecialBtnBack.gameObject.SetActive(true);
        switch (GAME_DATA.specialProduct.productType)
        {
          case "GOLD":
            pnlSpecialProductIcon.gameObject.SetActive(true);
            pnlSpecialProductIcon.spriteName = "ruby";
            pnlSpecialProductIcon.MakePixelPerfect();
            break;
          case "MONEY":
            pnlSpecialProductIcon.gameObject.SetActive(true);
            pnlSpecialProductIcon.spriteName = "gold";
            pnlSpecialProductIcon.MakePixelPerfect();
            break;
          case "LIFE":
            pnlSpecialProductIcon.gameObject.SetActive(true);
            pnlSpecialProductIcon.spriteName = "shoes";
            pnlSpecialProductIcon.MakePixelPerfect();
            break;
          case "RIDE":
            pnlSpecialProductIcon_vehicle2.gameObject.SetActive(true);
            pnlSpecialProductIcon_vehicle2.RefreshIconSmall(GAME_DATA.specialProduct.icon, 0);
            break;
          case "RIDEEV":
            pnlSpecialProductIcon_vehicle2.gameObject.SetActive(true);
            pnlSpecialProductIcon_vehicle2.RefreshIconSmall(GAME_DATA.specialProduct.icon, 1);
            break;
          case "CHAR":
            pnlSpecialProductIcon_char2.gameObject.SetActive(true);
            pnlSpecialProductIcon_char2.RefreshIconSmall(GAME_DATA.specialProduct.icon, 0);
            break;
        }
        // Title and text come from the options under SHOPTITLE and SHOPTEXT. A missing options map
        // or key leaves the label empty.
        if (GAME_DATA.specialProduct.options != null && GAME_DATA.specialProduct.options.ContainsKey("SHOPTITLE"))
        {
          lblSpecialProductTitle.text = GAME_DATA.specialProduct.options["SHOPTITLE"];
        }
        else
        {
          lblSpecialProductTitle.text = string.Empty;
        }
        if (GAME_DATA.specialProduct.options != null && GAME_DATA.specialProduct.options.ContainsKey("SHOPTEXT"))
        {
          lblSpecialProductContent.text = GAME_DATA.specialProduct.options["SHOPTEXT"];
        }
        else
        {
          lblSpecialProductContent.text = string.Empty;
        }
      }

    // A character at level 25 or above shows the completed sprite and disables its level-up
    // button. Below that, the price label shows 10.00 for grade 'A' and 5.00 for any other grade.
    if (PlayerInfo.GetInstance().GetCharacterLevel(info.type) >= 25)
    {
      pnlCharSprite.spriteName = "Start_levelcom_bt";
      lblCharSprite.gameObject.SetActive(false);
      btnOpenFindRuneStone.isEnabled = false;
      lblCharIssueIcon.gameObject.SetActive(false);
    }
    else
    {
      lblCharSprite.gameObject.SetActive(true);
      if (info.GetCharGrade(info.type) == "A")
      {
        lblCharSprite.text = "10.00";
        pnlCharSprite.spriteName = "Start_advancelevelup_bt";
      }
      else
      {
        lblCharSprite.text = "5.00";
        pnlCharSprite.spriteName = "Start_levelup_bt";
      }
      btnOpenFindRuneStone.isEnabled = true;
      lblCharIssueIcon.gameObject.SetActive(true);
    }

    // Ride button states, in order. An empty vehicle code shows the select sprite. Level 25 with
    // an evolution shows complete and disables the button. Level 25 without one shows the
    // evolution sprite. Below 25, it shows a price by grade, like the character button.
    if (info.vehicle == string.Empty)
    {
      pnlRideSprite.spriteName = "Start_selectriding_bt";
      lblRideSprite.gameObject.SetActive(false);
      btnOpenHybridization.isEnabled = true;
      lblRideIssueIcon.gameObject.SetActive(false);
    }
    else if (info.GetVehicleLevel(info.vehicle) >= 25 && info.GetEvolutionVehicleLevel(info.vehicle) > 0)
    {
      pnlRideSprite.spriteName = "Start_levelcom_bt";
      lblRideSprite.gameObject.SetActive(false);
      btnOpenHybridization.isEnabled = false;
      lblRideIssueIcon.gameObject.SetActive(false);
    }
    else if (info.GetVehicleLevel(info.vehicle) >= 25)
    {
      pnlRideSprite.spriteName = "Start_jinhua_bt";
      lblRideSprite.gameObject.SetActive(false);
      btnOpenHybridization.isEnabled = true;
      lblRideIssueIcon.gameObject.SetActive(true);
    }
    else
    {
      lblRideSprite.gameObject.SetActive(true);
      if (info.GetCharGrade(info.vehicle) == "A")
      {
        lblRideSprite.text = "10.00";
        pnlRideSprite.spriteName = "Start_advancelevelup_bt";
      }
      else
      {
        lblRideSprite.text = "5.00";
        pnlRideSprite.spriteName = "Start_levelup_bt";
      }
      btnOpenHybridization.isEnabled = true;
      lblRideIssueIcon.gameObject.SetActive(true);
    }

    // Fills in today's missions when the manager holds none, so checkCompletedMission has data to
    // read.
    if (AdvancedMissionManager.GetInstance().GetMissionCount() <= 0)
    {
      AdvancedMissionManager.GetInstance().SetTodayMissionData();
    }
    refreshMissionInfo();
  }


  public void refreshMissionInfo()
  {
    // The mission badge shows when any daily mission is complete, or when any achievement whose
    // stored flag is still 0 has reached its standard.
    bool result = this.checkCompletedMission();

    this.comIcon_Mission.gameObject.SetActive(result);
    if (AchievementComplete())
    {
      this.comIcon_Mission.gameObject.SetActive(true);
    }
  }

  /// <summary>
  /// A record passes once it reaches the standard; a missing key reads as 0.
  /// </summary>
  public bool Ach_Complete(int RecordStandard, string Type)
  {
    int Ach_Record = PlayerPrefs.GetInt(Type);
    if (Ach_Record >= RecordStandard)
    {
      return true;
    }
    return false;
  }

  /// <summary>
  /// Scans every achievement entry, which is a '|'-separated string whose field 0 is the
  /// PlayerPrefs key holding the record and field 3 the standard to reach. An entry counts when its
  /// ISAchievementList flag, numbered from 1, is 0 or missing and its record meets the standard.
  /// For index 0 with field 3 equal to 50, the flag key is ISAchievementList1, and a stored record
  /// of 50 or more counts.
  /// </summary>
  public bool AchievementComplete()
  {
    bool result = false;

    for (int i = 0; i < UIPopupAchievement.strAchievementList.Length; i++)
    {
      // An entry with fewer than four fields throws IndexOutOfRangeException, and a non-numeric
      // field 3 makes int.Parse throw FormatException.
      string[] AchievementNames = UIPopupAchievement.strAchievementList[i].Split(new char[] { '|' });


      int NotGet = PlayerPrefs.GetInt("ISAchievementList" + (i + 1));


      if (NotGet == 0 && Ach_Complete(int.Parse(AchievementNames[3]), AchievementNames[0]))
      {
        result = true;
      }
    }
    return result;
  }

  /// <summary>
  /// Returns false when there are no missions. Otherwise it checks the H, M and L missions in that
  /// order and returns true at the first complete one.
  /// </summary>
  private bool checkCompletedMission()
  {
    AdvancedMissionManager amManager = AdvancedMissionManager.GetInstance();

    if (amManager.GetMissionCount() == 0)
    {
      return false;
    }

    if (amManager.GetMissionData("H").IsMissionComplete())
    {
      return true;
    }

    if (amManager.GetMissionData("M").IsMissionComplete())
    {
      return true;
    }

    if (amManager.GetMissionData("L").IsMissionComplete())
    {
      return true;
    }

    return false;
  }

  private void UnvisibleSpeicalBack()
  {
    pnlSpecialBtnBack.gameObject.SetActive(false);
    pnlSpecialBtnBack_577k.gameObject.SetActive(false);
  }
  /// <summary>
  /// Places the multiplier label just right of the bonus label. Its x is the bonus x plus the text
  /// width times the x scale plus 0.2, so x 1.0, width 3 and scale 0.5 give 2.7. The y is fixed at
  /// 0.0551, and z keeps the value copied in Start.
  /// </summary>
  public void RefreshBonusPosition()
  {
    _bonusMultiplePos.x = _bonusTransform.localPosition.x + (lblBonus.relativeSize.x * _bonusTransform.localScale.x) + 0.2f;
    _bonusMultiplePos.y = 0.0551f;
    _bonusMultipleTransform.localPosition = _bonusMultiplePos;
  }

  public void StartAdv()
  {
    isStartAdv = true;
    InitAdvertises();
    RefreshAdvertises();
  }

  public void InitAdvertises()
  {
  }

  public void RefreshAdvertises()
  {
  }

  /// <summary>
  /// Rebuilds the menu preview of the current character, ride and pets. The main character and
  /// vehicle clips run at 25 frames per second and the pets at 20. Decorations and wings copy their
  /// body's rate so they stay in step.
  /// </summary>
  public void displayCharAndRideAndPet()
  {
    PlayerInfo info = PlayerInfo.GetInstance();

    ResourceManager.GetInstance().GetRunnerSprite(info.type, displayPlayer.ani, "run", false);
    if (displayPlayer.ani.CurrentClip != null)
      displayPlayer.ani.CurrentClip.fps = 25f;

    // Decoration level n shows decoration index n - 1 on the character, so level 1 uses index 0.
    if (info.GetDecoCharacterLevel() > 0)
    {
      displayPlayer.deco0.gameObject.SetActive(true);
      ResourceManager.GetInstance().GetRunnerDecoSprite(info.type, info.GetDecoCharacterLevel() - 1, displayPlayer.deco0.ani, false);
      displayPlayer.deco0.ani.Play("run");
      if (displayPlayer.deco0.ani.CurrentClip != null)
        displayPlayer.deco0.ani.CurrentClip.fps = displayPlayer.ani.CurrentClip.fps;

    }
    else
    {
      displayPlayer.deco0.gameObject.SetActive(false);
    }


    #region Vehicle
    // Hides every vehicle decoration and wing first, so nothing from the previous vehicle stays
    // visible.
    displayVehicle.decos[0].gameObject.SetActive(false);
    displayVehicle.decos[1].gameObject.SetActive(false);
    displayVehicle.decos[2].gameObject.SetActive(false);
    displayVehicle.wing.gameObject.SetActive(false);
    displayVehicle.decowing.gameObject.SetActive(false);

    if (info.vehicle == string.Empty)
    {
      //turn black
      Color vehicleColor = new Color(0f, 0f, 0f, 1.0f);
      displayVehicle.ani.color = vehicleColor;
      // With an empty vehicle code, the RIDE3 animation is drawn in the black tint set above, as a
      // placeholder silhouette.
      ResourceManager.GetInstance().GetRunnerSprite("RIDE3", displayVehicle.ani, "run", true);
      if (displayVehicle.ani.CurrentClip != null)
        displayVehicle.ani.CurrentClip.fps = 25f;
    }
    else
    {
      //turn normal
      Color vehicleColor = new Color(1f, 1f, 1f, 1.0f);
      displayVehicle.ani.color = vehicleColor;

      displayVehicle.Init(info.vehicle, info.GetDecoVehicleLevel(), info.GetEvolutionVehicleLevel());

      string vehicleCode = info.vehicle;
      // Appends an evolution level above 0 to the code, so RIDE5 at evolution 1 is drawn as
      // 'RIDE5_1'; the decoration and wing sprites use the same code.
      if (info.GetEvolutionVehicleLevel() > 0)
        vehicleCode = vehicleCode + "_" + info.GetEvolutionVehicleLevel().ToString();

      ResourceManager.GetInstance().GetRunnerSprite(vehicleCode, displayVehicle.ani, "run", true);
      if (displayVehicle.ani.CurrentClip != null)
        displayVehicle.ani.CurrentClip.fps = 25f;

      // Shows decoration slots 0 to 2 up to the decoration level, so level 2 shows slots 0 and 1.
      for (int i = 0; i < 3; i++)
      {
        if (info.GetDecoVehicleLevel() > i)
        {
          displayVehicle.decos[i].gameObject.SetActive(true);
          ResourceManager.GetInstance().GetRunnerDecoSprite(vehicleCode, i, displayVehicle.decos[i].ani, true);
          displayVehicle.decos[i].ani.Play("run", 0);

          if (displayVehicle.decos[i].ani.CurrentClip != null)
            displayVehicle.decos[i].ani.CurrentClip.fps = displayVehicle.ani.CurrentClip.fps;
        }
      }

      // Draws wings only when the vehicle's isWing or isWingDeco flag is set after Init.
      if (displayVehicle.isWing)
      {
        displayVehicle.wing.gameObject.SetActive(true);
        ResourceManager.GetInstance().GetRunnerWingSprite(vehicleCode, displayVehicle.wing.ani);
        displayVehicle.wing.ani.Play("run", 0);
        if (displayVehicle.wing.ani.CurrentClip != null)
          displayVehicle.wing.ani.CurrentClip.fps = displayVehicle.ani.CurrentClip.fps;
      }
      if (displayVehicle.isWingDeco)
      {
        displayVehicle.decowing.gameObject.SetActive(true);
        ResourceManager.GetInstance().GetRunnerWingDecoSprite(vehicleCode, displayVehicle.decowing.ani);
        displayVehicle.decowing.ani.Play("run", 0);
        if (displayVehicle.decowing.ani.CurrentClip != null)
          displayVehicle.decowing.ani.CurrentClip.fps = displayVehicle.ani.CurrentClip.fps;
      }
    }
    #endregion

    #region Pet
    // Both pet names start as their none texts and are replaced only by a pet in that slot; an
    // unmatched type letter also leaves the none text.
    lblPetLandName.text = TextDatas.GetInstance().PET_NONE2;
    lblPetSkyName.text = TextDatas.GetInstance().PET_NONE1;

    // Each pet's isSky picks the sky or land display, its type letter picks the name table, and
    // its index selects the name.
    if (info.petData != null)
    {
      if (info.petData.isSky == true)
      {
        if (info.petData.type == "N")
        {
          lblPetSkyName.text = TextDatas.GetInstance().PET_NAMES_NORMAL[(int)info.petData.index];
        }
        else if (info.petData.type == "X")
        {

          lblPetSkyName.text = TextDatas.GetInstance().PET_NAMES_LIMITED[(int)info.petData.index];
        }
        else if (info.petData.type == "R")
        {
          lblPetSkyName.text = TextDatas.GetInstance().PET_NAMES_RARE[(int)info.petData.index];
        }
        else if (info.petData.type == "S")
        {
          lblPetSkyName.text = TextDatas.GetInstance().PET_NAMES_SUPERRARE[(int)info.petData.index];
        }
        else if (info.petData.type == "L")
        {
          lblPetSkyName.text = TextDatas.GetInstance().PET_NAMES_LEGEND[(int)info.petData.index];
        }
        else if (info.petData.type == "P")
        {
          lblPetSkyName.text = TextDatas.GetInstance().PET_NAMES_SUPERLEGEND[(int)info.petData.index];
        }

        displayPetSky.ChangeAnimation(info.petData.code);
        Color vehicleColor = new Color(1f, 1f, 1f, 1.0f);
        displayPetSky.ani.color = vehicleColor;
        displayPetSky.ani.Play("run", 0);
        if (displayPetSky.ani.CurrentClip != null)
          displayPetSky.ani.CurrentClip.fps = 20f;
      }
      else
      {
        if (info.petData.type == "N")
        {
          lblPetLandName.text = TextDatas.GetInstance().PET_NAMES_NORMAL[(int)info.petData.index];
        }
        else if (info.petData.type == "X")
        {
          lblPetLandName.text = TextDatas.GetInstance().PET_NAMES_LIMITED[(int)info.petData.index];
        }
        else if (info.petData.type == "R")
        {
          lblPetLandName.text = TextDatas.GetInstance().PET_NAMES_RARE[(int)info.petData.index];
        }
        else if (info.petData.type == "S")
        {

          lblPetLandName.text = TextDatas.GetInstance().PET_NAMES_SUPERRARE[(int)info.petData.index];
        }
        else if (info.petData.type == "L")
        {
          lblPetLandName.text = TextDatas.GetInstance().PET_NAMES_LEGEND[(int)info.petData.index];
        }
        else if (info.petData.type == "P")
        {
          lblPetLandName.text = TextDatas.GetInstance().PET_NAMES_SUPERLEGEND[(int)info.petData.index];
        }

        displayPetLand.ChangeAnimation(info.petData.code);
        Color vehicleColor = new Color(1f, 1f, 1f, 1.0f);
        displayPetLand.ani.color = vehicleColor;
        displayPetLand.ani.Play("run", 0);
        if (displayPetLand.ani.CurrentClip != null)
          displayPetLand.ani.CurrentClip.fps = 20f;
      }
    }

    // The second pet is handled after the first, so when both are in the same slot the second
    // one's name and animation win.
    if (info.petData2 != null)
    {
      if (info.petData2.isSky == true)
      {
        if (info.petData2.type == "N")
        {
          lblPetSkyName.text = TextDatas.GetInstance().PET_NAMES_NORMAL[(int)info.petData2.index];
        }
        else if (info.petData2.type == "X")
        {

          lblPetSkyName.text = TextDatas.GetInstance().PET_NAMES_LIMITED[(int)info.petData2.index];
        }
        else if (info.petData2.type == "R")
        {
          lblPetSkyName.text = TextDatas.GetInstance().PET_NAMES_RARE[(int)info.petData2.index];
        }
        else if (info.petData2.type == "S")
        {
          lblPetSkyName.text = TextDatas.GetInstance().PET_NAMES_SUPERRARE[(int)info.petData2.index];
        }
        else if (info.petData2.type == "L")
        {
          lblPetSkyName.text = TextDatas.GetInstance().PET_NAMES_LEGEND[(int)info.petData2.index];
        }
        else if (info.petData2.type == "P")
        {
          lblPetSkyName.text = TextDatas.GetInstance().PET_NAMES_SUPERLEGEND[(int)info.petData2.index];
        }

        displayPetSky.ChangeAnimation(info.petData2.code);
        Color vehicleColor = new Color(1f, 1f, 1f, 1.0f);
        displayPetSky.ani.color = vehicleColor;
        displayPetSky.ani.Play("run", 0);
        if (displayPetSky.ani.CurrentClip != null)
          displayPetSky.ani.CurrentClip.fps = 20f;
      }
      else
      {
        if (info.petData2.type == "N")
        {
          lblPetLandName.text = TextDatas.GetInstance().PET_NAMES_NORMAL[(int)info.petData2.index];
        }
        else if (info.petData2.type == "X")
        {
          lblPetLandName.text = TextDatas.GetInstance().PET_NAMES_LIMITED[(int)info.petData2.index];
        }
        else if (info.petData2.type == "R")
        {
          lblPetLandName.text = TextDatas.GetInstance().PET_NAMES_RARE[(int)info.petData2.index];
        }
        else if (info.petData2.type == "S")
        {

          lblPetLandName.text = TextDatas.GetInstance().PET_NAMES_SUPERRARE[(int)info.petData2.index];
        }
        else if (info.petData2.type == "L")
        {
          lblPetLandName.text = TextDatas.GetInstance().PET_NAMES_LEGEND[(int)info.petData2.index];
        }
        else if (info.petData2.type == "P")
        {
          lblPetLandName.text = TextDatas.GetInstance().PET_NAMES_SUPERLEGEND[(int)info.petData2.index];
        }

        displayPetLand.ChangeAnimation(info.petData2.code);
        Color vehicleColor = new Color(1f, 1f, 1f, 1.0f);
        displayPetLand.ani.color = vehicleColor;
        displayPetLand.ani.Play("run", 0);
        if (displayPetLand.ani.CurrentClip != null)
          displayPetLand.ani.CurrentClip.fps = 20f;
      }
    }

    // The land slot shows a black silhouette of a fixed pet when no pet fills it: either there are
    // no pets at all, or the only pet is a sky pet.
    if ((info.petData == null && info.petData2 == null)
   || (info.petData != null && info.petData.isSky == true && info.petData2 == null)
   || (info.petData2 != null && info.petData2.isSky == true && info.petData == null))
    {
      displayPetLand.ChangeAnimation("PET_N_004");
      Color vehicleColor = new Color(0f, 0f, 0f, 1.0f);
      displayPetLand.ani.color = vehicleColor;
      displayPetLand.ani.Play("run", 0);
      if (displayPetLand.ani.CurrentClip != null)
        displayPetLand.ani.CurrentClip.fps = 20f;
    }
    // The sky slot gets the matching silhouette when no pet fills it: either there are no pets, or
    // the only pet is a land pet.
    if ((info.petData == null && info.petData2 == null)
        || (info.petData != null && info.petData.isSky == false && info.petData2 == null)
        || (info.petData2 != null && info.petData2.isSky == false && info.petData == null))
    {
      displayPetSky.ChangeAnimation("PET_N_005");
      Color vehicleColor = new Color(0f, 0f, 0f, 1.0f);
      displayPetSky.ani.color = vehicleColor;
      displayPetSky.ani.Play("run", 0);
      if (displayPetSky.ani.CurrentClip != null)
        displayPetSky.ani.CurrentClip.fps = 20f;
    }
    #endregion
  }
}
