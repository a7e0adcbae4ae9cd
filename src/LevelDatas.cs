using System.Collections.Generic;

/// <summary>
/// One row of a level table: the item times in seconds, the upgrade step of each item (0 to
/// MAX_STEP, what the shop sliders show divided by 6), the score and money bonus in percent and the
/// wing coin chance out of 100.
/// </summary>
public class LevelInfo
{
	public float timeMagnet;
	public float timeBooster;
	public float timeBridge;
	public float timeBig;
	public float rateWingCoin;

	public int stepMagnet;
	public int stepBooster;
	public int stepBridge;
	public int stepBig;
	public int stepWingCoin;

	public float bonusScorePercent;
	public float bonusMoneyPercent;
}

/// <summary>
/// The level tables of characters and rides, one row per level from 0 to MAX_LEVEL. Rides have one
/// table per evolution step: evolving sets the ride back to level 0 of the next table. Nothing in a
/// scene creates it, so GetInstance builds it on first use.
/// </summary>
public class LevelDatas
{
	/// <summary>
	/// The level where the shop prices, the level-up popup and the full level-up purchase stop.
	/// </summary>
	private const int MAX_LEVEL = PlayerInfo.DECOLEVEL3;

	private const int MAX_EVOLUTION = 1;

	/// <summary>
	/// The shop panel draws a step as step / 6.
	/// </summary>
	private const int MAX_STEP = 6;

	private static LevelDatas _instance;

	private List<LevelInfo> _charLevels;

	/// <summary>
	/// Indexed by evolution step.
	/// </summary>
	private List<LevelInfo>[] _vehicleLevels;

	public static LevelDatas GetInstance()
	{
		if (_instance == null)
		{
			_instance = new LevelDatas();
		}
		return _instance;
	}

	private LevelDatas()
	{
		_charLevels = new List<LevelInfo>();
		_vehicleLevels = new List<LevelInfo>[MAX_EVOLUTION + 1];
		for (int e = 0; e <= MAX_EVOLUTION; e++)
		{
			_vehicleLevels[e] = new List<LevelInfo>();
		}

		for (int lv = 0; lv <= MAX_LEVEL; lv++)
		{
			// Characters and unevolved rides: the items improve one step every few levels, and
			// the bonus is 1% a level, +25% at the top (the level-up popup's "+25%").
			int step = lv * MAX_STEP / MAX_LEVEL;
			_charLevels.Add(MakeRow(step, lv));
			_vehicleLevels[0].Add(MakeRow(step, lv));
			// Evolved rides keep the top item steps and add 2% a level on top of the 25%, up
			// to +75% (the popup's figure for evolved rides).
			_vehicleLevels[1].Add(MakeRow(MAX_STEP, MAX_LEVEL + 2 * lv));
		}
	}

	/// <summary>
	/// At MAX_STEP the times are those the shop panel shows for a full upgrade: 10 s magnet,
	/// bridge and big, 2.5 s booster, 90% wing coins.
	/// </summary>
	private LevelInfo MakeRow(int step_p, float bonusPercent_p)
	{
		LevelInfo info = new LevelInfo();

		info.stepMagnet = step_p;
		info.stepBooster = step_p;
		info.stepBridge = step_p;
		info.stepBig = step_p;
		info.stepWingCoin = step_p;

		info.timeMagnet = 4.0f + step_p;
		info.timeBridge = 4.0f + step_p;
		info.timeBig = 4.0f + step_p;
		info.timeBooster = 1.0f + 0.25f * step_p;
		info.rateWingCoin = 30.0f + 10.0f * step_p;

		info.bonusScorePercent = bonusPercent_p;
		info.bonusMoneyPercent = bonusPercent_p;

		return info;
	}

	/// <summary>
	/// Levels outside 0..MAX_LEVEL read the nearest row.
	/// </summary>
	public LevelInfo GetLevelInfoChar(int level_p)
	{
		return _charLevels[ClampLevel(level_p)];
	}

	public LevelInfo GetLevelInfoVehicle(int level_p, int evolution_p)
	{
		if (evolution_p < 0)
		{
			evolution_p = 0;
		}
		if (evolution_p > MAX_EVOLUTION)
		{
			evolution_p = MAX_EVOLUTION;
		}
		return _vehicleLevels[evolution_p][ClampLevel(level_p)];
	}

	/// <summary>
	/// The selected ride's row (PlayerInfo.vehicle), as UpdateLevelInfo uses it.
	/// </summary>
	public LevelInfo GetLevelInfoNowVehicle()
	{
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		return GetLevelInfoVehicle(playerInfo.GetVehicleLevel(), playerInfo.GetEvolutionVehicleLevel());
	}

	/// <summary>
	/// The selected character.
	/// </summary>
	public bool CanLevelUpCharacter()
	{
		return CanLevelUpCharacter(PlayerInfo.GetInstance().type);
	}

	/// <summary>
	/// True below MAX_LEVEL. Whether the character is unlocked is the callers' check.
	/// </summary>
	public bool CanLevelUpCharacter(string code_p)
	{
		return PlayerInfo.GetInstance().GetCharacterLevel(code_p) < MAX_LEVEL;
	}

	/// <summary>
	/// The selected ride; false with none.
	/// </summary>
	public bool CanLevelUpVehicle()
	{
		return CanLevelUpVehicle(PlayerInfo.GetInstance().vehicle);
	}

	/// <summary>
	/// True below MAX_LEVEL, in either evolution step: a ride at MAX_LEVEL that has not evolved
	/// goes on through evolution (level 0 again), which the shop and the level-up popup offer
	/// when this is false.
	/// </summary>
	public bool CanLevelUpVehicle(string code_p)
	{
		if (string.IsNullOrEmpty(code_p))
		{
			return false;
		}
		return PlayerInfo.GetInstance().GetVehicleLevel(code_p) < MAX_LEVEL;
	}

	private int ClampLevel(int level_p)
	{
		if (level_p < 0)
		{
			return 0;
		}
		if (level_p > MAX_LEVEL)
		{
			return MAX_LEVEL;
		}
		return level_p;
	}
}
