using System;
using System.Collections.Generic;

namespace epi
{
	/// <summary>
	/// The client's copy of the game server's state, filled by EpiServer from its replies. One
	/// shared static state: lormevex.GAME_DATA and the global GAME_DATA derive from this class and
	/// add nothing, so all three names reach these members. Members that callers index without a
	/// null check start non-null; the rest stay null until a reply brings them.
	/// </summary>
	public class GAME_DATA
	{
		// user and friends
		public static GameUser localUser = new GameUser();
		/// <summary>
		/// Friends who play the game (init friendDatas), keyed by userID.
		/// </summary>
		public static Dictionary<string, GameUser> appFriendDic = new Dictionary<string, GameUser>();
		/// <summary>
		/// The platform's other friends (not playing), who can be invited.
		/// </summary>
		public static Dictionary<string, GameUser> friendDic = new Dictionary<string, GameUser>();
		/// <summary>
		/// Last week's world-ranking group (init wrLastWeekGroupDatas), keyed by userID.
		/// </summary>
		public static Dictionary<string, P_WRGroupData> wrLastWeekGroupDatas = new Dictionary<string, P_WRGroupData>();
		public static Dictionary<string, ToC_DETAILFRIENDDATA> champFriendDatas = new Dictionary<string, ToC_DETAILFRIENDDATA>();
		public static Dictionary<string, ToC_DETAILFRIENDDATA> classicFriendDatas = new Dictionary<string, ToC_DETAILFRIENDDATA>();

		// init
		public static string rcmClientVer;
		public static string rcmClientMsg;
		public static Dictionary<string, string> textDatas = new Dictionary<string, string>();
		public static Dictionary<string, string> lastOptions = new Dictionary<string, string>();
		public static Dictionary<string, string> gameOptions;
		public static Dictionary<string, string> initOptions;
		public static int totalPetSlot = 1;
		public static string[] noticeMsg;
		public static Dictionary<string, P_MissionData> missionDatas = new Dictionary<string, P_MissionData>();
		public static Dictionary<string, int> EventDatas = new Dictionary<string, int>();
		public static Dictionary<string, string> statDatas = new Dictionary<string, string>()
		{
			{ "PLAY", "0" }, { "DIST", "0" }, { "BEAT", "0" }, { "MONEY", "0" },
		};
		public static string couponURL;
		public static string eventButton;
		public static P_Advertisement advertisement;
		public static string resetRecordMsg;
		public static string wrResetRecordMsg;
		/// <summary>
		/// Seconds from resetLeftDate to the weekly ranking reset (init resetRecordTime /
		/// wrResetRecordTime).
		/// </summary>
		public static int resetRecordTime;
		public static int wrResetRecordTime;
		public static DateTime resetLeftDate = DateTime.Now;
		public static string tryCode;
		public static string[] dtrp;
		public static string outBillingURL;
		public static string valvotoGUID;
		public static string wrInfoURL;
		public static bool isThanksGivingMonster;
		public static int msgCount;

		// every reply (the C_ part)
		public static int rewardBoxCount;
		// null until a reply brings the server's events (the lobby hides the events button till then)
		public static Dictionary<string, Dictionary<string, string>> eventDatas;
		public static List<P_Message> notifyMsgList = new List<P_Message>();
		public static Dictionary<string, P_Message> systemAlertList;
		public static P_ActionPopup actionPopup;
		public static P_PromotionPopup specialProduct;
		public static string luckyPotion = "EMPTY";
		/// <summary>
		/// When the next life comes (C_PlayerDatas "LIFETICK").
		/// </summary>
		public static DateTime lifeTickDate = DateTime.MinValue;
		/// <summary>
		/// The server's totals (C_PlayerDatas: MONEY, GOLD, ...), pets (C_PetDatas) and rides
		/// (C_RideDatas) of the last reply that held them; PlayerInfo.RefreshFromServerDatas brings
		/// them to the phone.
		/// </summary>
		public static Dictionary<string, string> playerDatas;
		public static Dictionary<string, P_Pet> petDatas;
		public static Dictionary<string, P_Ride> rideDatas;

		// playgame / finishgame
		public static string usingItems;
		public static string gameNotice;
		public static string[] playOptions;
		public static P_PlayGameAdv[] advList;
		public static P_PromotionPopup promotionPopup;
		public static bool isBest;

		// shop results
		public static string lastLevelUpCode;
		public static string lastEvolCode;
		public static List<string> sendedGiftIdList;
		public static List<string> cpMarketDatas;

		// messages and invites
		public static List<MsgData> messageList = new List<MsgData>();
		/// <summary>
		/// When a life can be sent again to each friend (friendDatas nmls / sendmessage
		/// nextSendLifeTime), keyed by userID.
		/// </summary>
		public static Dictionary<string, DateTime> sendLifeDates = new Dictionary<string, DateTime>();
		public static string inviteFriendText;
		public static string invitePopupText;
		public static Dictionary<string, string> inviteRecommandDatas;
		public static int invitedCount;

		// WR point box (CP market)
		public static string cpMarket_title;
		public static string cpMarket_imgURL;
		public static string cpMarket_info;
		public static int cpMarket_myCP;
		public static int cpMarket_needCP;
		public static int cpMarket_openedIndex;
		public static string[] cpMarket_openedProductList;
		public static P_ActionPopup[] cpMarket_popups;

