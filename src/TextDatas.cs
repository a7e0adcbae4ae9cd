/*
 * Holds the game's on-screen text in two forms: static strings read straight off the class, and
 * instance tables keyed by game codes (CHAR, RIDE, RE, RST, MT, LP) that are reached through the
 * one lazily built instance. Server text is layered over local defaults by GetTextFromServer:
 * textDataFromSever wins for any key it holds, and the local default is used otherwise. Strings
 * with {n} places get their values from the caller. Most go through string.Format, except those
 * read through GetTextFromServer, which fills only the numbered places by plain replacement. No
 * member needs calling before another; only the server dictionary starts out null.
 */
using System.Collections.Generic;

/// <summary>
/// The game's text. Static strings are read as TextDatas.X; the tables keyed by the game's codes
/// are read through GetInstance(). A string that a caller passes to string.Format holds exactly
/// the {n} places that caller fills; any other string holds no braces. Currency words follow the
/// code: "gold" fields are rubies, "money" fields are coins.
/// </summary>
public class TextDatas
{
	/// <summary>
	/// Set once, by the first GetInstance call, and never cleared. Every caller therefore shares
	/// the same mutable tables, and a change made to one of the public dictionaries stays for the
	/// rest of the session.
	/// </summary>
	private static TextDatas _instance;

	/// <summary>
	/// The constructor only runs the field initialisers, so the first call builds every instance
	/// table at once; the static strings do not depend on this call.
	/// </summary>
	public static TextDatas GetInstance()
	{
		if (_instance == null)
		{
			_instance = new TextDatas();
		}
		return _instance;
	}

	#region server text

	/// <summary>
	/// The server's texts by key, set from epi.GAME_DATA.textDatas when the INIT reply arrives
	/// (NetworkManager.OnServerReqComplete). Null until then.
	/// </summary>
	public Dictionary<string, string> textDataFromSever;

	/// <summary>
	/// The server's text for key_p when it sent one, otherwise default_p (a null default gives an
	/// empty text). Only the numbered places {0}, {1}, ... are filled from args_p: server texts also
	/// carry named places such as {leftfspoint}, which the callers replace afterwards.
	/// </summary>
	public string GetTextFromServer(string key_p, string default_p, params object[] args_p)
	{
		// Starting from the default means a missing key, or server text that has not arrived yet,
		// falls back to the local text without any further branch.
		string text = default_p;
		// Both guards are needed: the dictionary stays null until the INIT reply is stored, and
		// the indexer below would throw KeyNotFoundException for a key the server did not send.
		if (textDataFromSever != null && textDataFromSever.ContainsKey(key_p))
		{
			// A server entry replaces the default even when it is an empty string; only a null
			// value falls through to the empty-text case below.
			text = textDataFromSever[key_p];
		}
		// The result is never null, so a caller can run Replace for named places, or set a label,
		// without checking.
		if (text == null)
		{
			// Reached when default_p is null and the server has no text, or stored null, for the
			// key.
			return string.Empty;
		}
		// With no extra arguments, params gives an empty array and the loop does nothing; null
		// arrives only when a caller passes null explicitly.
		if (args_p != null)
		{
			// Places are filled in index order, one whole pass over the text for each argument.
			for (int i = 0; i < args_p.Length; i++)
			{
				// Replace is used instead of string.Format because Format would throw
				// FormatException on a named place such as {leftfspoint}. Example: "Left {0} of
				// {1}" with one argument, 3, gives "Left 3 of {1}". The unfilled place stays and a
				// null argument becomes empty. An earlier argument whose value is "{1}" is itself
				// replaced in the next pass.
				text = text.Replace("{" + i + "}", args_p[i] == null ? string.Empty : args_p[i].ToString());
			}
		}
		// The text still holds any named places and any numbered places beyond args_p's length.
		return text;
	}

	#endregion

	#region names and infos by code (instance)

	/// <summary>
	/// Names of the characters (CHAR1-CHAR13, PlayerInfo.TYPE_*) and rides (RIDE1-RIDE22).
	/// </summary>
	public Dictionary<string, string> CHAR_NAMES = new Dictionary<string, string>()
	{
		{ "CHAR1", "克洛伊" },
		{ "CHAR2", "精灵公主" },
		{ "CHAR3", "小怪物" },
		{ "CHAR4", "战士少女" },
		{ "CHAR5", "卢克" },
		{ "CHAR6", "滴水蜥蜴人" },
		{ "CHAR7", "木耳" },
		{ "CHAR8", "怪人" },
		{ "CHAR9", "花木兰" },
		{ "CHAR10", "龙卷风" },
		{ "CHAR11", "花仙子" },
		{ "CHAR12", "稀有克洛伊" },
		{ "CHAR13", "闪闪发光的恶魔小孩" },
		{ "RIDE1", "芬里尔" },
		{ "RIDE2", "独角兽" },
		{ "RIDE3", "狮鹫" },
		{ "RIDE4", "白虎" },
		{ "RIDE5", "牧神" },
		{ "RIDE6", "红龙" },
		{ "RIDE7", "麒麟" },
		{ "RIDE8", "空狮" },
		{ "RIDE9", "战斧屠喙鹦" },
		{ "RIDE10", "剑齿虎" },
		{ "RIDE11", "灰熊" },
		{ "RIDE12", "安库" },
		{ "RIDE13", "兽鹫" },
		{ "RIDE14", "地狱猎犬" },
		{ "RIDE15", "九尾狐" },
		{ "RIDE16", "黑龙" },
		{ "RIDE17", "蓝龙" },
		{ "RIDE18", "骨龙" },
		{ "RIDE19", "绿龙" },
		{ "RIDE20", "星伦" },
		{ "RIDE21", "默悠" },
		{ "RIDE22", "神域天马" }
	};

