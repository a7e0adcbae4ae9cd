/*
 * Stores a weekly marathon event in PlayerPrefs: a distance total for each of maps 1 to 5 and, per
 * map, claimed flags for the 20000 and 40000 rewards plus one pet flag. MapDistanceAccumulate adds
 * the last run to the selected map while the event window is open, EveryWeekCleanAll wipes
 * everything when a new week counted from the begin date starts, and isThereBonusNotTaken scans
 * for rewards that are reached but unclaimed.
 */
using UnityEngine;

public class MarathonData
{
    /// <summary>
    /// Multiplier on each run's contribution; 1 leaves it unchanged.
    /// </summary>
    public static int m_BoostDistance = 1;

    public static string MapDistanceKey = "MapSelectDistanceIndex";
    public static string MapBonus20 = "MapSelectBonus20Index";
    public static string MapBonus40 = "MapSelectBonus40Index";
    public static string PetBonusKey = "IsPetBonus";
    public static string weekCleanDataKey = "weekCleanData";
    public static string weekIndexCleanDataKey = "weekIndexCleanData";

    public static int m_BeginYear = 2015;
    public static int m_BeginMonth = 2;
    public static int m_BeginDay = 9;

    public static int m_EndYear = 2055;
    public static int m_EndMonth = 3;
    public static int m_EndDay = 9;

    public static void MapDistanceAccumulate()
    {
        if (DatePass())
        {
            return;
        }

        // The map comes from the "mapSelect" preference, so the total is stored under
        // MapDistanceKey plus that index.
        int currentMapIndex = PlayerPrefs.GetInt("mapSelect");

        // A tenth of the run distance is truncated before boosting, and the sum is capped at 40000
        // after the stored total is added. Example: a 12345 run at boost 1 adds 1234; a stored
        // 39500 would reach 40734 and is cut to 40000.
        int mapDistance = (int)(GameData.GetDistance() * 0.1f) * MarathonData.m_BoostDistance;
        int preDistance = PlayerPrefs.GetInt(MapDistanceKey + currentMapIndex);
        mapDistance += preDistance;
        if (mapDistance > 40000)
            mapDistance = 40000;

        PlayerPrefs.SetInt(MapDistanceKey + currentMapIndex, mapDistance);
	}

    public static bool HasMarathonActivityBeginOpen;
    /// <summary>
    /// Returns true while the event window is open; outside it the result is false, and the first
    /// such call sets HasMarathonActivityBeginOpen.
    /// </summary>
    public static bool hasMarathonBeginOpen()
    {        
        bool ret = false;

        if (!DatePass())
        {
            return true;
        }

        if (!HasMarathonActivityBeginOpen)
        {
            ret = HasMarathonActivityBeginOpen;
            HasMarathonActivityBeginOpen = true;
        }

        return ret;
    }

    /// <summary>
    /// Same window rule as the monster-kill event: false only from the begin date up to, but not
    /// including, the end date.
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

    public static void EveryWeekCleanAll()
    {
        System.DateTime now = System.DateTime.Now;
        System.DateTime timeBegin = new System.DateTime(m_BeginYear, m_BeginMonth, m_BeginDay);

        // days is the whole number of days since midnight of the begin date, and weekCount is days
        // / 7, so the index moves up every seventh day. Example: 15 days in gives week 2.
        System.TimeSpan now_span = new System.TimeSpan(now.Ticks);
        System.TimeSpan begin_span = new System.TimeSpan(timeBegin.Ticks);
        int days = (int)(now_span.TotalDays - begin_span.TotalDays);
        int weekCount = (int)(days / 7);
        
        #region 设置清算的状态
        if (!PlayerPrefs.HasKey(weekIndexCleanDataKey)) // 初始化一次
        {
            PlayerPrefs.SetInt(weekIndexCleanDataKey, weekCount);
            PlayerPrefs.SetInt(weekCleanDataKey, 1);
            CleanAllMarathonData();
            return;
        }
        else
        {
            // A matching week index with the cleaned flag set leaves the data alone; a different
            // index stores the new week and clears every map.
            int weekIndexCount = PlayerPrefs.GetInt(weekIndexCleanDataKey);
            if (weekIndexCount == weekCount)    // 还是原来的一周
            {
                if (PlayerPrefs.HasKey(weekCleanDataKey) && PlayerPrefs.GetInt(weekCleanDataKey) == 1)
                {
                    return;
                }
                else
                {
                    PlayerPrefs.SetInt(weekCleanDataKey, 1);
                    CleanAllMarathonData();
                    return;
                }
            }
            else                                // 初始化成新的1周
            {
                PlayerPrefs.SetInt(weekIndexCleanDataKey, weekCount);
                PlayerPrefs.SetInt(weekCleanDataKey, 1);
                CleanAllMarathonData();
                return;
            }
        }
        #endregion
    }

    /// <summary>
    /// Zeroes distance and both claim flags for maps 1 to 5 and clears the pet flag, so each reward
    /// can be earned again in the new week.
    /// </summary>
    public static void CleanAllMarathonData()
    {
        for (int i = 1; i <= 5; i++)
        {            
            PlayerPrefs.SetInt(MapDistanceKey + i, 0);
            PlayerPrefs.SetInt(MapBonus20 + i, 0);
            PlayerPrefs.SetInt(MapBonus40 + i, 0);
            PlayerPrefs.SetInt(PetBonusKey, 0);
        }
    }

    // 判断是否有奖励未领取
    public static bool isThereBonusNotTaken()
    {
        bool ret = false;

        // A map below 20000 has nothing to claim; otherwise the 40000 reward is checked before the
        // 20000 one, and the first unclaimed reward found ends the scan.
        for (int i = 1; i <= 5; i++)
        {
            float mapDistance = PlayerPrefs.GetInt(MapDistanceKey + i);
            if (mapDistance < 20000)
            {
                continue;
            }

            // A missing key or 0 means unclaimed, as in UIPopupMarathonMap.
            if (mapDistance >= 40000 && PlayerPrefs.GetInt(MapBonus40 + i) == 0)
            {
                ret = true;
                break;
            }

            if (mapDistance >= 20000 && PlayerPrefs.GetInt(MapBonus20 + i) == 0)
            {
                ret = true;
                break;
            }
        }
        
        return ret;
    }
}
