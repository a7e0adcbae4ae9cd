/*
 * Runs a ranking popup with two tabs that are switched by checkboxes: a world ranking and a friend
 * ranking. The world ranking is handled by wrpcm.StartConnect. The friend ranking sends a
 * friend-list request to AndroidManager carrying the stored best score. Is360Login takes a success
 * flag plus a JSON payload. On success it parses the friends into qh360GameUser entries sorted by
 * rank and passes them to the grid through a delayed coroutine. netLoadingPanel is shown while a
 * request is pending. It is hidden either on failure or after the grid has been filled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LitJson;

public class UIPopupWorldRank_360 : MonoBehaviour
{
    public GameObject netLoadingPanel;
    public wrPanelConnectManager wrpcm;

    public UIButton btnClose;
    public UICheckbox cb_wr, cb_fr;

    public GameObject frPnl;
    public GameObject connect360Pnl;
    public GameObject frListPnl;
    public FriendListGrid myListGrid;

    public UIButton btn360Login;

    /// <summary>
    /// Closes every other popup first, so this one is the only popup shown.
    /// </summary>
    public void Open()
    {
        UIManager.GetInstance().CloseAllPopups();

        gameObject.SetActive(true);

        // Removing each handler before adding it keeps repeated Open calls from stacking duplicate
        // click handlers.
        UIEventListener.Get(btnClose.gameObject).onClick -= OnSelectClose;
        UIEventListener.Get(btnClose.gameObject).onClick += OnSelectClose;

        UIEventListener.Get(btn360Login.gameObject).onClick -= OnSelect360Login;
        UIEventListener.Get(btn360Login.gameObject).onClick += OnSelect360Login;

        // Checking the world-rank box makes the world tab the default selection each time the
        // popup opens.
        cb_wr.isChecked = true;
    }


    private void OnSelectClose(GameObject go)
    {
        Close();
    }


    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only runs when check is true. Each panel's visibility is then copied from its checkbox, so
    /// only the checked tab's work starts.
    /// </summary>
    void OnActivate(bool check)
    {
        if(check)
        {
            wrpcm.gameObject.SetActive(cb_wr.isChecked);
            frPnl.SetActive(cb_fr.isChecked);

            if (wrpcm.gameObject.activeSelf == true)
            {
                wrpcm.StartConnect();
            }

            if (frPnl.activeSelf == true)
            {
                netLoadingPanel.SetActive(true);

                // PlayerPrefs.GetInt returns 0 when "bestScore" has never been saved, so the
                // request then carries 0.
                int bestScore = PlayerPrefs.GetInt("bestScore");

                // The message is the command constant, the separator constant and the score text
                // joined in that order. For example, a score of 1200 ends the message with "1200".
                string str = AndroidManager.ANDROID_SEND_FRIENDLIST + AndroidManager.ANDROID_SPLIT + bestScore.ToString();
                AndroidManager.Instance.sendToAndroid(str);
            }
        }       
    }

    void OnSelect360Login(GameObject go)
    {
        netLoadingPanel.SetActive(true);

        int bestScore = PlayerPrefs.GetInt("bestScore");

        string str = AndroidManager.ANDROID_SEND_FRIENDLIST + AndroidManager.ANDROID_SPLIT + bestScore.ToString();
        AndroidManager.Instance.sendToAndroid(str);
    }

    /// <summary>
    /// The failure branch shows the connect panel again and hides the loading panel. It does not
    /// call back into refreshFriendList, so failures reported from there end here.
    /// </summary>
    public void Is360Login( bool success , string webdata)
    {
        if (success)
        {
            connect360Pnl.SetActive(false);
            frListPnl.SetActive(true);
            refreshFriendList(webdata);
        }
        else
        {
            connect360Pnl.SetActive(true);
            frListPnl.SetActive(false);
            netLoadingPanel.SetActive(false);
        }
    }
    /// <summary>
    ///  获取好友列表, 并进行比较
    /// </summary>
    /// <param name="_jsonData"></param>
    void refreshFriendList(string _jsonData)
    {
        // Each check below searches for the quoted key in the serialized JSON text, so a key found
        // at any nesting depth passes. Any missing key sends the data to the failure path and
        // stops.
        JsonData webjson = JsonMapper.ToObject(_jsonData);
        //json类型判空
        if (!webjson.ToJson().Contains("\"data\":"))
        {
            Is360Login(false,_jsonData);
            return;
        }
        if (!webjson["data"].ToJson().Contains("\"all\":"))
        {
            Is360Login(false, _jsonData);
            return;
        }
        if (!webjson["data"].ToJson().Contains("\"self\":"))
        {
       
            Is360Login(false, _jsonData);
            return;
        }
        // The "rank" value under "self" is used later to mark which list entry is the local
        // player.
        JsonData tempJson = webjson["data"]["self"];
        if (!tempJson.ToJson().Contains("\"rank\":"))
        {
           Is360Login(false, _jsonData);
            return;
        }

        JsonData friendsJson = webjson["data"]["all"];
        // Every friend must carry qid, nick, score, phone, rank and avatar before any entry is
        // built. One incomplete entry rejects the whole list.
        for (int i = 0; i < friendsJson.Count; i++)
        {
            if (!friendsJson[i].ToJson().Contains("\"qid\":"))
            {
                Is360Login(false, _jsonData);
                return;
            }
            if (!friendsJson[i].ToJson().Contains("\"nick\":"))
            {
                Is360Login(false, _jsonData);
                return;
            }
            if (!friendsJson[i].ToJson().Contains("\"score\":"))
            {
                Is360Login(false,_jsonData);
                return;
            }
            if (!friendsJson[i].ToJson().Contains("\"phone\":"))
            {         
                Is360Login(false, _jsonData);
                return;
            }
            if (!friendsJson[i].ToJson().Contains("\"rank\":"))
            {
                Is360Login(false, _jsonData);
                return;
            }
            if (!friendsJson[i].ToJson().Contains("\"avatar\":"))
            {
                Is360Login(false, _jsonData);
                return;
            }
          
        }

        List<qh360GameUser> tempList = new List<qh360GameUser>();
        //找出所有玩家.
        for (int i = 0; i < friendsJson.Count; i++)
        {
            qh360GameUser tempUser = new qh360GameUser();
            tempUser.qid = friendsJson[i]["qid"].ToString();
            tempUser.nickname = friendsJson[i]["nick"].ToString();
            int tscore;
            // A score that does not parse as an integer is stored as 0.
            int.TryParse(friendsJson[i]["score"].ToString(), out tscore);
            tempUser.score = tscore;
            tempUser.phone = friendsJson[i]["phone"].ToString();
            tempUser.rank = (int)friendsJson[i]["rank"];
            tempUser.image_url = friendsJson[i]["avatar"].ToString();
            
            
            // When an entry has no "src", it is tagged by comparing its 1-based position with the
            // self rank. For example, a self rank of 3 marks the entry at i = 2 as "self" and all
            // others as "others".
            if (!friendsJson[i].ToJson().Contains("\"src\":"))
            {
                int selfIndex = (int)tempJson["rank"];
                 if ((i + 1) == selfIndex)
                {
                    tempUser.src = "self";
                }
                else
                {
                    tempUser.src = "others";
                }
            }
            else
            {
                tempUser.src = friendsJson[i]["src"].ToString();
            }
            
            tempUser.isPlayedThisGame = true;
            tempList.Add(tempUser);
        }

        //排序
        tempList.Sort(delegate(qh360GameUser x, qh360GameUser y) {
            // 升序
            return x.rank.CompareTo(y.rank);
        });
        
        
        //返回值
        List<System.Object> dataList = new List<System.Object>();
        // The grid's setData takes a list of plain objects, so the sorted users are copied into
        // one. The first item is then the lowest rank number.
        foreach (qh360GameUser ui in tempList)
        {
            dataList.Add(ui);
            Debug.Log(ui.nickname);
        }

        StartCoroutine(FriendListGridSetData(dataList));
    }



    /// <summary>
    /// The grid is filled half a second after the call. The loading panel is hidden half a second
    /// after that, so it stays up for about a second in total.
    /// </summary>
    IEnumerator FriendListGridSetData(List<System.Object> _listData)
    {
        yield return new WaitForSeconds(0.5f);
        myListGrid.setData(_listData, false, false);
        yield return new WaitForSeconds(0.5f);
        netLoadingPanel.SetActive(false);
    }
    
}