	/// <summary>
	/// One line about each character (its abilities in PlayerInfo.charAbillityDic) and each ride.
	/// </summary>
	public Dictionary<string, string> CHAR_INFOS = new Dictionary<string, string>()
	{
		{ "CHAR1", "最初的跑者，装备特定符文石时有额外加成。" },
		{ "CHAR2", "怪物得分x2。" },
		{ "CHAR3", "星星奖励x5。" },
		{ "CHAR4", "开始猛冲，狂热得分x3。" },
		{ "CHAR5", "开始猛冲，冲刺得分x3。" },
		{ "CHAR6", "超长开始猛冲，星星奖励x7。" },
		{ "CHAR7", "开始猛冲，无敌巨人状态下得分x2。" },
		{ "CHAR8", "开始猛冲，怪物得分x5。" },
		{ "CHAR9", "开始猛冲，开始猛冲得分x2。" },
		{ "CHAR10", "开始猛冲，星星奖励x10，使用道具时出现大星星。" },
		{ "CHAR11", "开始猛冲，开始猛冲得分x4，使用道具时得分x4。" },
		{ "CHAR12", "超长开始猛冲，星星得分x8，距离得分x5。" },
		{ "CHAR13", "超长开始猛冲，怪物得分x13，出现更多黄金怪物。" },
		{ "RIDE1", "奔跑如风的巨狼。" },
		{ "RIDE2", "头顶独角的白马。" },
		{ "RIDE3", "半鹰半狮的神兽。" },
		{ "RIDE4", "毛色雪白的猛虎。" },
		{ "RIDE5", "身手敏捷的森林精灵。" },
		{ "RIDE6", "会喷火的巨龙。" },
		{ "RIDE7", "背生双翼的神兽。" },
		{ "RIDE8", "翱翔天空的狮子。" },
		{ "RIDE9", "长着斧头般尖喙的大鸟。" },
		{ "RIDE10", "长着长长剑齿的猛兽。" },
		{ "RIDE11", "力大无穷的巨兽。" },
		{ "RIDE12", "长着蝎子尾巴的狮子。" },
		{ "RIDE13", "半鹰半马的神兽。" },
		{ "RIDE14", "来自烈焰深渊的猎犬。" },
		{ "RIDE15", "长着九条尾巴的狐狸。" },
		{ "RIDE16", "漆黑如夜的巨龙。" },
		{ "RIDE17", "湛蓝如海的巨龙。" },
		{ "RIDE18", "由骸骨组成的巨龙。" },
		{ "RIDE19", "翠绿如林的巨龙。" },
		{ "RIDE20", "闪耀如星辰的驯鹿。" },
		{ "RIDE21", "散发月光的驯鹿。" },
		{ "RIDE22", "身披夏日色彩的天马。" }
	};

	/// <summary>
	/// Breeding materials RE01-RE22; the two digits name the ride the material levels up.
	/// </summary>
	public Dictionary<string, string> ITEM_NAMES = new Dictionary<string, string>()
	{
		{ "RE01", "芬里尔精华" },
		{ "RE02", "独角兽精华" },
		{ "RE03", "狮鹫精华" },
		{ "RE04", "白虎精华" },
		{ "RE05", "牧神精华" },
		{ "RE06", "红龙精华" },
		{ "RE07", "麒麟精华" },
		{ "RE08", "空狮精华" },
		{ "RE09", "战斧屠喙鹦精华" },
		{ "RE10", "剑齿虎精华" },
		{ "RE11", "灰熊精华" },
		{ "RE12", "安库精华" },
		{ "RE13", "兽鹫精华" },
		{ "RE14", "地狱猎犬精华" },
		{ "RE15", "九尾狐精华" },
		{ "RE16", "黑龙精华" },
		{ "RE17", "蓝龙精华" },
		{ "RE18", "骨龙精华" },
		{ "RE19", "绿龙精华" },
		{ "RE20", "星伦精华" },
		{ "RE21", "默悠精华" },
		{ "RE22", "神域天马精华" }
	};

	/// <summary>
	/// Grade letters of PlayerInfo.gradeDic.
	/// </summary>
	public Dictionary<string, string> GRADES = new Dictionary<string, string>()
	{
		{ "S", "S级" },
		{ "A", "A级" },
		{ "B", "B级" },
		{ "C", "C级" },
		{ "D", "D级" }
	};

	/// <summary>
	/// Rune stone types: RSTA1-RSTF3 (PlayerInfo.runeStoneAbillities) and the material stones.
	/// </summary>
	public Dictionary<string, string> RUNESTONE_NAMES = new Dictionary<string, string>()
	{
		{ "RSTA1", "小怪符文石" },
		{ "RSTA2", "怪物符文石" },
		{ "RSTA3", "障碍物符文石" },
		{ "RSTB1", "星星符文石" },
		{ "RSTB2", "飞星符文石" },
		{ "RSTB3", "星星飞星符文石" },
		{ "RSTC1", "狂热符文石" },
		{ "RSTC2", "超级狂热符文石" },
		{ "RSTC3", "终极狂热符文石" },
		{ "RSTD1", "最后冲刺符文石" },
		{ "RSTD2", "开始猛冲符文石" },
		{ "RSTD3", "冲刺符文石" },
		{ "RSTE1", "星磁铁符文石" },
		{ "RSTE2", "无敌巨人符文石" },
		{ "RSTE3", "道具符文石" },
		{ "RSTF1", "距离符文石" },
		{ "RSTF2", "得分符文石" },
		{ "RSTF3", "总分符文石" },
		{ "POWER", "强化石" },
		{ "SUPER", "超级强化石" }
	};

