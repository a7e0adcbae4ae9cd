/*
 * Draws one advanced-mission row in one of three states. A complete mission shows a reward button.
 * A mission cleared for today shows a clear mark. An in-progress mission shows a level-coloured
 * chest, a progress bar and a reward picture. Every frame, Update rebuilds the countdown from the
 * mission's expiry tick, but only in the in-progress state; when the countdown reaches zero, the
 * same labels show the reward item and count instead. Some mission types replace the current/goal
 * bar with a 0/1 or 1/1 pass mark.
 */
using System;
using UnityEngine;

public class MissionSlot : MonoBehaviour {

    //contenLabel
    public UILabel lblInfo;         //達成条件
    public UILabel lblComplete;
    public UILabel lblProgressValue;//x/x値

    //Remain_Time
    public UILabel lblLeftTime;
    public UISprite pnlBack;        //Background
    public UISprite pnlIcon;
    public UISprite pnlBox;
    public UIButton btnReward;
    public UISlider progressbar;

    public UILabel lblLeftTimeValue;    //time
    public UISprite itemPic;            //picture
    public UILabel lblCanGet;

    /// <summary>
    /// Level code "H", "M" or "L". It picks the in-progress colours and is passed to the reward
    /// popup.
    /// </summary>
    private string _level;
    private AdvancedMissionData _missionData;
    
    /// <summary>
    /// These countdown parts are recomputed every frame by RefreshLeftTIme.
    /// </summary>
    private int _leftHour;
    private int _leftMin;
    private int _leftTotalSec;

    void Start()
    {
        // Removing the handler before adding it registers it once, even if Start's handler is
        // already attached.
        UIEventListener.Get(btnReward.gameObject).onClick -= this.OnClickReward;
        UIEventListener.Get(btnReward.gameObject).onClick += this.OnClickReward;
    }

    public void SetData(AdvancedMissionData amd_p, string level_p)
    {
        _missionData = amd_p;
        _level = level_p;

        // Everything is hidden and cleared first, so a reused slot keeps nothing from its previous
        // mission; each branch then turns on only what its state needs.
        progressbar.gameObject.SetActive(false);    //slider ゲージ
        btnReward.isEnabled = false;
        btnReward.gameObject.SetActive(false);
        
        lblInfo.text = string.Empty;                //条件
        lblComplete.text = string.Empty;            //完了
        lblProgressValue.text = string.Empty;       //ｘ/ｘ
        
        pnlBox.gameObject.SetActive(false);         //宝箱のイメージ
        pnlIcon.gameObject.SetActive(false);        //OKﾏｰｸ・ｸﾘｱｰﾏｰｸ
        lblCanGet.gameObject.SetActive(false);
        itemPic.gameObject.SetActive(false);

        //完成した場合
        if (amd_p.IsMissionComplete())
        {
            // The complete check comes before the today-complete check, so a mission that passes
            // both gets the reward button.
            pnlBack.spriteName = "bg_mission_list04";
            pnlIcon.gameObject.SetActive(true);     //OKﾏｰｸ
            pnlIcon.spriteName = "icon_ok";
            
            btnReward.isEnabled = true;
            btnReward.gameObject.SetActive(true);   //Getボタン
            
            lblInfo.text = amd_p.GetInfoString();
            
            progressbar.gameObject.SetActive(true); //slider ゲージ
            // Both values are cast to int before float division; current 3 and goal 4 give 0.75. A
            // goal of 0 divides by zero in float and gives Infinity or NaN, not an exception.
            progressbar.sliderValue = (float)(int)amd_p.current / (float)(int)amd_p.goal;
            lblProgressValue.text = amd_p.current.ToString() + "/" + amd_p.goal.ToString();
            // Called after the generic current/goal text, so the listed pass/fail types overwrite
            // it.
            SetOnceGameMissionSlider(amd_p);
        }
        else if (amd_p.IsTodayComplete())
        {
            // Cleared-for-today shows no bar, chest or button. Because the chest stays hidden,
            // RefreshLeftTIme blanks the time labels in this state.
            btnReward.isEnabled = false;
            pnlBack.spriteName = "bg_mission_list05";
            pnlIcon.gameObject.SetActive(true);     //clear マーク
            pnlIcon.spriteName = "icon_clear";
            
            lblComplete.text = TextDatas.ADVANCEDMISSION_COMPLETE_TODAY;

        }
        //まだ未完
        else
        {            
            pnlBox.gameObject.SetActive(true);      //宝箱
            // Any level other than "H" or "M" gets the "L" look.
            switch (_level)
            {
                case "H":
                    pnlBack.spriteName = "bg_mission_list01";
                    pnlBox.spriteName = "bg_mission_sbox1";
                    break;
                case "M":
                    pnlBack.spriteName = "bg_mission_list02";
                    pnlBox.spriteName = "bg_mission_sbox2";
                    break;
                case "L":
                default:
                    pnlBack.spriteName = "bg_mission_list03";
                    pnlBox.spriteName = "bg_mission_sbox3";
                    break;
            }

            // Resizes the chest sprite to match the texture just chosen.
            pnlBox.MakePixelPerfect();

            btnReward.isEnabled = false;
            btnReward.gameObject.SetActive(false);  //Getボタン
            
            // Uses the kept _missionData, which is the same object as amd_p here.
            lblInfo.text = _missionData.GetInfoString();
            
            progressbar.gameObject.SetActive(true); //slider ゲージ
            progressbar.sliderValue = (float)(int)amd_p.current / (float)(int)amd_p.goal;
            lblProgressValue.text = amd_p.current.ToString() + "/" + amd_p.goal.ToString();
            SetOnceGameMissionSlider(amd_p);
            // The can-get label and reward picture only appear in this state; RefreshLeftTIme sets
            // the picture once time runs out.
            lblCanGet.gameObject.SetActive(true);
            itemPic.gameObject.SetActive(true);
        }
    }

