/*
 * Unity singleton that runs every request to the game server as a Post coroutine and stores each
 * reply's data in epi.GAME_DATA. The session forms in order: serverStart stores the auth address,
 * Login stores the user id, access token and game address, and only then do game packets built by
 * Packet<T> carry valid credentials to GameUrl. Send wraps Post for game commands. Post screens
 * out transport errors, unreadable replies, errAct replies and restarts, so a reply callback sees
 * only good replies. Send then applies the shared C_ blocks, then the command's own handler, then
 * reports completion. InitLogin stops pending requests and clears the token and addresses, so a
 * new login rebuilds them in the same order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The game server client. Each call posts its ToS_* packet as JSON (form field "data") to the
/// server, reads the ToC_* reply into epi.GAME_DATA and reports through the events with the ids
/// NetworkManager.OnServerReqComplete switches on. A reply holding errAct is an error and goes to
/// onServerReqError with errAct as the code; a failed request goes there with code 0. The server
/// starts at serverUrl; the check, start and auth replies name the next addresses.
/// </summary>
public class EpiServer : MonoBehaviour
{
	/// <summary>
	/// The game server's address; the host sets it when it starts the server.
	/// </summary>
	public static string serverUrl = "http://127.0.0.1:8090/";

	/// <summary>
	/// Backing field for the lazily created instance.
	/// </summary>
	private static EpiServer _instance;
	public static EpiServer instance
	{
		get
		{
			// Unity's overloaded null check is also true for a destroyed object, so a destroyed
			// server object is replaced by a new one whose session fields start empty.
			// DontDestroyOnLoad keeps the object, and the coroutines it runs, alive across scene
			// loads.
			if (_instance == null)
			{
				GameObject go = new GameObject("EpiServer");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<EpiServer>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Receives the callback id of each request that finished, such as "AUTH" or "BUYITEM".
	/// </summary>
	public event Action<string> onServerReqComplete;
	/// <summary>
	/// Arguments are callback id, message, error code, and a fourth value that Error always passes
	/// as 0.
	/// </summary>
	public event Action<string, string, int, int> onServerReqError;
	/// <summary>
	/// Raised with the check reply's MODE, MSG and URL; this success path never raises
	/// onServerReqComplete.
	/// </summary>
	public event Action<int, string, string> onServerCheck;
	public event Action<CyronexGateData> onServerCheckForCyronexGate;
	/// <summary>
	/// Arguments are notice mode (0, 1 or 2, set by serverStart), notice message, ccs and notice
	/// URL.
	/// </summary>
	public event Action<int, string, string, string> onServerStart;
	/// <summary>
	/// Only State raises this, and always with TextDatas.LOADING.
	/// </summary>
	public event Action<string> onServerState;

	/// <summary>
	/// Sent as clientVersion in the START and AUTH packets.
	/// </summary>
	public string _clientVer = "2.1";
	public string clientVer
	{
		get { return _clientVer; }
	}

	/// <summary>
	/// Set by each buy-pet reply to its comma-separated codes, or to null when the reply names
	/// none.
	/// </summary>
	public string[] lastUnlockedPetCodes;
	public string successedCombinePetId;
	/// <summary>
	/// Overwritten by each successful payment reply with the gold it added.
	/// </summary>
	public int purchasedGold;

	/// <summary>
	/// Set when the platform login calls back; Packet&lt;T&gt; puts it into every game packet.
	/// InitLogin leaves it set.
	/// </summary>
	private string _userId;
	/// <summary>
	/// Comes from the auth reply; it stays null before auth and after InitLogin, so game packets
	/// carry no token then.
	/// </summary>
	private string _accessToken;
	private string _authUrl;
	private string _gameUrl;
	/// <summary>
	/// Remembered by sendStart so that sendFinish reports the same mode; it is null if no run was
	/// started.
	/// </summary>
	private string _playMode;
	/// <summary>
	/// Set from the init reply; sendFinish compares against it to decide isBest.
	/// </summary>
	private int _bestScore;
	/// <summary>
	/// Product ids paid on the platform but not yet confirmed by the server. An id is added before
	/// the payment post and removed only on a successful reply, so an error or a stopped coroutine
	/// leaves it listed.
	/// </summary>
	private List<string> _purchasedList = new List<string>();

	static EpiServer()
	{
		// ToC_INIT.rcmClientVer is a float; LitJson reads numbers as double or int.
		JsonMapper.RegisterImporter<double, float>(delegate(double value) { return (float)value; });
		// RegisterImporter is global to LitJson, so this int and double to float conversion
		// applies to every ToObject call in the program.
		JsonMapper.RegisterImporter<int, float>(delegate(int value) { return (float)value; });
	}

	private string AuthUrl
	{
		// Falls back to serverUrl + "auth" while _authUrl is null or empty, which is the case
		// until a start reply names an address and again after InitLogin.
		get { return string.IsNullOrEmpty(_authUrl) ? serverUrl + "auth" : _authUrl; }
	}

	private string GameUrl
	{
		// Falls back to serverUrl + "game" until an auth reply names an address; an empty gameUrl
		// in that reply also falls back.
		get { return string.IsNullOrEmpty(_gameUrl) ? serverUrl + "game" : _gameUrl; }
	}

	// ---------------------------------------------------------------- start and login

	public void serverCheck()
	{
		// Shows the loading label before the request. Only a failure reaches the error event,
		// under the id "CHECK"; success goes to onServerCheck alone.
		State();
		StartCoroutine(Post(serverUrl + "check", "{\"cmd\":\"check\"}", "CHECK", delegate(string text, JsonData jd)
		{
			ToC_CHECK check = JsonMapper.ToObject<ToC_CHECK>(text);
			if (onServerCheck != null) onServerCheck(check.MODE, check.MSG, check.URL);
		}));
	}

	public void serverCheckForCyronexGate()
	{
		// Same check request, but without the loading label; the reply's URL is put under the
		// "start" key of the gate data's game_domain.
		StartCoroutine(Post(serverUrl + "check", "{\"cmd\":\"check\"}", "CHECK", delegate(string text, JsonData jd)
		{
			ToC_CHECK check = JsonMapper.ToObject<ToC_CHECK>(text);
			CyronexGateData data = new CyronexGateData();
			data.game_domain["start"] = check.URL;
			if (onServerCheckForCyronexGate != null) onServerCheckForCyronexGate(data);
		}));
	}

	public void serverStart(string url)
	{
		State();
		ToS_START packet = new ToS_START();
		packet.cmd = "start";
		packet.clientVersion = _clientVer;
		// An empty or null url posts to serverUrl + "start". The packet is built by hand, not with
		// Packet<T>, because no user id or token exists yet.
		StartCoroutine(Post(string.IsNullOrEmpty(url) ? serverUrl + "start" : url, JsonMapper.ToJson(packet), "START", delegate(string text, JsonData jd)
		{
			ToC_START reply = JsonMapper.ToObject<ToC_START>(text);
			// Later logins use this address; a null or empty value makes AuthUrl fall back.
			_authUrl = reply.authUrl;
			int noticeMode = 0;
			// Maps the notice word to a number: "alert" gives 1, "popup" gives 2, and anything
			// else, including null, gives 0.
			if (reply.noticeMode == "alert") noticeMode = 1;
			else if (reply.noticeMode == "popup") noticeMode = 2;
			if (onServerStart != null) onServerStart(noticeMode, reply.noticeMsg, reply.ccs, reply.noticeUrl);
		}));
	}

	public void AutoLogin()
	{
		// Automatic login and the platform login both take the same Login path.
		Login();
	}

	public void kakaoLogin()
	{
		Login();
	}

	/// <summary>
	/// Platform sign-in ("kakao_login"), then auth ("AUTH"). A failed auth reports
	/// "kakao_loginCekck", which shows the login buttons again. After the auth the life tick is
	/// asked for: its reply, like every game reply, carries the player's server state (rune
	/// stones, zones, hybrid rooms, prices), which this build's start gets from no init.
	/// </summary>
	private void Login()
	{
		// Everything after this runs only when the platform login calls its delegate; this method
		// reports no failure of that login itself.
		State();
		PandoraManager.instance.login(delegate(string userId, string token)
		{
			_userId = userId;
			// Reported before auth is posted, so listeners see "kakao_login" even if auth then
			// fails under "kakao_loginCekck".
			Complete("kakao_login");

			ToS_AUTH packet = new ToS_AUTH();
			packet.cmd = "auth";
			packet.userId = userId;
			packet.kakaoToken = token;
			packet.clientVersion = _clientVer;
			// The auth packet sends an empty friend list and empty device, MAC and app fields;
			// only the OS description comes from the device.
			packet.friends = new string[0];
			packet.deviceName = string.Empty;
			packet.osInfo = SystemInfo.operatingSystem;
			packet.macAddress = string.Empty;
			packet.appId = string.Empty;
			packet.osId = "android";
			// Auth goes through Post directly, not Send, so ApplyCommon never runs on the auth
			// reply.
			StartCoroutine(Post(AuthUrl, JsonMapper.ToJson(packet), "kakao_loginCekck", delegate(string text, JsonData jd)
			{
				ToC_AUTH reply = JsonMapper.ToObject<ToC_AUTH>(text);
				// The token and game address are stored before "AUTH" is reported, so AUTH
				// listeners that send game packets already reach GameUrl with credentials.
				_accessToken = reply.accessToken;
				_gameUrl = reply.gameUrl;
				epi.GAME_DATA.localUser.userID = _userId;
				Complete("AUTH");
				// The life tick reply is the first game reply after login, and its ApplyCommon
				// fills in the player's server state.
				checkLifeTick();
			}));
		});
	}

	/// <summary>
	/// Forgets the session before the game reloads its first scene.
	/// </summary>
	public void InitLogin()
	{
		// Stops every pending Post, so replies in flight raise neither completion nor error.
		// _userId, _bestScore, _playMode and the purchased list are kept.
		StopAllCoroutines();
		_accessToken = null;
		_authUrl = null;
		_gameUrl = null;
	}

	public void kakaoLogout()
	{
		// Reports "kakao_logout" only after the session has been cleared; kakaoUnregister reports
		// nothing.
		PandoraManager.instance.logout();
		InitLogin();
		Complete("kakao_logout");
	}

	public void kakaoUnregister()
	{
		PandoraManager.instance.unregister();
		InitLogin();
	}

	public void unregister()
	{
		// The reply has no handler of its own, so only its common C_ blocks are applied before
		// "REMOVEDATA" is reported.
		Send(Packet<ToS_REMOVEDATA>("removedata"), "REMOVEDATA", delegate(ToC_REMOVEDATA reply, JsonData jd) { });
	}

	public void goMarket()
	{
		PandoraManager.instance.goMarket();
	}

	public void goReview()
	{
		PandoraManager.instance.goReview();
	}

	public void sendInit()
	{
		ToS_INIT packet = Packet<ToS_INIT>("init");
		packet.deviceToken = string.Empty;
		// PlayerPrefs.GetString returns an empty string when the key was never saved.
		packet.wrNickname = PlayerPrefs.GetString("UsingPlayerNick");
		packet.wrPicture = string.Empty;
		packet.eventParams = string.Empty;
		Send(packet, "INIT", delegate(ToC_INIT reply, JsonData jd)
		{
			// The float is stored as text, e.g. 2.1f becomes "2.1".
			epi.GAME_DATA.rcmClientVer = reply.rcmClientVer.ToString();
			epi.GAME_DATA.rcmClientMsg = reply.rcmClientMsg;
			// Fields guarded like this keep their previous values when the reply omits them;
			// unguarded fields such as gameOptions are overwritten even with null.
			if (reply.textDatas != null) epi.GAME_DATA.textDatas = reply.textDatas;
			if (reply.lastOptions != null) epi.GAME_DATA.lastOptions = reply.lastOptions;
			epi.GAME_DATA.gameOptions = reply.gameOptions;
			epi.GAME_DATA.initOptions = reply.initOptions;
			epi.GAME_DATA.totalPetSlot = reply.totalPetSlot;
			epi.GAME_DATA.msgCount = reply.messageCount;
			epi.GAME_DATA.noticeMsg = reply.noticeMsg;
			if (reply.todayMissionDatas != null) epi.GAME_DATA.missionDatas = reply.todayMissionDatas;
			if (reply.eventDatas != null) epi.GAME_DATA.EventDatas = reply.eventDatas;
			SetStatDatas(reply.statDatas);
			epi.GAME_DATA.couponURL = reply.couponUrl;
			epi.GAME_DATA.eventButton = reply.eventButton;
			epi.GAME_DATA.advertisement = reply.advertisement;
			// Records the local time the init reply arrived, next to the reset times that come
			// with it.
			epi.GAME_DATA.resetLeftDate = DateTime.Now;
			epi.GAME_DATA.resetRecordTime = reply.resetRecordTime;
			epi.GAME_DATA.resetRecordMsg = reply.resetRecordMsg;
			epi.GAME_DATA.wrResetRecordTime = reply.wrResetRecordTime;
			epi.GAME_DATA.wrResetRecordMsg = reply.wrResetRecordMsg;
			if (reply.wrLastWeekGroupDatas != null) epi.GAME_DATA.wrLastWeekGroupDatas = reply.wrLastWeekGroupDatas;

			epi.GameUser me = epi.GAME_DATA.localUser;
			me.userID = _userId;
			// Uses the NICKNAME option when gameOptions has one; otherwise the user id stands in
			// as the nickname.
			me.nickname = reply.gameOptions != null && reply.gameOptions.ContainsKey("NICKNAME") ? reply.gameOptions["NICKNAME"] : _userId;
			me.weekScore = reply.weekScore;
			me.weekOptionsList = OptionsList(reply.weekOpts);
			me.myLastWeekScore = reply.myLastWeekScore;
			me.myLastWeekOpts = reply.myLastWeekOpts;
			_bestScore = reply.bestScore;

			// Cleared first so friends missing from this reply disappear; SetFriends then creates
			// a new GameUser for each friend listed.
			epi.GAME_DATA.appFriendDic.Clear();
			SetFriends(reply.friendDatas);
		});
	}

	public void sendAgree()
	{
		Send(Packet<ToS_AGREE>("agree"), "AGREE", delegate(ToC_AGREE reply, JsonData jd) { });
	}

	// ---------------------------------------------------------------- runs

	public void sendStart(string charCode, string rideCode, string pet, string pet2, string mode, string relayChar)
	{
		ToS_PLAYGAME packet = Packet<ToS_PLAYGAME>("playgame");
		packet.mode = mode;
		packet.characterCode = charCode;
		packet.rideCode = rideCode;
		packet.petId = pet;
		packet.petId2 = pet2;
		packet.relayChar = relayChar;
		// Stored before the request is sent, so a failed start still changes the mode that
		// sendFinish reports.
		_playMode = mode;
		Send(packet, "START", delegate(ToC_PLAYGAME reply, JsonData jd)
		{
			// These four values are replaced unconditionally, even when the reply leaves them
			// null.
			epi.GAME_DATA.usingItems = reply.playItems;
			epi.GAME_DATA.gameNotice = reply.gameNotice;
			epi.GAME_DATA.playOptions = reply.playOptions;
			epi.GAME_DATA.advList = reply.advList;
		});
	}

	public void sendFinish(int totalScore, int distance, int money, int optionScore, string missionProgress, int passedFriendsNum, string relayChar, Dictionary<string, string> ext, string log)
	{
		ToS_FINISHGAME packet = Packet<ToS_FINISHGAME>("finishgame");
		packet.mode = _playMode;
		packet.playScore = totalScore;
		packet.playDistance = distance;
		packet.playMoney = money;
		packet.optScore = optionScore;
		packet.missionProgress = missionProgress;
		packet.beatCount = passedFriendsNum;
		packet.relayChar = relayChar;
		packet.ext = ext;
		packet.playData = log;
		packet.sCode = string.Empty;
		Send(packet, "FINISH", delegate(ToC_FINISHGAME reply, JsonData jd)
		{
			epi.GAME_DATA.promotionPopup = reply.promotion;
			// isBest is set only when the new best is strictly higher than the stored one.
			// Example: stored 1200, reply 1500 gives isBest true and stores 1500; a reply of 1200
			// gives false and nothing changes.
			epi.GAME_DATA.isBest = reply.bestScore > _bestScore;
			if (reply.bestScore > _bestScore) _bestScore = reply.bestScore;
			epi.GAME_DATA.localUser.weekScore = reply.weekScore;
			epi.GAME_DATA.localUser.weekOptionsList = OptionsList(reply.weekOpts);
			epi.GAME_DATA.msgCount = reply.messageCount;
			if (reply.todayMissionDatas != null) epi.GAME_DATA.missionDatas = reply.todayMissionDatas;
			SetStatDatas(reply.statDatas);
			// Unlike init, the friend list is not cleared, so updated friends are merged into the
			// existing entries.
			SetFriends(reply.updatedFriendDatas);
		});
	}

	public void checkLifeTick()
	{
		// The next life time reaches epi.GAME_DATA through the LIFETICK entry in C_PlayerDatas,
		// which ApplyCommon reads.
		Send(Packet<ToS_LIFETICK>("lifetick"), "LIFETICK", delegate(ToC_LIFETICK reply, JsonData jd) { });
	}

	// ---------------------------------------------------------------- shop

	public void buyLife(int count)
	{
		ToS_BUYLIFE packet = Packet<ToS_BUYLIFE>("buylife");
		packet.lifeCount = count;
		Send(packet, "BUYLIFE", delegate(ToC_BUYLIFE reply, JsonData jd) { });
	}

	public void buyCoin(int count)
	{
		ToS_BUYMONEY packet = Packet<ToS_BUYMONEY>("buymoney");
		packet.moneyCount = count;
		Send(packet, "BUYCOIN", delegate(ToC_BUYMONEY reply, JsonData jd) { });
	}

	public void sendBuyItem(string itemCode)
	{
		ToS_BUYITEM packet = Packet<ToS_BUYITEM>("buyitem");
		packet.itemCode = itemCode;
		Send(packet, "BUYITEM", delegate(ToC_BUYITEM reply, JsonData jd) { });
	}

	public void sendBuyLuckyPotion()
	{
		Send(Packet<ToS_BUYLUCKYPOTION>("buyluckypotion"), "BUYLUCKYPOTION", delegate(ToC_BUYLUCKYPOTION reply, JsonData jd) { });
	}

	public void sendCharacterUnlock(string code)
	{
		ToS_CHARACTERUNLOCK packet = Packet<ToS_CHARACTERUNLOCK>("characterunlock");
		packet.characterCode = code;
		Send(packet, "UNLOCK_CHARACTER", delegate(ToC_CHARACTERUNLOCK reply, JsonData jd) { });
	}

	public void sendCharacterLevelUp(string code)
	{
		ToS_CHARACTERLEVELUP packet = Packet<ToS_CHARACTERLEVELUP>("characterlevelup");
		packet.characterCode = code;
		// Character and ride level-ups share the callback id "BUYLEVELUP"; each stores its code in
		// lastLevelUpCode.
		Send(packet, "BUYLEVELUP", delegate(ToC_CHARACTERLEVELUP reply, JsonData jd)
		{
			epi.GAME_DATA.lastLevelUpCode = reply.characterCode;
		});
	}

	public void sendRideUnlock(string code)
	{
		ToS_RIDEUNLOCK packet = Packet<ToS_RIDEUNLOCK>("rideunlock");
		packet.rideCode = code;
		Send(packet, "UNLOCK_RIDE", delegate(ToC_RIDEUNLOCK reply, JsonData jd) { });
	}

	public void sendRideLevelUp(string code, int useGold)
	{
		ToS_RIDELEVELUP packet = Packet<ToS_RIDELEVELUP>("ridelevelup");
		packet.rideCode = code;
		packet.useGold = useGold;
		Send(packet, "BUYLEVELUP", delegate(ToC_RIDELEVELUP reply, JsonData jd)
		{
			epi.GAME_DATA.lastLevelUpCode = reply.rideCode;
		});
	}

	public void sendRideEvolution(string code)
	{
		ToS_RIDEEVOLUTION packet = Packet<ToS_RIDEEVOLUTION>("rideevolution");
		packet.rideCode = code;
		Send(packet, "BUYEVOLUTION", delegate(ToC_RIDEEVOLUTION reply, JsonData jd)
		{
			epi.GAME_DATA.lastEvolCode = reply.rideCode;
		});
	}

	/// <summary>
	/// type: null (one normal pet), "SET10", "PRM", "SET10:PRM", "BST", "SPOINT" or "APOINT".
	/// </summary>
	public void sendPetUnlock(string type)
	{
		ToS_BUYPET packet = Packet<ToS_BUYPET>("buypet");
		// A null type is sent as an empty string, which the summary above calls one normal pet.
		packet.type = type ?? string.Empty;
		Send(packet, "UNLOCK_PET", delegate(ToC_BUYPET reply, JsonData jd)
		{
			// Example: newPetId "a,b" gives two codes; an empty or null value gives null, not an
			// empty array.
			lastUnlockedPetCodes = string.IsNullOrEmpty(reply.newPetId) ? null : reply.newPetId.Split(',');
		});
	}

	public void sendAddPetSlot()
	{
		Send(Packet<ToS_ADDPETSLOT>("addpetslot"), "ADDPETSLOT", delegate(ToC_ADDPETSLOT reply, JsonData jd)
		{
			epi.GAME_DATA.totalPetSlot = reply.totalPetSlot;
		});
	}

	public void sendCombinePet(string mainPetId, string materialPetId, string useItem)
	{
		ToS_COMBINEPET packet = Packet<ToS_COMBINEPET>("combinepet");
		packet.mainPetId = mainPetId;
		packet.materialPetId = materialPetId;
		packet.useItem = useItem;
		Send(packet, "COMBINEPET", delegate(ToC_COMBINEPET reply, JsonData jd)
		{
			// Overwritten by each combine reply, with whatever newPetId holds.
			successedCombinePetId = reply.newPetId;
		});
	}

	public void sendCollectPetProduct(string petId)
	{
		ToS_COLLECTPETPRODUCT packet = Packet<ToS_COLLECTPETPRODUCT>("collectpetproduct");
		packet.petId = petId;
		Send(packet, "COLLECTPETPRODUCT", delegate(ToC_COLLECTPETPRODUCT reply, JsonData jd) { });
	}

	public void sendBuySGradeRide()
	{
		Send(Packet<ToS_BUY_SGRADE_RIDE>("buy_sgrade_ride"), "BUYSGRADERIDE", delegate(ToC_BUY_SGRADE_RIDE reply, JsonData jd)
		{
			epi.GAME_DATA.boughtSGradeRideCode = reply.rideCode;
		});
	}

	public void sendBuyBGradeRide()
	{
		Send(Packet<ToS_BUY_BGRADE_RIDE>("buy_bgrade_ride"), "BUYBGRADERIDE", delegate(ToC_BUY_BGRADE_RIDE reply, JsonData jd)
		{
			epi.GAME_DATA.boughtBGradeRideCode = reply.rideCode;
		});
	}

	// ---------------------------------------------------------------- payment

	public void buyItemByID(string productId)
	{
		Pay(productId, null, null);
	}

	public void buySetItemByID(string productId, string setItemCode)
	{
		Pay(productId, setItemCode, null);
	}

	public void giftItem(string productId, string targetUserId)
	{
		Pay(productId, null, targetUserId);
	}

	/// <summary>
	/// Products paid for whose payment never reached the server.
	/// </summary>
	public List<string> getPuchasedList()
	{
		// Returns a copy, so callers cannot change the pending list.
		return new List<string>(_purchasedList);
	}

	/// <summary>
	/// The platform takes the payment (an unpaid one ends in PandoraManager.onPurchaseFail), then
	/// the payment packet tells the server; transactionData holds the set item code and the gift
	/// receiver as "SET:code|GIFT:userId".
	/// </summary>
	private void Pay(string productId, string setItemCode, string giftUserId)
	{
		// The server step runs only if the platform purchase calls this delegate.
		PandoraManager.instance.purchase(productId, delegate(string signedData, string signature)
		{
			ToS_PAYMENT packet = Packet<ToS_PAYMENT>("payment");
			packet.signedData = signedData;
			packet.signature = signature;
			// A null part concatenates as empty text; e.g. set code "S1" with no gift gives
			// "SET:S1|GIFT:".
			packet.transactionData = "SET:" + setItemCode + "|GIFT:" + giftUserId;
			_purchasedList.Add(productId);
			Send(packet, "PAYMENT", delegate(ToC_PAYMENT reply, JsonData jd)
			{
				// Removes one matching entry, so a product bought twice stays listed until both
				// payments succeed.
				_purchasedList.Remove(productId);
				purchasedGold = reply.addedGold;
				// Example: "u1,u2" gives a two-entry list; an empty or null value gives null.
				epi.GAME_DATA.sendedGiftIdList = string.IsNullOrEmpty(reply.giftToIdList) ? null : new List<string>(reply.giftToIdList.Split(','));
			});
		});
	}

	// ---------------------------------------------------------------- friends and messages

	public void inviteFriend(string userId)
	{
		ToS_INVITEFRIEND packet = Packet<ToS_INVITEFRIEND>("invitefriend");
		packet.friendId = userId;
		// The ToC_INVITEFREIND type is used as it stands in this callback.
		Send(packet, "INVITEFRIEND", delegate(ToC_INVITEFREIND reply, JsonData jd)
		{
			epi.GAME_DATA.invitedCount = reply.invitedCount;
			if (reply.invitePopupText != null) epi.GAME_DATA.invitePopupText = reply.invitePopupText;
			epi.GameUser user = epi.GAME_DATA.getUser(userId);
			// Sets the flag only for a user that getUser finds; an unknown id changes nothing
			// beyond the counts.
			if (user != null) user.isInvited = true;
		});
	}

	public void getInvitedList()
	{
		Send(Packet<ToS_INVITEDLIST>("invitedlist"), "INVITEDLIST", delegate(ToC_INVITEDLIST reply, JsonData jd)
		{
			// These text fields are overwritten even when null, unlike inviteFriend, which keeps
			// the previous popup text.
			epi.GAME_DATA.invitedCount = reply.invitedCount;
			epi.GAME_DATA.inviteFriendText = reply.inviteFriendText;
			epi.GAME_DATA.invitePopupText = reply.invitePopupText;
			epi.GAME_DATA.inviteRecommandDatas = reply.recommendationDatas;
			if (reply.invitedList != null)
			{
				// Invited flags are only ever set here, never cleared, and ids that getUser does
				// not know are skipped.
				for (int i = 0; i < reply.invitedList.Length; i++)
				{
					epi.GameUser user = epi.GAME_DATA.getUser(reply.invitedList[i]);
					if (user != null) user.isInvited = true;
				}
			}
		});
	}

	public void sendLife(string userId)
	{
		// Both message types go through SendMessage and report the same id, "SENDLIFE".
		SendMessage(userId, "LIFE");
	}

	public void winSendLife(string userId)
	{
		SendMessage(userId, "WIN");
	}

	private void SendMessage(string userId, string type)
	{
		ToS_SENDMESSAGE packet = Packet<ToS_SENDMESSAGE>("sendmessage");
		packet.friendId = userId;
		packet.type = type;
		Send(packet, "SENDLIFE", delegate(ToC_SENDMESSAGE reply, JsonData jd)
		{
			// The reply gives seconds until the next send; e.g. 3600 makes the next send to that
			// friend available one hour after now.
			epi.GAME_DATA.sendLifeDates[userId] = DateTime.Now.AddSeconds(reply.nextSendLifeTime);
		});
	}

	public void getMessages()
	{
		Send(Packet<ToS_MESSAGELIST>("messagelist"), "LIFEMSGLIST", delegate(ToC_MESSAGELIST reply, JsonData jd)
		{
			// The list is rebuilt from scratch; a reply without messages leaves it empty.
			epi.GAME_DATA.messageList.Clear();
			if (reply.messages != null)
			{
				foreach (string code in reply.messages.Keys)
				{
					epi.MsgData msg = new epi.MsgData();
					msg.orgMsg = code;
					msg.type = reply.messages[code].type;
					msg.textMsg = reply.messages[code].text;
					// The sender id is the text before the first ':' in the message code; e.g.
					// "u7:15" looks up "u7", and the user may be null.
					msg.userData = epi.GAME_DATA.getUser(code.Split(':')[0]);
					epi.GAME_DATA.messageList.Add(msg);
				}
			}
			// The count follows the list just built, replacing any count from init or finish.
			epi.GAME_DATA.msgCount = epi.GAME_DATA.messageList.Count;
		});
	}

	/// <summary>
	/// msgCode: one message's code, or "ALL".
	/// </summary>
	public void acceptLife(string msgCode)
	{
		ToS_ACCEPTMESSAGE packet = Packet<ToS_ACCEPTMESSAGE>("acceptmessage");
		packet.msgCode = msgCode;
		Send(packet, "ACCEPTLIFE", delegate(ToC_ACCEPTMESSAGE reply, JsonData jd) { });
	}

	public void sendMessageBlock(bool isBlock)
	{
		ToS_MSGBLOCKTOGGLE packet = Packet<ToS_MSGBLOCKTOGGLE>("msgblocktoggle");
		// The server takes the flag as "Y" or "N".
		packet.msgBlock = isBlock ? "Y" : "N";
		Send(packet, "MESSAGE_BLOCK", delegate(ToC_MSGBLOCKTOGGLE reply, JsonData jd) { });
	}

	/// <summary>
	/// type: "CHAMPIONSHIP" or "FRIEND"; the reply is kept in champFriendDatas or
	/// classicFriendDatas by it.
	/// </summary>
	public void sendDetailUserInfo(string userId, string type)
	{
		ToS_DETAILFRIENDDATA packet = Packet<ToS_DETAILFRIENDDATA>("detailfrienddata");
		packet.friendId = userId;
		packet.friendType = type;
		Send(packet, "USERDETAILINFO", delegate(ToC_DETAILFRIENDDATA reply, JsonData jd)
		{
			// Only the exact string "CHAMPIONSHIP" goes to champFriendDatas; any other type,
			// including null, goes to classicFriendDatas.
			if (type == "CHAMPIONSHIP")
			{
				epi.GAME_DATA.champFriendDatas[userId] = reply;
			}
			else
			{
				epi.GAME_DATA.classicFriendDatas[userId] = reply;
			}
		});
	}

	// ---------------------------------------------------------------- events, options, boxes

	public void sendEvent(string eventId, int eventVal)
	{
		ToS_EVENT packet = Packet<ToS_EVENT>("event");
		packet.eventCode = eventId;
		packet.eventValue = eventVal;
		Send(packet, "EVENT", delegate(ToC_EVENT reply, JsonData jd) { });
	}

	public void SendSystemAlert(string alertKey)
	{
		ToS_SYSTEMALERT packet = Packet<ToS_SYSTEMALERT>("systemalert");
		packet.systemAlertCode = alertKey;
		Send(packet, "SYSTEMALERT", delegate(ToC_SYSTEMALERT reply, JsonData jd) { });
	}

	public void changeOptions(Dictionary<string, string> options)
	{
		ToS_CHANGEOPTION packet = Packet<ToS_CHANGEOPTION>("changeoption");
		packet.gameOptions = options;
		Send(packet, "SAVEOPTIONS", delegate(ToC_CHANGEOPTION reply, JsonData jd)
		{
			if (reply.gameOptions != null) epi.GAME_DATA.gameOptions = reply.gameOptions;
		});
	}

	/// <summary>
	/// type: "MISSION" or "SOCIAL", named only in the callback id.
	/// </summary>
	public void sendOpenRewardBox(string type)
	{
		// The packet carries no type; only the callback id differs, e.g. "OPENREWARDBOX_MISSION".
		Send(Packet<ToS_OPENREWARDBOX>("openrewardbox"), "OPENREWARDBOX_" + type, delegate(ToC_OPENREWARDBOX reply, JsonData jd) { });
	}

	public void sendOpenMissionBox(string type)
	{
		ToS_OPENMISSIONBOX packet = Packet<ToS_OPENMISSIONBOX>("openmissionbox");
		packet.boxType = type;
		Send(packet, "OPENMISSIONBOX", delegate(ToC_OPENMISSIONBOX reply, JsonData jd)
		{
			if (reply.todayMissionDatas != null) epi.GAME_DATA.missionDatas = reply.todayMissionDatas;
		});
	}

	public void sendWrPointBoxInfo()
	{
		Send(Packet<ToS_WRPOINTBOXINFO>("wrpointboxinfo"), "WRPOINTBOX_INFO", delegate(ToC_WRPOINTBOXINFO reply, JsonData jd)
		{
			epi.GAME_DATA.cpMarket_title = reply.boxTitle;
			epi.GAME_DATA.cpMarket_imgURL = reply.bannerImage;
			epi.GAME_DATA.cpMarket_info = reply.bannerText;
			epi.GAME_DATA.cpMarket_myCP = reply.wrPoint;
			epi.GAME_DATA.cpMarket_needCP = reply.priceWRPoint;
		});
	}

	/// <summary>
	/// boxIndex: the box opened, sent as openBox; the reply's productList holds an entry for it.
	/// </summary>
	public void sendWrPointBoxOpen(int boxIndex)
	{
		ToS_OPENWRPOINTBOX packet = Packet<ToS_OPENWRPOINTBOX>("openwrpointbox");
		packet.openBox = boxIndex;
		// Every box open from this method is paid with the point currency.
		packet.openMethod = "WRPOINT";
		Send(packet, "WRPOINTBOX_OPEN", delegate(ToC_OPENWRPOINTBOX reply, JsonData jd)
		{
			epi.GAME_DATA.cpMarket_openedIndex = reply.openBox;
			epi.GAME_DATA.cpMarket_openedProductList = reply.productList;
			epi.GAME_DATA.cpMarket_myCP = reply.wrPoint;
			epi.GAME_DATA.cpMarket_popups = reply.rewardPopups;
		});
	}

	// ---------------------------------------------------------------- rune stones

	public void SendStartExplore(string zoneCode, string charCode)
	{
		ToS_STARTEXPLOREZONE packet = Packet<ToS_STARTEXPLOREZONE>("startexplorezone");
		packet.zoneCode = zoneCode;
		packet.characterCode = charCode;
		Send(packet, "RUNESTONE_EXPLORE", delegate(ToC_STARTEXPLOREZONE reply, JsonData jd) { });
	}

	public void SendFinishExplore(string zoneCode)
	{
		ToS_FINISHEXPLOREZONE packet = Packet<ToS_FINISHEXPLOREZONE>("finishexplorezone");
		packet.zoneCode = zoneCode;
		Send(packet, "RUNESTONE_EXPLORE_FINISH", delegate(ToC_FINISHEXPLOREZONE reply, JsonData jd)
		{
			epi.GAME_DATA.runeStoneGetId = reply.gainedRuneStoneId;
			// Stores both gained ids; either may be null when the reply omits it.
			epi.GAME_DATA.runeStoneGetId_powerStone = reply.gainedPowerStoneId;
		});
	}

	public void SendInstantCompleteExplore(string zoneCode, int gold)
	{
		ToS_INSTANTCOMPLETEZONE packet = Packet<ToS_INSTANTCOMPLETEZONE>("instantcompletezone");
		packet.zoneCode = zoneCode;
		packet.useGold = gold;
		Send(packet, "RUNESTONE_EXPLORE_INSTANTCOMPLETE", delegate(ToC_INSTANTCOMPLETEZONE reply, JsonData jd) { });
	}

	public void SendBuyRuneStoneZone(string zoneCode)
	{
		ToS_UNLOCKSTONEZONE packet = Packet<ToS_UNLOCKSTONEZONE>("unlockstonezone");
		packet.zoneCode = zoneCode;
		Send(packet, "RUNESTONE_UNLOCK", delegate(ToC_UNLOCKSTONEZONE reply, JsonData jd) { });
	}

	/// <summary>
	/// type: "NORMAL" or "PREMIUM".
	/// </summary>
	public void SendBuyRuneStone(string type)
	{
		ToS_BUYRUNESTONE packet = Packet<ToS_BUYRUNESTONE>("buyrunestone");
		packet.type = type;
		Send(packet, "RUNESTONE_BUY", delegate(ToC_BUYRUNESTONE reply, JsonData jd)
		{
			epi.GAME_DATA.runeStoneGetId = reply.runeStoneId;
			// Clears the power stone id so the value left by an earlier exploration finish does
			// not remain next to this purchased stone.
			epi.GAME_DATA.runeStoneGetId_powerStone = null;
		});
	}

	/// <summary>
	/// runeStoneId "none" takes the stone off.
	/// </summary>
	public void SendEquipRuneStone(string charCode, string runeStoneId)
	{
		ToS_EQUIPRUNESTONE packet = Packet<ToS_EQUIPRUNESTONE>("equiprunestone");
		packet.characterCode = charCode;
		packet.runeStoneId = runeStoneId;
		// The reply has no handler; the equipped state comes back only through the common C_
		// blocks.
		Send(packet, "RUNESTONE_EQUIP", delegate(ToC_EQUIPRUNESTONE reply, JsonData jd) { });
	}

	/// <summary>
	/// materialIds: the material stones' ids joined with ','.
	/// </summary>
	public void SendRuneStoneLevelUp(string targetId, string materialIds)
	{
		ToS_RUNESTONELEVELUP packet = Packet<ToS_RUNESTONELEVELUP>("runestonelevelup");
		packet.targetRunestoneId = targetId;
		packet.materialRunestoneIds = materialIds;
		Send(packet, "RUNESTONE_LEVEL", delegate(ToC_RUNESTONELEVELUP reply, JsonData jd) { });
	}

	// ---------------------------------------------------------------- hybrids

	public void SendStartHybrid(string roomCode, string rideCode1, string rideCode2)
	{
		ToS_STARTHYBRIDRIDES packet = Packet<ToS_STARTHYBRIDRIDES>("starthybridrides");
		packet.roomCode = roomCode;
		packet.rideCode1 = rideCode1;
		packet.rideCode2 = rideCode2;
		Send(packet, "HYBRID_START", delegate(ToC_STARTHYBRIDRIDES reply, JsonData jd) { });
	}

	public void SendFinishHybrid(string roomCode)
	{
		ToS_FINISHHYBRIDRIDES packet = Packet<ToS_FINISHHYBRIDRIDES>("finishhybridrides");
		packet.roomCode = roomCode;
		Send(packet, "HYBRID_FINISH", delegate(ToC_FINISHHYBRIDRIDES reply, JsonData jd)
		{
			// Only the result code is stored; the rooms' state comes from C_HybridRooms in
			// ApplyCommon.
			epi.GAME_DATA.hybridResultCode = reply.hybridResult;
		});
	}

	public void SendInstantCompleteHybrid(string roomCode, int gold)
	{
		ToS_INSTANTCOMPLETERIDES packet = Packet<ToS_INSTANTCOMPLETERIDES>("instantcompleterides");
		packet.roomCode = roomCode;
		packet.useGold = gold;
		Send(packet, "HYBRID_INSTANTCOMPLETE", delegate(ToC_INSTANTCOMPLETERIDES reply, JsonData jd) { });
	}

	public void SendBuyHybridRoom(string roomCode)
	{
		ToS_UNLOCKHYBRIDROOM packet = Packet<ToS_UNLOCKHYBRIDROOM>("unlockhybridroom");
		packet.roomCode = roomCode;
		Send(packet, "HYBRID_BUY_ROOM", delegate(ToC_UNLOCKHYBRIDROOM reply, JsonData jd) { });
	}

	// ---------------------------------------------------------------- the wire

	private T Packet<T>(string cmd) where T : ToS_PACKETBASE, new()
	{
		// Stamps the command, user id and token onto a new packet; before login the last two are
		// null.
		T packet = new T();
		packet.cmd = cmd;
		packet.userId = _userId;
		packet.accessToken = _accessToken;
		return packet;
	}

	/// <summary>
	/// Posts a game packet; on a reply, reads it as T, stores its common part and hands it to
	/// apply before the completion is reported.
	/// </summary>
	private void Send<T>(ToS_PACKETBASE packet, string callbackId, Action<T, JsonData> apply) where T : ToC_PACKETBASE
	{
		// Every game command posts to GameUrl, so it reaches the auth reply's address or the
		// serverUrl fallback.
		StartCoroutine(Post(GameUrl, JsonMapper.ToJson(packet), callbackId, delegate(string text, JsonData jd)
		{
			T reply = JsonMapper.ToObject<T>(text);
			// The common blocks are applied first so that the command's handler, and the
			// completion after it, see refreshed data. Error and restart replies skip all three
			// steps.
			ApplyCommon(reply, jd);
			apply(reply, jd);
			Complete(callbackId);
		}));
	}

	/// <summary>
	/// A reply holding errAct goes to onServerReqError with errAct as the code; a reply with cmd
	/// "restart" (the server no longer knows the session) reports "RESATART".
	/// </summary>
	private IEnumerator Post(string url, string json, string callbackId, Action<string, JsonData> onReply)
	{
		WWWForm form = new WWWForm();
		// The JSON travels as one form field, and WWW with a form sends a POST.
		form.AddField("data", json);
		WWW www = new WWW(url, form);
		yield return www;

		// A transport failure is reported with code 0, the same code an unparsable reply gets.
		if (!string.IsNullOrEmpty(www.error))
		{
			Error(callbackId, www.error, 0);
			yield break;
		}
		JsonData jd = null;
		try
		{
			jd = JsonMapper.ToObject(www.text);
		}
		catch (JsonException)
		{
		}
		if (jd == null || !jd.IsObject)
		{
			Error(callbackId, "bad reply", 0);
			yield break;
		}
		if (jd.ContainsKey("errAct"))
		{
			ToC_ERROR error = JsonMapper.ToObject<ToC_ERROR>(www.text);
			int errCode;
			// A non-numeric errAct leaves errCode at 0, because TryParse sets its output to 0 on
			// failure.
			int.TryParse(error.errAct, out errCode);
			Error(callbackId, error.errMsg, errCode);
			yield break;
		}
		if (jd.ContainsKey("cmd") && jd["cmd"] != null && jd["cmd"].ToString() == "restart")
		{
			// Reported under "RESATART" instead of the request's own id, so listeners waiting for
			// that id get neither completion nor error.
			Complete("RESATART");
			yield break;
		}
		// The handler gets both the raw text, for typed reading, and the parsed tree, for fields
		// read by hand.
		onReply(www.text, jd);
	}

	private void Complete(string callbackId)
	{
		if (onServerReqComplete != null) onServerReqComplete(callbackId);
	}

	private void Error(string callbackId, string msg, int errCode)
	{
		// Logs every error before raising the event, including when nobody listens.
		Debug.Log("EpiServer " + callbackId + " error " + errCode + ": " + msg);
		if (onServerReqError != null) onServerReqError(callbackId, msg, errCode, 0);
	}

	/// <summary>
	/// Tells the title's loading label that a request is under way.
	/// </summary>
	private void State()
	{
		if (onServerState != null) onServerState(TextDatas.LOADING);
	}

	/// <summary>
	/// The C_ part every reply may carry; an absent block leaves its data as it was, except the
	/// reward boxes, which count what this reply brought.
	/// </summary>
	private void ApplyCommon(ToC_PACKETBASE reply, JsonData jd)
	{
		epi.GameUser me = epi.GAME_DATA.localUser;
		// Each present block replaces its whole collection; an absent block (null) leaves the old
		// one.
		if (reply.C_ItemDatas != null) me.items = reply.C_ItemDatas;
		if (reply.C_CharacterDatas != null) me.characterData = reply.C_CharacterDatas;
		if (reply.C_PlayerDatas != null) epi.GAME_DATA.playerDatas = reply.C_PlayerDatas;
		if (reply.C_PetDatas != null) epi.GAME_DATA.petDatas = reply.C_PetDatas;
		if (reply.C_RideDatas != null) epi.GAME_DATA.rideDatas = reply.C_RideDatas;
		if (reply.C_PlayerDatas != null && reply.C_PlayerDatas.ContainsKey("LIFETICK"))
		{
			// LIFETICK holds seconds until the next life; e.g. "300" puts lifeTickDate five
			// minutes after now. int.Parse needs an integer string here.
			epi.GAME_DATA.lifeTickDate = DateTime.Now.AddSeconds(int.Parse(reply.C_PlayerDatas["LIFETICK"]));
		}
		if (reply.C_PriceList != null) SetPriceList(reply.C_PriceList);
		if (reply.C_SystemAlertList != null) epi.GAME_DATA.systemAlertList = reply.C_SystemAlertList;
		// Notify messages are appended, so they accumulate across replies rather than being
		// replaced.
		if (reply.C_NotifyMsgList != null) epi.GAME_DATA.notifyMsgList.AddRange(reply.C_NotifyMsgList);
		if (reply.C_ActionPopup != null) epi.GAME_DATA.actionPopup = reply.C_ActionPopup;
		epi.GAME_DATA.rewardBoxCount = reply.C_RewardBoxCount;
		if (reply.C_LuckyPotion != null) epi.GAME_DATA.luckyPotion = reply.C_LuckyPotion;
		if (reply.C_SpecialProduct != null) epi.GAME_DATA.specialProduct = reply.C_SpecialProduct;
		if (reply.C_EventDatas != null) epi.GAME_DATA.eventDatas = reply.C_EventDatas;
		if (reply.C_RuneStoneDatas != null) epi.GAME_DATA.runeStoneDatas = reply.C_RuneStoneDatas;
		if (reply.C_RuneStoneBook != null) epi.GAME_DATA.runeStoneBook = reply.C_RuneStoneBook;
		// The typed field only tests presence; the zones and rooms are read from the raw tree
		// because their entries carry fields beyond the typed packet.
		if (reply.C_RuneStoneZones != null) epi.GAME_DATA.runeStoneZones = ReadZones(jd["C_RuneStoneZones"]);
		if (reply.C_HybridRooms != null) epi.GAME_DATA.hybridRooms = ReadRooms(jd["C_HybridRooms"]);
	}

	/// <summary>
	/// Zones come as P_RuneStoneZone (status 'wait', 'unlocking', 'completed', or 'locked') plus
	/// charCode, locktype, unlockvalue and unlockvalueOP beside those fields.
	/// </summary>
	private static Dictionary<string, epi.RuneStoneZoneData> ReadZones(JsonData zones)
	{
		Dictionary<string, epi.RuneStoneZoneData> result = new Dictionary<string, epi.RuneStoneZoneData>();
		foreach (string code in zones.Keys)
		{
			JsonData zone = zones[code];
			epi.RuneStoneZoneData data = new epi.RuneStoneZoneData();
			// "unlocking" becomes "EXPLORE" here and "HYBRID" for rooms.
			data.status = Status(Text(zone, "status"), "EXPLORE");
			data.charCode = Text(zone, "charCode");
			data.locktype = Text(zone, "locktype");
			data.unlockvalue = Number(zone, "unlockvalue");
			data.unlockvalueOP = Number(zone, "unlockvalueOP");
			data.text = Text(zone, "text");
			// Seconds become ticks at 10,000,000 per second; e.g. leftTimeSec 90 gives a time
			// 900,000,000 ticks after now. A missing value gives 0, so the time is now. The
			// int-by-long product is computed as long.
			data.expiredTick = DateTime.Now.Ticks + Number(zone, "leftTimeSec") * TimeSpan.TicksPerSecond;
			// The dictionary is new for each reply, so zones missing from it are dropped.
			result[code] = data;
		}
		return result;
	}

	/// <summary>
	/// Rooms come as P_HybridRoom (status as the zones) plus statusType, locktype, unlockvalue,
	/// goldPerHybrid and moneyPerHybrid beside those fields.
	/// </summary>
	private static Dictionary<string, epi.HybridRoomData> ReadRooms(JsonData rooms)
	{
		Dictionary<string, epi.HybridRoomData> result = new Dictionary<string, epi.HybridRoomData>();
		foreach (string code in rooms.Keys)
		{
			JsonData room = rooms[code];
			epi.HybridRoomData data = new epi.HybridRoomData();
			data.status = Status(Text(room, "status"), "HYBRID");
			data.statusType = Text(room, "statusType");
			data.locktype = Text(room, "locktype");
			data.unlockvalue = Number(room, "unlockvalue");
			data.goldPerHybrid = Number(room, "goldPerHybrid");
			data.moneyPerHybrid = Number(room, "moneyPerHybrid");
			data.text = Text(room, "text");
			// Same expiry rule as the zones.
			data.expiredTick = DateTime.Now.Ticks + Number(room, "leftTimeSec") * TimeSpan.TicksPerSecond;
			result[code] = data;
		}
		return result;
	}

	/// <summary>
	/// The packets' status words in the screens' words: 'unlocking' is the running exploration or
	/// hybrid, 'locked' is "LOCKED", the others are "OPENED".
	/// </summary>
	private static string Status(string status, string running)
	{
		switch (status)
		{
			// Example: "unlocking" with running "HYBRID" returns "HYBRID". A null or unknown
			// status falls to default and returns "OPENED".
			case "unlocking": return running;
			case "locked": return "LOCKED";
			default: return "OPENED";
		}
	}

	private static string Text(JsonData data, string key)
	{
		// Returns null for a missing key or a null value; a number is returned as its text.
		return data.ContainsKey(key) && data[key] != null ? data[key].ToString() : null;
	}

	private static int Number(JsonData data, string key)
	{
		int value = 0;
		// Example: "12" gives 12. A missing key, a null value or non-integer text such as "1.5"
		// gives 0.
		if (data.ContainsKey(key) && data[key] != null) int.TryParse(data[key].ToString(), out value);
		return value;
	}

	/// <summary>
	/// runeStonePrice: "NORMAL", "PREMIUM"; specialPrice: "SGRADE_RIDE_GOLD", "SGRADE_RIDE_MONEY",
	/// "BGRADE_RIDE_GOLD", "BGRADE_RIDE_MONEY"; luckyPotionPrice: "PRICE", "REPURCHASE" (money).
	/// </summary>
	private static void SetPriceList(P_PriceList prices)
	{
		if (prices.runeStonePrice != null)
		{
			// A missing key gives a price of 0 through PriceOf.
			epi.Shop.runestonePriceNormal = PriceOf(prices.runeStonePrice, "NORMAL");
			epi.Shop.runestonePricePremium = PriceOf(prices.runeStonePrice, "PREMIUM");
		}
		if (prices.specialPrice != null)
		{
			epi.Shop.sGradeRidePrice_gold = PriceOf(prices.specialPrice, "SGRADE_RIDE_GOLD");
			epi.Shop.sGradeRidePrice_money = PriceOf(prices.specialPrice, "SGRADE_RIDE_MONEY");
			epi.Shop.bGradeRidePrice_gold = PriceOf(prices.specialPrice, "BGRADE_RIDE_GOLD");
			epi.Shop.bGradeRidePrice_money = PriceOf(prices.specialPrice, "BGRADE_RIDE_MONEY");
		}
		if (prices.luckyPotionPrice != null)
		{
			// Each lucky potion key is stored as a money price; keys absent from this reply keep
			// their earlier entries.
			foreach (string key in prices.luckyPotionPrice.Keys)
			{
				ShopDatas.ItemPrice price = new ShopDatas.ItemPrice();
				price.money = PriceOf(prices.luckyPotionPrice, key);
				epi.Shop.luckyPriceList[key] = price;
			}
		}
		if (prices.levelUpType != null) epi.Shop.levelupPriceLink = prices.levelUpType;
		if (prices.lvUpItemPrice != null) epi.Shop.levelUpItemPrice = prices.lvUpItemPrice;
	}

	private static int PriceOf(Dictionary<string, string> prices, string key)
	{
		int value = 0;
		string text;
		// Both a missing key and non-integer text give 0.
		if (prices.TryGetValue(key, out text)) int.TryParse(text, out value);
		return value;
	}

	private static void SetStatDatas(Dictionary<string, string> stats)
	{
		// Stats are merged key by key; keys absent from the reply keep their old values.
		if (stats == null) return;
		foreach (string key in stats.Keys)
		{
			epi.GAME_DATA.statDatas[key] = stats[key];
		}
	}

	/// <summary>
	/// Friends' records: twopts is the eight option slots joined with ',' (GameUser.weekOptionsList),
	/// lwopts "C:x,R:y,P:z", msgblk "Y" when they block messages, nmls the seconds until a life
	/// can be sent to them.
	/// </summary>
	private static void SetFriends(Dictionary<string, P_FriendData> friends)
	{
		if (friends == null) return;
		foreach (string userId in friends.Keys)
		{
			P_FriendData data = friends[userId];
			epi.GameUser user;
			// Known friends are updated in place; a new one gets its user id as the nickname until
			// something else sets it.
			if (!epi.GAME_DATA.appFriendDic.TryGetValue(userId, out user))
			{
				user = new epi.GameUser();
				user.userID = userId;
				user.nickname = userId;
				epi.GAME_DATA.appFriendDic[userId] = user;
			}
			user.weekScore = data.twscr;
			user.weekOptionsList = OptionsList(data.twopts);
			user.myLastWeekScore = data.lwscr;
			user.myLastWeekOpts = data.lwopts;
			user.isBlockMessage = data.msgblk == "Y";
			user.extData = data.ext;
			// nmls seconds are added to now; e.g. 0 means a life can be sent right away.
			epi.GAME_DATA.sendLifeDates[userId] = DateTime.Now.AddSeconds(data.nmls);
		}
	}

	private static List<string> OptionsList(string opts)
	{
		// Always returns exactly eight entries, with empty strings for slots the text does not
		// fill.
		List<string> list = new List<string>() { "", "", "", "", "", "", "", "" };
		if (!string.IsNullOrEmpty(opts))
		{
			string[] values = opts.Split(',');
			// Example: "a,b" fills the first two slots and leaves six empty; values after the
			// eighth are dropped; null or empty text gives eight empty slots.
			for (int i = 0; i < values.Length && i < list.Count; i++)
			{
				list[i] = values[i];
			}
		}
		return list;
	}
}