	/// <summary>
	/// Mission texts by AdvancedMissionData type: {0} is the goal, {1} the colour tag that the
	/// closing [-] ends.
	/// </summary>
	public Dictionary<string, string> ADVANCED_MISSION_INFO = new Dictionary<string, string>()
	{
		{ "MT01A", "收集{1}{0}[-]个飞天" },
		{ "MT01B", "收集{1}{0}[-]个云桥" },
		{ "MT01C", "收集{1}{0}[-]个星磁铁" },
		{ "MT01D", "收集{1}{0}[-]个无敌巨人" },
		{ "MT02", "获取{1}{0}[-]金币" },
		{ "MT03", "单局得{1}{0}[-]分以上" },
		{ "MT031", "累积得{1}{0}[-]分" },
		{ "MT04", "单局奔跑{1}{0}[-]米以上" },
		{ "MT041", "累积跑{1}{0}[-]米" },
		{ "MT05", "获得{1}{0}[-]次星星奖励" },
		{ "MT06", "获得飞星{1}{0}[-]个" },
		{ "MT07", "进入狂热{1}{0}[-]次" },
		{ "MT08", "单局跳跃{1}{0}[-]次" },
		{ "MT081", "累积跳跃{1}{0}[-]次" },
		{ "MT09", "消灭小怪{1}{0}[-]只" },
		{ "MT10", "消灭大怪{1}{0}[-]只" },
		{ "MT11A", "消除火球{1}{0}[-]个" },
		{ "MT11B", "消除冰锥{1}{0}[-]个" },
		{ "MT11C", "消除毒云{1}{0}[-]个" },
		{ "MT12A", "达成飞天{1}{0}[-]连击" },
		{ "MT12B", "达成云桥{1}{0}[-]连击" },
		{ "MT12C", "达成星磁铁{1}{0}[-]连击" },
		{ "MT12D", "达成无敌巨人{1}{0}[-]连击" },
		{ "MT13", "达成怪物{1}{0}[-]连击" },
		{ "MT14", "本周得分达到{1}{0}[-]分" },
		{ "MT15", "狂热中坠落{1}{0}[-]次" },
		{ "MT16A", "狂热中收集{1}{0}[-]个星磁铁" },
		{ "MT16B", "狂热中收集{1}{0}[-]个无敌巨人" },
		{ "MT18A", "无敌巨人状态下撞碎障碍物{1}{0}[-]个" },
		{ "MT18B", "飞天状态下撞碎障碍物{1}{0}[-]个" },
		{ "MT19A", "无敌巨人状态下消灭怪物{1}{0}[-]只" },
		{ "MT19B", "飞天状态下消灭怪物{1}{0}[-]只" },
		{ "MT20", "在火山地图消除火球{1}{0}[-]个" },
		{ "MT21", "在森林地图消灭怪物{1}{0}[-]只" },
		{ "MT22", "在沙漠地图消除毒云{1}{0}[-]个" },
		{ "MT23", "利用星磁铁获得{1}{0}[-]次星星奖励" },
		{ "MT24", "更新最高纪录{1}{0}[-]次" },
		{ "MT25", "开始游戏{1}{0}[-]次" },
		{ "MT26", "超越{1}{0}[-]位好友" },
		{ "MT27", "不使用道具奔跑{1}{0}[-]米" },
		{ "MT28", "屏障保护后继续奔跑{1}{0}[-]米" },
		{ "MT29", "利用最后冲刺获得{1}{0}[-]分" }
	};

	/// <summary>
	/// Lucky potion codes of PlayerInfo.luckyPotionDatas; the START reply tells potions from items
	/// by these keys.
	/// </summary>
	public Dictionary<string, string> LUCKYPOTION_INFO = new Dictionary<string, string>()
	{
		{ "LP001", "开始猛冲6000米" },
		{ "LP002", "开始猛冲7000米" },
		{ "LP003", "开始猛冲8000米" },
		{ "LP004", "开始猛冲9000米" },
		{ "LP005", "开始猛冲10000米" },
		{ "LP011", "最后冲刺5秒" },
		{ "LP012", "最后冲刺6秒" },
		{ "LP013", "最后冲刺7秒" },
		{ "LP014", "最后冲刺8秒" },
		{ "LP015", "最后冲刺9秒" },
		{ "LP021", "接力时获得屏障" },
		{ "LP031", "接力冲刺3秒" },
		{ "LP032", "接力冲刺4秒" },
		{ "LP033", "接力冲刺5秒" },
		{ "LP034", "接力冲刺6秒" },
		{ "LP035", "接力冲刺7秒" },
		{ "LP041", "星星奖励+1" },
		{ "LP042", "星星奖励+2" },
		{ "LP043", "星星奖励+3" },
		{ "LP044", "星星奖励+4" },
		{ "LP045", "星星奖励+5" }
	};

	/// <summary>
	/// A new look at levels 5, 15 and 25. Only entry 0 is read, to tell whether the code changes
	/// its look: empty for CHAR12 and RIDE8-RIDE21, whose sprites never change with level.
	/// </summary>
	public Dictionary<string, string[]> LEVELUP_DECO_CHAR = new Dictionary<string, string[]>()
	{
		{ "CHAR1", new string[] { "全新造型！" } },
		{ "CHAR2", new string[] { "全新造型！" } },
		{ "CHAR3", new string[] { "全新造型！" } },
		{ "CHAR4", new string[] { "全新造型！" } },
		{ "CHAR5", new string[] { "全新造型！" } },
		{ "CHAR6", new string[] { "全新造型！" } },
		{ "CHAR7", new string[] { "全新造型！" } },
		{ "CHAR8", new string[] { "全新造型！" } },
		{ "CHAR9", new string[] { "全新造型！" } },
		{ "CHAR10", new string[] { "全新造型！" } },
		{ "CHAR11", new string[] { "全新造型！" } },
		{ "CHAR12", new string[] { "" } },
		{ "CHAR13", new string[] { "全新造型！" } }
	};

	/// <summary>
	/// Read the same way as LEVELUP_DECO_CHAR, but keyed by ride code. RIDE1-RIDE7 and RIDE22 hold
	/// the new-look line. RIDE8-RIDE21 hold an empty string and so count as never changing their
	/// look.
	/// </summary>
	public Dictionary<string, string[]> LEVELUP_DECO_VEHICLE_EV1 = new Dictionary<string, string[]>()
	{
		{ "RIDE1", new string[] { "全新造型！" } },
		{ "RIDE2", new string[] { "全新造型！" } },
		{ "RIDE3", new string[] { "全新造型！" } },
		{ "RIDE4", new string[] { "全新造型！" } },
		{ "RIDE5", new string[] { "全新造型！" } },
		{ "RIDE6", new string[] { "全新造型！" } },
		{ "RIDE7", new string[] { "全新造型！" } },
		{ "RIDE8", new string[] { "" } },
		{ "RIDE9", new string[] { "" } },
		{ "RIDE10", new string[] { "" } },
		{ "RIDE11", new string[] { "" } },
		{ "RIDE12", new string[] { "" } },
		{ "RIDE13", new string[] { "" } },
		{ "RIDE14", new string[] { "" } },
		{ "RIDE15", new string[] { "" } },
		{ "RIDE16", new string[] { "" } },
		{ "RIDE17", new string[] { "" } },
		{ "RIDE18", new string[] { "" } },
		{ "RIDE19", new string[] { "" } },
		{ "RIDE20", new string[] { "" } },
		{ "RIDE21", new string[] { "" } },
		{ "RIDE22", new string[] { "全新造型！" } }
	};

