/*
 * Tracks a daily monster-kill challenge held in static fields and PlayerPrefs. ResetEveryData
 * clears the kill count and today's flags once per calendar day, ReadMonsterKilledData loads the
 * count, AddMonsterKillInMap3 grows it only while GameMode is 2, and SaveMonsterKilledData writes
 * it back. isMonsterKilledEnough checks the count against the m_DayCondition row for the current
 * streak day and pays that reward once per day, and isPopupRewardWindow builds on it to report a
 * popup at most once per day. DatePass tells whether now lies outside the begin and end fields.
 */
using UnityEngine;

public class ActivityMonsterKill
{
		public static string m_MonsterKillInMap3Key = "monster_k_3";
		public static int m_MonsterKillInMap3 = 0;
		
		private static int m_GameMode = 0;
		
		public static bool isMonsterKillBegionOpen = false;

        // 奖励宝石、奖励金币、击杀数
        public static int[,] m_DayCondition = new int[,] {
            {0, 8000, 500},
            {0, 10000, 600},
            {0, 10000, 700},
            {10, 8000, 800},
        };
		
		/// <summary>
		/// DatePass builds the begin and end dates from these fields at midnight, so the begin day
		/// is included and the end day is excluded.
		/// </summary>
		public static int m_BeginYear = 2015;
		public static int m_BeginMonth = 2;
		public static int m_BeginDay = 2;		

		public static int m_EndYear = 2055;
		public static int m_EndMonth = 3;
		public static int m_EndDay = 9;
			
		/// <summary>
		/// m_DayFinishKey counts completed days; the two "Today" keys are 0/1 flags cleared by
		/// ResetEveryData.
		/// </summary>
		public static string m_DayFinishKey = "mkKillFinishDay";
		public static string m_IsTodayFinishKey = "mkKillFinishToday";
		public static string m_IsTodayRewradPopKey = "mkKillFinishRewardPopToday";
		public static string m_DayReset = "mkResetNum";

    public static void ResetEveryData()
    {
			int nowY = System.DateTime.Now.Year;
			int nowM = System.DateTime.Now.Month;
			int nowD = System.DateTime.Now.Day;
		
			// Month and day are zero-padded, so each date forms its own key.
			string keyDayUnique = m_DayReset + nowY + nowM.ToString("D2") + nowD.ToString("D2");
		
			// A missing or zero marker for today means the reset has not run yet, so the count and
			// both daily flags are cleared and the marker set to 1; later calls the same day do
			// nothing, and m_DayFinishKey is left alone so the streak carries over.
			if(!PlayerPrefs.HasKey(keyDayUnique) || PlayerPrefs.GetInt(keyDayUnique) == 0)
			{
				ResetMonsterKilledData();
				PlayerPrefs.SetInt(m_IsTodayRewradPopKey, 0);
				PlayerPrefs.SetInt(m_IsTodayFinishKey, 0);
				PlayerPrefs.SetInt(keyDayUnique, 1);
			}
		}

    public static void ReadMonsterKilledData()
    {
        if (PlayerPrefs.HasKey(m_MonsterKillInMap3Key))
        {
            m_MonsterKillInMap3 = PlayerPrefs.GetInt(m_MonsterKillInMap3Key);
        }
        else
        {
            m_MonsterKillInMap3 = 0;
        }
    }

    public static void SaveMonsterKilledData()
    {
        PlayerPrefs.SetInt(m_MonsterKillInMap3Key, m_MonsterKillInMap3);
    }

    /// <summary>
    /// Returns true only on the first call of a day on which the target is met, because the pop
    /// flag is set here; a second call that day returns false.
    /// </summary>
    public static bool isPopupRewardWindow()
    {
        bool ret = false;
        if (!isMonsterKilledEnough())
        {
            return ret;
        }
        if (!PlayerPrefs.HasKey(m_IsTodayRewradPopKey) || PlayerPrefs.GetInt(m_IsTodayRewradPopKey) == 0)
        {
            PlayerPrefs.SetInt(m_IsTodayRewradPopKey, 1);
            ret = true;
        }
        return ret;
    }

