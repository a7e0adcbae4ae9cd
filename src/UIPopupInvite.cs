/*
 * Shows the friend invite popup, with the invited count and four completion badges. Open runs only
 * when the cooldown set by OnClose has run out. It hides every list row and event panel, clears
 * the badges and asks the server for the invited list. Open does not draw the list itself;
 * SetDrawList or refresh fills the grid from GAME_DATA, and RefreshWithoutList updates only the
 * count and the badges.
 */
using UnityEngine;
using System.Collections.Generic;
using epi;

public class UIPopupInvite : UIPopupBase
{
    public listGrid inviteFriendListGrid;
    public UIDraggablePanel panel;
    public UILabel lblInvitedNum;
    public GameObject[] eventPanels;
    public GameObject pnlComplete0;
    public GameObject pnlComplete1;
    public GameObject pnlComplete2;
    public GameObject pnlComplete3;
    public NoticeDownloader imageRewards;
    /// <summary>
    /// Time.time before which Open does nothing; it starts at zero, so the first Open always runs.
    /// </summary>
    float _openDelayTime;

    public void Open()
    {
        // After a close, reopening is ignored for 2 seconds. For example, a close at 10.0 blocks
        // every Open until Time.time passes 12.0.
        if (_openDelayTime < Time.time)
        {
            base.Open();
            gameObject.SetActive(true);

            for (int i = 0; i < inviteFriendListGrid.panels.Count; i++)
                inviteFriendListGrid.panels[i].gameObject.SetActive(false);

            for (int i = 0; i < eventPanels.Length; i++)
                eventPanels[i].gameObject.SetActive(false);

            NetworkManager.GetInstance().SendGetInvitedList();

            pnlComplete0.gameObject.SetActive(false);
            pnlComplete1.gameObject.SetActive(false);
            pnlComplete2.gameObject.SetActive(false);
            pnlComplete3.gameObject.SetActive(false);

            OnCloseEvent -= OnClose;
            OnCloseEvent += OnClose;

        }
    }

    /// <summary>
    /// Parameterless overload that always resets the scroll position, for callers that cannot pass
    /// the flag.
    /// </summary>
    void SetDrawList()
    {
        SetDrawList(true);
    }


    public void SetDrawList(bool isResetPos_p)
    {
        // Each friend is boxed into object because the grid's setData takes a List of object.
        List<GameUser> friends = GAME_DATA.getSortedFriendList();
        List<object> listData = new List<object>();
        for (int i = 0; i < friends.Count; i++)
        {
            listData.Add(friends[i]);
        }


        inviteFriendListGrid.setData(listData, isResetPos_p);
        if (isResetPos_p)
            panel.ResetPosition();

        RefreshWithoutList();

		// The reward image is downloaded only when the recommend data has this exact key.
		if(GAME_DATA.inviteRecommandDatas != null && GAME_DATA.inviteRecommandDatas.ContainsKey ("INUVITEREWARD_IMAGE"))
		{
			imageRewards.StartDownLoad (GAME_DATA.inviteRecommandDatas ["INUVITEREWARD_IMAGE"]);
		}
    }

    public void refresh()
    {
        SetDrawList(false);
    }


    public void RefreshWithoutList()
    {
        lblInvitedNum.text = GAME_DATA.invitedCount.ToString();

        if( GAME_DATA.inviteRecommandDatas != null && GAME_DATA.inviteRecommandDatas.ContainsKey ("INUVITEREWARD_IMAGE"))
        {
            // Only eventPanels[0] is switched on here; Open is the only place the event panels are
            // hidden.
            eventPanels[0].gameObject.SetActive (true);
        }
        // The badges stand for thresholds of 10, 20, 30 and 40 invites. A count of 25 shows
        // pnlComplete0 and pnlComplete1 and hides the other two.
        if (GAME_DATA.invitedCount >= 10)
        {
            pnlComplete0.gameObject.SetActive(true);
        }
        else
        {
            pnlComplete0.gameObject.SetActive(false);
        }


        if (GAME_DATA.invitedCount >= 20)
        {
            pnlComplete1.gameObject.SetActive(true);
        }
        else
        {
            pnlComplete1.gameObject.SetActive(false);
        }

        if (GAME_DATA.invitedCount >= 30)
        {
            pnlComplete2.gameObject.SetActive(true);
        }
        else
        {
            pnlComplete2.gameObject.SetActive(false);
        }

        if (GAME_DATA.invitedCount >= 40)
        {
            pnlComplete3.gameObject.SetActive(true);
        }
        else
        {
            pnlComplete3.gameObject.SetActive(false);
        }
    }

    void OnClose()
    {
        _openDelayTime = Time.time + 2f;

        RankingManager.GetInstance().SetDrawRanking(true);

        UIManager.GetInstance().RefreshAdvertises();
    }

}
