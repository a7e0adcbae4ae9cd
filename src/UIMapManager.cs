/*
 * Builds the map-selection list. SetDrawRanking uses GetData to fill the first five map slots with
 * sprite, price, bonus, unlock and daily-challenge text, then hands all slots to listGrid. When
 * asked to reset the position, it also starts a coroutine that scrolls to the selected map.
 * Progress comes from PlayerPrefs: "mapSelect" picks the background and scroll target,
 * "isUnlockedMap" splits the slots in SetData, and the "map_jl_N" flags drive SetMapRewardUI.
 * Start should run before SetDrawRanking, since it sets the singleton and the distances that
 * GetData formats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMapManager : MonoBehaviour {

    /// <summary>
    /// Set only in Start, so GetInstance returns null until this component's Start has run.
    /// </summary>
    private static UIMapManager instance;

    public listGrid listGrid;
    public UIDraggablePanel panel;
    public tk2dAnimatedSprite mainUIBackground;
    public List<UIMapSlotScript> maps;
    public List<GameObject> new_map_tips;

    public string type;
    public int map2UnlockNeedDistance;
    public int map3UnlockNeedDistance;
    public int map4UnlockNeedDistance;
    public int map5UnlockNeedDistance;

    public int Rewardmap1UnlockNeedDistance;
    public int Rewardmap2UnlockNeedDistance;
    public int Rewardmap3UnlockNeedDistance;
    public int Rewardmap4UnlockNeedDistance;
    public int Rewardmap5UnlockNeedDistance;

    /// <summary>
    /// Each element is written to the money label of the slot with the same index, so maps needs at
    /// least as many entries as this array.
    /// </summary>
    public int[] RewardMoney;

    public static UIMapManager GetInstance(){
        return instance;
    }

    void Start(){
        instance = this;
        type = string.Empty;
        // These assignments overwrite any values set on the public fields in the Inspector.
        map2UnlockNeedDistance = 2000;
        map3UnlockNeedDistance = 3000;
        map4UnlockNeedDistance = 2500;
        map5UnlockNeedDistance = 2500;

        Rewardmap1UnlockNeedDistance = 3000;
        Rewardmap2UnlockNeedDistance = 3500;
        Rewardmap3UnlockNeedDistance = 3000;
        Rewardmap4UnlockNeedDistance = 3000;
        Rewardmap5UnlockNeedDistance = 2000;    
        // Assumes new_map_tips holds at least five entries; all five are hidden at start.
        for (int i = 0; i < 5; i++){
            new_map_tips[i].gameObject.SetActive(false);
        }
    }

    public void SetDrawRanking(bool isResetPos_p){  
        // A missing or non-positive selection is stored as 1, so the lookups below always see at
        // least 1.
        if (!PlayerPrefs.HasKey("mapSelect") || PlayerPrefs.GetInt("mapSelect") <= 0){
            PlayerPrefs.SetInt("mapSelect", 1);
        }
        // The animation name is zero-based, e.g. mapSelect 1 plays "depth0_0" and mapSelect 5
        // plays "depth4_0".
        mainUIBackground.Play("depth" + (PlayerPrefs.GetInt("mapSelect")-1) + "_0");
        GetData();
        // Only the exact string "WORLD" gives sub-index 0; Start sets type to empty, which gives
        // -1.
        if (type == "WORLD"){
            listGrid.listItemSubIndex = 0;
        }
        else{
            listGrid.listItemSubIndex = -1;
        }
        List<object> list = new List<object>();
        
        for (int i = 0; i < maps.Count; i++){
            list.Add(maps[i]);
        }
        
        listGrid.setData(list, isResetPos_p);
        
        if (isResetPos_p) {
            // Started only on a position reset, so a plain refresh keeps the current scroll.
            StartCoroutine("SetScrollValue");
        }
    }

    IEnumerator SetScrollValue(){
        int mapSelN = PlayerPrefs.GetInt("mapSelect");
        float scrollV =0f;
        // Map 2 scrolls halfway, maps 3 to 5 scroll to the end, and any other value scrolls to the
        // top.
        switch (mapSelN) {
            case 2:
                scrollV = 0.5f;
                break;
            case 3: case 4: case 5:
                scrollV = 1f;
                break;
            default:
                scrollV = 0f;
                break;

        }

        panel.verticalScrollBar.scrollValue = scrollV;
        // The value is set again after each of four 0.05-second waits, about 0.2 seconds in all,
        // and the scrollbars are refreshed each time.
        for(int i = 0; i < 4; ++i){
            yield return new WaitForSeconds(0.05f);
            panel.verticalScrollBar.scrollValue = scrollV;
            panel.UpdateScrollbars(true);
        }   

        // Runs only after the scroll has settled.
        MainUIEffectManager.GetInstance().InitSnowRenderer();
    }

    void GetData(){
        // Indexes 0 to 4 directly, so maps must hold at least five slots.
        maps[0].mapBackground.spriteName = "map_1";
        maps[1].mapBackground.spriteName = "map_2";
        maps[2].mapBackground.spriteName = "map_3";
        maps[3].mapBackground.spriteName = "map_4";
        maps[4].mapBackground.spriteName = "map_5";

        maps[0].lblPrice.text = "20";
        maps[1].lblPrice.text = "20";
        maps[2].lblPrice.text = "20";
        maps[3].lblPrice.text = "20";
        maps[4].lblPrice.text = "20";

        maps[0].lblAdd.text = string.Empty;
        maps[1].lblAdd.text = "得分X120%";
        maps[2].lblAdd.text = "得分X150%";
        maps[3].lblAdd.text = "得分X200%";
        maps[4].lblAdd.text = "得分X300%";

        string map2UnlockNeedDistanceStr = string.Format("想要解锁需要在热带雨林跑到[ffc000]{0}[-]米哦",map2UnlockNeedDistance.ToString());
        string map3UnlockNeedDistanceStr = string.Format("想要解锁需要在梦幻糖果跑到[ffc000]{0}[-]米哦",map3UnlockNeedDistance.ToString());
        string map4UnlockNeedDistanceStr = string.Format("想要解锁需要在极地冰川跑到[ffc000]{0}[-]米哦",map4UnlockNeedDistance.ToString());
        string map5UnlockNeedDistanceStr = string.Format("想要解锁需要在死亡沙漠跑到[ffc000]{0}[-]米哦",map5UnlockNeedDistance.ToString());

        maps[0].lblUnlockCondition.text = string.Empty;
        maps[1].lblUnlockCondition.text = map2UnlockNeedDistanceStr;
        maps[2].lblUnlockCondition.text = map3UnlockNeedDistanceStr;
        maps[3].lblUnlockCondition.text = map4UnlockNeedDistanceStr;
        maps[4].lblUnlockCondition.text = map5UnlockNeedDistanceStr;

        string Rewardmap1UnlockNeedDistanceStr = string.Format("[ffc000]每日挑战:[-]热带雨林奔跑[ffc000]{0}[-]米",Rewardmap1UnlockNeedDistance.ToString());
        string Rewardmap2UnlockNeedDistanceStr = string.Format("[ffc000]每日挑战:[-]梦幻糖果奔跑[ffc000]{0}[-]米",Rewardmap2UnlockNeedDistance.ToString());
        string Rewardmap3UnlockNeedDistanceStr = string.Format("[ffc000]每日挑战:[-]极地冰川奔跑[ffc000]{0}[-]米",Rewardmap3UnlockNeedDistance.ToString());
        string Rewardmap4UnlockNeedDistanceStr = string.Format("[ffc000]每日挑战:[-]死亡沙漠奔跑[ffc000]{0}[-]米",Rewardmap4UnlockNeedDistance.ToString());
        string Rewardmap5UnlockNeedDistanceStr = string.Format("[ffc000]每日挑战:[-]末日火山奔跑[ffc000]{0}[-]米",Rewardmap5UnlockNeedDistance.ToString());

        maps[0].lbReward.text = Rewardmap1UnlockNeedDistanceStr;
        maps[1].lbReward.text = Rewardmap2UnlockNeedDistanceStr;
        maps[2].lbReward.text = Rewardmap3UnlockNeedDistanceStr;
        maps[3].lbReward.text = Rewardmap4UnlockNeedDistanceStr;
        maps[4].lbReward.text = Rewardmap5UnlockNeedDistanceStr;

        for(int i=0;i<RewardMoney.Length;i++){
            maps[i].lbMoney.text = RewardMoney[i].ToString();
        }

        int curMapInt_p;
        // A missing or zero "isUnlockedMap" counts as one unlocked map.
        if (PlayerPrefs.GetInt("isUnlockedMap") == 0 || !PlayerPrefs.HasKey("isUnlockedMap")){
            curMapInt_p = 1;
        }
        else{
            curMapInt_p = PlayerPrefs.GetInt("isUnlockedMap");
        }

        // For example, with 3 unlocked, slots 0 to 2 get SetData("MAP", false) and slots 3 onward
        // get true.
        for (int i = 0; i < curMapInt_p; i++){
            maps[i].SetData("MAP", false);
        }
        for (int i = curMapInt_p; i < maps.Count; i++){
            maps[i].SetData("MAP", true);
        }

        // Reward visibility is refreshed every time the slot data is rebuilt.
        SetMapRewardUI();
    }

    public void SetMapRewardUI(){
        int unlockMap = PlayerPrefs.GetInt("isUnlockedMap");
        for (int i=0;i<5;i++){
            // A flag of 1 for map i+1 hides its reward whatever the unlock state.
            int map_jl_n = PlayerPrefs.GetInt("map_jl_" + (i+1));
            if (map_jl_n == 1){
                maps[i].SetShowReward_UI(false);        
            }
            else if (unlockMap-1 > i){
                maps[i].SetShowReward_UI(true); //如果未领取，还显示奖励
            }
            else if (unlockMap == 5)
            {
                maps[i].SetShowReward_UI(true);
            }
            else {
                maps[i].SetShowReward_UI(false);
            }
        }
    }
}