    public static bool isMonsterKilledEnough()
    {
        bool ret = false;

        // Once today is marked finished, returning early keeps the reward below from being paid a
        // second time.
        if (PlayerPrefs.HasKey(m_IsTodayFinishKey) && PlayerPrefs.GetInt(m_IsTodayFinishKey) == 1)
        {
            return true;
        }

        int currentday = 0;
        if (PlayerPrefs.HasKey(m_DayFinishKey))
        {
            currentday = PlayerPrefs.GetInt(m_DayFinishKey);
        }
        else
        {
            currentday = 0;
        }

        // The streak day picks a condition row: 0 gives row 0, 1 to 3 give the same index, 4 or
        // more give row 3, and a negative value falls through to row 0. Example: currentday 2 uses
        // {0, 10000, 700}, so 700 kills add 10000 to money and 0 to gold.
        int daycondition_index = 0;
        if (currentday == 0)
        {
            daycondition_index = 0;
        }
        else if (currentday > 0 && currentday < 4)
        {
            daycondition_index = currentday;
        }
        else if (currentday >= 4)
        {
            // Capping at 4 means the saved finish count stops at 5, since the success branch adds
            // 1.
            currentday = 4;
            daycondition_index = 3;
        }

        int killnum = m_DayCondition[daycondition_index, 2];
		int rewardgold = m_DayCondition[daycondition_index, 0];
		int rewardmoney = m_DayCondition[daycondition_index, 1];
        
        // The finished flag and the incremented day count are written before the reward is added,
        // then the wallet display is refreshed and the player data saved.
        if (m_MonsterKillInMap3 >= killnum)
        {
            PlayerPrefs.SetInt(m_IsTodayFinishKey, 1);
            PlayerPrefs.SetInt(m_DayFinishKey, currentday + 1);
			PlayerInfo.GetInstance().money += rewardmoney;
			PlayerInfo.GetInstance().gold += rewardgold;
			UIManager.GetInstance().RefreshMyMoneyAndGold();
			PlayerInfo.GetInstance().SaveLocalDatas();
            ret = true;
        }

        return ret;
    }

    public static void ResetMonsterKilledData()
    {
        m_MonsterKillInMap3 = 0;
        SaveMonsterKilledData();
    }

    public static int GameMode
    {
        get
        {
            return m_GameMode;
        }
        set
        {
            m_GameMode = value;
        }
    }

    /// <summary>
    /// Kills in any other mode are dropped; the count reaches PlayerPrefs only when
    /// SaveMonsterKilledData or ResetMonsterKilledData runs.
    /// </summary>
    public static void AddMonsterKillInMap3(int num)
    {
        if (GameMode == 2)
        {
            m_MonsterKillInMap3 += num;
        }
    }
    
    /// <summary>
    /// Returns true while the event window is open; outside it the result is false, and the first
    /// such call sets isMonsterKillBegionOpen.
    /// </summary>
    public static bool hasMonsterKillBeginOpen()
    {
        bool ret = false;

        if (!DatePass())
        {
            return true;
        }

        if (!isMonsterKillBegionOpen)
        {
            ret = isMonsterKillBegionOpen;
            isMonsterKillBegionOpen = true;
        }

        return ret;
    }

    /// <summary>
    /// When today is finished, the reward just paid belongs to the previous day count, so one is
    /// subtracted; the index is then clamped to 0..3. Example: a finish count of 1 with today done
    /// gives row 0, so only 8000 and the coin label are appended after the greeting.
    /// </summary>
    public static string GetCurrentBonusString()
    {
        string ret = "恭喜您获得\n";
        int day_index = 0;
        int currentday = PlayerPrefs.GetInt(m_DayFinishKey);

        if (PlayerPrefs.HasKey(m_IsTodayFinishKey) && PlayerPrefs.GetInt(m_IsTodayFinishKey) == 1)
        {
            day_index = currentday - 1;
        }
        else
        {
            day_index = currentday;
        }

        if (day_index < 0)
            day_index = 0;

        if (day_index > 3)
            day_index = 3;

        if (m_DayCondition[day_index, 0] > 0)
        {
            ret = ret + m_DayCondition[day_index, 0] + "宝石";
        }

        if (m_DayCondition[day_index, 1] > 0)
        {
            ret = ret + m_DayCondition[day_index, 1] + "金币";
        }

        return ret;
    }

    /// <summary>
    /// Returns false only while now is on or after the begin date and before the end date; callers
    /// treat false as the event running.
    /// </summary>
    public static bool DatePass()
    {
        bool ret = true;

        System.DateTime timeBegin = new System.DateTime(m_BeginYear, m_BeginMonth, m_BeginDay);
        System.DateTime timeEnd = new System.DateTime(m_EndYear, m_EndMonth, m_EndDay);

        if (0 <= System.DateTime.Compare(System.DateTime.Now, timeBegin)
            && 0 > System.DateTime.Compare(System.DateTime.Now, timeEnd))
        {
            ret = false;
        }

        return ret;
    }
}
