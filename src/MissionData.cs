/*
 * Builds one randomly chosen daily mission per process and checks it against the current run's
 * counters. GetTodayMission creates the mission on its first call and caches it in a static field,
 * so later calls return the same type, level and target. CheckComplete reads the matching GameData
 * counter, marks the mission complete when the target is reached, and reports true only on the
 * call that first completes it.
 */
using UnityEngine;

public class MissionData
{
	public const int MISSION_TYPE_SCORE = 0;

	public const int MISSION_TYPE_DISTANCE = 1;

	public const int MISSION_TYPE_MONSTER = 2;

	public const int MISSION_TYPE_BONUS = 3;

	public const int MISSION_TYPE_WINGCOIN = 4;

	private static MissionData _todayMission;

	public int missionType;

	public int missionLevel;

	public string title;

	public string content;

	public int targetValue;

	public bool isComplete;

	public MissionData()
	{
		isComplete = false;
	}

	public static MissionData GetTodayMission()
	{
		if (_todayMission == null)
		{
			_todayMission = new MissionData();
			PlayerInfo instance = PlayerInfo.GetInstance();
			// A mission the player may not take today starts already complete, so CheckComplete
			// never reports it.
			if (!instance.isAvailableTodayMission)
			{
				_todayMission.isComplete = true;
			}
			else
			{
				_todayMission.isComplete = false;
			}
			// The integer overload excludes the upper bound, giving types 0 to 4, so the default
			// branch is never taken here.
			_todayMission.missionType = Random.Range(0, 5);
			int[] targetValues;
			switch (_todayMission.missionType)
			{
			case 0:
				targetValues = new int[5] { 4000, 7000, 13000, 19000, 25000 };
				_todayMission.title = TextDatas.MISSION_TITLE_TYPE0;
				_todayMission.content = TextDatas.MISSION_CONTENT_TYPE0;
				break;
			case 1:
				targetValues = new int[5] { 300, 500, 1000, 1500, 2000 };
				_todayMission.title = TextDatas.MISSION_TITLE_TYPE1;
				_todayMission.content = TextDatas.MISSION_CONTENT_TYPE1;
				break;
			case 2:
				targetValues = new int[5] { 10, 20, 30, 40, 50 };
				_todayMission.title = TextDatas.MISSION_TITLE_TYPE2;
				_todayMission.content = TextDatas.MISSION_CONTENT_TYPE2;
				break;
			case 3:
				targetValues = new int[5] { 15, 30, 45, 60, 80 };
				_todayMission.title = TextDatas.MISSION_TITLE_TYPE3;
				_todayMission.content = TextDatas.MISSION_CONTENT_TYPE3;
				break;
			case 4:
				targetValues = new int[5] { 5, 10, 15, 20, 25 };
				_todayMission.title = TextDatas.MISSION_TITLE_TYPE4;
				_todayMission.content = TextDatas.MISSION_CONTENT_TYPE4;
				break;
			default:
				targetValues = new int[5];
				_todayMission.title = string.Empty;
				_todayMission.content = string.Empty;
				break;
			}
			// Higher maximum levels unlock harder targets: below 5 only the first two levels can
			// come up, below 10 three, below 15 four, otherwise all five. For example a max level
			// of 12 allows levels 0 to 3, and a distance mission at level 2 targets 1000.
			int allCharactersAndVehiclesMaxLevel = instance.GetAllCharactersAndVehiclesMaxLevel();
			if (allCharactersAndVehiclesMaxLevel < 5)
			{
				_todayMission.missionLevel = Random.Range(0, 2);
			}
			else if (allCharactersAndVehiclesMaxLevel < 10)
			{
				_todayMission.missionLevel = Random.Range(0, 3);
			}
			else if (allCharactersAndVehiclesMaxLevel < 15)
			{
				_todayMission.missionLevel = Random.Range(0, 4);
			}
			else
			{
				_todayMission.missionLevel = Random.Range(0, 5);
			}
			_todayMission.targetValue = targetValues[_todayMission.missionLevel];
		}
		return _todayMission;
	}

	public static bool CheckComplete()
	{
		bool result = false;
		MissionData todayMission = GetTodayMission();
		if (!todayMission.isComplete)
		{
			switch (todayMission.missionType)
			{
			case 0:
			{
				int totalScoreWithClassBonus = GameData.GetTotalScoreWithClassBonus();
				if (todayMission.targetValue <= totalScoreWithClassBonus)
				{
					// Setting the flag on the cached mission makes later calls skip the check and
					// return false.
					todayMission.isComplete = true;
					result = true;
				}
				break;
			}
			case 1:
			{
				// The distance counter is divided by ten with integer division before comparing,
				// e.g. 5009 gives 500, which meets the level 1 target of 500.
				int distance = GameData.GetDistance() / 10;
				if (todayMission.targetValue <= distance)
				{
					todayMission.isComplete = true;
					result = true;
				}
				break;
			}
			case 2:
			{
				int killedMonsters = GameData.number_KilledMonster;
				if (todayMission.targetValue <= killedMonsters)
				{
					todayMission.isComplete = true;
					result = true;
				}
				break;
			}
			case 3:
			{
				int starComboBonus = GameData.number_StarComboBonus;
				if (todayMission.targetValue <= starComboBonus)
				{
					todayMission.isComplete = true;
					result = true;
				}
				break;
			}
			case 4:
			{
				int wingStarBonus = GameData.number_WingStarBonus;
				if (todayMission.targetValue <= wingStarBonus)
				{
					todayMission.isComplete = true;
					result = true;
				}
				break;
			}
			}
		}
		return result;
	}
}
