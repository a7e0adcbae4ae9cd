/*
 * Drives the shop panel's seven item slots. Start wires the slot clicks and loads the buy quantity
 * (1 or 10, stored in PlayerPrefs under "ShopBuyItenNum"); OpenShop then selects slot 0 and
 * refreshes everything. Slots 0–5 cost their base price times the quantity. Slot 6 is always
 * bought singly, and RefreshSelectedItemInfo writes its price into ShopDatas' shared item entry,
 * which OnClickBuyItem later reads, so a refresh must follow selecting it. A purchase checks
 * money, then gold, then any slot-specific rule, calls PlayerInfo, and refreshes the money and
 * item views of the shop and several popups.
 */
using UnityEngine;

public class UIMainShopManager : MonoBehaviour {
	
	public const string CATE_NORAMAL = "normal";
	
	public UILabel lblItemInfo;
	public UILabel lblItemName;
	public UILabel lblItemMoney;
	
	public UIMoneyViewer viewerMoney;
	public UIMoneyViewer viewerGold;
	
	/// <summary>
	/// Slot order is the item index used across ShopDatas.shopItems and PlayerInfo.boughtItems;
	/// only slots 0–5 have a quantity label in itemAmounts.
	/// </summary>
	public UICheckbox[] itemSlots = new UICheckbox[7];
	public UILabel[] itemNums = new UILabel[7];
	public UILabel[] itemAmounts = new UILabel[6];
	
	public UILabel lblCostNextLevelChar;
	public UILabel lblCostNextLevelVehicle;
	
	public string category = CATE_NORAMAL;
	
	/// <summary>
	/// Kept at 1 or 10; it multiplies the price only for slots 0–5.
	/// </summary>
	public int buyItemNum = 1;
	
	public UISprite pnlBuyButton;
	public GameObject[] pnlCategories;
	
	public GameObject itemInfoPanel;
	public UIButton btnBuyItem;
	public UICheckbox cbxAmount10;
	public UILabel lblAmount10;
	
	public UISprite pnlItemBuy;
	public UISprite pnlItemOpen;
	
	/// <summary>
	/// -1 means no slot is selected; otherwise 0–6.
	/// </summary>
	private int _selectedItemSlot;
	private bool _isDash;
	private int _dashFrameCount;
	/// <summary>
	/// -1 turns off the preview timeout check in Update.
	/// </summary>
	private float _effectPreViewTime;

    public bool isSelectedPremiumPet = false;
    public bool isSelectedBestPet = false;

	// Use this for initialization
	void Start () {
		// The loop count is fixed at 7, so itemSlots needs at least seven entries.
		for(int i=0;i<7;i++){
			UIEventListener.Get(itemSlots[i].gameObject).onClick += OnClickItemSlot;
		}
		itemInfoPanel.SetActive(false);
		_selectedItemSlot = -1;		
		
		// GetInt returns 0 for a missing key, and any value other than 1 or 10 is treated as 1.
		buyItemNum = PlayerPrefs.GetInt("ShopBuyItenNum");
		
		if(buyItemNum != 1 && buyItemNum != 10){
			buyItemNum = 1;
		}
		
		OpenShop();
	}
	
