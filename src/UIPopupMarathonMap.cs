/*
 * Draws one map's row in the marathon popup from PlayerPrefs: the distance label, a progress
 * marker slid between two x positions, and for each of the 20 km and 40 km points a plain marker,
 * a take button or a claimed label. Refresh runs on enable and after each claim in
 * UIPopupMarathon, reading MarathonData keys suffixed with m_MapIndex.
 */
using UnityEngine;

public class UIPopupMarathonMap : MonoBehaviour
{
    public GameObject m_MapProgressTip;
    public GameObject m_Point1;
    public UILabel m_PointLabel1;
    public GameObject m_BtnTake1;
    public GameObject m_Point2;
    public UILabel m_PointLabel2;
    public GameObject m_BtnTake2;
    
    public UILabel m_MapDistanceLabel;

    /// <summary>
    /// 1-based map number appended to every MarathonData key; it must match the index under which
    /// distance is saved.
    /// </summary>
    public int m_MapIndex;

    private int m_TipStartPositionX = 70;
    private int m_TipEndPositionX = 620;

    private float m_HalfDistance = 20000f;
    private float m_MaxDistance = 40000f;
	// Use this for initialization
	void Start () {
	
	}

    public void Refresh()
    {
        // Show Map Distance
        int mapDistance = 0;

        // A missing key leaves the distance at 0, so a new map draws as empty.
        if (PlayerPrefs.HasKey(MarathonData.MapDistanceKey + m_MapIndex))
        {
            mapDistance = PlayerPrefs.GetInt(MarathonData.MapDistanceKey + m_MapIndex);
        }

        // Only the distance label is optional; the other references are used without a check.
        if (m_MapDistanceLabel)
        {
            m_MapDistanceLabel.text = mapDistance + "m";
        }

        // Progress Tip
        float progressPercent = mapDistance / m_MaxDistance;
        // Progress is distance over 40000 capped at 1, then mapped linearly from x 70 to 620.
        // Example: 10000 gives 0.25 and x = 70 + 550 × 0.25 = 207.5.
        if(progressPercent>1){progressPercent =1;}
        float tipPositionX = m_TipStartPositionX +(m_TipEndPositionX -m_TipStartPositionX) * progressPercent;
        m_MapProgressTip.transform.localPosition = new Vector3(tipPositionX, m_MapProgressTip.transform.localPosition.y, m_MapProgressTip.transform.localPosition.z);

        // point label
        if (mapDistance >= m_MaxDistance)
        {
            // At 40000 or more both points can be claimed: an unset or zero flag shows the take
            // button, a flag of 1 shows the claimed text, and any other stored value leaves that
            // point unchanged.
            if (!PlayerPrefs.HasKey(MarathonData.MapBonus20 + m_MapIndex) || PlayerPrefs.GetInt(MarathonData.MapBonus20 + m_MapIndex) == 0)
            {                
                m_Point1.SetActive(false);
                m_PointLabel1.gameObject.SetActive(false);
                m_BtnTake1.SetActive(true);
                m_PointLabel1.text = "20km";
            }
            else if (PlayerPrefs.GetInt(MarathonData.MapBonus20 + m_MapIndex) == 1)
            {                
                m_Point1.SetActive(true);
                m_PointLabel1.gameObject.SetActive(true);
                m_BtnTake1.SetActive(false);
                m_PointLabel1.text = "已领取";
            }
            
            if (!PlayerPrefs.HasKey(MarathonData.MapBonus40 + m_MapIndex) || PlayerPrefs.GetInt(MarathonData.MapBonus40 + m_MapIndex) == 0)
            {
                m_Point2.SetActive(false);                
                m_PointLabel2.gameObject.SetActive(false);
                m_BtnTake2.SetActive(true);
                m_PointLabel2.text = "40km";
            }
            else if (PlayerPrefs.GetInt(MarathonData.MapBonus40 + m_MapIndex) == 1)
            {
                m_Point2.SetActive(true);
                m_PointLabel2.gameObject.SetActive(true);
                m_BtnTake2.SetActive(false);
                m_PointLabel2.text = "已领取";
            }
        }
        else if (mapDistance >= m_HalfDistance)
        {
            // Between 20000 and 40000 only the 20 km point is claimable; the 40 km point stays a
            // plain marker with its button hidden.
            m_Point2.SetActive(true);
            m_PointLabel2.gameObject.SetActive(true);
            m_PointLabel2.text = "40km";
            m_BtnTake2.SetActive(false);

            if (!PlayerPrefs.HasKey(MarathonData.MapBonus20 + m_MapIndex) || PlayerPrefs.GetInt(MarathonData.MapBonus20 + m_MapIndex) == 0)
            {
                m_Point1.SetActive(false);
                m_PointLabel1.gameObject.SetActive(false);
                m_BtnTake1.SetActive(true);
                m_PointLabel1.text = "20km";
            }
            else if (PlayerPrefs.GetInt(MarathonData.MapBonus20 + m_MapIndex) == 1)
            {
                m_Point1.SetActive(true);
                m_PointLabel1.gameObject.SetActive(true);
                m_BtnTake1.SetActive(false);
                m_PointLabel1.text = "已领取";
            }
        }
        else
        {
            // Below 20000 both points show as plain markers with their buttons hidden.
            m_Point1.SetActive(true);
            m_PointLabel1.gameObject.SetActive(true);
            m_BtnTake1.SetActive(false);
            m_PointLabel1.text = "20km";

            m_Point2.SetActive(true);
            m_PointLabel2.gameObject.SetActive(true);
            m_BtnTake2.SetActive(false);
            m_PointLabel2.text = "40km";
        }
    }

    void OnEnable()
    {
        Refresh();
    }
}
