/*
 * Drives one map slot in a map list. SetData paints the slot from its flags, a click on the slot
 * body makes it the chosen map, and a click on its price panel buys it with gold. All slots share
 * state through two PlayerPrefs keys: "mapSelect" holds the chosen slot's mapSelectNum, and
 * "isUnlockedMap" holds the highest bought map. RefreshSelect keeps the highlight on one slot by
 * resetting every sibling under UIMapManager's listGrid before lighting its own. In this code a
 * false isUnlock makes the slot selectable, and a true one makes it a purchasable slot that may
 * show its price panel.
 */
using UnityEngine;

public class UIMapSlotScript : MonoBehaviour {
    public UIButton btnSelect;
    
    public UILabel lblPrice;
    public UILabel lblUnlockCondition;
    public UILabel lblAdd;
    
    public UISprite pnlSelect;
    public UISprite pnlSelected;
    public UISprite mapBackground;
    public UISprite background;
    
    public UIButton pnlPrice;
    public GameObject pnlNamePanel;
    public GameObject new_map_tip;
    /// <summary>
    /// Set by SetData. OnClickSelect acts only when it is false, and OnClickUnlock only when it is
    /// true.
    /// </summary>
    public bool isUnlock;
    /// <summary>
    /// 1-based map number, compared against the saved "mapSelect". The tip array and animation name
    /// use it minus one.
    /// </summary>
    public int mapSelectNum;
    public UILabel lbReward;
    public UILabel lbMoney;
    public GameObject Reward_Obj;

    private void Awake() {
        // Removing before adding means the handler is never registered twice on the shared
        // UIEventListener.
        UIEventListener.Get(this.btnSelect.gameObject).onClick -= this.OnClickSelect;
        UIEventListener.Get(this.btnSelect.gameObject).onClick += this.OnClickSelect;

        UIEventListener.Get(this.pnlPrice.gameObject).onClick -= this.OnClickUnlock;
        UIEventListener.Get(this.pnlPrice.gameObject).onClick += this.OnClickUnlock;
    }

    public void SetShowReward_UI(bool b) {
        Reward_Obj.gameObject.SetActive(b);
    }

    // set map infomation
    public void SetData(string shopCode_p, bool isUnlock_p) {
		this.isUnlock = isUnlock_p;
        gameObject.SetActive(true);
        // When this slot is the saved choice, RefreshSelect clears sibling highlights first. It
        // only acts when isUnlock_p is false.
        if (mapSelectNum == PlayerPrefs.GetInt("mapSelect")) {
            RefreshSelect(isUnlock_p);
        }
		
		//init
		if (isUnlock_p == false) {
			//not unlocked status
            pnlPrice.gameObject.SetActive(false);
            pnlNamePanel.gameObject.SetActive(false);
            pnlSelected.gameObject.SetActive(false);
            background.spriteName = "map_background_2";
            pnlSelect.gameObject.SetActive(false);
		} else {
			// unlocked status
			int value = PlayerPrefs.GetInt ("isUnlockedMap");
			if (value == 0) {
				value = 1;
			}
			// Only the slot right after the highest owned map shows a price. For example,
			// isUnlockedMap = 3 shows it on slot 4 only.
			if (mapSelectNum == value + 1)
            {
                pnlPrice.gameObject.SetActive(true);
            }
            else
            {
                pnlPrice.gameObject.SetActive(false);
            }
			pnlNamePanel.gameObject.SetActive(true);
			pnlSelected.gameObject.SetActive(false);
			background.spriteName = "map_background_2";
			pnlSelect.gameObject.SetActive(false);
		}

        // With no saved choice (0 or less), the highlight defaults to slot 1 and that choice is
        // stored. This block runs after the init block, so it overrides the reset sprite set
        // there.
        if (PlayerPrefs.GetInt("mapSelect") <= 0)
        {
            if (mapSelectNum == 1)
            {
                pnlSelected.gameObject.SetActive(true);
                background.spriteName = "map_background_1";
                pnlSelect.gameObject.SetActive(false);
                PlayerPrefs.SetInt("mapSelect", mapSelectNum);
            }
        }
        else if (mapSelectNum == PlayerPrefs.GetInt("mapSelect"))
        {
            pnlSelected.gameObject.SetActive(true);
            background.spriteName = "map_background_1";
            pnlSelect.gameObject.SetActive(false);

        }
    }
	
