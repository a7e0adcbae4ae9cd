// Stands in for the game server behind EpiServer: one in-memory player whose state each command
// changes as the command says (buy, level up, unlock, explore, ...), answered with the command's
// ToC_* packet built from the request and that state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// A rune-stone zone as sent: P_RuneStoneZone (status 'wait', 'unlocking' or 'locked') plus the
	/// fields the screens need beside it.
	/// </summary>
	public class Zone : P_RuneStoneZone
	{
		public string charCode;
		public string locktype;
		public int unlockvalue;
		public int unlockvalueOP;
		[JsonInclude] internal DateTime endTime;
	}

	/// <summary>
	/// A hybrid room as sent: P_HybridRoom plus the fields the screens need beside it. The rides
	/// bred are the phone's (this build keeps rides there), so the server takes them as named.
	/// </summary>
	public class Room : P_HybridRoom
	{
		public string statusType;
		public string locktype;
		public int unlockvalue;
		public int goldPerHybrid;
		public int moneyPerHybrid;
		[JsonInclude] internal DateTime endTime;
	}

	/// <summary>
	/// A refused command: answered as ToC_ERROR with errAct "1" (the client shows errMsg).
	/// </summary>
	public class Refusal : Exception
	{
		public Refusal(string message) : base(message) { }
	}

	public class Player
	{
		// prices and rules of this stand-in
		public const int LifeMax = 5;
		public const int LifeSeconds = 600;
		public const int GoldPerLife = 1;
		public const int MoneyPerGold = 1000;
		public const int ItemMoney = 500;
		public const int CharacterMoney = 3000;
		public const int LevelUpMoney = 1000;
		public const int RideGold = 20;
		public const int EvolutionGold = 50;
		public const int PetMoney = 2500;
		public const int PremiumPetMoney = 3000;
		public const int BestPetGold = 30;
		public const int PetSlotGold = 30;
		public const int CombineMoney = 1000;
		/// <summary>
		/// Each combine earns one legend point and one super legend point (C_CombinePetPoint); a
		/// legend pet ("APOINT") or a super legend pet ("SPOINT") costs this many of them.
		/// </summary>
		public const int LegendPointPrice = 10;
		public const int SuperLegendPointPrice = 20;
		public const int RuneStoneMoney = 2000;
		public const int RuneStoneGold = 20;
		/// <summary>
		/// A new rune stone's experience: this much a grade (the type's last digit), a power stone
		/// PowerStoneExp. Reinforcing adds the materials' experience (the client's rates are all 1).
		/// </summary>
		public const int RuneStoneExpPerGrade = 30;
		public const int PowerStoneExp = 90;
		public const int SGradeRideGold = 100;
		public const int BGradeRideMoney = 20000;
		public const int LuckyPotionMoney = 2000;
		public const int LuckyRepurchaseMoney = 1000;
		public const int WRPointBoxPrice = 100;
		public const int ExploreSeconds = 3600;
		public const int HybridSeconds = 3600;
		public const int HybridItemMax = 5;
		public const int HybridMoney = 1000;
		public const int SendLifeSeconds = 3600;
		/// <summary>
		/// Older clients are refused at sign-in with errAct "2" (update from the store).
		/// </summary>
		public const double MinClientVersion = 1.0;
		public static readonly Dictionary<string, int> GoldProducts = new Dictionary<string, int>()
		{
			{ "wr_gold_1", 50 }, { "wr_gold_2", 120 }, { "wr_gold_3", 195 }, { "wr_gold_4", 280 }, { "wr_gold_5", 450 }, { "wr_gold_sale", 100 },
		};
		/// <summary>
		/// The promoted product (C_SpecialProduct) offered while offersSale is on and it is not bought
		/// yet: a ruby pack sold for real money through the platform.
		/// </summary>
		public static readonly P_PromotionPopup Sale = new P_PromotionPopup()
		{
			productType = "GOLD", productId = "wr_gold_sale", productName = "100宝石", icon = string.Empty, title = "宝石特惠",
			text = "只需50宝石的价格即可获得100宝石", priceType = "price", priceText = "5.00",
			options = new Dictionary<string, string>() { { "SHOPTITLE", "宝石特惠" }, { "SHOPTEXT", "100宝石" }, { "DESCRIPTION", "10.00" } },
		};
		/// <summary>
		/// The events (C_EventDatas) run while runsEvents is on. Attendance: REWARDS is "day=reward",
		/// paid at the first sign-in of each day the player comes. The weekly world-ranking award: its
		/// first week is open; its claim pays the line of the player's place in the world ranking
		/// (1st, 2nd-10th, any other or none) and RCVRWD keeps the line taken, a digit a week.
		/// </summary>
		private const string AttendanceRewards = "1=MONEY:1000;2=GOLD:5;3=MONEY:3000";
		private const string WRAwardWeek = "TXT1=第1名&RWD1=GOLD:50&TXT2=第2-10名&RWD2=GOLD:20&TXT3=其他所有玩家&RWD3=GOLD:5";
		private static readonly string[] NormalPets = { "PET_N_001", "PET_N_002", "PET_N_003", "PET_N_004", "PET_N_005", "PET_N_006", "PET_N_007", "PET_N_008" };
		private static readonly string[] PremiumPets = { "PET_P_001", "PET_P_002", "PET_P_003", "PET_P_004", "PET_P_005", "PET_P_006" };
		private static readonly string[] RarePets = { "PET_R_001", "PET_R_002", "PET_R_003", "PET_R_004" };
		private static readonly string[] LegendPets = { "PET_L_002", "PET_L_005", "PET_L_006", "PET_L_007" };
		private static readonly string[] StoneKinds = { "RSTA", "RSTB", "RSTC", "RSTD", "RSTE", "RSTF" };
		private static readonly string[] GradeRides = { "RIDE7", "RIDE8", "RIDE9" };
		/// <summary>
		/// The game's characters. This build keeps which are unlocked on the phone; the server keeps
		/// each one's record (the rune stone it wears), which the screens read for every character.
		/// </summary>
		private static readonly string[] Characters = { "CHAR1", "CHAR2", "CHAR3", "CHAR4", "CHAR5", "CHAR6", "CHAR7", "CHAR8", "CHAR9", "CHAR10", "CHAR11", "CHAR12", "CHAR13" };
		private static readonly string[] BoxRewards = { "MONEY:1000", "LIFE:2", "GOLD:5", "MONEY:3000" };

		public string userId;
		public string accessToken;
		public bool agreed;
		public int money;
		public int gold;
		public int life = LifeMax;
		public DateTime lifeTime;
		public int wrPoint;
		public int rewardBoxes;
		public int bestScore;
		public int weekScore;
		public string weekOpts;
		public string luckyPotion = "EMPTY";
		public string msgBlock = "N";
		public int petSlots = 1;
		public Dictionary<string, int> petPoints = new Dictionary<string, int>();
		public Dictionary<string, int> items = new Dictionary<string, int>();
		public Dictionary<string, P_Character> characters = new Dictionary<string, P_Character>();
		public Dictionary<string, P_Ride> rides = new Dictionary<string, P_Ride>();
		public Dictionary<string, P_Pet> pets = new Dictionary<string, P_Pet>();
		public Dictionary<string, P_RuneStoneData> runeStones = new Dictionary<string, P_RuneStoneData>();
		public Dictionary<string, int> runeBook = new Dictionary<string, int>();
		public Dictionary<string, Zone> zones = new Dictionary<string, Zone>();
		public Dictionary<string, Room> rooms = new Dictionary<string, Room>();
		public Dictionary<string, P_Message> messages = new Dictionary<string, P_Message>();
		public Dictionary<string, string> gameOptions = new Dictionary<string, string>();
		public Dictionary<string, string> lastOptions = new Dictionary<string, string>();
		public Dictionary<string, string> stats = new Dictionary<string, string>();
		public Dictionary<string, int> eventCounts = new Dictionary<string, int>();
		public Dictionary<string, DateTime> sentLifeTimes = new Dictionary<string, DateTime>();
		public List<string> invited = new List<string>();
		public List<string> payments = new List<string>();
		[JsonIgnore] public bool offersSale;
		[JsonIgnore] public bool runsEvents;
		public List<DateTime> attended = new List<DateTime>();
		public string wrAwardTaken = "0000";
		/// <summary>
		/// The world ranking of the web services, for the award's lines.
		/// </summary>
		[JsonIgnore] public WebServices web;
		private ToS_PLAYGAME _lastPlay;
		[JsonInclude] private int _serial;
		private readonly Random _random = new Random();

		public Player()
		{
			Reset(null);
		}

		/// <summary>
		/// A new player: no coins, rubies or points (the phone keeps the player's own), every
		/// character's record, the first zone and room open, the others locked.
		/// </summary>
		private void Reset(string userId_p)
		{
			userId = userId_p;
			accessToken = null;
			agreed = false;
			money = 0;
			gold = 0;
			life = LifeMax;
			wrPoint = 0;
			rewardBoxes = 0;
			bestScore = 0;
			weekScore = 0;
			weekOpts = null;
			luckyPotion = "EMPTY";
			petSlots = 1;
			petPoints.Clear();
			items.Clear();
			characters.Clear();
			foreach (string code in Characters)
			{
				characters[code] = new P_Character() { level = "1", runeStone = string.Empty };
			}
			rides.Clear();
			pets.Clear();
			runeStones.Clear();
			runeBook.Clear();
			zones.Clear();
			zones["RSZ01"] = new Zone() { status = "wait", text = "-" };
			zones["RSZ02"] = new Zone() { status = "locked", locktype = "GOLD", unlockvalue = 30, text = "-" };
			zones["RSZ03"] = new Zone() { status = "locked", locktype = "MONEY", unlockvalue = 30000, text = "-" };
			zones["RSZ04"] = new Zone() { status = "locked", locktype = "GOLD", unlockvalue = 60, text = "-" };
			rooms.Clear();
			rooms["HBR01"] = new Room() { status = "wait", moneyPerHybrid = 3000, text = string.Empty };
			rooms["HBR02"] = new Room() { status = "locked", locktype = "GOLD", unlockvalue = 50, goldPerHybrid = 10, text = string.Empty };
			messages.Clear();
			gameOptions.Clear();
			lastOptions.Clear();
			lastOptions["CHARACTER"] = "CHAR1";
			lastOptions["RIDE"] = string.Empty;
			lastOptions["PET"] = string.Empty;
			stats.Clear();
			stats["PLAY"] = "0";
			stats["DIST"] = "0";
			stats["BEAT"] = "0";
			stats["MONEY"] = "0";
			eventCounts.Clear();
			sentLifeTimes.Clear();
			invited.Clear();
			payments.Clear();
			attended.Clear();
			wrAwardTaken = "0000";
			_lastPlay = null;
		}

		/// <summary>
		/// Answers one EpiServer request (the "data" form field); baseUrl is this server's address.
		/// </summary>
		public string Answer(string data, string baseUrl)
		{
			if (string.IsNullOrEmpty(data))
			{
				return Error("none", "5", "没有请求");
			}
			JsonData request = JsonMapper.ToObject(data);
			string cmd = request.ContainsKey("cmd") && request["cmd"] != null ? request["cmd"].ToString() : string.Empty;
			try
			{
				switch (cmd)
				{
					case "check":
						return JsonMapper.ToJson(new ToC_CHECK() { MODE = 0, MSG = string.Empty, URL = baseUrl + "start" });
					case "start":
						return JsonMapper.ToJson(new ToC_START() { cmd = cmd, noticeMode = string.Empty, noticeMsg = string.Empty, noticeUrl = string.Empty, tip = string.Empty, authUrl = baseUrl + "auth", ccs = "N" });
					case "auth":
						return Auth(JsonMapper.ToObject<ToS_AUTH>(data), baseUrl);
				}

				ToS_PACKETBASE packet = JsonMapper.ToObject<ToS_PACKETBASE>(data);
				if (string.IsNullOrEmpty(packet.accessToken))
				{
					return Error(cmd, "5", "尚未登录");
				}
				if (packet.accessToken != accessToken || packet.userId != userId)
				{
					return "{\"cmd\":\"restart\"}";
				}

				RegainLives();
				int boxesBefore = rewardBoxes;
				ToC_PACKETBASE reply = Command(cmd, data);
				reply.cmd = cmd;
				reply.C_RewardBoxCount = Math.Max(0, rewardBoxes - boxesBefore);
				FillCommon(reply);
				return JsonMapper.ToJson(reply);
			}
			catch (Refusal refusal)
			{
				return Error(cmd, "1", refusal.Message);
			}
		}

		private static string Error(string cmd, string errAct, string msg)
		{
			return JsonMapper.ToJson(new ToC_ERROR() { cmd = cmd, errAct = errAct, errMsg = msg });
		}

		private string Auth(ToS_AUTH packet, string baseUrl)
		{
			if (string.IsNullOrEmpty(packet.userId) || string.IsNullOrEmpty(packet.kakaoToken))
			{
				return Error("auth", "5", "请先登录");
			}
			double version;
			if (!double.TryParse(packet.clientVersion, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out version) || version < MinClientVersion)
			{
				return Error("auth", "2", "请更新游戏");
			}
			if (packet.userId != userId)
			{
				Reset(packet.userId);
			}
			accessToken = Guid.NewGuid().ToString("N");
			if (runsEvents && !attended.Contains(DateTime.Today))
			{
				attended.Add(DateTime.Today);
				string reward = Entry(AttendanceRewards, ';', attended.Count.ToString());
				if (reward != null) Grant(reward);
			}
			return JsonMapper.ToJson(new ToC_AUTH() { cmd = "auth", gameUrl = baseUrl + "game", accessToken = accessToken, valvotoPlatformViewUrl = string.Empty });
		}

		private ToC_PACKETBASE Command(string cmd, string data)
		{
			switch (cmd)
			{
				case "init": return Init();
				case "agree": agreed = true; return new ToC_AGREE();
				case "playgame": return PlayGame(JsonMapper.ToObject<ToS_PLAYGAME>(data));
				case "finishgame": return FinishGame(JsonMapper.ToObject<ToS_FINISHGAME>(data));
				case "lifetick": return new ToC_LIFETICK();
				case "buylife": return BuyLife(JsonMapper.ToObject<ToS_BUYLIFE>(data));
				case "buymoney": return BuyMoney(JsonMapper.ToObject<ToS_BUYMONEY>(data));
				case "buyitem": return BuyItem(JsonMapper.ToObject<ToS_BUYITEM>(data));
				case "buyluckypotion": return BuyLuckyPotion();
				case "characterunlock": return CharacterUnlock(JsonMapper.ToObject<ToS_CHARACTERUNLOCK>(data));
				case "characterlevelup": return CharacterLevelUp(JsonMapper.ToObject<ToS_CHARACTERLEVELUP>(data));
				case "rideunlock": return RideUnlock(JsonMapper.ToObject<ToS_RIDEUNLOCK>(data));
				case "ridelevelup": return RideLevelUp(JsonMapper.ToObject<ToS_RIDELEVELUP>(data));
				case "rideevolution": return RideEvolution(JsonMapper.ToObject<ToS_RIDEEVOLUTION>(data));
				case "buypet": return BuyPet(JsonMapper.ToObject<ToS_BUYPET>(data));
				case "addpetslot": return AddPetSlot();
				case "combinepet": return CombinePet(JsonMapper.ToObject<ToS_COMBINEPET>(data));
				case "collectpetproduct": return CollectPetProduct(JsonMapper.ToObject<ToS_COLLECTPETPRODUCT>(data));
				case "payment": return Payment(JsonMapper.ToObject<ToS_PAYMENT>(data));
				case "event": return Event(JsonMapper.ToObject<ToS_EVENT>(data));
				case "systemalert": return new ToC_SYSTEMALERT() { systemAlertCode = JsonMapper.ToObject<ToS_SYSTEMALERT>(data).systemAlertCode };
				case "removedata": return RemoveData();
				case "openrewardbox": return OpenRewardBox();
				case "openmissionbox": throw new Refusal("没有可以打开的任务宝箱");
				case "messagelist": return new ToC_MESSAGELIST() { messages = new Dictionary<string, P_Message>(messages) };
				case "acceptmessage": return AcceptMessage(JsonMapper.ToObject<ToS_ACCEPTMESSAGE>(data));
				case "sendmessage": return SendMessage(JsonMapper.ToObject<ToS_SENDMESSAGE>(data));
				case "msgblocktoggle": msgBlock = JsonMapper.ToObject<ToS_MSGBLOCKTOGGLE>(data).msgBlock; return new ToC_MSGBLOCKTOGGLE() { msgBlock = msgBlock };
				case "invitefriend": return InviteFriend(JsonMapper.ToObject<ToS_INVITEFRIEND>(data));
				case "invitedlist": return InvitedList();
				case "detailfrienddata": return DetailFriendData(JsonMapper.ToObject<ToS_DETAILFRIENDDATA>(data));
				case "wrpointboxinfo": return new ToC_WRPOINTBOXINFO() { priceWRPoint = WRPointBoxPrice, boxTitle = "WR", bannerImage = string.Empty, bannerText = string.Empty, wrPoint = wrPoint };
				case "openwrpointbox": return OpenWRPointBox(JsonMapper.ToObject<ToS_OPENWRPOINTBOX>(data));
				case "unlockstonezone": return UnlockZone(JsonMapper.ToObject<ToS_UNLOCKSTONEZONE>(data));
				case "startexplorezone": return StartExplore(JsonMapper.ToObject<ToS_STARTEXPLOREZONE>(data));
				case "instantcompletezone": return InstantCompleteZone(JsonMapper.ToObject<ToS_INSTANTCOMPLETEZONE>(data));
				case "finishexplorezone": return FinishExplore(JsonMapper.ToObject<ToS_FINISHEXPLOREZONE>(data));
				case "buyrunestone": return BuyRuneStone(JsonMapper.ToObject<ToS_BUYRUNESTONE>(data));
				case "equiprunestone": return EquipRuneStone(JsonMapper.ToObject<ToS_EQUIPRUNESTONE>(data));
				case "runestonelevelup": return RuneStoneLevelUp(JsonMapper.ToObject<ToS_RUNESTONELEVELUP>(data));
				case "unlockhybridroom": return UnlockRoom(JsonMapper.ToObject<ToS_UNLOCKHYBRIDROOM>(data));
				case "starthybridrides": return StartHybrid(JsonMapper.ToObject<ToS_STARTHYBRIDRIDES>(data));
				case "instantcompleterides": return InstantCompleteRoom(JsonMapper.ToObject<ToS_INSTANTCOMPLETERIDES>(data));
				case "finishhybridrides": return FinishHybrid(JsonMapper.ToObject<ToS_FINISHHYBRIDRIDES>(data));
				case "buy_sgrade_ride": return new ToC_BUY_SGRADE_RIDE() { rideCode = BuyGradeRide(0, SGradeRideGold) };
				case "buy_bgrade_ride": return new ToC_BUY_BGRADE_RIDE() { rideCode = BuyGradeRide(BGradeRideMoney, 0) };
				case "changeoption": return ChangeOption(JsonMapper.ToObject<ToS_CHANGEOPTION>(data));
			}
			throw new Refusal("未知的指令 " + cmd);
		}

		/// <summary>
		/// The state every reply carries (the C_ part), the price list too: this build's client
		/// sends no init.
		/// </summary>
		private void FillCommon(ToC_PACKETBASE reply)
		{
			reply.C_PriceList = new P_PriceList()
			{
				runeStonePrice = new Dictionary<string, string>() { { "NORMAL", RuneStoneMoney.ToString() }, { "PREMIUM", RuneStoneGold.ToString() } },
				specialPrice = new Dictionary<string, string>() { { "SGRADE_RIDE_GOLD", SGradeRideGold.ToString() }, { "BGRADE_RIDE_MONEY", BGradeRideMoney.ToString() } },
				luckyPotionPrice = new Dictionary<string, string>() { { "PRICE", LuckyPotionMoney.ToString() }, { "REPURCHASE", LuckyRepurchaseMoney.ToString() } },
			};
			reply.C_PlayerDatas = new Dictionary<string, string>()
			{
				{ "MONEY", money.ToString() },
				{ "GOLD", gold.ToString() },
				{ "LIFE", life.ToString() },
				{ "LIFETICK", (life >= LifeMax ? 0 : Math.Max(0, (int)(lifeTime - DateTime.Now).TotalSeconds)).ToString() },
				{ "WRPOINT", wrPoint.ToString() },
			};
			reply.C_ItemDatas = new Dictionary<string, int>(items);
			reply.C_CharacterDatas = characters.ToDictionary(pair => pair.Key, pair => new P_Character() { level = pair.Value.level, runeStone = pair.Value.runeStone });
			reply.C_RideDatas = new Dictionary<string, P_Ride>(rides);
			reply.C_PetDatas = new Dictionary<string, P_Pet>(pets);
			reply.C_CombinePetPoint = new Dictionary<string, int>(petPoints);
			reply.C_LuckyPotion = luckyPotion;
			// C_EventDatas and C_SpecialProduct stay null unless the host turns them on (the lobby then
			// shows no events or sale button). The lobby's button names the last event and opens the
			// viewer on its first tab, attendance's: attendance comes last.
			if (runsEvents)
			{
				reply.C_EventDatas = new Dictionary<string, Dictionary<string, string>>()
				{
					{ "EVT_WR_AWARD", new Dictionary<string, string>() { { "DESC", "每周世界排行榜奖励" }, { "EVT_VAL_MAX", "4" }, { "OPENED", "1" }, { "RCVRWD", wrAwardTaken }, { "RWD_SLOT_1", WRAwardWeek } } },
					{ "EVT_ATTENDANCE", new Dictionary<string, string>() { { "TITLE", "每日签到" }, { "TEXT", "每天登录都能领取奖励哦" }, { "REWARDS", AttendanceRewards }, { "ATTCNT", attended.Count.ToString() } } },
				};
			}
			if (offersSale && !payments.Any(order => order.StartsWith(Sale.productId + ":"))) reply.C_SpecialProduct = Sale;
			reply.C_RuneStoneDatas = new Dictionary<string, P_RuneStoneData>(runeStones);
			reply.C_RuneStoneBook = new Dictionary<string, int>(runeBook);
			reply.C_RuneStoneZones = new Dictionary<string, P_RuneStoneZone>();
			foreach (KeyValuePair<string, Zone> pair in zones)
			{
				pair.Value.leftTimeSec = LeftSeconds(pair.Value.endTime);
				reply.C_RuneStoneZones[pair.Key] = pair.Value;
			}
			reply.C_HybridRooms = new Dictionary<string, P_HybridRoom>();
			foreach (KeyValuePair<string, Room> pair in rooms)
			{
				pair.Value.leftTimeSec = LeftSeconds(pair.Value.endTime);
				reply.C_HybridRooms[pair.Key] = pair.Value;
			}
		}

		private static int LeftSeconds(DateTime end)
		{
			return Math.Max(0, (int)Math.Ceiling((end - DateTime.Now).TotalSeconds));
		}

		private void RegainLives()
		{
			while (life < LifeMax && DateTime.Now >= lifeTime)
			{
				life++;
				lifeTime = lifeTime.AddSeconds(LifeSeconds);
			}
		}

		/// <summary>
		/// The phone keeps the coins and rubies and checks them before it asks, so the server
		/// refuses nothing for its own totals: they count what it charged and paid (below zero too),
		/// and the phone takes their change (PlayerInfo.RefreshFromServerDatas).
		/// </summary>
		private void Pay(int money_p, int gold_p)
		{
			money -= money_p;
			gold -= gold_p;
		}

		private string NextId(string prefix)
		{
			_serial++;
			return prefix + _serial;
		}

		private static int Level(string level)
		{
			int value;
			return int.TryParse(level, out value) ? value : 0;
		}

		private ToC_INIT Init()
		{
			ToC_INIT reply = new ToC_INIT();
			reply.agreed = agreed ? 1 : 0;
			reply.bestScore = bestScore;
			reply.weekScore = weekScore;
			reply.weekOpts = weekOpts;
			reply.friendDatas = new Dictionary<string, P_FriendData>();
			reply.lastOptions = new Dictionary<string, string>(lastOptions);
			reply.gameOptions = new Dictionary<string, string>(gameOptions);
			reply.totalPetSlot = petSlots;
			reply.messageCount = messages.Count;
			reply.todayMissionDatas = new Dictionary<string, P_MissionData>();
			reply.eventDatas = new Dictionary<string, int>(eventCounts);
			reply.statDatas = new Dictionary<string, string>(stats);
			reply.textDatas = new Dictionary<string, string>();
			reply.msgBlock = msgBlock;
			reply.rcmClientVer = 2.1f;
			reply.rcmClientMsg = string.Empty;
			reply.eventButton = string.Empty;
			reply.couponUrl = string.Empty;
			reply.initOptions = new Dictionary<string, string>();
			reply.wrLastWeekGroupDatas = new Dictionary<string, P_WRGroupData>();
			reply.wrPoint = wrPoint;
			reply.resetRecordTime = SecondsToWeekEnd();
			reply.wrResetRecordTime = reply.resetRecordTime;
			return reply;
		}

		private static int SecondsToWeekEnd()
		{
			DateTime now = DateTime.Now;
			DateTime monday = now.Date.AddDays(((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7);
			if (monday <= now) monday = monday.AddDays(7);
			return (int)(monday - now).TotalSeconds;
		}

		private ToC_PLAYGAME PlayGame(ToS_PLAYGAME packet)
		{
			if (!characters.ContainsKey(packet.characterCode ?? string.Empty)) throw new Refusal("尚未拥有该角色");
			if (life <= 0) throw new Refusal("跑鞋不足");
			if (life == LifeMax) lifeTime = DateTime.Now.AddSeconds(LifeSeconds);
			life--;
			_lastPlay = packet;
			lastOptions["CHARACTER"] = packet.characterCode;
			lastOptions["RIDE"] = packet.rideCode ?? string.Empty;
			lastOptions["PET"] = packet.petId ?? string.Empty;
			lastOptions["PET2"] = packet.petId2 ?? string.Empty;
			if (!string.IsNullOrEmpty(packet.relayChar)) lastOptions["RELAY"] = packet.relayChar;

			ToC_PLAYGAME reply = new ToC_PLAYGAME();
			reply.mode = packet.mode;
			reply.characterCode = packet.characterCode;
			reply.rideCode = packet.rideCode;
			reply.petId = packet.petId;
			reply.petId2 = packet.petId2;
			reply.playItems = string.Empty;
			if (luckyPotion != "EMPTY")
			{
				reply.playItems = luckyPotion;
				luckyPotion = "EMPTY";
			}
			reply.random = new Random().Next().ToString();
			reply.sKey = Guid.NewGuid().ToString("N");
			reply.playOptions = new string[0];
			reply.gameNotice = string.Empty;
			return reply;
		}

		private ToC_FINISHGAME FinishGame(ToS_FINISHGAME packet)
		{
			if (_lastPlay == null) throw new Refusal("游戏尚未开始");
			stats["PLAY"] = (int.Parse(stats["PLAY"]) + 1).ToString();
			stats["DIST"] = (int.Parse(stats["DIST"]) + packet.playDistance).ToString();
			stats["BEAT"] = (int.Parse(stats["BEAT"]) + packet.beatCount).ToString();
			stats["MONEY"] = (int.Parse(stats["MONEY"]) + packet.playMoney).ToString();
			money += packet.playMoney;
			wrPoint += packet.playScore / 10000;
			if (packet.playScore > weekScore)
			{
				weekScore = packet.playScore;
				weekOpts = string.Join(",", new string[] { _lastPlay.characterCode, _lastPlay.rideCode, _lastPlay.petId, "", "", "", _lastPlay.petId2, "" });
				rewardBoxes++;
			}
			if (packet.playScore > bestScore) bestScore = packet.playScore;
			_lastPlay = null;

			ToC_FINISHGAME reply = new ToC_FINISHGAME();
			reply.mode = packet.mode;
			reply.bestScore = bestScore;
			reply.weekScore = weekScore;
			reply.weekOpts = weekOpts;
			reply.messageCount = messages.Count;
			reply.statDatas = new Dictionary<string, string>(stats);
			reply.todayMissionDatas = new Dictionary<string, P_MissionData>();
			return reply;
		}

		private ToC_BUYLIFE BuyLife(ToS_BUYLIFE packet)
		{
			if (packet.lifeCount <= 0) throw new Refusal("数量错误");
			Pay(0, packet.lifeCount * GoldPerLife);
			life += packet.lifeCount;
			return new ToC_BUYLIFE();
		}

		private ToC_BUYMONEY BuyMoney(ToS_BUYMONEY packet)
		{
			if (packet.moneyCount <= 0) throw new Refusal("数量错误");
			Pay(0, (packet.moneyCount + MoneyPerGold - 1) / MoneyPerGold);
			money += packet.moneyCount;
			return new ToC_BUYMONEY();
		}

		/// <summary>
		/// itemCode: an item id, or "SET<n>:id" for n of them.
		/// </summary>
		private ToC_BUYITEM BuyItem(ToS_BUYITEM packet)
		{
			string code = packet.itemCode ?? string.Empty;
			int count = 1;
			if (code.StartsWith("SET") && code.Contains(":"))
			{
				if (!int.TryParse(code.Substring(3, code.IndexOf(':') - 3), out count) || count <= 0) throw new Refusal("道具错误");
				code = code.Substring(code.IndexOf(':') + 1);
			}
			if (code.Length == 0) throw new Refusal("道具错误");
			Pay(count * ItemMoney, 0);
			int have;
			items.TryGetValue(code, out have);
			items[code] = have + count;
			return new ToC_BUYITEM();
		}

		private ToC_BUYLUCKYPOTION BuyLuckyPotion()
		{
			Pay(luckyPotion == "EMPTY" ? LuckyPotionMoney : LuckyRepurchaseMoney, 0);
			luckyPotion = "DoubleScore";
			return new ToC_BUYLUCKYPOTION();
		}

		private ToC_CHARACTERUNLOCK CharacterUnlock(ToS_CHARACTERUNLOCK packet)
		{
			if (string.IsNullOrEmpty(packet.characterCode) || characters.ContainsKey(packet.characterCode)) throw new Refusal("已拥有该角色");
			Pay(CharacterMoney, 0);
			characters[packet.characterCode] = new P_Character() { level = "1", runeStone = string.Empty };
			return new ToC_CHARACTERUNLOCK() { characterCode = packet.characterCode };
		}

		private ToC_CHARACTERLEVELUP CharacterLevelUp(ToS_CHARACTERLEVELUP packet)
		{
			P_Character character;
			if (packet.characterCode == null || !characters.TryGetValue(packet.characterCode, out character)) throw new Refusal("尚未拥有该角色");
			int level = Level(character.level);
			Pay(LevelUpMoney * level, 0);
			character.level = (level + 1).ToString();
			return new ToC_CHARACTERLEVELUP() { characterCode = packet.characterCode };
		}

		private ToC_RIDEUNLOCK RideUnlock(ToS_RIDEUNLOCK packet)
		{
			if (string.IsNullOrEmpty(packet.rideCode) || rides.ContainsKey(packet.rideCode)) throw new Refusal("已拥有该坐骑");
			Pay(0, RideGold);
			rides[packet.rideCode] = new P_Ride() { level = "1", evolution = "0" };
			return new ToC_RIDEUNLOCK() { rideCode = packet.rideCode };
		}

		/// <summary>
		/// useGold > 0 pays the level in gold instead of money.
		/// </summary>
		private ToC_RIDELEVELUP RideLevelUp(ToS_RIDELEVELUP packet)
		{
			P_Ride ride;
			if (packet.rideCode == null || !rides.TryGetValue(packet.rideCode, out ride)) throw new Refusal("尚未拥有该坐骑");
			int level = Level(ride.level);
			if (packet.useGold > 0) Pay(0, packet.useGold);
			else Pay(LevelUpMoney * level, 0);
			ride.level = (level + 1).ToString();
			return new ToC_RIDELEVELUP() { rideCode = packet.rideCode, useGold = packet.useGold };
		}

		private ToC_RIDEEVOLUTION RideEvolution(ToS_RIDEEVOLUTION packet)
		{
			P_Ride ride;
			if (packet.rideCode == null || !rides.TryGetValue(packet.rideCode, out ride)) throw new Refusal("尚未拥有该坐骑");
			if (ride.evolution == "1") throw new Refusal("该坐骑已经进化");
			Pay(0, EvolutionGold);
			ride.evolution = "1";
			return new ToC_RIDEEVOLUTION() { rideCode = packet.rideCode };
		}

		/// <summary>
		/// type: "" one normal pet (free while the player holds no pet, as the shop's first pet),
		/// "SET10" ten, "PRM" a premium pet, "SET10:PRM" ten, "BST" a premium pet for gold, "APOINT" a legend pet and "SPOINT" a super legend (premium) pet for
		/// points.
		/// </summary>
		private ToC_BUYPET BuyPet(ToS_BUYPET packet)
		{
			string type = packet.type ?? string.Empty;
			string[] pool = NormalPets;
			int count = 1;
			switch (type)
			{
				case "": Pay(pets.Count == 0 ? 0 : PetMoney, 0); break;
				case "SET10": Pay(PetMoney * 10, 0); count = 10; break;
				case "PRM": Pay(PremiumPetMoney, 0); pool = PremiumPets; break;
				case "SET10:PRM": Pay(PremiumPetMoney * 9, 0); pool = PremiumPets; count = 10; break;
				case "BST": Pay(0, BestPetGold); pool = PremiumPets; break;
				case "APOINT": UsePoints(packet.type, LegendPointPrice); pool = LegendPets; break;
				case "SPOINT": UsePoints(packet.type, SuperLegendPointPrice); pool = PremiumPets; break;
				default: throw new Refusal("未知的宠物类型");
			}
			List<string> got = new List<string>();
			for (int i = 0; i < count; i++)
			{
				got.Add(AddPet(pool));
			}
			return new ToC_BUYPET() { mode = type, newPetId = string.Join(",", got) };
		}

		private void UsePoints(string kind, int price)
		{
			if (petPoints.GetValueOrDefault(kind) < price) throw new Refusal("积分不足");
			petPoints[kind] -= price;
		}

		/// <summary>
		/// A pet drawn at random from the pool.
		/// </summary>
		private string AddPet(string[] pool)
		{
			string code = pool[_random.Next(pool.Length)];
			P_Pet have;
			if (!pets.TryGetValue(code, out have))
			{
				have = new P_Pet() { type = code, product = "MONEY" };
				pets[code] = have;
			}
			have.count++;
			return code;
		}

		private ToC_ADDPETSLOT AddPetSlot()
		{
			if (petSlots >= 2) throw new Refusal("宠物栏位已全部开启");
			Pay(0, PetSlotGold);
			petSlots++;
			return new ToC_ADDPETSLOT() { totalPetSlot = petSlots };
		}

		/// <summary>
		/// The material pet is used up; useItem ("ICP1"/"ICP2") is taken from the items.
		/// </summary>
		private ToC_COMBINEPET CombinePet(ToS_COMBINEPET packet)
		{
			P_Pet main, material;
			if (packet.mainPetId == null || !pets.TryGetValue(packet.mainPetId, out main)) throw new Refusal("尚未拥有该宠物");
			if (packet.materialPetId == null || !pets.TryGetValue(packet.materialPetId, out material)) throw new Refusal("尚未拥有该宠物");
			if (main == material && main.count < 2) throw new Refusal("尚未拥有该宠物");
			if (!string.IsNullOrEmpty(packet.useItem))
			{
				int have;
				if (!items.TryGetValue(packet.useItem, out have) || have <= 0) throw new Refusal("尚未拥有该道具");
				items[packet.useItem] = have - 1;
			}
			Pay(CombineMoney, 0);
			material.count--;
			if (material.count <= 0) pets.Remove(packet.materialPetId);
			string newPet = AddPet(RarePets);
			petPoints["APOINT"] = petPoints.GetValueOrDefault("APOINT") + 1;
			petPoints["SPOINT"] = petPoints.GetValueOrDefault("SPOINT") + 1;
			return new ToC_COMBINEPET() { mainPetId = packet.mainPetId, materialPetId = packet.materialPetId, useItem = packet.useItem, newPetId = newPet };
		}

		private ToC_COLLECTPETPRODUCT CollectPetProduct(ToS_COLLECTPETPRODUCT packet)
		{
			P_Pet pet;
			if (packet.petId == null || !pets.TryGetValue(packet.petId, out pet)) throw new Refusal("尚未拥有该宠物");
			money += 100 * pet.count;
			return new ToC_COLLECTPETPRODUCT() { petId = packet.petId };
		}

		/// <summary>
		/// signedData is "productId:order" from the platform; transactionData "SET:code|GIFT:userId".
		/// Each order is paid out once.
		/// </summary>
		private ToC_PAYMENT Payment(ToS_PAYMENT packet)
		{
			string signed = packet.signedData ?? string.Empty;
			if (string.IsNullOrEmpty(packet.signature) || !signed.Contains(":")) throw new Refusal("支付未经验证");
			if (payments.Contains(signed)) throw new Refusal("该订单已支付");
			string product = signed.Substring(0, signed.LastIndexOf(':'));
			int amount;
			if (!GoldProducts.TryGetValue(product, out amount)) throw new Refusal("未知的商品 " + product);
			payments.Add(signed);

			string giftUser = string.Empty;
			foreach (string part in (packet.transactionData ?? string.Empty).Split('|'))
			{
				if (part.StartsWith("GIFT:")) giftUser = part.Substring(5);
			}
			ToC_PAYMENT reply = new ToC_PAYMENT();
			reply.ok_orderIdList = signed;
			if (giftUser.Length > 0)
			{
				reply.giftToIdList = giftUser + ":" + amount;
			}
			else
			{
				gold += amount;
				reply.addedGold = amount;
			}
			return reply;
		}

		private ToC_EVENT Event(ToS_EVENT packet)
		{
			if (string.IsNullOrEmpty(packet.eventCode)) throw new Refusal("当前没有活动");
			if (packet.eventCode == "EVT_WR_AWARD")
			{
				if (!runsEvents || packet.eventValue != 1) throw new Refusal("本周没有奖励");
				if (wrAwardTaken[0] != '0') throw new Refusal("奖励已领取");
				int place = web.Place(userId);
				int line = place == 1 ? 1 : place >= 2 && place <= 10 ? 2 : 3;
				Grant(Entry(WRAwardWeek, '&', "RWD" + line));
				wrAwardTaken = line + wrAwardTaken.Substring(1);
			}
			int count;
			eventCounts.TryGetValue(packet.eventCode, out count);
			eventCounts[packet.eventCode] = count + 1;
			return new ToC_EVENT() { eventId = packet.eventCode, eventVal = packet.eventValue };
		}

		private ToC_REMOVEDATA RemoveData()
		{
			Reset(null);
			return new ToC_REMOVEDATA();
		}

		private ToC_OPENREWARDBOX OpenRewardBox()
		{
			if (rewardBoxes <= 0) throw new Refusal("没有奖励宝箱");
			rewardBoxes--;
			string reward = BoxRewards[_random.Next(BoxRewards.Length)];
			Grant(reward);
			return new ToC_OPENREWARDBOX() { reward = reward };
		}

		/// <summary>
		/// The value of key in "key=value" entries joined with separator, or null.
		/// </summary>
		private static string Entry(string entries, char separator, string key)
		{
			return entries.Split(separator).Select(entry => entry.Split('=')).Where(pair => pair[0] == key).Select(pair => pair[1]).FirstOrDefault();
		}

		/// <summary>
		/// reward: "MONEY:n", "GOLD:n" or "LIFE:n".
		/// </summary>
		private void Grant(string reward)
		{
			string[] parts = reward.Split(':');
			int amount = int.Parse(parts[1]);
			switch (parts[0])
			{
				case "MONEY": money += amount; break;
				case "GOLD": gold += amount; break;
				case "LIFE": life += amount; break;
			}
		}

		/// <summary>
		/// msgCode: a message's code, or "ALL". A LIFE message gives a life.
		/// </summary>
		private ToC_ACCEPTMESSAGE AcceptMessage(ToS_ACCEPTMESSAGE packet)
		{
			List<string> codes = packet.msgCode == "ALL" ? messages.Keys.ToList() : new List<string>() { packet.msgCode };
			foreach (string code in codes)
			{
				P_Message message;
				if (code == null || !messages.TryGetValue(code, out message)) throw new Refusal("该消息不存在");
				if (message.type == "LIFE") life++;
				messages.Remove(code);
			}
			return new ToC_ACCEPTMESSAGE();
		}

		/// <summary>
		/// A life can go to each friend once an hour.
		/// </summary>
		private ToC_SENDMESSAGE SendMessage(ToS_SENDMESSAGE packet)
		{
			if (string.IsNullOrEmpty(packet.friendId) || packet.friendId == userId) throw new Refusal("该好友不存在");
			DateTime next;
			if (sentLifeTimes.TryGetValue(packet.friendId, out next) && next > DateTime.Now) throw new Refusal("已经赠送过了");
			sentLifeTimes[packet.friendId] = DateTime.Now.AddSeconds(SendLifeSeconds);
			return new ToC_SENDMESSAGE() { friendId = packet.friendId, type = packet.type, msgCode = NextId(userId + ":M"), nextSendLifeTime = SendLifeSeconds };
		}

		private ToC_INVITEFREIND InviteFriend(ToS_INVITEFRIEND packet)
		{
			if (string.IsNullOrEmpty(packet.friendId) || invited.Contains(packet.friendId)) throw new Refusal("已经邀请过了");
			invited.Add(packet.friendId);
			if (invited.Count % 10 == 0) rewardBoxes++;
			return new ToC_INVITEFREIND() { invitedCount = invited.Count, invitePopupText = "{from} -> {to}" };
		}

		private ToC_INVITEDLIST InvitedList()
		{
			return new ToC_INVITEDLIST()
			{
				invitedList = invited.ToArray(),
				invitedCount = invited.Count,
				inviteFriendText = string.Empty,
				invitePopupText = "{from} -> {to}",
				recommendationDatas = new Dictionary<string, string>(),
			};
		}

		/// <summary>
		/// Only the player itself is known.
		/// </summary>
		private ToC_DETAILFRIENDDATA DetailFriendData(ToS_DETAILFRIENDDATA packet)
		{
			if (packet.friendId != userId) throw new Refusal("该用户不存在");
			return new ToC_DETAILFRIENDDATA() { friendType = packet.friendType, friendId = userId, bestScore = bestScore, wrBestScore = bestScore, wrMedalData = "CLASS:A,G:0,S:0,B:0,DESC:" };
		}

		/// <summary>
		/// Three boxes; openBox is the index picked, whose product is given.
		/// </summary>
		private ToC_OPENWRPOINTBOX OpenWRPointBox(ToS_OPENWRPOINTBOX packet)
		{
			if (packet.openBox < 0 || packet.openBox > 2) throw new Refusal("该宝箱不存在");
			if (wrPoint < WRPointBoxPrice) throw new Refusal("WR点数不足");
			wrPoint -= WRPointBoxPrice;
			string[] products = new string[3];
			for (int i = 0; i < products.Length; i++)
			{
				products[i] = BoxRewards[_random.Next(BoxRewards.Length)];
			}
			Grant(products[packet.openBox]);
			return new ToC_OPENWRPOINTBOX() { openBox = packet.openBox, productList = products, rewardPopups = new P_ActionPopup[0], wrPoint = wrPoint };
		}

		private void Unlock(string locktype, int value)
		{
			if (locktype == "GOLD") Pay(0, value);
			else if (locktype == "MONEY") Pay(value, 0);
			else throw new Refusal("无法购买");
		}

		private Zone GetZone(string code)
		{
			Zone zone;
			if (code == null || !zones.TryGetValue(code, out zone)) throw new Refusal("该区域不存在");
			return zone;
		}

		private ToC_UNLOCKSTONEZONE UnlockZone(ToS_UNLOCKSTONEZONE packet)
		{
			Zone zone = GetZone(packet.zoneCode);
			if (zone.status != "locked") throw new Refusal("该区域已开启");
			Unlock(zone.locktype, zone.unlockvalueOP > 0 ? zone.unlockvalueOP : zone.unlockvalue);
			zone.status = "wait";
			zone.locktype = null;
			return new ToC_UNLOCKSTONEZONE() { zoneCode = packet.zoneCode };
		}

		private ToC_STARTEXPLOREZONE StartExplore(ToS_STARTEXPLOREZONE packet)
		{
			Zone zone = GetZone(packet.zoneCode);
			if (zone.status != "wait") throw new Refusal("该区域正在探索中");
			if (packet.characterCode == null || !characters.ContainsKey(packet.characterCode)) throw new Refusal("尚未拥有该角色");
			if (zones.Values.Any(other => other.status == "unlocking" && other.charCode == packet.characterCode)) throw new Refusal("该角色正在探索中");
			zone.status = "unlocking";
			zone.charCode = packet.characterCode;
			zone.endTime = DateTime.Now.AddSeconds(ExploreSeconds);
			return new ToC_STARTEXPLOREZONE() { zoneCode = packet.zoneCode, characterCode = packet.characterCode };
		}

		private ToC_INSTANTCOMPLETEZONE InstantCompleteZone(ToS_INSTANTCOMPLETEZONE packet)
		{
			Zone zone = GetZone(packet.zoneCode);
			if (zone.status != "unlocking") throw new Refusal("该区域没有在探索");
			Pay(0, Math.Max(0, packet.useGold));
			zone.endTime = DateTime.Now;
			return new ToC_INSTANTCOMPLETEZONE() { zoneCode = packet.zoneCode, useGold = packet.useGold };
		}

		/// <summary>
		/// Gives a rune stone of the zone's kind and a power stone.
		/// </summary>
		private ToC_FINISHEXPLOREZONE FinishExplore(ToS_FINISHEXPLOREZONE packet)
		{
			Zone zone = GetZone(packet.zoneCode);
			if (zone.status != "unlocking") throw new Refusal("该区域没有在探索");
			if (zone.endTime > DateTime.Now) throw new Refusal("探索尚未完成");
			zone.status = "wait";
			zone.charCode = null;
			int index = zones.Keys.ToList().IndexOf(packet.zoneCode);
			string stone = AddRuneStone(StoneKinds[index % StoneKinds.Length] + (1 + _random.Next(3)));
			string power = AddRuneStone("POWER");
			return new ToC_FINISHEXPLOREZONE() { zoneCode = packet.zoneCode, gainedRuneStoneId = stone, gainedPowerStoneId = power };
		}

		private string AddRuneStone(string type)
		{
			string id = NextId("RS");
			int grade;
			runeStones[id] = new P_RuneStoneData() { type = type, exp = int.TryParse(type.Substring(type.Length - 1), out grade) ? grade * RuneStoneExpPerGrade : PowerStoneExp };
			if (type != "POWER" && type != "SUPER") runeBook[type] = 1;
			return id;
		}

		/// <summary>
		/// type: "NORMAL" for money, "PREMIUM" for gold (a better stone).
		/// </summary>
		private ToC_BUYRUNESTONE BuyRuneStone(ToS_BUYRUNESTONE packet)
		{
			int grade;
			if (packet.type == "NORMAL") { Pay(RuneStoneMoney, 0); grade = 1; }
			else if (packet.type == "PREMIUM") { Pay(0, RuneStoneGold); grade = 3; }
			else throw new Refusal("未知的符文石");
			string type = StoneKinds[_random.Next(StoneKinds.Length)] + grade;
			string id = AddRuneStone(type);
			return new ToC_BUYRUNESTONE() { type = type, runeStoneId = id };
		}

		private ToC_EQUIPRUNESTONE EquipRuneStone(ToS_EQUIPRUNESTONE packet)
		{
			P_Character character;
			if (packet.characterCode == null || !characters.TryGetValue(packet.characterCode, out character)) throw new Refusal("尚未拥有该角色");
			if (packet.runeStoneId == "none" || packet.runeStoneId == null)
			{
				character.runeStone = string.Empty;
			}
			else
			{
				if (!runeStones.ContainsKey(packet.runeStoneId)) throw new Refusal("该符文石不存在");
				foreach (P_Character other in characters.Values)
				{
					if (other.runeStone == packet.runeStoneId) other.runeStone = string.Empty;
				}
				character.runeStone = packet.runeStoneId;
			}
			return new ToC_EQUIPRUNESTONE() { characterCode = packet.characterCode, runeStoneId = packet.runeStoneId };
		}

		/// <summary>
		/// The materials (ids joined with ',') are used up; the target gains their experience.
		/// </summary>
		private ToC_RUNESTONELEVELUP RuneStoneLevelUp(ToS_RUNESTONELEVELUP packet)
		{
			P_RuneStoneData target;
			if (packet.targetRunestoneId == null || !runeStones.TryGetValue(packet.targetRunestoneId, out target)) throw new Refusal("该符文石不存在");
			string[] materials = (packet.materialRunestoneIds ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			if (materials.Length == 0) throw new Refusal("没有材料");
			foreach (string id in materials)
			{
				if (id == packet.targetRunestoneId || !runeStones.ContainsKey(id)) throw new Refusal("该符文石不存在");
				if (characters.Values.Any(character => character.runeStone == id)) throw new Refusal("该符文石已装备");
			}
			foreach (string id in materials.Distinct())
			{
				target.exp += runeStones[id].exp;
				runeStones.Remove(id);
			}
			return new ToC_RUNESTONELEVELUP() { targetRunestoneId = packet.targetRunestoneId, materialRunestoneIds = packet.materialRunestoneIds };
		}

		private Room GetRoom(string code)
		{
			Room room;
			if (code == null || !rooms.TryGetValue(code, out room)) throw new Refusal("该培育巢不存在");
			return room;
		}

		private ToC_UNLOCKHYBRIDROOM UnlockRoom(ToS_UNLOCKHYBRIDROOM packet)
		{
			Room room = GetRoom(packet.roomCode);
			if (room.status != "locked") throw new Refusal("该培育巢已开启");
			Unlock(room.locktype, room.unlockvalue);
			room.status = "wait";
			room.locktype = null;
			return new ToC_UNLOCKHYBRIDROOM() { roomCode = packet.roomCode };
		}

		private ToC_STARTHYBRIDRIDES StartHybrid(ToS_STARTHYBRIDRIDES packet)
		{
			Room room = GetRoom(packet.roomCode);
			if (room.status != "wait") throw new Refusal("该培育巢正在培育中");
			if (string.IsNullOrEmpty(packet.rideCode1) || string.IsNullOrEmpty(packet.rideCode2)) throw new Refusal("需要两只坐骑");
			Pay(room.moneyPerHybrid, room.goldPerHybrid);
			room.status = "unlocking";
			room.statusType = packet.rideCode1 + "+" + packet.rideCode2;
			room.endTime = DateTime.Now.AddSeconds(HybridSeconds);
			return new ToC_STARTHYBRIDRIDES() { roomCode = packet.roomCode, rideCode1 = packet.rideCode1, rideCode2 = packet.rideCode2 };
		}

		private ToC_INSTANTCOMPLETERIDES InstantCompleteRoom(ToS_INSTANTCOMPLETERIDES packet)
		{
			Room room = GetRoom(packet.roomCode);
			if (room.status != "unlocking") throw new Refusal("该培育巢没有在培育");
			Pay(0, Math.Max(0, packet.useGold));
			room.endTime = DateTime.Now;
			return new ToC_INSTANTCOMPLETERIDES() { roomCode = packet.roomCode, useGold = packet.useGold };
		}

		/// <summary>
		/// The result is a level-up item of the first ride ("REnn:1"), added to the items; a player
		/// who holds HybridItemMax of it gets money instead ("MONEY:n;K:REnn").
		/// </summary>
		private ToC_FINISHHYBRIDRIDES FinishHybrid(ToS_FINISHHYBRIDRIDES packet)
		{
			Room room = GetRoom(packet.roomCode);
			if (room.status != "unlocking") throw new Refusal("该培育巢没有在培育");
			if (room.endTime > DateTime.Now) throw new Refusal("培育尚未完成");
			string item = "RE" + room.statusType.Split('+')[0].Replace("RIDE", string.Empty).PadLeft(2, '0');
			int have;
			items.TryGetValue(item, out have);
			string result;
			if (have >= HybridItemMax)
			{
				money += HybridMoney;
				result = "MONEY:" + HybridMoney + ";K:" + item;
			}
			else
			{
				items[item] = have + 1;
				result = item + ":1";
			}
			room.status = "wait";
			room.statusType = null;
			return new ToC_FINISHHYBRIDRIDES() { roomCode = packet.roomCode, hybridResult = result };
		}

		/// <summary>
		/// Gives the first S/B-grade ride not yet owned.
		/// </summary>
		private string BuyGradeRide(int money_p, int gold_p)
		{
			string code = GradeRides.FirstOrDefault(ride => !rides.ContainsKey(ride));
			if (code == null) throw new Refusal("已拥有全部坐骑");
			Pay(money_p, gold_p);
			rides[code] = new P_Ride() { level = "1", evolution = "0" };
			return code;
		}

		private ToC_CHANGEOPTION ChangeOption(ToS_CHANGEOPTION packet)
		{
			if (packet.gameOptions != null)
			{
				foreach (KeyValuePair<string, string> pair in packet.gameOptions)
				{
					gameOptions[pair.Key] = pair.Value;
				}
			}
			return new ToC_CHANGEOPTION() { gameOptions = new Dictionary<string, string>(gameOptions) };
		}
	}
}
