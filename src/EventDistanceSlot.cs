/*
 * Shows one step of a distance event. SetData parses a "key=value&..." string into a step name, a
 * distance and a reward list, lays out either one reward panel or up to four, and then sets the
 * button background through RefreshBtn. RefreshBtn can be called again later to change the button
 * state and whether the reward can be claimed. A tap does something only in the GETREWARD state,
 * where it either sends the reward through popupEventsViewer or opens a message popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventDistanceSlot : MonoBehaviour
{
    // ------------------------------------------------------------------------------------- Definition

    public const string BUTTON_TYPE_NORMAL = "BUTTON_TYPE_NORMAL";
    /// <summary>
    /// These are the button states RefreshBtn knows; any other string falls back to the normal
    /// background.
    /// </summary>
    public const string BUTTON_TYPE_GETREWARD = "BUTTON_TYPE_GETREWARD";
    public const string BUTTON_TYPE_COMPLETE = "BUTTON_TYPE_COMPLETE";

    // ------------------------------------------------------------------------------------- Component

    public UILabel lblName;         // 단계명
    public UILabel lblDistance;     // 해당 거리
    public UILabel lblValue;        // 기타정보
    public RewardIcon rewardIcons;  // 보상 아이콘
    public GameObject pnlReward;    // 보상 정보
    // 배경
    public GameObject pnlBtnBackNormal;
    public GameObject pnlBtnBackGetReward;
    public GameObject pnlBtnBackComplete;

    // 오브젝트들 사용되요
    public RewardIcon[] rewardIcons_multi;
    /// <summary>
    /// These arrays are parallel and indexed by reward position. SetData hides indexes 0–3 in the
    /// single-reward case, so each array needs at least four elements.
    /// </summary>
    public GameObject[] pnlReward_multi;
    public UILabel[] lblValue_multi;

    public UIButton btnSelect; // 배경터치버튼.

    /// <summary>
    /// Parsed from the D field. It keeps its previous value when that field is missing, and
    /// TryParse sets it to 0 when the number cannot be parsed.
    /// </summary>
    public int distance;
    /// <summary>
    /// Each R entry adds one code and one value, so rewardCodes and rewardValues always stay the
    /// same length.
    /// </summary>
    private List<string> rewardCodes = new List<string>();
    private List<string> rewardValues = new List<string>();

    private string btnType;
    public bool isReceivable;
    // ------------------------------------------------------------------------------------- Main

    // 라이프사이클
    void Start()
    {
        // The handler is removed before it is added, so it stays attached only once.
        UIEventListener.Get(btnSelect.gameObject).onClick -= OnSelect;
        UIEventListener.Get(btnSelect.gameObject).onClick += OnSelect;
    }

    // ------------------------------------------------------------------------------------- Event

    // 터치했을때 이벤트
    private void OnSelect(GameObject go)
    {
        // Only GETREWARD slots react to a tap; NORMAL and COMPLETE taps are ignored.
        if (btnType == EventDistanceSlot.BUTTON_TYPE_GETREWARD)
        {
            // 보상받기.
            if (isReceivable)
            {
                UIManager.GetInstance().popupEventsViewer.SendEventReward();
            }
            else
            {
                UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_EVENT_DISTANCE_REWARD_STEP, "ok");
            }
        }
    }

    // ------------------------------------------------------------------------------------- Interface

    public void SetData(string data_p , string btnType_p)
    {
        this.gameObject.SetActive(true);

        // The reward lists are cleared so a reused slot starts without the previous step's
        // rewards.
        this.rewardCodes.Clear();
        this.rewardValues.Clear();

        this.btnType = btnType_p;

        // For example, "N=Step 1&D=5&R=A:100,B" gives the name "Step 1", distance 5 and rewards A
        // with "100" and B with "1". Unknown keys are ignored, and N and D need a value after "=".
        string[] tokens = data_p.Split('&');
        for (int i = 0; i < tokens.Length; i++)
        {
            string[] tokens_2 = tokens[i].Split('=');

            switch (tokens_2[0])
            {
                case "N":
                    // 단계 명
                    lblName.text = tokens_2[1];
                    break;
                case "D":
                    // 해당 거리
                    int.TryParse(tokens_2[1], out this.distance);
                    break;
                case "R":

                    // An empty or missing R value clears both lists, which also drops rewards from
                    // an earlier R field in the same string.
                    if (tokens_2.Length > 1 && !string.IsNullOrEmpty(tokens_2[1]))
                    {
                        string[] tokensFirst = tokens_2[1].Split(',');
                        for (int iii = 0; iii < tokensFirst.Length; iii++)
                        {
                            string[] tokensSecond = tokensFirst[iii].Split(':');
                            this.rewardCodes.Add(tokensSecond[0]);
                            if (tokensSecond.Length == 1)
                            {
                                this.rewardValues.Add("1");
                            }
                            else
                            {
                                this.rewardValues.Add(tokensSecond[1]);
                            }
                        }
                    }
                    else
                    {
                        this.rewardCodes.Clear();
                        this.rewardValues.Clear();
                    }
                    break;
            }
        }

        // Distance 0 shows "GO!"; any other distance shows the number plus "K", so 10 becomes
        // "10K". RefreshBtn at the end blanks this text for GETREWARD and COMPLETE.
        if (distance == 0)
        {
            lblDistance.text = "GO!";
        }
        else
        {
            lblDistance.text = distance.ToString() + "K";
        }

        // Two or more rewards use the multi panels. Panels beyond the reward count are hidden, and
        // rewards beyond the array length are not shown.
        if (this.rewardCodes.Count > 1)
        {
            pnlReward.gameObject.SetActive(false);
            for (int i = 0; i < this.pnlReward_multi.Length; i++)
            {
                if (i < this.rewardCodes.Count)
                {
                    pnlReward_multi[i].gameObject.SetActive(true);
                    this.rewardIcons_multi[i].SetIcon(this.rewardCodes[i], this.rewardValues[i]);
                    int temp = 0;
                    // Numeric values get an "x" prefix, so "100" becomes "x100"; any other value
                    // leaves the label empty.
                    if (int.TryParse(this.rewardValues[i], out temp) == true)
                    {
                        lblValue_multi[i].text = "x" + this.rewardValues[i];
                    }
                    else
                    {
                        lblValue_multi[i].text = string.Empty;
                    }
                }
                else
                {
                    pnlReward_multi[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // With zero or one reward, the single panel is used and the four multi panels are
            // hidden by index.
            pnlReward.gameObject.SetActive(true);
            pnlReward_multi[0].gameObject.SetActive(false);
            pnlReward_multi[1].gameObject.SetActive(false);
            pnlReward_multi[2].gameObject.SetActive(false);
            pnlReward_multi[3].gameObject.SetActive(false);

            if (this.rewardValues.Count > 0)
            {
                this.rewardIcons.SetIcon(this.rewardCodes[0], this.rewardValues[0]);
                
				int temp = 0;
                if (int.TryParse( this.rewardValues[0] ,out temp) == true )
                {
                    lblValue.text = "x" + this.rewardValues[0];
                }
                else
                {
                    // A non-numeric value that contains '*' leaves lblValue with its previous
                    // text; without '*', the label is cleared.
                    if (this.rewardValues[0].IndexOf('*') < 0)
                    {
                        lblValue.text = string.Empty;
                    }
                }
            }
            else
            {
                pnlReward.gameObject.SetActive(false);
            }
        }


        // SetData always passes true for isReceivable.
        this.RefreshBtn(btnType , true);
    }

    // 버튼 타입 갱신
    public void RefreshBtn(string btnType_p, bool isReceivable_p)
    {
        this.btnType = btnType_p;
        this.isReceivable = isReceivable_p;
        // All three backgrounds are hidden first, so exactly one is visible after the switch.
        this.pnlBtnBackNormal.gameObject.SetActive(false);
        this.pnlBtnBackGetReward.gameObject.SetActive(false);
        this.pnlBtnBackComplete.gameObject.SetActive(false);
        switch (this.btnType)
        {
            case EventDistanceSlot.BUTTON_TYPE_GETREWARD:
                this.lblDistance.text = string.Empty;
                this.pnlBtnBackGetReward.gameObject.SetActive(true);
                break;
            case EventDistanceSlot.BUTTON_TYPE_COMPLETE:
                this.lblDistance.text = string.Empty;
                this.pnlBtnBackComplete.gameObject.SetActive(true);
                break;
            default:
                this.pnlBtnBackNormal.gameObject.SetActive(true);
                break;
        }
    }
}