		// rune stones
		public static Dictionary<string, P_RuneStoneData> runeStoneDatas = new Dictionary<string, P_RuneStoneData>();
		public static Dictionary<string, int> runeStoneBook = new Dictionary<string, int>();
		public static Dictionary<string, RuneStoneZoneData> runeStoneZones = new Dictionary<string, RuneStoneZoneData>();
		/// <summary>
		/// Experience thresholds of rune-stone levels 1 to 40 (no reply carries them).
		/// </summary>
		public static int[] runeStoneExpGuids = MakeRuneStoneExpGuids();
		/// <summary>
		/// The share of a material stone's experience kept, keyed "EXPRATE_" + the end of its type.
		/// </summary>
		public static Dictionary<string, float> runeStoneExpDownRates = new Dictionary<string, float>()
		{
			{ "EXPRATE_1", 1f }, { "EXPRATE_2", 1f }, { "EXPRATE_3", 1f },
		};
		/// <summary>
		/// The rune-stone book pages shown: entry n holds letter n ("A".."F") when open.
		/// </summary>
		public static string[] runeStoneUnlockDatas = new string[] { "A", "B", "C", "D", "E", "F" };
		/// <summary>
		/// Seconds of exploration one gold skips, and the seconds left under which it ends free.
		/// </summary>
		public static int runeStoneCashSec = 600;
		public static int runeStoneCompelableSec = 0;
		public static string runeStoneGetId;
		public static string runeStoneGetId_powerStone;
		public static string titleTextRuneStone = string.Empty;

		// hybrids
		public static Dictionary<string, HybridRoomData> hybridRooms = new Dictionary<string, HybridRoomData>();
		public static int hybridCashSec = 600;
		public static int hybridCompelableSec = 0;
		public static string hybridResultCode;
		public static string boughtSGradeRideCode;
		public static string boughtBGradeRideCode;
		public static string titleTextHybridization = string.Empty;

		private static int[] MakeRuneStoneExpGuids()
		{
			int[] guids = new int[40];
			for (int i = 0; i < guids.Length; i++)
			{
				guids[i] = 50 * i * (i + 1);
			}
			return guids;
		}

		public static void SetGameOptions(string key_p, string value_p)
		{
			if (gameOptions == null)
			{
				gameOptions = new Dictionary<string, string>();
			}
			gameOptions[key_p] = value_p;
		}

		/// <summary>
		/// The local user, a playing friend or another friend with this id; null if none.
		/// </summary>
		public static GameUser getUser(string userId_p)
		{
			if (localUser.userID == userId_p)
			{
				return localUser;
			}
			GameUser user;
			if (appFriendDic.TryGetValue(userId_p, out user))
			{
				return user;
			}
			if (friendDic.TryGetValue(userId_p, out user))
			{
				return user;
			}
			return null;
		}

		/// <summary>
		/// Playing friends and the local user, best weekly score first.
		/// </summary>
		public static List<GameUser> getFriendRanking()
		{
			List<GameUser> list = getFriendRankingWithoutMe();
			list.Add(localUser);
			list.Sort((a, b) => b.weekScore.CompareTo(a.weekScore));
			return list;
		}

		public static List<GameUser> getFriendRankingWithoutMe()
		{
			List<GameUser> list = new List<GameUser>(appFriendDic.Values);
			list.Sort((a, b) => b.weekScore.CompareTo(a.weekScore));
			return list;
		}

		/// <summary>
		/// The friends who do not play yet, by nickname, for the invite list.
		/// </summary>
		public static List<GameUser> getSortedFriendList()
		{
			List<GameUser> list = new List<GameUser>(friendDic.Values);
			list.Sort((a, b) => string.CompareOrdinal(a.nickname, b.nickname));
			return list;
		}

		/// <summary>
		/// Playing friends and the local user, best score of last week first.
		/// </summary>
		public static List<GameUser> getFriendLastRanking()
		{
			List<GameUser> list = new List<GameUser>(appFriendDic.Values);
			list.Add(localUser);
			list.Sort((a, b) => b.myLastWeekScore.CompareTo(a.myLastWeekScore));
			return list;
		}

		/// <summary>
		/// Last week's world-ranking group, in its rank order.
		/// </summary>
		public static List<GameUser> getFriendLastRankingWr()
		{
			List<GameUser> list = new List<GameUser>();
			List<P_WRGroupData> datas = new List<P_WRGroupData>();
			foreach (string key in wrLastWeekGroupDatas.Keys)
			{
				P_WRGroupData data = wrLastWeekGroupDatas[key];
				GameUser user = new GameUser();
				user.userID = key;
				user.nickname = data.nickname;
				user.image_url = data.picture;
				user.rank = data.lwrank;
				user.myLastWeekScore = data.lwscr;
				user.myLastWeekOpts = data.lwopts;
				list.Add(user);
			}
			list.Sort((a, b) => a.rank.CompareTo(b.rank));
			return list;
		}

		/// <summary>
		/// Seconds until the next life comes; 0 when it is due.
		/// </summary>
		public static int getLifeTick()
		{
			return LeftSeconds(lifeTickDate);
		}

		/// <summary>
		/// Seconds until a life can be sent to this friend again; 0 when it can.
		/// </summary>
		public static int getLifeTick(string userId_p)
		{
			DateTime date;
			if (userId_p != null && sendLifeDates.TryGetValue(userId_p, out date))
			{
				return LeftSeconds(date);
			}
			return 0;
		}

		public static int getResetLeftTime()
		{
			return resetRecordTime - (int)(DateTime.Now - resetLeftDate).TotalSeconds;
		}

		public static int getWrResetLeftTime()
		{
			return wrResetRecordTime - (int)(DateTime.Now - resetLeftDate).TotalSeconds;
		}

		private static int LeftSeconds(DateTime date_p)
		{
			double left = (date_p - DateTime.Now).TotalSeconds;
			return left > 0 ? (int)Math.Ceiling(left) : 0;
		}
	}
}