	/// <summary>
	/// Pet names by PetData.index within each rarity; the lengths are those of the unlockPets*
	/// arrays in PlayerInfo (codes PET_N_001-023, R 001-015, S 001-013, L 001-015, X 001-007,
	/// P 001-011).
	/// </summary>
	public string[] PET_NAMES_NORMAL = new string[]
	{
		"普通宠物1", "普通宠物2", "普通宠物3", "普通宠物4", "普通宠物5",
		"普通宠物6", "普通宠物7", "普通宠物8", "普通宠物9", "普通宠物10",
		"普通宠物11", "普通宠物12", "普通宠物13", "普通宠物14", "普通宠物15",
		"普通宠物16", "普通宠物17", "普通宠物18", "普通宠物19", "普通宠物20",
		"普通宠物21", "普通宠物22", "普通宠物23"
	};

	/// <summary>
	/// 15 names, for the rare range R 001-015. Reading an index past the end throws
	/// IndexOutOfRangeException, so each new pet of this rarity needs a name here.
	/// </summary>
	public string[] PET_NAMES_RARE = new string[]
	{
		"稀有宠物1", "稀有宠物2", "稀有宠物3", "稀有宠物4", "稀有宠物5",
		"稀有宠物6", "稀有宠物7", "稀有宠物8", "稀有宠物9", "稀有宠物10",
		"稀有宠物11", "稀有宠物12", "稀有宠物13", "稀有宠物14", "稀有宠物15"
	};

	/// <summary>
	/// 13 names, for the S range 001-013.
	/// </summary>
	public string[] PET_NAMES_SUPERRARE = new string[]
	{
		"超稀有宠物1", "超稀有宠物2", "超稀有宠物3", "超稀有宠物4", "超稀有宠物5",
		"超稀有宠物6", "超稀有宠物7", "超稀有宠物8", "超稀有宠物9", "超稀有宠物10",
		"超稀有宠物11", "超稀有宠物12", "超稀有宠物13"
	};

	/// <summary>
	/// 15 names, for the L range 001-015.
	/// </summary>
	public string[] PET_NAMES_LEGEND = new string[]
	{
		"传奇宠物1", "传奇宠物2", "传奇宠物3", "传奇宠物4", "传奇宠物5",
		"传奇宠物6", "传奇宠物7", "传奇宠物8", "传奇宠物9", "传奇宠物10",
		"传奇宠物11", "传奇宠物12", "传奇宠物13", "传奇宠物14", "传奇宠物15"
	};

	/// <summary>
	/// 7 names, for the X range 001-007.
	/// </summary>
	public string[] PET_NAMES_LIMITED = new string[]
	{
		"限定宠物1", "限定宠物2", "限定宠物3", "限定宠物4", "限定宠物5",
		"限定宠物6", "限定宠物7"
	};

	/// <summary>
	/// 11 names, for the P range 001-011.
	/// </summary>
	public string[] PET_NAMES_SUPERLEGEND = new string[]
	{
		"超传奇宠物1", "超传奇宠物2", "超传奇宠物3", "超传奇宠物4", "超传奇宠物5",
		"超传奇宠物6", "超传奇宠物7", "超传奇宠物8", "超传奇宠物9", "超传奇宠物10",
		"超传奇宠物11"
	};

	/// <summary>
	/// PET_NONE1 is the empty sky pet slot, PET_NONE2 the empty land pet slot.
	/// </summary>
	public string PET_NONE1 = "无天空宠物";
	/// <summary>
	/// Stored as instance fields, so these are read through GetInstance and not as TextDatas.X.
	/// </summary>
	public string PET_NONE2 = "无陆地宠物";
	/// <summary>
	/// Text for an empty ride slot, next to the two empty pet slot texts above.
	/// </summary>
	public string VEHICLE_NONE = "无坐骑";
	/// <summary>
	/// Put in front of a character's name.
	/// </summary>
	public string maxLvStr = "满级 ";

	#endregion

	#region tips

	/// <summary>
	/// Loading screen tips, one picked at random.
	/// </summary>
	public static string[] strTipList = new string[]
	{
		"点击屏幕跳跃，在空中再次点击可以跳得更高。",
		"提升角色等级可以获得更多得分。",
		"宠物会在奔跑中帮你收集金币。",
		"坠落时，接力角色会接替你继续奔跑。",
		"连续收集星星可以获得星星奖励。",
		"装备符文石可以提高得分。"
	};

	/// <summary>
	/// Result screen tips: 1 after hitting an obstacle or monster, 2 after a fall, 3 after a
	/// fireball.
	/// </summary>
	public static string[] strResultDieTipList1 = new string[]
	{
		"使用飞天或无敌巨人可以撞飞怪物。",
		"屏障可以帮你抵挡一次伤害。",
		"注意前方的障碍物，提前起跳哦。"
	};

	/// <summary>
	/// Each result list holds three tips; the list is chosen by the cause of the run's end, as
	/// described on strResultDieTipList1.
	/// </summary>
	public static string[] strResultDieTipList2 = new string[]
	{
		"在空中再次跳跃可以越过宽阔的缺口。",
		"云桥可以在一段时间内填补缺口。",
		"有些宠物可以在坠落时救你。"
	};

	/// <summary>
	/// The fireball list; its tips refer to the fireballs counted by the MT11A and MT20 missions.
	/// </summary>
	public static string[] strResultDieTipList3 = new string[]
	{
		"小心火球！",
		"使用飞天可以撞碎火球。",
		"有些角色可以摧毁火球。"
	};

	#endregion

	#region shop items

	// ShopDatas.shopItems[0-8]
	public static string ITEM_NAME_0 = "开始猛冲";
	/// <summary>
	/// Each ITEM_NAME_n is paired with ITEM_INFO_n and with shopItems[n]. Moving one entry means
	/// moving all three together.
	/// </summary>
	public static string ITEM_NAME_1 = "屏障";
	public static string ITEM_NAME_2 = "最后冲刺";
	public static string ITEM_NAME_3 = "接力跑";
	public static string ITEM_NAME_4 = "召唤符";
	public static string ITEM_NAME_5 = "高级召唤符";
	public static string ITEM_NAME_6 = "幸运药水";
	public static string ITEM_NAME_7 = "双倍得分";
	public static string ITEM_NAME_8 = "至尊召唤符";

