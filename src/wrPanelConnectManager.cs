/*
 * Checks connectivity and loads the world ranking into WorldRankingPanel in three chained steps.
 * StartConnect shows the error panel, then Begin posts a form to the score server and connectTest
 * waits for the reply. On success, setData is called and WaitForDataPostOK polls dataPostOK; after
 * that, getData is called and WaitForDataGetOK polls dataGetOK. Both codes read 0 while pending, 1
 * on success, 2 for the busy message and 3 for the error message. Each failure shows connectErr,
 * hides wrPanel and netLoadingPanel, and ends the chain.
 */
using UnityEngine;
using System.Collections;

public class wrPanelConnectManager : MonoBehaviour {
    public GameObject connectErr;
    public GameObject wrPanel;
    public WorldRankingPanel wrPnl;
    public UILabel errText;
    private const string NET_STATUS_NONE = "请连接网络，参与全球排名！";
    private const string NET_STATUS_LOADING = "正在加载中！";
    private const string NET_STATUS_BUSY = "服务器繁忙";
    private const string NET_STATUS_ERROR = "服务器数据错误";
    public GameObject netLoadingPanel;
    public void StartConnect(){
        connectErr.SetActive(true);
        wrPanel.SetActive(false);
        errText.text = string.Empty;
        Begin();
    }
    private void Begin()
    {
        // With no network only the message changes, and no request is made.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            errText.text = NET_STATUS_NONE;
            netLoadingPanel.SetActive(false);
        }
        else
        {
            errText.text = NET_STATUS_LOADING;
            netLoadingPanel.SetActive(true);

            WWWForm wf = new WWWForm();
            string nick = PlayerPrefs.GetString("UsingPlayerNick");
            // A missing or empty stored nick is sent as "Player".
            if (PlayerPrefs.GetString("UsingPlayerNick") == string.Empty || !PlayerPrefs.HasKey("UsingPlayerNick"))
            {
                nick = "Player";
            }
            wf.AddField("nick", nick);
            // Only the nick carries player data; the remaining fields are fixed values (zeros,
            // empty strings and map 1).
            wf.AddField("score", 0);
            wf.AddField("dist", 0);
            wf.AddField("chrid", string.Empty);
            wf.AddField("chrlv", 0);
            wf.AddField("ridid", string.Empty);
            wf.AddField("ridlv", 0);
            wf.AddField("pt1id", string.Empty);
            wf.AddField("pt2id", string.Empty);
            wf.AddField("ridev", 0);
            wf.AddField("rune", string.Empty);
            wf.AddField("map", 1);
            // The URL ends with the device's unique identifier, and creating the WWW object starts
            // the POST.
            WWW www = new WWW("http://203.0.113.10:3080/score/" + SystemInfo.deviceUniqueIdentifier, wf);
            float temTimer = 0.0f;
            StartCoroutine(connectTest(www, temTimer));
        }
    }
    IEnumerator connectTest(WWW www, float temTimer)
    {
        // temTimer grows by only one frame's deltaTime per pass, while each pass waits 0.3 s. At
        // 60 fps (about 0.0167 s a frame), reaching 0.5 therefore takes about 30 passes, roughly 9
        // s.
        while (!www.isDone && www.error == null && temTimer < 0.5f)
        {
            temTimer += Time.deltaTime;
            yield return new WaitForSeconds(0.3f);
        }

        // An unfinished request is reported as busy, and this check runs before the error check
        // below.
        if (!www.isDone){
            connectErr.SetActive(true);
            wrPanel.SetActive(false);
            errText.text = NET_STATUS_BUSY;
            netLoadingPanel.SetActive(false);
            yield break;
        }
        if(www.error!=null){
            connectErr.SetActive(true);
            wrPanel.SetActive(false);
            Debug.Log(www.error);
            errText.text = NET_STATUS_ERROR;
            netLoadingPanel.SetActive(false);
            yield break;
        }
        // wrPanel stays visible from here on unless a later step fails.
        wrPanel.SetActive(true);
        wrPnl.setData();
        StartCoroutine(WaitForDataPostOK());
        yield break;
    }
    IEnumerator WaitForDataPostOK()
    {
        // There is no time limit here: the loop runs until WorldRankingPanel sets a nonzero code.
        while (0 == wrPnl.dataPostOK)
        {
            yield return new WaitForSeconds(0.3f);
        }
        if (2 == wrPnl.dataPostOK)
        {
            connectErr.SetActive(true);
            wrPanel.SetActive(false);
            errText.text = NET_STATUS_BUSY;
            netLoadingPanel.SetActive(false);
            yield break;
        }
        if (3 == wrPnl.dataPostOK)
        {
            connectErr.SetActive(true);
            wrPanel.SetActive(false);
            errText.text = NET_STATUS_ERROR;
            netLoadingPanel.SetActive(false);
            yield break;
        }
        if (1 == wrPnl.dataPostOK)
        {
            wrPnl.getData();
            StartCoroutine(WaitForDataGetOK());
            yield break;
        }
        // Any code other than 1, 2 or 3 ends the chain and leaves the panels as they are.
        yield break;
    }
    /// <summary>
    /// dataGetOK uses the same codes as dataPostOK. A success hides the error panel and
    /// netLoadingPanel.
    /// </summary>
    IEnumerator WaitForDataGetOK()
    {
        // Like the post wait, this loop has no time limit while the code stays 0.
        while (0 == wrPnl.dataGetOK)
        {
            yield return new WaitForSeconds(0.3f);
        }
        if (2 == wrPnl.dataGetOK)
        {
            connectErr.SetActive(true);
            wrPanel.SetActive(false);
            errText.text = NET_STATUS_BUSY;
            netLoadingPanel.SetActive(false);
            yield break;
        }
        if (3 == wrPnl.dataGetOK)
        {
            connectErr.SetActive(true);
            wrPanel.SetActive(false);
            errText.text = NET_STATUS_ERROR;
            netLoadingPanel.SetActive(false);
            yield break;
        }
        if (1 == wrPnl.dataGetOK)
        {
            // wrPanel was already made visible in connectTest, so only the error text and panels
            // need clearing here.
            connectErr.SetActive(false);
            errText.text = string.Empty;
            netLoadingPanel.SetActive(false);
            yield break;
        }
        yield break;
    }
}
