/*
 * Fills the event ranking popup from the shared NewEvent data, shows it, and hides it when the
 * close button is clicked.
 */
using UnityEngine;

//活动排行榜
public class UIPopupWREvent : MonoBehaviour {

    public UIButton btnClose;
	// Use this for initialization

	void Start () {

        // Removing the handler before adding it keeps it from being registered twice on the shared
        // listener.
        UIEventListener.Get(btnClose.gameObject).onClick -= OnClose;
        UIEventListener.Get(btnClose.gameObject).onClick += OnClose;
	}

    public UILabel NumberID;
    public UILabel EventTimeText;

    public UILabel[] RewardRes;

    
    public void Open()
    {

        // With no ranking data, the popup keeps its current visibility and its labels are left as
        // they are.
        if (NewEvent.GetInstance().TopEventjd == null) return;
        EventTimeText.text = "1.活动时间:为" + NewEvent.GetInstance().EventTime;
        gameObject.SetActive(true);
        NumberID.text = NewEvent.GetInstance().oid;
        // Each label reads TopEventjd at its own index, so TopEventjd needs at least as many
        // entries as RewardRes has labels.
        for (int i = 0; i < RewardRes.Length; i++)
		{
            RewardRes[i].text = NewEvent.GetInstance().TopEventjd[i].ToString();
		}
    }

    public void OnClose(GameObject go)
    {
        this.gameObject.SetActive(false);
    }
}
