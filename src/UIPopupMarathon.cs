/*
 * Runs the marathon popup. On enable it applies the weekly reset and counts the maps whose stored
 * distance has reached 40000; when all five have, it grants one legendary pet once per week. Its
 * 20 km and 40 km buttons, one per map, record the claim in PlayerPrefs, redraw that map's row and
 * add a fixed money or gold reward.
 */
using UnityEngine;

public class UIPopupMarathon : MonoBehaviour
{   
    public UIButton m_BtnClose;
    public UIButton m_BtnCloseTip;
    public GameObject m_BonusTip;
    public UILabel m_BonusTipLabel;
    public GameObject m_BonusGold;
    public GameObject m_BonusGem;
    public UIButton[] m_BtnBonus20;
    public UIButton[] m_BtnBonus40;
    public UIPopupMarathonMap[] m_MarathonMaps;
    public UILabel m_progressLabel;

    private string m_BonusTipString = "恭喜您获得\n";
    private string m_BonusTipMoneyString = "20000金币";
    private string m_BonusTipGoldString = "20宝石";

    /// <summary>
    /// Tried in order; the first code that BuyLegendPet accepts is granted and the rest are
    /// skipped.
    /// </summary>
    private string[] m_NewPetCodes = { "PET_L_014", "PET_L_004", "PET_L_001", "PET_L_003" };
    
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_BtnClose.gameObject).onClick -= this.OnBtnCloseClick;
        UIEventListener.Get(m_BtnClose.gameObject).onClick += this.OnBtnCloseClick;

        UIEventListener.Get(m_BtnCloseTip.gameObject).onClick -= this.OnBtnTipCloseClick;
        UIEventListener.Get(m_BtnCloseTip.gameObject).onClick += this.OnBtnTipCloseClick;

        for (int i = 0; i < m_BtnBonus20.Length; i++)
        {
            UIEventListener.Get(m_BtnBonus20[i].gameObject).onClick -= this.OnBtnBonus20Click;
            UIEventListener.Get(m_BtnBonus20[i].gameObject).onClick += this.OnBtnBonus20Click;
        }

        for (int i = 0; i < m_BtnBonus40.Length; i++)
        {
            UIEventListener.Get(m_BtnBonus40[i].gameObject).onClick -= this.OnBtnBonus40Click;
            UIEventListener.Get(m_BtnBonus40[i].gameObject).onClick += this.OnBtnBonus40Click;
        }
    }

    void RefreshProgress()
    {
        // Maps are keyed 1 to 5, and a missing key counts as not reached.
        int mapCount = 5;
        int reachCount = 0;
        for (int i = 1; i <= 5; i++)
        {
            if (PlayerPrefs.HasKey(MarathonData.MapDistanceKey + i) && PlayerPrefs.GetInt(MarathonData.MapDistanceKey + i) >= 40000)
            {
                reachCount++;
            }
        }

        if (reachCount == mapCount)
        {
            // The flag is written before the attempts, so this block runs at most once per week
            // even when no code is accepted.
            if (!PlayerPrefs.HasKey(MarathonData.PetBonusKey) || PlayerPrefs.GetInt(MarathonData.PetBonusKey) == 0)
            {
                PlayerPrefs.SetInt(MarathonData.PetBonusKey, 1);

                for (int i = 0; i < m_NewPetCodes.Length; i++)
                {
                    if (PlayerInfo.GetInstance().BuyLegendPet(m_NewPetCodes[i], 0))
                    {
                        PlayerInfo.GetInstance().SaveLocalDatas();
                        break;
                    }
                }
            }
        }
        
        m_progressLabel.text = reachCount.ToString();
    }

    void OnEnable()
    {
        // The weekly clear runs before the map rows, enabled after this popup, draw themselves.
        MarathonData.EveryWeekCleanAll();
        RefreshProgress();
    }

    void OnBtnCloseClick(GameObject sender)
    {
        this.gameObject.SetActive(false);
    }

    void OnBtnTipCloseClick(GameObject sender)
    {
        m_BonusTip.SetActive(false);
    }

    void OnBtnBonus20Click(GameObject sender)
    {
        OnTipShow();
        m_BonusGold.SetActive(true);
        m_BonusGem.SetActive(false);
        m_BonusTipLabel.text = m_BonusTipString + m_BonusTipMoneyString;
        // The clicked button's array position i maps to map i + 1 and to m_MarathonMaps[i], so
        // both arrays must be ordered by map.
        for (int i = 0; i < m_BtnBonus20.Length; i++)
        {
            if (sender == m_BtnBonus20[i].gameObject)
            {
                PlayerPrefs.SetInt(MarathonData.MapBonus20 + (i + 1), 1);
                m_MarathonMaps[i].Refresh();
            }
        }

		// A 20 km claim adds 20000 money; the 40 km handler below adds 20 gold instead, matching
		// the tip strings.
		PlayerInfo info = PlayerInfo.GetInstance();
		info.money += 20000;
		UIManager.GetInstance().RefreshMyMoneyAndGold();
		PlayerInfo.GetInstance().SaveLocalDatas();
    }

    void OnBtnBonus40Click(GameObject sender)
    {
        OnTipShow();
        m_BonusGold.SetActive(false);
        m_BonusGem.SetActive(true);
        m_BonusTipLabel.text = m_BonusTipString + m_BonusTipGoldString;
        for (int i = 0; i < m_BtnBonus40.Length; i++)
        {
            if (sender == m_BtnBonus40[i].gameObject)
            {
                PlayerPrefs.SetInt(MarathonData.MapBonus40 + (i + 1), 1);
                m_MarathonMaps[i].Refresh();
            }
        }

		PlayerInfo info = PlayerInfo.GetInstance();
		info.gold += 20;
		UIManager.GetInstance().RefreshMyMoneyAndGold();
		PlayerInfo.GetInstance().SaveLocalDatas();
    }

    void OnTipShow()
    {
        m_BonusTip.SetActive(true);
    }
}