	/// <summary>
	/// Item descriptions, by the same index as the names above; none of them has a place to fill.
	/// </summary>
	public static string ITEM_INFO_0 = "开局时猛冲一段距离。";
	public static string ITEM_INFO_1 = "开局时获得屏障，可以抵挡一次伤害。";
	public static string ITEM_INFO_2 = "奔跑结束时再冲刺一次。";
	public static string ITEM_INFO_3 = "坠落时由另一名角色接力奔跑。";
	public static string ITEM_INFO_4 = "随机召唤一只宠物。";
	public static string ITEM_INFO_5 = "随机召唤一只宠物，获得稀有宠物的几率更高。";
	public static string ITEM_INFO_6 = "随机获得一瓶药水，助你下一局奔跑。";
	public static string ITEM_INFO_7 = "下一局得分翻倍。";
	public static string ITEM_INFO_8 = "随机召唤一只宠物，获得稀有宠物的几率最高。";

	// ShopDatas.shopPremiumItems[0-9]
	public static string ITEM_PREMIUM_NAME_0 = "召唤符";
	/// <summary>
	/// Entries 1 and 3 are the tenfold packs of entries 0 and 2, and their infos say ten instead of
	/// one.
	/// </summary>
	public static string ITEM_PREMIUM_NAME_1 = "10个召唤符";
	public static string ITEM_PREMIUM_NAME_2 = "高级召唤符";
	public static string ITEM_PREMIUM_NAME_3 = "10个高级召唤符";
	public static string ITEM_PREMIUM_NAME_4 = "符文石";
	public static string ITEM_PREMIUM_NAME_5 = "高级符文石";
	public static string ITEM_PREMIUM_NAME_6 = "合成辅助剂";
	public static string ITEM_PREMIUM_NAME_7 = "B级坐骑";
	public static string ITEM_PREMIUM_NAME_8 = "S级坐骑";
	public static string ITEM_PREMIUM_NAME_9 = "至尊召唤符";

	/// <summary>
	/// Premium descriptions, paired by index with ITEM_PREMIUM_NAME_n; these have no places either.
	/// </summary>
	public static string ITEM_PREMIUM_INFO_0 = "随机召唤一只宠物。";
	public static string ITEM_PREMIUM_INFO_1 = "随机召唤十只宠物。";
	public static string ITEM_PREMIUM_INFO_2 = "召唤一只宠物，获得稀有宠物的几率更高。";
	public static string ITEM_PREMIUM_INFO_3 = "召唤十只宠物，获得稀有宠物的几率更高。";
	public static string ITEM_PREMIUM_INFO_4 = "随机获得一颗符文石。";
	public static string ITEM_PREMIUM_INFO_5 = "随机获得一颗符文石，获得优质符文石的几率更高。";
	public static string ITEM_PREMIUM_INFO_6 = "合成宠物时使用的辅助道具。";
	public static string ITEM_PREMIUM_INFO_7 = "随机获得一只B级坐骑。";
	public static string ITEM_PREMIUM_INFO_8 = "随机获得一只S级坐骑。";
	public static string ITEM_PREMIUM_INFO_9 = "召唤一只宠物，获得稀有宠物的几率最高。";

	public static string ITEM_ALL = "全部道具";
	public static string GOLD = "宝石";
	public static string MONEY = "金币";
	/// <summary>
	/// Lives are shown as running shoes, the same word used by the shoe purchase and gift popups
	/// below.
	/// </summary>
	public static string LIFE = "跑鞋";
	public static string RUNESTONE_PREMIUM = "高级符文石";
	public static string NEST_NORMAL = "培育巢";
	public static string RUNESTONE_ZONE = "探索区域";

	public static string STARTPACK_A_NAME = "新手礼包A";
	public static string STARTPACK_B_NAME = "新手礼包B";
	/// <summary>
	/// {0} is the price text, passed in ready-made.
	/// </summary>
	public static string STARTPACK_PRICE = "价格{0}";
	/// <summary>
	/// {0} is a remaining time. DAY_UNIT, HOUR_UNIT and MIN_UNIT hold no braces and are plain
	/// words.
	/// </summary>
	public static string STARTPACK_TIME_LABEL = "{0}后结束";
	public static string DAY_UNIT = "天";
	public static string HOUR_UNIT = "小时";
	public static string MIN_UNIT = "分钟";

	#endregion

	#region popups

	public static string APPLICATION_CLOSE = "确定要退出游戏吗？";
	public static string DROPOUT_COMPLETE = "您的账号已删除。";
	public static string LOGOUT_COMPLETE = "您已退出登录。";
	public static string GOTITLE = "即将返回标题画面。";
	public static string POPUP_RESTART_APP = "请重新启动游戏。";
	public static string PURCHASE_FAIL = "购买失败。";
	/// <summary>
	/// {0} is the number of gems received.
	/// </summary>
	public static string PURCHASE_SUCCESS = "购买成功，获得{0}宝石。";
	/// <summary>
	/// {0} is the number of resend tries left.
	/// </summary>
	public static string POPUP_FINISH_SEND_ERROR_AND_RESEND = "成绩发送失败，请重试（还剩{0}次）。";

	public static string POPUP_BUY_GOLD_TITLE = "宝石不足";
	public static string POPUP_BUY_GOLD_CONTENT = "您的宝石不足，是否前往宝石商店？";
	public static string POPUP_BUY_GOLD_CONFORM_CONTENT = "确定购买{0}宝石吗？";
	public static string POPUP_BUY_MONEY_TITLE = "金币不足";
	public static string POPUP_BUY_MONEY_CONTENT = "您的金币不足，是否前往金币商店？";
	public static string POPUP_BUY_MONEY_CONFORM_CONTENT = "确定购买{0}金币吗？";
	/// <summary>
	/// Places are numbered by argument, not by where they appear in the sentence. The caller passes
	/// the pair count first and the gem price second, even though the price is read first.
	/// </summary>
	public static string POPUP_BUY_SHOES_CONFORM_CONTENT = "确定花费{1}宝石购买{0}双跑鞋吗？";
	public static string POPUP_BUY_STARTPACK_CONFORM_CONTENT = "确定购买{0}吗？";
	/// <summary>
	/// {0} is the item name and {1} the gem price, in the same reversed sentence order as the shoe
	/// text.
	/// </summary>
	public static string POPUP_BUY_ITEM_FORGOLD = "确定花费{1}宝石购买{0}吗？";
	/// <summary>
	/// The same as the gem version, with {1} a coin price.
	/// </summary>
	public static string POPUP_BUY_ITEM_FORMONEY = "确定花费{1}金币购买{0}吗？";
	public static string POPUP_BUY_EVENTGOODS = "确定花费{0}购买此物品吗？";
	/// <summary>
	/// The % sign is part of the text, so {0} is a bare number: 50 reads as "50%". {1} is the coin
	/// cost.
	/// </summary>
	public static string POPUP_BUY_LUCKYPOTION = "确定以原价{0}%的价格（{1}金币）更换一瓶新的幸运药水吗？";
	public static string POPUP_BUY_HYBRIDIZATION_COMPLETE = "立即完成培育需要{0}宝石，确定吗？";
	public static string POPUP_BUY_RUNESTONEZONE_COMPLETE = "立即完成探索需要{0}宝石，确定吗？";
	/// <summary>
	/// By the Chinese convention, {0}折 means paying {0} tenths of the price, so an argument of 8
	/// shows a 20% discount.
	/// </summary>
	public static string SHOP_DISCOUNT_CHN_TEXT = "{0}折";

