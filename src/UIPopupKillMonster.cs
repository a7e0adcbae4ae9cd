/*
 * Displays the daily monster-kill challenge from ActivityMonsterKill. Awake runs the daily reset
 * and loads the kill count. Each OnEnable works out which day to highlight, then redraws the day
 * tiles, their finished marks and target counts, and the current progress. The bonus tip shows the
 * reward text from GetCurrentBonusString.
 */
using UnityEngine;

public class UIPopupKillMonster : MonoBehaviour 
{
    public GameObject[] m_Days;
    public GameObject[] m_Days_Finish;
    public UILabel[] m_Days_MKNum;

    public UILabel m_MonsterKillNumLabel1;
    public UILabel m_MonsterKillNumLabel2;
    public UIButton m_BtnClose;
    public UIButton m_BtnBonusTipClose;
    public GameObject m_BonusTip;
    public UILabel m_BonusTipLabel;

    /// <summary>
    /// 1-based day shown as current, kept in 1..4 by CalculateHighlightDay.
    /// </summary>
    private int m_HighlightDay;
    private float m_NormalY;
    /// <summary>
    /// X positions of the day tiles: the row is chosen by m_HighlightDay (1..4), so row 0 is never
    /// read, and each column belongs to one tile.
    /// </summary>
    private float[,] m_DayPositionX = { 
                                      { -182, -22, 132, 286 },
                                      { -188, -26, 132, 286 },
                                      { -188, -26, 130, 286 },
                                      { -192, -36, 118, 281 },
                                      { -192, -32, 124, 282 },
                                  };
    private float m_HighlightY = 10;

	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(m_BtnClose.gameObject).onClick -= this.OnBtnCloseClick;
        UIEventListener.Get(m_BtnClose.gameObject).onClick += this.OnBtnCloseClick;

        UIEventListener.Get(m_BtnBonusTipClose.gameObject).onClick -= this.OnBtnBonusTipCloseClick;
        UIEventListener.Get(m_BtnBonusTipClose.gameObject).onClick += this.OnBtnBonusTipCloseClick;
	}

    void Awake()
    {
        // The daily reset runs first, so on a new day the count read afterwards is already zero.
        ActivityMonsterKill.ResetEveryData();
        ActivityMonsterKill.ReadMonsterKilledData();
    }

    void OnEnable()
    {
        CalculateHighlightDay();
        RefreshDayUI();
    }

    public void OnShowBonuseTip()
    {
        m_BonusTip.SetActive(true);
        m_BonusTipLabel.text = ActivityMonsterKill.GetCurrentBonusString();
    }

    void CalculateHighlightDay()
    {
        // The highlighted day is the finished-day count, plus one if today is not yet finished,
        // clamped to 1..4. Example: 2 days done with today open gives day 3; 2 done including
        // today gives day 2.
        m_HighlightDay = PlayerPrefs.GetInt(ActivityMonsterKill.m_DayFinishKey);
        if (PlayerPrefs.GetInt(ActivityMonsterKill.m_IsTodayFinishKey) != 1)
        {
            m_HighlightDay += 1;
        }

        if (m_HighlightDay <= 0)
        {
            m_HighlightDay = 1;
        }

        if(m_HighlightDay >= 4)
        {
            m_HighlightDay = 4;
        }
    }

    void RefreshDayUI()
    {
        // The progress target comes from row highlight minus one, and the shown count is capped at
        // it; 650 kills on day 2 show 600 over 600.
        int day_index = m_HighlightDay - 1;
        if (day_index < 0)
            day_index = 0;

        if (day_index > 3)
            day_index = 3;

        int mkCurrent = ActivityMonsterKill.m_MonsterKillInMap3;
        int mkTarget = ActivityMonsterKill.m_DayCondition[day_index, 2];

        if ( mkCurrent > mkTarget)
        {
            mkCurrent = mkTarget;
        }

        m_MonsterKillNumLabel1.text = mkCurrent.ToString();
        m_MonsterKillNumLabel2.text = "/" + mkTarget;

        // The loop indexes four-column m_DayPositionX and four-row m_DayCondition, so m_Days,
        // m_Days_Finish and m_Days_MKNum can hold at most four entries each.
        for (int i = 0; i < m_Days.Length; ++i)
        {
            if (i == m_HighlightDay - 1)
            {
                m_Days[i].transform.localScale = new Vector3(1.1f, 1.1f, 1.0f);
                m_Days[i].transform.localPosition = new Vector3(m_DayPositionX[m_HighlightDay, i], m_HighlightY, m_Days[i].transform.localPosition.z);

                // The highlighted tile is marked finished only when today is done; earlier tiles
                // are always marked and later ones never are.
                if (PlayerPrefs.GetInt(ActivityMonsterKill.m_IsTodayFinishKey) != 1)
                {
                    m_Days_Finish[i].SetActive(false);
                }
                else
                {
                    m_Days_Finish[i].SetActive(true);
                }
            }
            else
            {
                m_Days[i].transform.localScale = Vector3.one;
                m_Days[i].transform.localPosition = new Vector3(m_DayPositionX[m_HighlightDay, i], m_NormalY, m_Days[i].transform.localPosition.z);
                if (i < m_HighlightDay)
                {
                    m_Days_Finish[i].SetActive(true);
                }
                else
                {
                    m_Days_Finish[i].SetActive(false);
                }
            }

            m_Days_MKNum[i].text = ActivityMonsterKill.m_DayCondition[i, 2].ToString();
        }
    }

    void OnBtnCloseClick(GameObject sender)
    {
        this.gameObject.SetActive(false);
    }

    void OnBtnBonusTipCloseClick(GameObject sender)
    {
        m_BonusTip.SetActive(false);
    }
}
