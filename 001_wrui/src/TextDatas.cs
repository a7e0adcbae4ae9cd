using System.Collections.Generic;

/// <summary>
/// The game's text. Static strings are read as TextDatas.X; the tables keyed by the game's codes
/// are read through GetInstance(). A string that a caller passes to string.Format holds exactly
/// the {n} places that caller fills; any other string holds no braces. Currency words follow the
/// code: "gold" fields are rubies, "money" fields are coins.
/// </summary>
public class TextDatas
{
	private static TextDatas _instance;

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
		string text = default_p;
		if (textDataFromSever != null && textDataFromSever.ContainsKey(key_p))
		{
			text = textDataFromSever[key_p];
		}
		if (text == null)
		{
			return string.Empty;
		}
		if (args_p != null)
		{
			for (int i = 0; i < args_p.Length; i++)
			{
				text = text.Replace("{" + i + "}", args_p[i] == null ? string.Empty : args_p[i].ToString());
			}
		}
		return text;
	}

	#endregion

	#region names and infos by code (instance)

	/// <summary>
	/// Names of the characters (CHAR1-CHAR13, PlayerInfo.TYPE_*) and rides (RIDE1-RIDE22).
	/// </summary>
	public Dictionary<string, string> CHAR_NAMES = new Dictionary<string, string>()
	{
		{ "CHAR1", "Chloe" },
		{ "CHAR2", "Stella" },
		{ "CHAR3", "Leo" },
		{ "CHAR4", "Kylie" },
		{ "CHAR5", "Luke" },
		{ "CHAR6", "Lizardman" },
		{ "CHAR7", "Wood Ear" },
		{ "CHAR8", "Oddball" },
		{ "CHAR9", "Scarlett" },
		{ "CHAR10", "Lily" },
		{ "CHAR11", "Daisy" },
		{ "CHAR12", "Rare Chloe" },
		{ "CHAR13", "Chris" },
		{ "RIDE1", "Fenrir" },
		{ "RIDE2", "Unicorn" },
		{ "RIDE3", "Griffin" },
		{ "RIDE4", "White Tiger" },
		{ "RIDE5", "Faun" },
		{ "RIDE6", "Dragon" },
		{ "RIDE7", "Pegasus" },
		{ "RIDE8", "Sky Lion" },
		{ "RIDE9", "Axebeak" },
		{ "RIDE10", "Smilodon" },
		{ "RIDE11", "Elk" },
		{ "RIDE12", "Manticore" },
		{ "RIDE13", "Hippogriff" },
		{ "RIDE14", "Hellhound" },
		{ "RIDE15", "Nine-Tailed Fox" },
		{ "RIDE16", "Black Dragon" },
		{ "RIDE17", "Blue Dragon" },
		{ "RIDE18", "Bone Dragon" },
		{ "RIDE19", "Green Dragon" },
		{ "RIDE20", "Star Reindeer" },
		{ "RIDE21", "Moon Reindeer" },
		{ "RIDE22", "Sky Horse" }
	};

	/// <summary>
	/// One line about each character (its abilities in PlayerInfo.charAbillityDic) and each ride.
	/// </summary>
	public Dictionary<string, string> CHAR_INFOS = new Dictionary<string, string>()
	{
		{ "CHAR1", "The first runner. Bonus with special rune stones." },
		{ "CHAR2", "Monster score x2." },
		{ "CHAR3", "Star bonus x5." },
		{ "CHAR4", "Start dash. Fever score x3." },
		{ "CHAR5", "Start dash. Dash score x3." },
		{ "CHAR6", "Long start dash. Star bonus x7." },
		{ "CHAR7", "Start dash. Score x2 while a bomb is active." },
		{ "CHAR8", "Start dash. Monster score x5." },
		{ "CHAR9", "Start dash. Start dash score x2." },
		{ "CHAR10", "Start dash. Star bonus x10. Big stars while using items." },
		{ "CHAR11", "Start dash. Start dash score x4. Score x4 while using items." },
		{ "CHAR12", "Long start dash. Star score x8. Distance score x5." },
		{ "CHAR13", "Long start dash. Monster score x13. More golden monsters." },
		{ "RIDE1", "A giant wolf that runs like the wind." },
		{ "RIDE2", "A white horse with a single horn." },
		{ "RIDE3", "Half eagle, half lion." },
		{ "RIDE4", "A tiger with snow-white fur." },
		{ "RIDE5", "A nimble forest spirit." },
		{ "RIDE6", "A fire-breathing dragon." },
		{ "RIDE7", "A winged horse." },
		{ "RIDE8", "A lion that flies through the sky." },
		{ "RIDE9", "A big bird with an axe-like beak." },
		{ "RIDE10", "A cat with sabre teeth." },
		{ "RIDE11", "A strong elk with wide antlers." },
		{ "RIDE12", "A lion with a scorpion's tail." },
		{ "RIDE13", "Half eagle, half horse." },
		{ "RIDE14", "A hound from the fiery depths." },
		{ "RIDE15", "A fox with nine tails." },
		{ "RIDE16", "A dragon as dark as night." },
		{ "RIDE17", "A dragon as blue as the sea." },
		{ "RIDE18", "A dragon made of bones." },
		{ "RIDE19", "A dragon as green as the forest." },
		{ "RIDE20", "A reindeer that shines like a star." },
		{ "RIDE21", "A reindeer that glows like the moon." },
		{ "RIDE22", "A winged horse in summer colours." }
	};

	/// <summary>
	/// Breeding materials RE01-RE22; the two digits name the ride the material levels up.
	/// </summary>
	public Dictionary<string, string> ITEM_NAMES = new Dictionary<string, string>()
	{
		{ "RE01", "Fenrir Essence" },
		{ "RE02", "Unicorn Essence" },
		{ "RE03", "Griffin Essence" },
		{ "RE04", "White Tiger Essence" },
		{ "RE05", "Faun Essence" },
		{ "RE06", "Dragon Essence" },
		{ "RE07", "Pegasus Essence" },
		{ "RE08", "Sky Lion Essence" },
		{ "RE09", "Axebeak Essence" },
		{ "RE10", "Smilodon Essence" },
		{ "RE11", "Elk Essence" },
		{ "RE12", "Manticore Essence" },
		{ "RE13", "Hippogriff Essence" },
		{ "RE14", "Hellhound Essence" },
		{ "RE15", "Nine-Tailed Fox Essence" },
		{ "RE16", "Black Dragon Essence" },
		{ "RE17", "Blue Dragon Essence" },
		{ "RE18", "Bone Dragon Essence" },
		{ "RE19", "Green Dragon Essence" },
		{ "RE20", "Star Reindeer Essence" },
		{ "RE21", "Moon Reindeer Essence" },
		{ "RE22", "Sky Horse Essence" }
	};

	/// <summary>
	/// Grade letters of PlayerInfo.gradeDic.
	/// </summary>
	public Dictionary<string, string> GRADES = new Dictionary<string, string>()
	{
		{ "S", "Grade S" },
		{ "A", "Grade A" },
		{ "B", "Grade B" },
		{ "C", "Grade C" },
		{ "D", "Grade D" }
	};

	/// <summary>
	/// Rune stone types: RSTA1-RSTF3 (PlayerInfo.runeStoneAbillities) and the material stones.
	/// </summary>
	public Dictionary<string, string> RUNESTONE_NAMES = new Dictionary<string, string>()
	{
		{ "RSTA1", "Small Monster Rune" },
		{ "RSTA2", "Monster Rune" },
		{ "RSTA3", "Obstacle Rune" },
		{ "RSTB1", "Star Rune" },
		{ "RSTB2", "Wing Rune" },
		{ "RSTB3", "Star and Wing Rune" },
		{ "RSTC1", "Fever Rune" },
		{ "RSTC2", "Super Fever Rune" },
		{ "RSTC3", "Grand Fever Rune" },
		{ "RSTD1", "Last Dash Rune" },
		{ "RSTD2", "Start Dash Rune" },
		{ "RSTD3", "Dash Rune" },
		{ "RSTE1", "Magnet Rune" },
		{ "RSTE2", "Bomb Rune" },
		{ "RSTE3", "Item Rune" },
		{ "RSTF1", "Distance Rune" },
		{ "RSTF2", "Score Rune" },
		{ "RSTF3", "Total Score Rune" },
		{ "POWER", "Power Stone" },
		{ "SUPER", "Super Stone" }
	};

	/// <summary>
	/// Mission texts by AdvancedMissionData type: {0} is the goal, {1} the colour tag that the
	/// closing [-] ends.
	/// </summary>
	public Dictionary<string, string> ADVANCED_MISSION_INFO = new Dictionary<string, string>()
	{
		{ "MT01A", "Collect {1}{0}[-] boosters" },
		{ "MT01B", "Collect {1}{0}[-] bridges" },
		{ "MT01C", "Collect {1}{0}[-] magnets" },
		{ "MT01D", "Collect {1}{0}[-] bombs" },
		{ "MT02", "Collect {1}{0}[-] coins" },
		{ "MT03", "Score {1}{0}[-] in one run" },
		{ "MT031", "Score {1}{0}[-] in total" },
		{ "MT04", "Run {1}{0}[-]m in one run" },
		{ "MT041", "Run {1}{0}[-]m in total" },
		{ "MT05", "Get {1}{0}[-] star bonuses" },
		{ "MT06", "Collect {1}{0}[-] wing coins" },
		{ "MT07", "Start fever {1}{0}[-] times" },
		{ "MT08", "Jump {1}{0}[-] times in one run" },
		{ "MT081", "Jump {1}{0}[-] times in total" },
		{ "MT09", "Defeat {1}{0}[-] small monsters" },
		{ "MT10", "Defeat {1}{0}[-] big monsters" },
		{ "MT11A", "Smash {1}{0}[-] fireballs" },
		{ "MT11B", "Smash {1}{0}[-] ice bolts" },
		{ "MT11C", "Clear {1}{0}[-] clouds" },
		{ "MT12A", "Get a {1}{0}[-] booster combo" },
		{ "MT12B", "Get a {1}{0}[-] bridge combo" },
		{ "MT12C", "Get a {1}{0}[-] magnet combo" },
		{ "MT12D", "Get a {1}{0}[-] bomb combo" },
		{ "MT13", "Get a {1}{0}[-] monster combo" },
		{ "MT14", "Reach {1}{0}[-] as your weekly score" },
		{ "MT15", "Fall during fever {1}{0}[-] times" },
		{ "MT16A", "Collect {1}{0}[-] magnets during fever" },
		{ "MT16B", "Collect {1}{0}[-] bombs during fever" },
		{ "MT18A", "Smash {1}{0}[-] obstacles while giant" },
		{ "MT18B", "Smash {1}{0}[-] obstacles while boosting" },
		{ "MT19A", "Defeat {1}{0}[-] monsters while giant" },
		{ "MT19B", "Defeat {1}{0}[-] monsters while boosting" },
		{ "MT20", "Smash {1}{0}[-] fireballs on the volcano map" },
		{ "MT21", "Defeat {1}{0}[-] monsters on the forest map" },
		{ "MT22", "Clear {1}{0}[-] clouds on the desert map" },
		{ "MT23", "Get {1}{0}[-] star bonuses with a magnet" },
		{ "MT24", "Beat your best score {1}{0}[-] time(s)" },
		{ "MT25", "Play {1}{0}[-] runs" },
		{ "MT26", "Pass {1}{0}[-] friends" },
		{ "MT27", "Run {1}{0}[-]m without items" },
		{ "MT28", "Run {1}{0}[-]m after a shield saves you" },
		{ "MT29", "Score {1}{0}[-] in the last spurt" }
	};

	/// <summary>
	/// Lucky potion codes of PlayerInfo.luckyPotionDatas; the START reply tells potions from items
	/// by these keys.
	/// </summary>
	public Dictionary<string, string> LUCKYPOTION_INFO = new Dictionary<string, string>()
	{
		{ "LP001", "Start dash 6000m" },
		{ "LP002", "Start dash 7000m" },
		{ "LP003", "Start dash 8000m" },
		{ "LP004", "Start dash 9000m" },
		{ "LP005", "Start dash 10000m" },
		{ "LP011", "Last spurt 5 seconds" },
		{ "LP012", "Last spurt 6 seconds" },
		{ "LP013", "Last spurt 7 seconds" },
		{ "LP014", "Last spurt 8 seconds" },
		{ "LP015", "Last spurt 9 seconds" },
		{ "LP021", "Shield on relay" },
		{ "LP031", "Relay dash 3 seconds" },
		{ "LP032", "Relay dash 4 seconds" },
		{ "LP033", "Relay dash 5 seconds" },
		{ "LP034", "Relay dash 6 seconds" },
		{ "LP035", "Relay dash 7 seconds" },
		{ "LP041", "Star bonus +1" },
		{ "LP042", "Star bonus +2" },
		{ "LP043", "Star bonus +3" },
		{ "LP044", "Star bonus +4" },
		{ "LP045", "Star bonus +5" }
	};

	/// <summary>
	/// A new look at levels 5, 15 and 25. Only entry 0 is read, to tell whether the code changes
	/// its look: empty for CHAR12 and RIDE8-RIDE21, whose sprites never change with level.
	/// </summary>
	public Dictionary<string, string[]> LEVELUP_DECO_CHAR = new Dictionary<string, string[]>()
	{
		{ "CHAR1", new string[] { "New look!" } },
		{ "CHAR2", new string[] { "New look!" } },
		{ "CHAR3", new string[] { "New look!" } },
		{ "CHAR4", new string[] { "New look!" } },
		{ "CHAR5", new string[] { "New look!" } },
		{ "CHAR6", new string[] { "New look!" } },
		{ "CHAR7", new string[] { "New look!" } },
		{ "CHAR8", new string[] { "New look!" } },
		{ "CHAR9", new string[] { "New look!" } },
		{ "CHAR10", new string[] { "New look!" } },
		{ "CHAR11", new string[] { "New look!" } },
		{ "CHAR12", new string[] { "" } },
		{ "CHAR13", new string[] { "New look!" } }
	};

	public Dictionary<string, string[]> LEVELUP_DECO_VEHICLE_EV1 = new Dictionary<string, string[]>()
	{
		{ "RIDE1", new string[] { "New look!" } },
		{ "RIDE2", new string[] { "New look!" } },
		{ "RIDE3", new string[] { "New look!" } },
		{ "RIDE4", new string[] { "New look!" } },
		{ "RIDE5", new string[] { "New look!" } },
		{ "RIDE6", new string[] { "New look!" } },
		{ "RIDE7", new string[] { "New look!" } },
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
		{ "RIDE22", new string[] { "New look!" } }
	};

	/// <summary>
	/// Pet names by PetData.index within each rarity; the lengths are those of the unlockPets*
	/// arrays in PlayerInfo (codes PET_N_001-023, R 001-015, S 001-013, L 001-015, X 001-007,
	/// P 001-011).
	/// </summary>
	public string[] PET_NAMES_NORMAL = new string[]
	{
		"Normal Pet 1", "Normal Pet 2", "Normal Pet 3", "Normal Pet 4", "Normal Pet 5",
		"Normal Pet 6", "Normal Pet 7", "Normal Pet 8", "Normal Pet 9", "Normal Pet 10",
		"Normal Pet 11", "Normal Pet 12", "Normal Pet 13", "Normal Pet 14", "Normal Pet 15",
		"Normal Pet 16", "Normal Pet 17", "Normal Pet 18", "Normal Pet 19", "Normal Pet 20",
		"Normal Pet 21", "Normal Pet 22", "Normal Pet 23"
	};

	public string[] PET_NAMES_RARE = new string[]
	{
		"Rare Pet 1", "Rare Pet 2", "Rare Pet 3", "Rare Pet 4", "Rare Pet 5",
		"Rare Pet 6", "Rare Pet 7", "Rare Pet 8", "Rare Pet 9", "Rare Pet 10",
		"Rare Pet 11", "Rare Pet 12", "Rare Pet 13", "Rare Pet 14", "Rare Pet 15"
	};

	public string[] PET_NAMES_SUPERRARE = new string[]
	{
		"Super Rare Pet 1", "Super Rare Pet 2", "Super Rare Pet 3", "Super Rare Pet 4", "Super Rare Pet 5",
		"Super Rare Pet 6", "Super Rare Pet 7", "Super Rare Pet 8", "Super Rare Pet 9", "Super Rare Pet 10",
		"Super Rare Pet 11", "Super Rare Pet 12", "Super Rare Pet 13"
	};

	public string[] PET_NAMES_LEGEND = new string[]
	{
		"Legend Pet 1", "Legend Pet 2", "Legend Pet 3", "Legend Pet 4", "Legend Pet 5",
		"Legend Pet 6", "Legend Pet 7", "Legend Pet 8", "Legend Pet 9", "Legend Pet 10",
		"Legend Pet 11", "Legend Pet 12", "Legend Pet 13", "Legend Pet 14", "Legend Pet 15"
	};

	public string[] PET_NAMES_LIMITED = new string[]
	{
		"Limited Pet 1", "Limited Pet 2", "Limited Pet 3", "Limited Pet 4", "Limited Pet 5",
		"Limited Pet 6", "Limited Pet 7"
	};

	public string[] PET_NAMES_SUPERLEGEND = new string[]
	{
		"Super Legend Pet 1", "Super Legend Pet 2", "Super Legend Pet 3", "Super Legend Pet 4", "Super Legend Pet 5",
		"Super Legend Pet 6", "Super Legend Pet 7", "Super Legend Pet 8", "Super Legend Pet 9", "Super Legend Pet 10",
		"Super Legend Pet 11"
	};

	/// <summary>
	/// PET_NONE1 is the empty sky pet slot, PET_NONE2 the empty land pet slot.
	/// </summary>
	public string PET_NONE1 = "No sky pet";
	public string PET_NONE2 = "No land pet";
	public string VEHICLE_NONE = "No ride";
	/// <summary>
	/// Put in front of a character's name.
	/// </summary>
	public string maxLvStr = "Max Lv. ";

	#endregion

	#region tips

	/// <summary>
	/// Loading screen tips, one picked at random.
	/// </summary>
	public static string[] strTipList = new string[]
	{
		"Tap to jump, and tap again in the air to jump higher.",
		"Level up your character to earn more score.",
		"Pets help you collect coins during a run.",
		"A relay character takes over when you fall.",
		"Collect stars in a row for a star bonus.",
		"Rune stones raise your score when equipped."
	};

	/// <summary>
	/// Result screen tips: 1 after hitting an obstacle or monster, 2 after a fall, 3 after a
	/// fireball.
	/// </summary>
	public static string[] strResultDieTipList1 = new string[]
	{
		"A booster or a bomb lets you smash through monsters.",
		"A shield saves you from one hit.",
		"Watch for obstacles ahead and jump early."
	};

	public static string[] strResultDieTipList2 = new string[]
	{
		"Jump again in the air to cross wide gaps.",
		"A bridge item covers the gaps for a while.",
		"Some pets can save you from a fall."
	};

	public static string[] strResultDieTipList3 = new string[]
	{
		"Watch out for fireballs!",
		"A booster lets you smash through fireballs.",
		"Some characters can destroy fireballs."
	};

	#endregion

	#region shop items

	// ShopDatas.shopItems[0-8]
	public static string ITEM_NAME_0 = "Start Dash";
	public static string ITEM_NAME_1 = "Shield";
	public static string ITEM_NAME_2 = "Last Spurt";
	public static string ITEM_NAME_3 = "Relay";
	public static string ITEM_NAME_4 = "Pet Egg";
	public static string ITEM_NAME_5 = "Premium Pet Egg";
	public static string ITEM_NAME_6 = "Lucky Potion";
	public static string ITEM_NAME_7 = "Double Score";
	public static string ITEM_NAME_8 = "Best Pet Egg";

	public static string ITEM_INFO_0 = "Start the run with a dash.";
	public static string ITEM_INFO_1 = "Start the run with a shield that saves you from one hit.";
	public static string ITEM_INFO_2 = "Dash once more at the end of the run.";
	public static string ITEM_INFO_3 = "Another character takes over when you fall.";
	public static string ITEM_INFO_4 = "Hatch a random pet.";
	public static string ITEM_INFO_5 = "Hatch a random pet with a better chance of a rare one.";
	public static string ITEM_INFO_6 = "A random potion that helps your next run.";
	public static string ITEM_INFO_7 = "Double the score of your next run.";
	public static string ITEM_INFO_8 = "Hatch a random pet with the best chance of a rare one.";

	// ShopDatas.shopPremiumItems[0-9]
	public static string ITEM_PREMIUM_NAME_0 = "Pet Egg";
	public static string ITEM_PREMIUM_NAME_1 = "10 Pet Eggs";
	public static string ITEM_PREMIUM_NAME_2 = "Premium Pet Egg";
	public static string ITEM_PREMIUM_NAME_3 = "10 Premium Pet Eggs";
	public static string ITEM_PREMIUM_NAME_4 = "Rune Stone";
	public static string ITEM_PREMIUM_NAME_5 = "Premium Rune Stone";
	public static string ITEM_PREMIUM_NAME_6 = "Combine Aid";
	public static string ITEM_PREMIUM_NAME_7 = "Grade B Ride";
	public static string ITEM_PREMIUM_NAME_8 = "Grade S Ride";
	public static string ITEM_PREMIUM_NAME_9 = "Best Pet Egg";

	public static string ITEM_PREMIUM_INFO_0 = "Hatch one random pet.";
	public static string ITEM_PREMIUM_INFO_1 = "Hatch ten random pets.";
	public static string ITEM_PREMIUM_INFO_2 = "Hatch one pet with a better chance of a rare one.";
	public static string ITEM_PREMIUM_INFO_3 = "Hatch ten pets with a better chance of a rare one.";
	public static string ITEM_PREMIUM_INFO_4 = "Get a random rune stone.";
	public static string ITEM_PREMIUM_INFO_5 = "Get a random rune stone with a better chance of a good one.";
	public static string ITEM_PREMIUM_INFO_6 = "Helps when combining pets.";
	public static string ITEM_PREMIUM_INFO_7 = "Get a random grade B ride.";
	public static string ITEM_PREMIUM_INFO_8 = "Get a random grade S ride.";
	public static string ITEM_PREMIUM_INFO_9 = "Hatch one pet with the best chance of a rare one.";

	public static string ITEM_ALL = "All items";
	public static string GOLD = "Rubies";
	public static string MONEY = "Coins";
	public static string LIFE = "Shoes";
	public static string RUNESTONE_PREMIUM = "Premium Rune Stone";
	public static string NEST_NORMAL = "Breeding Nest";
	public static string RUNESTONE_ZONE = "Exploration Zone";

	public static string STARTPACK_A_NAME = "Starter Pack A";
	public static string STARTPACK_B_NAME = "Starter Pack B";
	public static string STARTPACK_PRICE = "Price {0}";
	public static string STARTPACK_TIME_LABEL = "Ends in {0}";
	public static string DAY_UNIT = "days";
	public static string HOUR_UNIT = "h";
	public static string MIN_UNIT = "m";

	#endregion

	#region popups

	public static string APPLICATION_CLOSE = "Quit the game?";
	public static string DROPOUT_COMPLETE = "Your account has been removed.";
	public static string LOGOUT_COMPLETE = "You have logged out.";
	public static string GOTITLE = "Returning to the title screen.";
	public static string POPUP_RESTART_APP = "Please restart the game.";
	public static string PURCHASE_FAIL = "The purchase failed.";
	public static string PURCHASE_SUCCESS = "You bought {0} rubies.";
	public static string POPUP_FINISH_SEND_ERROR_AND_RESEND = "Could not send your result. Try again ({0} tries left).";

	public static string POPUP_BUY_GOLD_TITLE = "Not enough rubies";
	public static string POPUP_BUY_GOLD_CONTENT = "You do not have enough rubies. Go to the ruby shop?";
	public static string POPUP_BUY_GOLD_CONFORM_CONTENT = "Buy {0} rubies?";
	public static string POPUP_BUY_MONEY_TITLE = "Not enough coins";
	public static string POPUP_BUY_MONEY_CONTENT = "You do not have enough coins. Go to the coin shop?";
	public static string POPUP_BUY_MONEY_CONFORM_CONTENT = "Buy {0} coins?";
	public static string POPUP_BUY_SHOES_CONFORM_CONTENT = "Buy {0} shoes for {1} rubies?";
	public static string POPUP_BUY_STARTPACK_CONFORM_CONTENT = "Buy the {0}?";
	public static string POPUP_BUY_ITEM_FORGOLD = "Buy {0} for {1} rubies?";
	public static string POPUP_BUY_ITEM_FORMONEY = "Buy {0} for {1} coins?";
	public static string POPUP_BUY_EVENTGOODS = "Buy this item for {0}?";
	public static string POPUP_BUY_LUCKYPOTION = "Swap your lucky potion for a new one at {0}% of the price ({1} coins)?";
	public static string POPUP_BUY_HYBRIDIZATION_COMPLETE = "Finish breeding now for {0} rubies?";
	public static string POPUP_BUY_RUNESTONEZONE_COMPLETE = "Finish exploring now for {0} rubies?";
	public static string SHOP_DISCOUNT_CHN_TEXT = "{0}/10 of the price";

	public static string POPUP_REWARD_GETITEM = "You got {0}!";
	public static string POPUP_REWARD_GETMONEY = "You got coins!";
	public static string POPUP_REWARD_GETRUBY = "You got rubies!";

	public static string POPUP_EVENT_BUTTON = "Open the event page?";
	public static string POPUP_EVENT_BUTTON_NONE = "There is no event right now.";
	public static string POPUP_EVENT_DISTANCE_REWARD_STEP = "You cannot claim this reward yet.";

	public static string POPUP_AWAKE = "Send a wake-up call to {0}?";
	public static string POPUP_BLOCK_SHOES = "Stop receiving shoes from this friend?";
	public static string POPUP_UNBLOCK_SHOES = "Receive shoes from this friend again?";
	public static string POPUP_MESSAGE_RECEIVE_ALL = "Receive all messages?";
	public static string POPUP_MESSAGE_RECEIVE_ONE = "Receive the shoes from {0}?";
	public static string POPUP_MESSAGE_RECEIVE_SEND_SUCCESS = "You sent shoes to {0}.";
	public static string POPUP_MESSAGE_RECEIVE_SEND_FAIL = "You cannot send shoes to {0} yet.";
	public static string POPUP_MESSAGE_RECEIVE_SEND_CANT = "{0} does not receive shoes.";
	public static string GIFT_SEND = "Send a gift to {0}";

	public static string NOTICE_RELAY_RULE = "You need another character to use a relay.";
	public static string NOTENOUGH_CP = "Not enough CP.";
	public static string PET_COMBINE_FIRSTSELECT = "Choose the pets to combine first.";
	public static string TUTORIAL_ISCANCEL = "Skip the tutorial?";
	public static string POPUP_RANKUP = "You moved up {0} places!";
	public static string POPUP_MISSION_TITLE = "Today's Mission";

	#endregion

	#region breeding, evolution and level up

	public static string HYBRID_NOT_ENOUGH_RIDE = "You have no {0} ride to breed.";
	public static string HYBRID_USE_GOLD_ONCE = "{0} coins per breeding";
	public static string HYBRID_USE_RUBY_ONCE = "{0} rubies per breeding";
	public static string POPUP_HYBRID_USE_PRIMIUM_GOLD = "Breed for {0} rubies?";
	public static string POPUP_HYBRID_USE_PRIMIUM_MONEY = "Breed for {0} coins?";
	public static string NOTENOUGH_HYBRIDITEM = "You need {0} more materials. Each costs {2} rubies for a grade {1} ride.";
	public static string NOTENOUGH_HYBRIDITEM_GO = "Level up for {0} rubies?";
	public static string COMPLETE_HYBRID = "Breeding done!";
	public static string TOCOMPLETE_HYBRIDIZATION = "Done in {0}";

	// Shown over a locked ride in the breeding book (RIDE8-RIDE19).
	public static string HYBRID_CHAR_MATERIAL_SKYLION = "Breed rides to get a Sky Lion.";
	public static string HYBRID_CHAR_MATERIAL_AXEBEAK = "Breed rides to get an Axebeak.";
	public static string HYBRID_CHAR_MATERIAL_SMILODON = "Breed rides to get a Smilodon.";
	public static string HYBRID_CHAR_MATERIAL_ELK = "Breed rides to get an Elk.";
	public static string HYBRID_CHAR_MATERIAL_MANTICORE = "Breed rides to get a Manticore.";
	public static string HYBRID_CHAR_MATERIAL_HIPPOGRIFF = "Breed rides to get a Hippogriff.";
	public static string HYBRID_CHAR_MATERIAL_HELLDOG = "Breed rides to get a Hellhound.";
	public static string HYBRID_CHAR_MATERIAL_GOOMIHO = "Breed rides to get a Nine-Tailed Fox.";
	public static string HYBRID_CHAR_MATERIAL_BLACKDRAGON = "Breed rides to get a Black Dragon.";
	public static string HYBRID_CHAR_MATERIAL_BLUEDRAGON = "Breed rides to get a Blue Dragon.";
	public static string HYBRID_CHAR_MATERIAL_BONEDRAGON = "Breed rides to get a Bone Dragon.";
	public static string HYBRID_CHAR_MATERIAL_GREENDRAGON = "Breed rides to get a Green Dragon.";

	public static string GET_THIS = "You got {0}!";
	public static string GET_MONEY = "You got {0} coins!";
	public static string LEVELUP_MATERIAL = "Use it to level up {0}.";
	public static string LEVELUP_ENOUGH = "You have enough {0}, so you got coins instead.";
	public static string LEVEL_INFO_INHYBRID_DETAILINFO_NORMAL = "Lv.{0}: bonus +{1}%";
	public static string LEVEL_INFO_INHYBRID_DETAILINFO_EVOLUTION = "Evolved Lv.{0}: bonus +{1}%";

	public static string EVOLUTION_ING = "Evolving...";
	public static string EVOLUTION_COMPLETE = "Evolution complete!";
	public static string POPUP_EVOLUTION_INFO = "Evolving makes your ride stronger.";
	public static string POPUP_EVOLUTION_INTRODUCE = "Choose a ride.";

	public static string LEVEL = "Lv.{0}";
	public static string SHOP_MYINFO_LEVEL = "Lv.{0}";
	public static string SHOP_MYINFO_EXTRAPERCENT = "Coin bonus +{0}%";
	public static string LEVELUP_NEXT_BONUS_POINT = "Score bonus +{0}%";
	public static string LEVELUP_NEXT_BONUS_MONEY = "Coin bonus +{0}%";

	#endregion

	#region rune stones

	public static string INFO_RUNESTONE_ABILLITY_MONSTER_SMALL = "Small monster score +{0}%";
	public static string INFO_RUNESTONE_ABILLITY_MONSTER_ALL = "Monster score +{0}%";
	public static string INFO_RUNESTONE_ABILLITY_HURDLE_ALL = "Obstacle score +{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_STAR_NORMAL = "Star score +{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_STAR_WING = "Wing coin score +{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_STAR_ALL = "Star and wing coin score +{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_FEVER_NORMAL = "Fever score +{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_FEVER_SUPER = "Super fever score +{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_FEVER_ALL = "All fever score +{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_DASH_LAST = "Last dash distance +{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_DASH_START = "Start dash distance +{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_DASH_ALL = "Dash distance +{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_ITEM_MAGNET = "Magnet score +{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_ITEM_BIG = "Bomb score +{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_ITEM_ALL = "Item score +{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_DISTANCE = "Distance score +{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_GETSCORE = "Collected score +{0}%";
	public static string INFO_RUNESTONE_ABILLITY_SCORE_TOTAL = "Total score +{0}%";
	public static string INFO_RUNESTONE_BONUS_CHARACTER = "Bonus with {0}: +{1}%";
	public static string INFO_RUNESTONE_LEVEL_UNLOCK = "Opens at rune stone level {0}";
	public static string INFO_POWERSTONE = "Use it as material to power up a rune stone.";
	public static string INFO_SUPERSTONE = "Use it as material to greatly power up a rune stone.";
	public static string DONT_EQUIP_POWERSTONE = "A power stone cannot be equipped.";
	public static string DONT_EQUIP_SUPERSTONE = "A super stone cannot be equipped.";
	public static string DONT_EQUIP_ALREADYEQUIPPED = "This rune stone is already equipped.";
	public static string DONT_REINFORCEMENT_FULLLEVEL = "This rune stone is at its top level.";
	public static string POPUP_RUNESTONEZONE_COMPLETE = "You found a {0}!";
	public static string COMPLETE_EXPLORE = "Exploring done!";
	public static string TOCOMPLETE_RUNESTONE = "Done in {0}";
	// Zone notes for RSZ02-RSZ04 when the server sends none.
	public static string TMP0 = "Explore here to find rune stones.";
	public static string TMP1 = "Explore here to find better rune stones.";
	public static string TMP2 = "Explore here to find the best rune stones.";

	#endregion

	#region pets

	public static string INFO_PET_SKY = "Sky pet";
	public static string INFO_PET_LAND = "Land pet";
	public static string INFO_PET_STARTDASH = "Start dash +{0}s";
	public static string INFO_PET_LASTSPURT = "Last spurt +{0}s";
	public static string INFO_PET_REVIVE_LEFTFALL = "Saves you {0} time(s) when pushed off the screen";
	public static string INFO_PET_REVIVE_DOWNFALL = "Saves you {0} time(s) when you fall";
	public static string INFO_PET_WINGCOIN_MULTIPLE = "Wing coins x{0}";
	public static string INFO_PET_WINGCOIN_PERCENT = "Wing coin chance +{0}%";
	public static string INFO_PET_MONEYBONUS = "Coins +{0}%";
	public static string INFO_PET_MAGNET = "Magnet {0}s";
	public static string INFO_PET_BOOSTER = "Booster {0}s";
	public static string INFO_PET_BRIDGE = "Bridge {0}s";
	public static string INFO_PET_BOMB = "Bomb {0}s";
	public static string INFO_PET_FEVERMAGNET = "Magnet during fever";
	public static string INFO_PET_FEVERTIMEWINGCOINEFFECT_PERCENT = "Magnet during fever {0}%";
	public static string INFO_PET_GOLDMONSTER_MULTIPLE = "Golden monsters x{0}";
	public static string INFO_PET_REVIVENUM = "Revives you {0} time(s)";
	public static string INFO_PET_SUPERFEVERPERCENT_MULTIPLE = "Super fever chance x{0}";
	public static string INFO_PET_ADDSHIELDNUM = "Start with {0} more shield(s)";
	public static string INFO_PET_BOMBITEMPERCENT_MULTIPLE = "Bomb item chance x{0}";
	public static string INFO_PET_BOOSTERITEMPERCENT_MULTIPLE = "Booster item chance x{0}";
	public static string INFO_PET_MAGICFEVER_PERCENT_SET = "Magic fever chance {0}%";
	public static string INFO_PET_SHIELDNUM_WHEN_RELAY = "{0} shield(s) on relay";
	public static string INFO_PET_BOMBTIME_WHEN_RELAY = "Bomb {0}s on relay";
	public static string INFO_PET_SPECIAL_INFO = "Makes {0} x{1}";
	public static string MYPETSLOTMSG = "Equipped";

	#endregion

	#region missions

	// MissionData types 0-4: score, distance, monsters, star bonuses, wing coin bonuses.
	public static string MISSION_TITLE_TYPE0 = "Score Mission";
	public static string MISSION_TITLE_TYPE1 = "Distance Mission";
	public static string MISSION_TITLE_TYPE2 = "Monster Mission";
	public static string MISSION_TITLE_TYPE3 = "Star Mission";
	public static string MISSION_TITLE_TYPE4 = "Wing Coin Mission";
	public static string MISSION_CONTENT_TYPE0 = "Reach the target score in one run.";
	public static string MISSION_CONTENT_TYPE1 = "Run the target distance in one run.";
	public static string MISSION_CONTENT_TYPE2 = "Defeat the target number of monsters in one run.";
	public static string MISSION_CONTENT_TYPE3 = "Get the target number of star bonuses in one run.";
	public static string MISSION_CONTENT_TYPE4 = "Get the target number of wing coin bonuses in one run.";
	public static string ADVANCEDMISSION_LEFTTIME = "{0} left";
	public static string ADVANCEDMISSION_COMPLETE_TODAY = "Done for today";

	#endregion

	#region scores, counts and times

	public static string SCORE = "{0} pts";
	public static string RESULT_SCORE = "{0} pts";
	public static string RESULT_DISTANCE = "{0}";
	public static string INFO_MITER = "m";
	public static string INFO_SCORE_CLASSIC = "Classic: {0}";
	public static string INFO_SCORE_CHAMP = "Champion: {0}";
	public static string INFO_RANK = "Rank {0}";
	public static string INFO_FRIENDPOINT = "{0}/100 (today {1} left)";
	public static string STAGE_NUM = "{0} runs";
	public static string NUM = "x{0}";
	public static string NUM_REWARD = "{0} received";
	public static string RIVIE_TEXT01 = "New best score!";
	public static string RIVIE_TEXT02 = "{0} points short of your best!";
	public static string RIVIE_REMAIN_COUNT_TEXT = "Revives left: {0}";

	public static string TIME_DAY_HOUR_MIN = "{0}d {1}h {2}m";
	public static string TIME_HOUR_MIN = "{0}h {1}m";
	public static string TIME_MIN = "{0}m";
	public static string TIME_MIN_SEC = "{0}m {1}s";
	public static string TIME_SEC = "{0}s";
	public static string TIME_DIGITAL = "{0}:{1}:{2}";

	public static string LOADING = "Loading...";
	public static string START_GAME_LOAD = "Loading game data...";
	public static string VER_INFO = "Version 1.3.0";

	#endregion

	#region tutorial

	// TutorialManager steps, by run distance.
	public static string TUTORIAL_TALK_0 = "Welcome! Let's learn how to run.";
	public static string TUTORIAL_TALK_1 = "You run forward on your own.";
	public static string TUTORIAL_TALK_2 = "Tap the screen to jump!";
	public static string TUTORIAL_TALK_3 = "Tap again in the air to jump higher!";
	public static string TUTORIAL_TALK_4 = "Jump over the gap!";
	public static string TUTORIAL_TALK_5 = "Jump over the monster!";
	public static string TUTORIAL_TALK_6 = "Well done!";
	public static string TUTORIAL_TALK_7 = "Collect stars in a row for a star bonus.";
	public static string TUTORIAL_TALK_8 = "Items help you on the way. Tap to go on.";
	public static string TUTORIAL_TALK_9 = "Fill the gauge to start a fever!";
	public static string TUTORIAL_TALK_10 = "If you fall, your relay character takes over.";
	public static string TUTORIAL_TALK_11 = "Run as far as you can!";
	public static string TUTORIAL_TALK_12 = "Almost there!";

	#endregion
}