	/// <summary>
	/// Same wording as GET_THIS and POPUP_RUNESTONEZONE_COMPLETE; {0} is the thing received.
	/// </summary>
	public static string POPUP_REWARD_GETITEM = "恭喜您获得{0}！";
	public static string POPUP_REWARD_GETMONEY = "恭喜您获得金币！";
	public static string POPUP_REWARD_GETRUBY = "恭喜您获得宝石！";

	public static string POPUP_EVENT_BUTTON = "是否打开活动页面？";
	public static string POPUP_EVENT_BUTTON_NONE = "当前没有活动哦。";
	public static string POPUP_EVENT_DISTANCE_REWARD_STEP = "还不能领取该奖励。";

	/// <summary>
	/// {0} is the friend's name here and in every shoe-gift text below.
	/// </summary>
	public static string POPUP_AWAKE = "确定要叫醒{0}吗？";
	public static string POPUP_BLOCK_SHOES = "确定不再接收该好友赠送的跑鞋吗？";
	public static string POPUP_UNBLOCK_SHOES = "确定重新接收该好友赠送的跑鞋吗？";
	public static string POPUP_MESSAGE_RECEIVE_ALL = "确定领取全部消息吗？";
	public static string POPUP_MESSAGE_RECEIVE_ONE = "确定领取{0}赠送的跑鞋吗？";
	public static string POPUP_MESSAGE_RECEIVE_SEND_SUCCESS = "已向{0}赠送跑鞋。";
	public static string POPUP_MESSAGE_RECEIVE_SEND_FAIL = "暂时还不能向{0}赠送跑鞋。";
	public static string POPUP_MESSAGE_RECEIVE_SEND_CANT = "{0}不接收跑鞋。";
	public static string GIFT_SEND = "向{0}赠送礼物";

	public static string NOTICE_RELAY_RULE = "使用接力跑需要另一名角色。";
	public static string NOTENOUGH_CP = "CP不足。";
	public static string PET_COMBINE_FIRSTSELECT = "请先选择要合成的宠物。";
	public static string TUTORIAL_ISCANCEL = "确定跳过新手教程吗？";
	/// <summary>
	/// {0} is a count of places. For example, a rank that goes from 5 to 2 in
	/// RankingManager.GetRankUpStep gives 3.
	/// </summary>
	public static string POPUP_RANKUP = "您的排名上升了{0}位！";
	public static string POPUP_MISSION_TITLE = "今日任务";

	#endregion

	#region breeding, evolution and level up

	/// <summary>
	/// {0} is a grade, as shown by the GRADES table.
	/// </summary>
	public static string HYBRID_NOT_ENOUGH_RIDE = "没有可以培育的{0}坐骑。";
	public static string HYBRID_USE_GOLD_ONCE = "每次培育{0}金币";
	public static string HYBRID_USE_RUBY_ONCE = "每次培育{0}宝石";
	public static string POPUP_HYBRID_USE_PRIMIUM_GOLD = "确定花费{0}宝石进行培育吗？";
	public static string POPUP_HYBRID_USE_PRIMIUM_MONEY = "确定花费{0}金币进行培育吗？";
	/// <summary>
	/// Three places: {0} the number of materials still missing, {1} the ride's grade and {2} the
	/// gem price of one material.
	/// </summary>
	public static string NOTENOUGH_HYBRIDITEM = "还需要{0}个材料。{1}级坐骑的材料每个{2}宝石。";
	public static string NOTENOUGH_HYBRIDITEM_GO = "确定花费{0}宝石升级吗？";
	public static string COMPLETE_HYBRID = "培育完成！";
	/// <summary>
	/// {0} is a remaining-time text; the wording matches TOCOMPLETE_RUNESTONE.
	/// </summary>
	public static string TOCOMPLETE_HYBRIDIZATION = "{0}后完成";

	// Shown over a locked ride in the breeding book (RIDE8-RIDE19).
	public static string HYBRID_CHAR_MATERIAL_SKYLION = "培育坐骑可以获得空狮。";
	/// <summary>
	/// These texts repeat ride names from CHAR_NAMES word for word, so renaming a ride there does
	/// not change them.
	/// </summary>
	public static string HYBRID_CHAR_MATERIAL_AXEBEAK = "培育坐骑可以获得战斧屠喙鹦。";
	public static string HYBRID_CHAR_MATERIAL_SMILODON = "培育坐骑可以获得剑齿虎。";
	public static string HYBRID_CHAR_MATERIAL_ELK = "培育坐骑可以获得灰熊。";
	public static string HYBRID_CHAR_MATERIAL_MANTICORE = "培育坐骑可以获得安库。";
	public static string HYBRID_CHAR_MATERIAL_HIPPOGRIFF = "培育坐骑可以获得兽鹫。";
	public static string HYBRID_CHAR_MATERIAL_HELLDOG = "培育坐骑可以获得地狱猎犬。";
	public static string HYBRID_CHAR_MATERIAL_GOOMIHO = "培育坐骑可以获得九尾狐。";
	public static string HYBRID_CHAR_MATERIAL_BLACKDRAGON = "培育坐骑可以获得黑龙。";
	public static string HYBRID_CHAR_MATERIAL_BLUEDRAGON = "培育坐骑可以获得蓝龙。";
	public static string HYBRID_CHAR_MATERIAL_BONEDRAGON = "培育坐骑可以获得骨龙。";
	public static string HYBRID_CHAR_MATERIAL_GREENDRAGON = "培育坐骑可以获得绿龙。";