	//initialization of not-selected one
    public void RefreshSelect(bool isUnlock_p) {
        // Does nothing for slots that are inactive or have isUnlock true.
        if (gameObject.activeSelf && isUnlock_p == false) {
            // Every sibling, this slot included, is reset to the unselected look before this slot
            // is lit below.
            foreach (Transform child in UIMapManager.GetInstance().listGrid.transform) {
				// Children without a UIMapSlotScript are skipped.
				if (child.gameObject.GetComponent<UIMapSlotScript>()){
					var item = child.gameObject.GetComponent<UIMapSlotScript>().pnlSelect;
					var pnl = child.gameObject.GetComponent<UIMapSlotScript>().pnlSelected;
					var bg = child.gameObject.GetComponent<UIMapSlotScript>().background;
	                if (isUnlock_p == false) {
	                    item.gameObject.SetActive(false);
	                    bg.spriteName = "map_background_2";
	                    pnl.gameObject.SetActive(false);
	                }
				}
            }
            pnlSelected.gameObject.SetActive(true);
            background.spriteName = "map_background_1";
            pnlSelect.gameObject.SetActive(false);
        }
    }
	
	//event of OnClickSelect
    void OnClickSelect(GameObject go) 
	{
        // Runs before the guard below, but RefreshSelect ignores slots whose isUnlock is true.
        RefreshSelect(isUnlock);
		if (!isUnlock)
        {
            PlayerPrefs.SetInt("mapSelect", mapSelectNum);
            new_map_tip.SetActive(false);
            // new_map_tips is indexed from 0, so map 1 uses element 0.
            UIMapManager.GetInstance().new_map_tips[mapSelectNum - 1].gameObject.SetActive(false);
            // The clip name is built from the same 0-based index. For example, map 3 plays
            // "depth2_0".
            UIMapManager.GetInstance().mainUIBackground.Play("depth" + (mapSelectNum - 1).ToString() + "_0");
            MainUIEffectManager.GetInstance().InitSnowRenderer();
        }
    }
	
	//event of OnClickUnlock
    void OnClickUnlock(GameObject go) 
	{
		if (isUnlock) {
			string map_name = string.Empty;
			switch (mapSelectNum) {
			case 2:
				map_name = "森林";
				break;
			case 3:
				map_name = "城堡";
				break;
			case 4:
				map_name = "沙漠";
				break;
			case 5:
				map_name = "火山";
				break;
			default :
				map_name = string.Empty;
				break;
			}
            // The purchase runs for any slot number. Only maps 2 to 5 also update the saved keys
            // inside OnBuyMap.
            OnBuyMap();
        }

	}

    private void OnBuyMap()
    {
        int price = 0;
        // The price is read from the label text. Text that does not parse leaves price at 0.
        int.TryParse(lblPrice.text, out price);
        // Wrapped in Xint so it can be compared with and subtracted from PlayerInfo gold.
        Xint price_ = (Xint)price;

        // Without enough gold, the buy-gold popup opens instead and nothing else changes.
        if (PlayerInfo.GetInstance().gold < price_)
        {
            UISystemPopup.GetInstance().sendBuyNotEnoughGold((int) price_);
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().sendBuyMoney, false, 3);
        }
        else
        {       //PlayerInfo 의 구입처리 로직...
            // Gold is deducted and saved before the map keys are written.
            PlayerInfo.GetInstance().gold -= price_;
            PlayerInfo.GetInstance().SaveLocalDatas();
            UIManager.GetInstance().RefreshAllInformations();

            // Maps 2 to 5 become both the highest owned map and the chosen one. Any other number
            // changes neither key.
            switch (mapSelectNum)
            {
                case 2:
                    PlayerPrefs.SetInt("isUnlockedMap", 2);
                    PlayerPrefs.SetInt("mapSelect", 2);
                    break;
                case 3:
                    PlayerPrefs.SetInt("isUnlockedMap", 3);
                    PlayerPrefs.SetInt("mapSelect", 3);
                    break;
                case 4:
                    PlayerPrefs.SetInt("isUnlockedMap", 4);
                    PlayerPrefs.SetInt("mapSelect", 4);
                    break;
                case 5:
                    PlayerPrefs.SetInt("isUnlockedMap", 5);
                    PlayerPrefs.SetInt("mapSelect", 5);
                    break;
                default:
                    break;
            }

            UIMapManager.GetInstance().SetDrawRanking(false);
            MainUIEffectManager.GetInstance().InitSnowRenderer();
            UIManager.GetInstance().popupNext.Open();
            TDGAItem.OnPurchase("Unlock_lv_" + mapSelectNum, 1, 20);
        }
    }
    
}