    public void OnClickReward(GameObject go)
    {
        //二度クリック防止
        btnReward.isEnabled = false;

        UISystemPopup.OpenPopupReward(_level);
    }

    void RefreshLeftTIme()
    {
        // Only the in-progress state matches: reward button hidden, chest shown and data set. The
        // complete and today states fall to the else branch, which blanks both labels.
        if (!btnReward.gameObject.activeSelf && pnlBox.gameObject.activeSelf && _missionData != null)
        {
            // DateTime ticks are 100 ns, so dividing by 10,000,000 gives whole seconds. An expiry
            // 2 hours ahead is 72,000,000,000 ticks, giving 7,200. The result is only right if
            // expiredTick is in the same local-time ticks as DateTime.Now.
            _leftTotalSec = (int)((_missionData.expiredTick - System.DateTime.Now.Ticks) / 10000000L);
            
            // After expiry, the time labels show the reward instead: its name, "+count" and
            // picture. A reward id outside 1–6 leaves the gold sprite and empty text.
            if (_leftTotalSec <= 0)
            {
                lblLeftTime.text = string.Empty;
                lblLeftTimeValue.text = string.Empty;
                itemPic.spriteName = "gold";

                switch((int)_missionData.reward_item)
                {
                case 1:
                    lblLeftTime.text = TextDatas.ITEM_NAME_0;
                    itemPic.spriteName = "item_slot01";
                    lblLeftTimeValue.text = "+" + _missionData.reward_count.ToString();
                    break;
                case 2:
                    lblLeftTime.text = TextDatas.ITEM_NAME_1;
                    itemPic.spriteName = "item_slot03";
                    lblLeftTimeValue.text = "+" + _missionData.reward_count.ToString();
                    break;
                case 3:
                    lblLeftTime.text = TextDatas.ITEM_NAME_3;
                    itemPic.spriteName = "item_slot04";
                    
                    lblLeftTimeValue.text = "+" + _missionData.reward_count.ToString();
                    break;
                case 4:
                    lblLeftTime.text = TextDatas.ITEM_NAME_2;
                    itemPic.spriteName = "item_slot02";
                    lblLeftTimeValue.text = "+" + _missionData.reward_count.ToString();
                    break;
                case 5:
                    lblLeftTime.text = TextDatas.MONEY;
                    itemPic.spriteName = "money";
                    lblLeftTimeValue.text = "+" + _missionData.reward_count.ToString();
                    break;
                case 6:
                    lblLeftTime.text = TextDatas.GOLD;
                    itemPic.spriteName = "goldx10";
                    lblLeftTimeValue.text = "+" + _missionData.reward_count.ToString();
                    break;
                }
            }
            else
            {
                // 7,530 s gives 2 hours and (7,530 − 7,200) / 60 = 5 minutes; leftover seconds are
                // dropped.
                _leftHour = _leftTotalSec / 3600;
                _leftMin = (_leftTotalSec - (_leftHour * 3600)) / 60;
                
                // Under an hour only minutes are shown, so the last 59 seconds read as 0 minutes.
                if (_leftHour > 0)
                {
                    lblLeftTime.text = string.Format(TextDatas.ADVANCEDMISSION_LEFTTIME, (string.Format(TextDatas.TIME_HOUR_MIN, _leftHour, _leftMin)));
                }
                else
                {
                    lblLeftTime.text = string.Format(TextDatas.ADVANCEDMISSION_LEFTTIME, (string.Format(TextDatas.TIME_MIN, _leftMin)));
                }
            }
        }
        else
        {
            lblLeftTime.text = string.Empty;
            lblLeftTimeValue.text = string.Empty;
        }
        
    }