	/// <summary>
	/// {0} is the thing received; GET_MONEY takes a bare coin amount instead.
	/// </summary>
	public static string GET_THIS = "恭喜您获得{0}！";
	public static string GET_MONEY = "恭喜您获得{0}金币！";
	public static string LEVELUP_MATERIAL = "可用于提升{0}的等级。";
	public static string LEVELUP_ENOUGH = "{0}已足够，改为获得金币。";
	/// <summary>
	/// {1} is a bare number before a literal %. An unevolved LevelDatas row at level 10 has a bonus
	/// of 10, which shows as "+10%".
	/// </summary>
	public static string LEVEL_INFO_INHYBRID_DETAILINFO_NORMAL = "Lv.{0}：加成+{1}%";
	/// <summary>
	/// An evolved LevelDatas row has a bonus of MAX_LEVEL plus 2 per level, so evolved level 3
	/// shows MAX_LEVEL + 6.
	/// </summary>
	public static string LEVEL_INFO_INHYBRID_DETAILINFO_EVOLUTION = "进化Lv.{0}：加成+{1}%";

	public static string EVOLUTION_ING = "进化中...";
	public static string EVOLUTION_COMPLETE = "进化完成！";
	public static string POPUP_EVOLUTION_INFO = "进化可以让坐骑变得更强。";
	public static string POPUP_EVOLUTION_INTRODUCE = "请选择坐骑。";

	/// <summary>
	/// LEVEL and SHOP_MYINFO_LEVEL hold the same text; each has a single place for the level.
	/// </summary>
	public static string LEVEL = "Lv.{0}";
	public static string SHOP_MYINFO_LEVEL = "Lv.{0}";
	/// <summary>
	/// {0} is a bare percent, like the two level-up bonus texts below.
	/// </summary>
	public static string SHOP_MYINFO_EXTRAPERCENT = "金币加成+{0}%";
	public static string LEVELUP_NEXT_BONUS_POINT = "得分加成+{0}%";
	public static string LEVELUP_NEXT_BONUS_MONEY = "金币加成+{0}%";

	#endregion

	#region rune stones