	public void OpenShop(){
		
		for(int i=0; i<itemSlots.Length;i++){
			itemSlots[i].isChecked = false;
		}
		itemSlots[0].isChecked = true;   
		itemInfoPanel.SetActive(true);
		_selectedItemSlot = 0;
		// Removing before adding keeps repeated OpenShop calls from stacking duplicate click
		// handlers.
		UIEventListener.Get(btnBuyItem.gameObject).onClick -= OnClickBuyItem;
		UIEventListener.Get(btnBuyItem.gameObject).onClick += OnClickBuyItem;
		
		UIEventListener.Get(cbxAmount10.gameObject).onClick -= OnClickAmount10;
		UIEventListener.Get(cbxAmount10.gameObject).onClick += OnClickAmount10;
		
		// With no cpMarketDatas the category falls back to normal, the only one the buy and info
		// code handles.
		if(epi.GAME_DATA.cpMarketDatas == null || epi.GAME_DATA.cpMarketDatas.Count == 0){
			category = CATE_NORAMAL;
		}
		
		RefreshMyMoneyAndGold();
		RefreshMyItems();
		RefreshSelectedItemInfo();
	}

	
	private void OnClickBuyItem(GameObject go){
        if (category == UIMainShopManager.CATE_NORAMAL) {
			
			int itemIdx = _selectedItemSlot;

			int buyNum = buyItemNum;
			
			if(itemIdx >= 0){
				PlayerInfo pInfo = PlayerInfo.GetInstance();
				
				// Balances are cast to int, so any fractional part is dropped before the
				// comparison.
				int myMoney = (int)(PlayerInfo.GetInstance().money);
				int myGold = (int)(PlayerInfo.GetInstance().gold);
				
				int itemCostMoney = ShopDatas.GetInstance().shopItems[itemIdx].cost_money;
				int itemCostGold = ShopDatas.GetInstance().shopItems[itemIdx].cost_gold;
				
                // Quantity applies only to slots 0–5, e.g. a 500 base price with buyNum 10 costs
                // 5000; slot 6 keeps the price written by RefreshSelectedItemInfo.
                if (itemIdx <= 5) {
					itemCostMoney*=buyNum;
					itemCostGold*=buyNum;
				}
				
				string itemID = ShopDatas.GetInstance().shopItems[itemIdx].id;
				
				bool isBuy = true;
				// Money is checked first and only when the item has a money price; a shortfall
				// opens the money-purchase popup instead of buying.
				if(myMoney < itemCostMoney && itemCostMoney > 0){					
					isBuy = false;								
					UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopMoney, false, 2, 0f, 0);
                }
                else if (myGold < itemCostGold && itemCostGold > 0) {					
					isBuy = false;					
					UISystemPopup.GetInstance().sendBuyNotEnoughGold(itemCostGold);
					UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().sendBuyMoney, false, 3, 0f, 0);
				}else if(itemIdx == 3){
					int charCount = 0;
					foreach(string key in pInfo.unlockCharsDic.Keys){
						if(key != "CHAR1"){
							charCount++;
						}
					}
					if(charCount == 0){
						isBuy = false;
						UISystemPopup.OpenPopup(string.Empty, TextDatas.NOTICE_RELAY_RULE, "ok");
					}
				}
				
				if(isBuy){
                    // Slot 4 charges nothing here; it opens the pet popup in list mode with
                    // isPremium set to false.
                    if (itemIdx == 4)
                    {
                        UIManager.GetInstance().popupChangePet.Open(true, "MODE_LIST");
                        UIManager.GetInstance().popupChangePet.isPremium = false;
                    }
                    else if (itemIdx == 5)
                    {
                    }
                    else if (itemIdx == 6)
                    {
                        // Both branches call PlayerInfo.BuyLockyPotionItem and run the same
                        // refreshes; the else branch does it through the local helper.
                        if (pInfo.GetLuckyPotionData() == null)
                        {
                            pInfo.BuyLockyPotionItem();
                            UISystemPopup.RefreshMyMoneyAndGold();
                            UIManager.GetInstance().RefreshMyMoneyAndGold();
                            UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
                            UIManager.GetInstance().uiShopPanel.RefreshMyItems();
                            UIManager.GetInstance().uiShopPanel.RefreshSelectedItemInfo();
                            UIManager.GetInstance().uiShopPanel.RefreshMyMoneyAndGold();
                            UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
                            UIManager.GetInstance().popupChangePet.RefreshCombineItems();
                            UIManager.GetInstance().popupChangeChartacter.RefreshMyMoneyAndGold();
                            UIManager.GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
                            UIManager.GetInstance().popupFindRuneStone.RefreshMyMoneyAndGold();
                            UIManager.GetInstance().popupRuneStoneBack.RefreshMyMoneyAndGold();
                            UIManager.GetInstance().popupHybridizationPlace.RefreshMyMoneyAndGold();
                        }
                        else
                        {
                            int refundpay = PlayerInfo.GetInstance().luckyPotionDatas[PlayerInfo.GetInstance().luckyPotion].money / 2;                            
                            BuyLockyPotionItem();
                        }
                    }
                    else
                    {
                        // Passes the totals already multiplied by the quantity, along with buyNum
                        // itself.
                        pInfo.BuyItem(itemIdx, buyNum, itemCostMoney, itemCostGold);
                        UISystemPopup.RefreshMyMoneyAndGold();
                        UIManager.GetInstance().RefreshMyMoneyAndGold();
                        UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
                        UIManager.GetInstance().uiShopPanel.RefreshMyItems();
                        UIManager.GetInstance().uiShopPanel.RefreshSelectedItemInfo();
                        UIManager.GetInstance().uiShopPanel.RefreshMyMoneyAndGold();
                        UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
                        UIManager.GetInstance().popupChangePet.RefreshCombineItems();
                        UIManager.GetInstance().popupChangeChartacter.RefreshMyMoneyAndGold();
                        UIManager.GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
                        UIManager.GetInstance().popupFindRuneStone.RefreshMyMoneyAndGold();
                        UIManager.GetInstance().popupRuneStoneBack.RefreshMyMoneyAndGold();
                        UIManager.GetInstance().popupHybridizationPlace.RefreshMyMoneyAndGold();
                    }
				}
			} 
		}
		// This panel refreshes after every click, including blocked or non-normal ones.
		RefreshMyMoneyAndGold();		
		RefreshMyItems();
		RefreshSelectedItemInfo();
	}

    /// <summary>
    /// Buys the lucky potion through PlayerInfo and refreshes the balances and item views of the
    /// shop panel and each popup.
    /// </summary>
    private void BuyLockyPotionItem()
    {
        PlayerInfo pInfo = PlayerInfo.GetInstance();
        pInfo.BuyLockyPotionItem();
        UISystemPopup.RefreshMyMoneyAndGold();
        UIManager.GetInstance().RefreshMyMoneyAndGold();
        UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
        UIManager.GetInstance().uiShopPanel.RefreshMyItems();
        UIManager.GetInstance().uiShopPanel.RefreshSelectedItemInfo();
        UIManager.GetInstance().uiShopPanel.RefreshMyMoneyAndGold();
        UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
        UIManager.GetInstance().popupChangePet.RefreshCombineItems();
        UIManager.GetInstance().popupChangeChartacter.RefreshMyMoneyAndGold();
        UIManager.GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
        UIManager.GetInstance().popupFindRuneStone.RefreshMyMoneyAndGold();
        UIManager.GetInstance().popupRuneStoneBack.RefreshMyMoneyAndGold();
        UIManager.GetInstance().popupHybridizationPlace.RefreshMyMoneyAndGold();
    }
	
	/// <summary>
	/// Runs the same purchase and refresh sequence as BuyLockyPotionItem.
	/// </summary>
	private void OnClickLevelUpChar(GameObject go){
        PlayerInfo pInfo = PlayerInfo.GetInstance();
        pInfo.BuyLockyPotionItem();
        UISystemPopup.RefreshMyMoneyAndGold();
        UIManager.GetInstance().RefreshMyMoneyAndGold();
        UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
        UIManager.GetInstance().uiShopPanel.RefreshMyItems();
        UIManager.GetInstance().uiShopPanel.RefreshSelectedItemInfo();
        UIManager.GetInstance().uiShopPanel.RefreshMyMoneyAndGold();
        UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
        UIManager.GetInstance().popupChangePet.RefreshCombineItems();
        UIManager.GetInstance().popupChangeChartacter.RefreshMyMoneyAndGold();
        UIManager.GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
        UIManager.GetInstance().popupFindRuneStone.RefreshMyMoneyAndGold();
        UIManager.GetInstance().popupRuneStoneBack.RefreshMyMoneyAndGold();
        UIManager.GetInstance().popupHybridizationPlace.RefreshMyMoneyAndGold();
	}

	
	/// <summary>
	/// Saves the choice, so Start and later slot clicks restore it.
	/// </summary>
	private void OnClickAmount10(GameObject go){
		
		if(cbxAmount10.isChecked){
			buyItemNum = 10;
		}else{
			buyItemNum = 1;
		}
		
		PlayerPrefs.SetInt ("ShopBuyItenNum", buyItemNum);
		
		RefreshMyItems();
		RefreshSelectedItemInfo();
	}
	
	private void OnClickItemSlot(GameObject go){
		
		ShopDatas sd = ShopDatas.GetInstance();
		
		// The slot index is the last character of the GameObject's name, so names must end in a
		// digit 0–6; e.g. "Slot3" gives 3, and a name ending in a non-digit makes int.Parse throw.
		int index = int.Parse(go.name.Substring(go.name.Length-1));
		
		_selectedItemSlot = index;
		
		// Slot 6 hides the 10x toggle and forces a quantity of 1 without changing the saved
		// preference.
		if(index == 6){
			lblAmount10.gameObject.SetActive(false);
			cbxAmount10.gameObject.SetActive(false);
			buyItemNum = 1;
		}else{
			lblAmount10.gameObject.SetActive(true);
			cbxAmount10.gameObject.SetActive(true);
			
			buyItemNum = PlayerPrefs.GetInt("ShopBuyItenNum");
			
			// Unlike Start, any saved value other than 0 or 1 selects 10 here.
			if(buyItemNum == 0 || buyItemNum == 1){
				buyItemNum = 1;
				cbxAmount10.isChecked = false;
			}else{
				buyItemNum = 10;
				cbxAmount10.isChecked = true;
			}
		}
		
		RefreshMyItems();
		RefreshSelectedItemInfo();
		
		SetPrevItemEffect(index);
	}
	
	/// <summary>
	/// Slots 0 and 2 start a dash preview and slot 1 a non-dash preview, each ending 3 seconds
	/// later; other slots leave the preview state as it is.
	/// </summary>
	private void SetPrevItemEffect(int index_p){
		PlayerInfo pInfo = PlayerInfo.GetInstance();
		switch(index_p){
		case 0:
			PetData petData = pInfo.GetPetData(pInfo.pet);
			_isDash = true;
			_effectPreViewTime = Time.time + 3;
			break;
		case 1:
			_isDash = false;
			_effectPreViewTime = Time.time + 3;
			break;
		case 2:
			_isDash = true;
			_effectPreViewTime = Time.time + 3;
			break;
		case 3:
			break;
		}
	}
	
	public void ResetPrevItemEffect(){
		_effectPreViewTime = -1f;
		_isDash = false;

	}

	/// <summary>
	/// Shows the selected item's name, info and price label; for slot 6 it also sets the item's
	/// price in ShopDatas, which OnClickBuyItem relies on.
	/// </summary>
	public void RefreshSelectedItemInfo(){

        isSelectedPremiumPet = false;
        isSelectedBestPet = false;

		if(category == CATE_NORAMAL){
			
			pnlItemBuy.gameObject.SetActive(true);
			pnlItemOpen.gameObject.SetActive(false);

			if(_selectedItemSlot >= 0){
				ShopDatas shopData = ShopDatas.GetInstance();
				itemInfoPanel.SetActive(true);
				lblItemName.text = shopData.shopItems[_selectedItemSlot].name;
				lblItemInfo.text = shopData.shopItems[_selectedItemSlot].info;
				
			   if(_selectedItemSlot == 6){
                 
                 // With no current lucky potion, the price comes from a reserved potion; a key is
                 // picked only while the reservation is "EMPTY", so later refreshes keep the same
                 // one.
                 if (PlayerInfo.GetInstance().GetLuckyPotionData() == null)
                 {
                     if (PlayerInfo.GetInstance().reserveluckyPotion == "EMPTY")
                     {
                         // Random.Range with ints excludes the maximum, so this picks a position
                         // from 0 to Count-1; the loop then takes the key at that position in the
                         // dictionary's enumeration order.
                         int randomKey = UnityEngine.Random.Range(0, PlayerInfo.GetInstance().luckyPotionDatas.Count);
                         int count = 0;
                         foreach (string key in PlayerInfo.GetInstance().luckyPotionDatas.Keys)
                         {
                             if (randomKey == count)
                             {
                                 PlayerInfo.GetInstance().reserveluckyPotion = key;
                                 break;
                             }
                             count++;
                         }

                         // If nothing was picked, for example when the dictionary is empty so the
                         // loop never matches, the reservation falls back to "LP001".
                         if (PlayerInfo.GetInstance().reserveluckyPotion == "EMPTY" || PlayerInfo.GetInstance().reserveluckyPotion == string.Empty || PlayerInfo.GetInstance().reserveluckyPotion == null)
                         {
                             PlayerInfo.GetInstance().reserveluckyPotion = "LP001";
                         }
                     }
                     shopData.shopItems[_selectedItemSlot].cost_money = PlayerInfo.GetInstance().luckyPotionDatas[PlayerInfo.GetInstance().reserveluckyPotion].money;
                     shopData.shopItems[_selectedItemSlot].cost_gold = 0;
                 }
                 else
                 {
                     // With a current potion the price is half its money value, using integer
                     // division, so 301 becomes 150.
                     shopData.shopItems[_selectedItemSlot].cost_money = PlayerInfo.GetInstance().luckyPotionDatas[PlayerInfo.GetInstance().luckyPotion].money / 2;
                     shopData.shopItems[_selectedItemSlot].cost_gold = 0;
                 		
                 }
			} else if (_selectedItemSlot == 5) {
                     isSelectedPremiumPet = true;
                     isSelectedBestPet = false;
                 }
				
				int itemCostMoney = shopData.shopItems[_selectedItemSlot].cost_money;
				int itemCostGold = shopData.shopItems[_selectedItemSlot].cost_gold;
				
				int originalPrice = shopData.shopItems[_selectedItemSlot].originalPrice;
				
                // The price shown matches what OnClickBuyItem will charge; the second button
                // sprite marks a 10x purchase.
                if (_selectedItemSlot <= 5) {
					itemCostMoney*=buyItemNum;
					itemCostGold*=buyItemNum;		
			
					if(buyItemNum == 10){
						pnlBuyButton.spriteName = "button_shop_buy2";
					}else{
						pnlBuyButton.spriteName = "button_shop_buy";
					}
				}else{
					pnlBuyButton.spriteName = "button_shop_buy";				
				}
				
				int myMoney = (int)(PlayerInfo.GetInstance().money);
				int myGold = (int)(PlayerInfo.GetInstance().gold);
				
				string costColor = string.Empty;
                // A money price wins over a gold price. An unaffordable price gets the NGUI red
                // color tag, and a positive originalPrice is put in front, e.g. originalPrice 1000
                // gives "1000 [FF0000]" plus the formatted cost.
                if (itemCostMoney > 0)
                {
					if(myMoney < itemCostMoney){
						costColor = "[FF0000]";
					}		
					
					if(originalPrice > 0){
						costColor = (originalPrice).ToString()+" "+costColor;
					}
					lblItemMoney.text = costColor+UIManager.GetCommaScore(itemCostMoney);
				}else if(itemCostGold > 0){
					if(myGold < itemCostGold){
						costColor = "[FF0000]";
					}			
					
					if(originalPrice > 0){
						costColor = (originalPrice).ToString()+" "+costColor;
					}
					lblItemMoney.text = costColor+UIManager.GetCommaScore(itemCostGold);
                }else{
					lblItemMoney.text = string.Empty;
				}
			}
		}
	}
	
	private int Update_delayCount = 0;
	
	// Update is called once per frame
	void Update () {
		// After the preview time passes, it waits ten more Update calls before resetting;
		// Update_delayCount only counts up, so later previews reset on the first call after
		// expiry.
		if(_effectPreViewTime > -1 && Time.time > _effectPreViewTime){
			
			if(Update_delayCount<10){
				Update_delayCount++;
			}else{
				ResetPrevItemEffect();	
			}
		}
	}
	
	public void RefreshMyLevel(){
		
		PlayerInfo pInfo = PlayerInfo.GetInstance();
		
		// Builds the character and vehicle level lines, skipping the vehicle line when no vehicle
		// is set.
		string infoString = "[41E5CC]Lv."+pInfo.GetCharacterLevel()+" [FFEF33]"+TextDatas.GetInstance().CHAR_NAMES[pInfo.type];
		if(pInfo.vehicle != string.Empty){
			infoString += "\n[41E5CC]Lv."+pInfo.GetVehicleLevel()+" [FFEF33]"+TextDatas.GetInstance().CHAR_NAMES[pInfo.vehicle];
		}
		
		string levelInfoString = string.Empty;
		
		// The next-level cost labels read "10.00" for grade "A" and "5.00" otherwise; when a
		// level-up isn't possible, the character label keeps its previous text.
		if(LevelDatas.GetInstance().CanLevelUpCharacter()){
			if (pInfo.GetCharGrade(pInfo.type) == "A"){
				lblCostNextLevelChar.text = "10.00";
			}else{
				lblCostNextLevelChar.text = "5.00";
			}
			
		}
		
		if(pInfo.vehicle == string.Empty){
			lblCostNextLevelVehicle.text = string.Empty;
		}else{
            if (LevelDatas.GetInstance().CanLevelUpVehicle())
            {
                // A vehicle at level 25 or above with an evolution level above 0 leaves the
                // vehicle label unchanged.
                if (pInfo.GetVehicleLevel() >= 25 && pInfo.GetEvolutionVehicleLevel() > 0)
                {
                }
                else
                {
                    if (pInfo.GetCharGrade(pInfo.vehicle) == "A")
                    {
                        lblCostNextLevelVehicle.text = "10.00";
                    }
                    else
                    {
                        lblCostNextLevelVehicle.text = "5.00";
                    }
                }
            }
		}
		
		pInfo.UpdateLevelInfo();
		LevelInfo li = pInfo.levelInfo;
		
		// Rounds timeBooster to one decimal place: 1.26 gives 12.6, then 13, then 1.3.
		float tx = Mathf.Round(li.timeBooster * 10) * 0.1f;
	}
	
	/// <summary>
	/// Forces the normal category, shows only the first category panel, and syncs the slot
	/// checkmarks, owned counts and quantity labels with the current selection and buyItemNum.
	/// </summary>
	public void RefreshMyItems(){
		
		category = CATE_NORAMAL;

		for(int i=0;i<pnlCategories.Length;i++){
			pnlCategories[i].gameObject.SetActive(false);
		}
		
		if(category == CATE_NORAMAL){			
			
			pnlCategories[0].gameObject.SetActive(true);
		
			PlayerInfo pInfo = PlayerInfo.GetInstance();
		
			for(int i=0;i<itemNums.Length;i++){
				
				if(i == _selectedItemSlot){
					itemSlots[i].isChecked = true;
				}else{
					itemSlots[i].isChecked = false;
				}
				
				// boughtItems is read at indexes 0–6, and a count of 0 shows as an empty label.
				if(pInfo.boughtItems[i] == 0){
					itemNums[i].text = string.Empty;
				}else{
					itemNums[i].text = pInfo.boughtItems[i].ToString();
				}
			}
			
			if(buyItemNum == 10){
				cbxAmount10.isChecked = true;
			}else{
				cbxAmount10.isChecked = false;
			}
			
			for(int i=0; i < itemAmounts.Length;i++){
				// Quantity labels read "x10" in 10x mode and are empty for single purchases.
				if(buyItemNum == 1){
					itemAmounts[i].text = string.Empty;
				}else{
					itemAmounts[i].text = "x"+buyItemNum;
				}
			}
		}
		
		
	}	
	
	/// <summary>
	/// Only this panel's two viewers are refreshed here; the purchase path refreshes the other
	/// panels itself.
	/// </summary>
	public void RefreshMyMoneyAndGold(){
		viewerMoney.RefreshValues();
		viewerGold.RefreshValues();
	}
	
}