    void Update()
    {
        // Runs every frame, so the countdown and expiry switch follow the clock without SetData
        // being called again.
        RefreshLeftTIme();
    }

    //一度の回しゲームタイプのミッションはスライダー変化する
    void SetOnceGameMissionSlider(AdvancedMissionData amd_p_colone)
    {
        // Each listed type (MT12A–D, MT28, MT04, MT27, MT03, MT24, MT08, MT13) is shown as
        // pass/fail. A complete mission gets a full bar and "1/1"; any other gets an empty bar and
        // "0/1". Other types keep the current/goal values the caller set. The checks are separate
        // ifs, but a type string can match only one.
        if(amd_p_colone.type=="MT12A")
        {
            if(amd_p_colone.IsMissionComplete())
            {
                progressbar.sliderValue = 1;
                lblProgressValue.text="1/1";
            }
            else
            {
                progressbar.sliderValue = 0;
                lblProgressValue.text="0/1";
            }
        }
        
        if(amd_p_colone.type=="MT12B")
        {
            if(amd_p_colone.IsMissionComplete())
            {
                progressbar.sliderValue = 1;
                lblProgressValue.text="1/1";
            }
            else
            {
                progressbar.sliderValue = 0;
                lblProgressValue.text="0/1";
            }
        }
        
        if(amd_p_colone.type=="MT12C")
        {
            if(amd_p_colone.IsMissionComplete())
            {
                progressbar.sliderValue = 1;
                lblProgressValue.text="1/1";
            }
            else
            {
                progressbar.sliderValue = 0;
                lblProgressValue.text="0/1";
            }
        }
        
        if(amd_p_colone.type=="MT12D")
        {
            if(amd_p_colone.IsMissionComplete())
            {
                progressbar.sliderValue = 1;
                lblProgressValue.text="1/1";
            }
            else
            {
                progressbar.sliderValue = 0;
                lblProgressValue.text="0/1";
            }
        }
        if(amd_p_colone.type=="MT28")
        {
            if(amd_p_colone.IsMissionComplete())
            {
                progressbar.sliderValue = 1;
                lblProgressValue.text="1/1";
            }
            else
            {
                progressbar.sliderValue = 0;
                lblProgressValue.text="0/1";
            }
            
        }
        if(amd_p_colone.type=="MT04")
        {
            if(amd_p_colone.IsMissionComplete())
            {
                progressbar.sliderValue = 1;
                lblProgressValue.text="1/1";
            }
            else
            {
                progressbar.sliderValue = 0;
                lblProgressValue.text="0/1";
            }
            
        }
        if(amd_p_colone.type=="MT27")
        {
            if(amd_p_colone.IsMissionComplete())
            {
                progressbar.sliderValue = 1;
                lblProgressValue.text="1/1";
            }
            else
            {
                progressbar.sliderValue = 0;
                lblProgressValue.text="0/1";
            }
        }
        if(amd_p_colone.type=="MT03")
        {
            if(amd_p_colone.IsMissionComplete())
            {
                progressbar.sliderValue = 1;
                lblProgressValue.text="1/1";
            }
            else
            {
                progressbar.sliderValue = 0;
                lblProgressValue.text="0/1";
            }
        }
        if(amd_p_colone.type == "MT24")
        {
            if(amd_p_colone.IsMissionComplete())
            {
                progressbar.sliderValue = 1;
                lblProgressValue.text="1/1";
            }
            else
            {
                progressbar.sliderValue = 0;
                lblProgressValue.text="0/1";
            }
        }        
        if(amd_p_colone.type == "MT08" || amd_p_colone.type == "MT13")
        {
            if(amd_p_colone.IsMissionComplete())
            {
                progressbar.sliderValue = 1;
                lblProgressValue.text="1/1";
            }
            else
            {
                progressbar.sliderValue = 0;
                lblProgressValue.text="0/1";
            }
        }   
    }

}