	/// <summary>
	/// These 18 texts follow the RSTA1-RSTF3 order of RUNESTONE_NAMES, three per letter. Each {0}
	/// is a bare percent.
	/// </summary>
	public static string INFO_RUNESTONE_ABILLITY_MONSTER_SMALL = "小怪得分+{0}%";
	public static string INFO_RUNESTONE_ABILLITY_MONSTER_ALL = "怪物得分+{0}%";
	public static string INFO_RUNESTONE_ABILLITY_HURDLE_ALL = "障碍物得分+{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_STAR_NORMAL = "星星得分+{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_STAR_WING = "飞星得分+{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_STAR_ALL = "星星和飞星得分+{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_FEVER_NORMAL = "狂热得分+{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_FEVER_SUPER = "超级狂热得分+{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_FEVER_ALL = "全部狂热得分+{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_DASH_LAST = "最后冲刺距离+{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_DASH_START = "开始猛冲距离+{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_DASH_ALL = "冲刺距离+{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_ITEM_MAGNET = "星磁铁得分+{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_ITEM_BIG = "无敌巨人得分+{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_ITEM_ALL = "道具得分+{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_DISTANCE = "距离得分+{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_GETSCORE = "收集得分+{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_TOTAL = "总得分+{0}%";
	/// <summary>
	/// Two places: {0} is the character's name and {1} the extra percent.
	/// </summary>
	public static string INFO_RUNESTONE_BONUS_CHARACTER = "{0}装备时加成+{1}%";
	/// <summary>
	/// {0} is the rune stone level at which the slot opens.
	/// </summary>
	public static string INFO_RUNESTONE_LEVEL_UNLOCK = "符文石达到{0}级时开启";
	public static string INFO_POWERSTONE = "作为材料使用，可以强化符文石。";
	public static string INFO_SUPERSTONE = "作为材料使用，可以大幅强化符文石。";
	public static string DONT_EQUIP_POWERSTONE = "强化石无法装备。";
	public static string DONT_EQUIP_SUPERSTONE = "超级强化石无法装备。";
	public static string DONT_EQUIP_ALREADYEQUIPPED = "该符文石已经装备了。";
	public static string DONT_REINFORCEMENT_FULLLEVEL = "该符文石已达到最高等级。";
	public static string POPUP_RUNESTONEZONE_COMPLETE = "恭喜您获得{0}！";
	public static string COMPLETE_EXPLORE = "探索完成！";
	/// <summary>
	/// {0} is a remaining time.
	/// </summary>
	public static string TOCOMPLETE_RUNESTONE = "{0}后完成";
	// Zone notes for RSZ02-RSZ04 when the server sends none.
	public static string TMP0 = "在这里探索可以找到符文石。";
	/// <summary>
	/// Fallback zone notes, like TMP0; each is shown only when the server sends no note of its own.
	/// </summary>
	public static string TMP1 = "在这里探索可以找到更好的符文石。";
	public static string TMP2 = "在这里探索可以找到最好的符文石。";

	#endregion

	#region pets

	public static string INFO_PET_SKY = "天空宠物";
	public static string INFO_PET_LAND = "陆地宠物";
	/// <summary>
	/// {0} is a number of seconds here, for LASTSPURT and for the item-time texts below.
	/// </summary>
	public static string INFO_PET_STARTDASH = "开始猛冲+{0}秒";
	public static string INFO_PET_LASTSPURT = "最后冲刺+{0}秒";
	/// <summary>
	/// {0} is a count of rescues; REVIVE_DOWNFALL and REVIVENUM count the same way.
	/// </summary>
	public static string INFO_PET_REVIVE_LEFTFALL = "被挤出屏幕时救你{0}次";
	public static string INFO_PET_REVIVE_DOWNFALL = "坠落时救你{0}次";
	/// <summary>
	/// Multiplier texts show "x" before {0}. Percent texts put a literal % after it, so both take a
	/// bare number.
	/// </summary>
	public static string INFO_PET_WINGCOIN_MULTIPLE = "飞星x{0}";
	public static string INFO_PET_WINGCOIN_PERCENT = "飞星几率+{0}%";
	public static string INFO_PET_MONEYBONUS = "金币+{0}%";
	public static string INFO_PET_MAGNET = "星磁铁{0}秒";
	public static string INFO_PET_BOOSTER = "飞天{0}秒";
	public static string INFO_PET_BRIDGE = "云桥{0}秒";
	public static string INFO_PET_BOMB = "无敌巨人{0}秒";
	public static string INFO_PET_FEVERMAGNET = "狂热时附带星磁铁";
	public static string INFO_PET_FEVERTIMEWINGCOINEFFECT_PERCENT = "狂热时附带星磁铁{0}%";
	public static string INFO_PET_GOLDMONSTER_MULTIPLE = "黄金怪物x{0}";
	public static string INFO_PET_REVIVENUM = "复活{0}次";
	public static string INFO_PET_SUPERFEVERPERCENT_MULTIPLE = "超级狂热几率x{0}";
	public static string INFO_PET_ADDSHIELDNUM = "开局额外获得{0}个屏障";
	public static string INFO_PET_BOMBITEMPERCENT_MULTIPLE = "无敌巨人出现几率x{0}";
	public static string INFO_PET_BOOSTERITEMPERCENT_MULTIPLE = "飞天出现几率x{0}";
	public static string INFO_PET_MAGICFEVER_PERCENT_SET = "魔法狂热几率{0}%";
	public static string INFO_PET_SHIELDNUM_WHEN_RELAY = "接力时获得{0}个屏障";
	public static string INFO_PET_BOMBTIME_WHEN_RELAY = "接力时无敌巨人{0}秒";
	/// <summary>
	/// Two places: {0} is what the pet produces and {1} how many.
	/// </summary>
	public static string INFO_PET_SPECIAL_INFO = "产出{0}x{1}";
	public static string MYPETSLOTMSG = "已装备";

	#endregion

	#region missions

	// MissionData types 0-4: score, distance, monsters, star bonuses, wing coin bonuses.
	public static string MISSION_TITLE_TYPE0 = "得分任务";
	/// <summary>
	/// Titles and contents are paired by mission type n; the contents have no places.
	/// </summary>
	public static string MISSION_TITLE_TYPE1 = "距离任务";
	public static string MISSION_TITLE_TYPE2 = "怪物任务";
	public static string MISSION_TITLE_TYPE3 = "星星任务";
	public static string MISSION_TITLE_TYPE4 = "飞星任务";
	public static string MISSION_CONTENT_TYPE0 = "单局得分达到目标分数。";
	public static string MISSION_CONTENT_TYPE1 = "单局奔跑达到目标距离。";
	public static string MISSION_CONTENT_TYPE2 = "单局消灭目标数量的怪物。";
	public static string MISSION_CONTENT_TYPE3 = "单局获得目标次数的星星奖励。";
	public static string MISSION_CONTENT_TYPE4 = "单局获得目标次数的飞星奖励。";
	/// <summary>
	/// {0} is a remaining time.
	/// </summary>
	public static string ADVANCEDMISSION_LEFTTIME = "剩余{0}";
	public static string ADVANCEDMISSION_COMPLETE_TODAY = "今日已完成";

	#endregion

	#region scores, counts and times

	/// <summary>
	/// SCORE and RESULT_SCORE hold the same text.
	/// </summary>
	public static string SCORE = "{0}分";
	public static string RESULT_SCORE = "{0}分";
	/// <summary>
	/// The distance has no unit in it; INFO_MITER is kept separately.
	/// </summary>
	public static string RESULT_DISTANCE = "{0}";
	public static string INFO_MITER = "m";
	public static string INFO_SCORE_CLASSIC = "经典：{0}";
	public static string INFO_SCORE_CHAMP = "冠军：{0}";
	public static string INFO_RANK = "第{0}名";
	/// <summary>
	/// {0} is the current points out of a fixed 100, and {1} is what can still be earned today.
	/// </summary>
	public static string INFO_FRIENDPOINT = "{0}/100（今日还剩{1}）";
	public static string STAGE_NUM = "{0}局";
	public static string NUM = "x{0}";
	public static string NUM_REWARD = "{0}已领取";
	public static string RIVIE_TEXT01 = "创造新纪录！";
	/// <summary>
	/// {0} is how many points short of the best score the run fell.
	/// </summary>
	public static string RIVIE_TEXT02 = "距离最高纪录还差{0}分！";
	public static string RIVIE_REMAIN_COUNT_TEXT = "剩余复活次数：{0}";

	/// <summary>
	/// One text per time span, from days down to seconds, so the caller picks the one that fits the
	/// largest unit present.
	/// </summary>
	public static string TIME_DAY_HOUR_MIN = "{0}天{1}小时{2}分钟";
	public static string TIME_HOUR_MIN = "{0}小时{1}分钟";
	public static string TIME_MIN = "{0}分钟";
	public static string TIME_MIN_SEC = "{0}分{1}秒";
	public static string TIME_SEC = "{0}秒";
	/// <summary>
	/// string.Format does not pad, so 1, 5 and 9 give "1:5:9" unless the caller passes zero-padded
	/// texts.
	/// </summary>
	public static string TIME_DIGITAL = "{0}:{1}:{2}";

	public static string LOADING = "正在努力加载中...";
	public static string START_GAME_LOAD = "正在加载游戏数据...";
	/// <summary>
	/// Fixed text with no places to fill.
	/// </summary>
	public static string VER_INFO = "版本：V1.3.0";

	#endregion

	#region tutorial

	// TutorialManager steps, by run distance.
	public static string TUTORIAL_TALK_0 = "欢迎！一起来学习如何奔跑吧~~";
	/// <summary>
	/// TUTORIAL_TALK_0 to TUTORIAL_TALK_12 are the thirteen tutorial lines, in step order.
	/// </summary>
	public static string TUTORIAL_TALK_1 = "角色会自动向前奔跑。";
	public static string TUTORIAL_TALK_2 = "点击屏幕跳跃！";
	public static string TUTORIAL_TALK_3 = "在空中再次点击可以跳得更高！";
	public static string TUTORIAL_TALK_4 = "跳过缺口！";
	public static string TUTORIAL_TALK_5 = "跳过怪物！";
	public static string TUTORIAL_TALK_6 = "干得好！";
	public static string TUTORIAL_TALK_7 = "连续收集星星可以获得星星奖励。";
	public static string TUTORIAL_TALK_8 = "道具会在路上帮助你，点击继续。";
	public static string TUTORIAL_TALK_9 = "集满能量槽即可进入狂热状态！";
	public static string TUTORIAL_TALK_10 = "坠落时，接力角色会接替你。";
	public static string TUTORIAL_TALK_11 = "尽可能跑得更远吧！";
	public static string TUTORIAL_TALK_12 = "就快到了！";

	#endregion
}
