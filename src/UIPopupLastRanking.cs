/*
 * Shows last week's ranking for either the world list or, for any other type string, the friend
 * list. Open records the type and switches the title. It hides the old rows and schedules
 * SetDrawList a moment later through Invoke. SetDrawList numbers the users by their position in
 * the list and turns their comma-separated option string into three fixed slots before handing the
 * list to the grid. On close, the friend variant first gives the world ranking message a chance
 * before the generic popup check.
 */
using UnityEngine;
using System.Collections.Generic;
using epi;

public class UIPopupLastRanking : UIPopupBase
{
    public listGrid lastRankingListGrid;
    public UIDraggablePanel panel;
    public GameObject[] pnlTitles;
    public string type;

    public void Open(string type_p)
    {
        // type is set before anything else because SetDrawList and OnClose both read it later.
        type = type_p;
        Open();
        gameObject.SetActive(true);
        for (int i = 0; i < lastRankingListGrid.panels.Count; i++)
            lastRankingListGrid.panels[i].gameObject.SetActive(false);

        if (type == "WORLD")
        {
            pnlTitles[0].gameObject.SetActive(false);
            pnlTitles[1].gameObject.SetActive(true);
        }
        else
        {
            pnlTitles[0].gameObject.SetActive(true);
            pnlTitles[1].gameObject.SetActive(false);
        }

        // Invoke finds the method by name and needs the parameterless SetDrawList overload, which
        // always resets the scroll position.
        Invoke("SetDrawList", 0.01f);

        OnCloseEvent -= OnClose;
        OnCloseEvent += OnClose;
    }

    void SetDrawList()
    {
        SetDrawList(true);
    }


    public void SetDrawList(bool isResetPos_p)
    {
        List<GameUser> friends = null;
        if (type == "WORLD")
            friends = GAME_DATA.getFriendLastRankingWr();
        else
            friends = GAME_DATA.getFriendLastRanking();

        for (int i = 0; i < friends.Count; i++)
        {
            // The three slots are rebuilt on every draw, so values from an earlier draw never
            // remain when a key is missing now.
            friends[i].myLastWeekOptsList = new List<string> { string.Empty, string.Empty, string.Empty };
            if (friends[i].weekOptionsList == null)
            {
                friends[i].weekOptionsList = new List<string> { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
            }

            // The rank comes from the list order, so the list returned by GAME_DATA must already
            // be sorted. The first user gets rank 1.
            friends[i].rank = i + 1;

            if (friends[i].myLastWeekOpts != null && friends[i].myLastWeekOpts != string.Empty)
            {
                // The expected format is comma-separated key:value pairs. For example, "C:5,P:2"
                // gives the slots ["5", "", "2"]. Keys other than C, R and P are ignored, but an
                // entry with no colon makes temp2[1] out of range.
                var temp = friends[i].myLastWeekOpts.Split(',');

                for (int j = 0; j < temp.Length; j++)
                {
                    Debug.Log(temp[j]);
                    var temp2 = temp[j].Split(':');
                    if (temp2 != null)
                    {
                        switch (temp2[0])
                        {
                            case "C":
                                friends[i].myLastWeekOptsList[0] = temp2[1];
                                break;
                            case "R":
                                friends[i].myLastWeekOptsList[1] = temp2[1];
                                break;
                            case "P":
                                friends[i].myLastWeekOptsList[2] = temp2[1];
                                break;
                        }
                    }
                }
            }
        }


        List<object> listData = new List<object>();
        for (int i = 0; i < friends.Count; i++)
            listData.Add(friends[i]);


        // Grid panels beyond the number of users stay hidden, and only the first listData.Count
        // panels are shown.
        for (int i = 0; i < lastRankingListGrid.panels.Count; i++)
        {
            if (i < listData.Count)
                lastRankingListGrid.panels[i].gameObject.SetActive(true);
            else
                lastRankingListGrid.panels[i].gameObject.SetActive(false);
        }

        // refresh passes false, so the list is redrawn without moving the scroll position.
        lastRankingListGrid.setData(listData, isResetPos_p);
        if (isResetPos_p)
            panel.ResetPosition();

    }

    public void refresh()
    {
        SetDrawList(false);
    }

    void OnClose()
    {
        RankingManager.GetInstance().SetDrawRanking(true);

        UIManager.GetInstance().RefreshAdvertises();

        if (type != "WORLD")
        {
            // For the friend list, CheckTryPopup runs only when CheckLastRankingWrMsg returns
            // false.
            if (!NetworkManager.GetInstance().CheckLastRankingWrMsg())
                NetworkManager.GetInstance().CheckTryPopup();
        }
        else
        {
            NetworkManager.GetInstance().CheckTryPopup();
        }
    }

}
