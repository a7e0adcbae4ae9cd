/*
 * Runs a shop screen. It wires click handlers, tracks a selected slot and a category string, and
 * redraws labels, sliders, icons and buttons from the PlayerInfo, ShopDatas and LevelDatas
 * singletons. Start runs once to attach the slot handlers and restore the saved buy amount.
 * OpenShop is then called on each opening to select slot 0, attach the button handlers and run
 * every refresh method. Purchase and level-up handlers check a cost against the player's money or
 * gold, change PlayerInfo, and then refresh this panel and the other popups reached through
 * UIManager, so every money display shows the new totals.
 */
using System;
using UnityEngine;

public class UIShopPanel : MonoBehaviour
{
	#region const
	/// <summary>
	/// Category keys, compared by string value in the click handlers and both refresh methods; the
	/// category field always holds one of these three.
	/// </summary>
	public const string CATE_NORAMAL = "normal";
	public const string CATE_CPMARKET = "cp";
	public const string CATE_PREMIUMMARKET = "premium";
	#endregion

	#region field
	public UILabel lblCostNextLevelChar;
	public UILabel lblCostNextLevelVehicle;
	public UILabel lblNextLevelChar;
	public UILabel lblNextLevelVehicle;
	public UILabel lblNowLevel;
	public UILabel lblNowLevelInfo;
	public UILabel lblItemInfo;
	public UILabel lblItemName;
	public UILabel lblItemMoney;
	public UIMoneyViewer viewerMoney;
	public UIMoneyViewer viewerGold;
	public UIMoneyViewer leftShoes2;
	public UISprite pnlOpLine;
	public UILabel lblMagnet;
	public UILabel lblBridge;
	public UILabel lblWingCoin;
	public UILabel lblBig;
	public UILabel lblBooster;
	public UISlider sldMagnet;
	public UISlider sldBridge;
	public UISlider sldWingCoin;
	public UISlider sldBig;
	public UISlider sldBooster;
	public GameObject pnlLevelUpEnoughChar;
	public GameObject pnlLevelUpEnoughVehicle;
	public GameObject pnlDonthaveVehicle;
	public UISprite pnlPetIssue;
	public UISprite pnlPetIssueInRanking;
	public UISprite pnlBuyButton;
	public UISprite pnlRuneStoneIssue;
	public UISprite pnlRuneStoneIssueInRanking;
	public UISprite pnlHybridizationIssueInRanking;
	public int premiumMarketShopPetBuyNum = 0;
	
	public UISprite[] pnlNews;
	public UISprite iconMoney;
	public UISprite iconGold;
	public UISprite iconCP;
	
	/// <summary>
	/// Indexed together by slot: RefreshMyItems walks all eight entries of itemNums and uses the
	/// same index into itemSlots and pInfo.boughtItems.
	/// </summary>
	public UICheckbox[] itemSlots = new UICheckbox[8];
	public UILabel[] itemNums = new UILabel[8];
	/// <summary>
	/// The five amount labels show "x10" when ten items are bought at once and are blank for a
	/// single item.
	/// </summary>
	public UILabel[] itemAmounts = new UILabel[5];
	
	public UICheckbox[] itemSlots_cp = new UICheckbox[1];
	public UILabel[] itemNums_cp = new UILabel[1];
	public UILabel[] itemAmounts_cp = new UILabel[1];
	
	public UICheckbox[] itemSlots_premium = new UICheckbox[2];
	public UILabel[] itemNums_premium = new UILabel[2];
	public UILabel[] itemAmounts_premium = new UILabel[2];
	
	public FieldObject particleDash;
	public FieldObject particleDashPetSky;
	public FieldObject particleDashPetLand;
	public FieldObject particleDashLast;
	public FieldObject particleShield;
	
	public GameObject[] pnlCategories;
	public GameObject itemInfoPanel;
	
	public UIButton btnLevelUpChar;
	public UIButton btnLevelUpVehicle;
	public UIButton btnEvolution;
	public UIButton btnRuneStone;
	public UIButton btnBuyItem;
	public UIButton btnChangeCharacter;
	public UIButton btnChangeVehicle;
	public UIButton btnChangeVehicle2;
	public UIButton btnChangePet;
	public UIButton btnBuyStarterPack;
	public UISprite	levelupIconMoney;
	
	public UICheckbox cbxAmount10;
	public UICheckbox cbxCateNormal;
	public UICheckbox cbxCateCpmarket;
	public UICheckbox cbxCatePremiumMarket;
	
	/// <summary>
	/// Selects which branch the buy handler and both refresh methods take.
	/// </summary>
	public string category = CATE_NORAMAL;
	/// <summary>
	/// Buy quantity, kept at 1 or 10. It multiplies the price of slots 0 to 5 and is saved under
	/// the PlayerPrefs key "ShopBuyItenNum".
	/// </summary>
	public int buyItemNum = 1;

	
	public UISprite pnlItemBuy;
	public UISprite pnlItemOpen;
	public UISprite pnlHybridItem;
	/// <summary>
	/// Selected slot, with -1 meaning none. It indexes shopItems in the normal category,
	/// cpMarketDatas in the cp category and shopPremiumItems in the premium category.
	/// </summary>
	int _selectedItemSlot;
	
	/// <summary>
	/// Preview state set by SetPrevItemEffect and cleared by ResetPrevItemEffect.
	/// </summary>
	bool _isDash;
	int _dashFrameCount;
	/// <summary>
	/// Resting height of the preview model, captured once in Start and written back when a preview
	/// ends or a shield preview starts.
	/// </summary>
	float _basePlayerY;
	/// <summary>
	/// Time.time plus three seconds while a preview plays, and -1 after a reset.
	/// </summary>
	float _effectPreViewTime;

	
	public Player displayPlayer;
	public Vehicle displayVehicle;
	public PetLand displayPetLand;
	public PetSky displayPetSky;
	public CharacterPerview charPreview;

	public UILabel lblAmount10;
	
	/// <summary>
	/// Both flags are cleared at the top of RefreshSelectedItemInfo. isSelectedPremiumPet is set
	/// again only when slot 5 is shown in the normal category.
	/// </summary>
	public	bool	isSelectedPremiumPet;
	public	bool	isSelectedBestPet;
	int Update_delayCount = 0;
	#endregion
	
	
	/// <summary>
	/// Runs once. Slot click handlers are attached here rather than in OpenShop, so they are not
	/// added again on later openings.
	/// </summary>
	void Start()
	{
		// Attaches the normal-slot handler to slots 0 through 6; this loop never reaches slot 7.
		for(int i = 0; i < 7; i++)
		{
			UIEventListener.Get(itemSlots[i].gameObject).onClick += OnClickItemSlot;						
		}
		
		for(int i = 0; i < itemSlots_cp.Length; i++)
		{
			UIEventListener.Get(itemSlots_cp[i].gameObject).onClick += OnClickCPItemSlot; 						
		}
		
		for(int i = 0; i < itemSlots_premium.Length; i++)
		{
			UIEventListener.Get(itemSlots_premium[i].gameObject).onClick += OnClickPremiumItemSlot; 						
		}
		
		itemInfoPanel.SetActive(false);
		// No slot is selected until OpenShop selects slot 0.
		_selectedItemSlot = -1;
		// Read before any preview effect can move the player, so later resets return to this
		// height.
		_basePlayerY = displayPlayer.y;
		
		// GetInt returns 0 when the key has never been saved. The check maps 0 and any value other
		// than 1 or 10 to 1.
		buyItemNum = PlayerPrefs.GetInt("ShopBuyItenNum");
		if(buyItemNum != 1 && buyItemNum != 10) buyItemNum = 1;
		
		pnlPetIssue.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Call on each opening, after Start has run. It selects slot 0, shows the info panel, attaches
	/// the button handlers, decides whether the cp tab is visible, and then runs every refresh.
	/// </summary>
	public void OpenShop()
	{
		for(int i = 0; i < itemSlots.Length; i ++)
		{
			itemSlots[i].isChecked = false;
		}
		
		itemSlots[0].isChecked = true;
		itemInfoPanel.SetActive(true);
		_selectedItemSlot = 0;
		
		// Removing the handler before adding it keeps exactly one copy per button however often
		// the shop opens. Without the removal, one click would fire the handler once per earlier
		// opening.
		UIEventListener.Get(btnBuyItem.gameObject).onClick -= OnClickBuyItem;
		UIEventListener.Get(btnBuyItem.gameObject).onClick += OnClickBuyItem;
		// Plain assignment replaces the whole delegate, so this handler cannot pile up either.
		UIEventListener.Get(btnBuyStarterPack.gameObject).onClick = OnClickOpenStartPackPopup;
			
		UIEventListener.Get(btnChangeCharacter.gameObject).onClick -= OnClickChangeCharacter;
		UIEventListener.Get(btnChangeCharacter.gameObject).onClick += OnClickChangeCharacter;
			
		UIEventListener.Get(btnChangeVehicle.gameObject).onClick -= OnClickChangeVehicle;
		UIEventListener.Get(btnChangeVehicle.gameObject).onClick += OnClickChangeVehicle;
			
		UIEventListener.Get(btnChangeVehicle2.gameObject).onClick -= OnClickChangeVehicle2;
		UIEventListener.Get(btnChangeVehicle2.gameObject).onClick += OnClickChangeVehicle2;
			
		UIEventListener.Get(btnChangePet.gameObject).onClick -= OnClickChangePet;
		UIEventListener.Get(btnChangePet.gameObject).onClick += OnClickChangePet;
			
		UIEventListener.Get(btnLevelUpChar.gameObject).onClick -= OnClickLevelUpChar;
		UIEventListener.Get(btnLevelUpChar.gameObject).onClick += OnClickLevelUpChar;
			
		UIEventListener.Get(btnLevelUpVehicle.gameObject).onClick -= OnClickLevelUpVehicle;
		UIEventListener.Get(btnLevelUpVehicle.gameObject).onClick += OnClickLevelUpVehicle;
			
		UIEventListener.Get(btnEvolution.gameObject).onClick -= OnClickEvolution;
		UIEventListener.Get(btnEvolution.gameObject).onClick += OnClickEvolution;
			
		UIEventListener.Get(btnRuneStone.gameObject).onClick -= OnClickRuneStone;
		UIEventListener.Get(btnRuneStone.gameObject).onClick += OnClickRuneStone;
			
		UIEventListener.Get(cbxAmount10.gameObject).onClick -= OnClickAmount10;
		UIEventListener.Get(cbxAmount10.gameObject).onClick += OnClickAmount10;
		
		UIEventListener.Get(cbxCateNormal.gameObject).onClick -= OnClickCateNormal;
		UIEventListener.Get(cbxCateNormal.gameObject).onClick += OnClickCateNormal;
		
		UIEventListener.Get(cbxCateCpmarket.gameObject).onClick -= OnClickCateCpMarket;
		UIEventListener.Get(cbxCateCpmarket.gameObject).onClick += OnClickCateCpMarket;
		
		UIEventListener.Get(cbxCatePremiumMarket.gameObject).onClick -= OnClickCatePremiumMarket;
		UIEventListener.Get(cbxCatePremiumMarket.gameObject).onClick += OnClickCatePremiumMarket;
		
			
		// The cp tab is shown only when cp market data exists and has at least one entry;
		// otherwise it is hidden and the category falls back to normal.
		if(epi.GAME_DATA.cpMarketDatas != null && epi.GAME_DATA.cpMarketDatas.Count > 0)
		{
			cbxCateCpmarket.gameObject.SetActive(true);
		}
		else
		{
			cbxCateCpmarket.gameObject.SetActive(false);
			category = CATE_NORAMAL;
		}
		
		// These refreshes read the _selectedItemSlot of 0 set above, so that slot is drawn as
		// checked and its price is shown.
		RefreshMyLevel();
		RefreshMyMoneyAndGold();
		RefreshMyItems();
		RefreshShoesNum();
		RefreshSelectedItemInfo();
		
	}
    
	public void RefreshShoesNum()
	{
		this.leftShoes2.RefreshValues();	
	}

 	/// <summary>
 	/// Acts only in the normal category; in the cp and premium categories a click does nothing.
 	/// </summary>
 	void OnClickBuyItem(GameObject go)
	{
		if(category == CATE_NORAMAL)
		{
			int index = _selectedItemSlot;
			int itemNum = this.buyItemNum;
			// -1 means that no slot is selected, so nothing is bought.
			if(index < 0) return;
			
			PlayerInfo pInfo = PlayerInfo.GetInstance();
			
			// Balances are cut to int before they are compared with the integer costs.
			int nowMoney = (int)PlayerInfo.GetInstance ().money;
			int nowGold = (int)PlayerInfo.GetInstance().gold;
			int costMoney = ShopDatas.GetInstance().shopItems[index].cost_money;
			int costGold = ShopDatas.GetInstance().shopItems[index].cost_gold;
			
			// Only slots 0 to 5 scale with the quantity. For example, a cost_money of 300 with
			// buyItemNum 10 becomes 3000, while slot 6 keeps its single price.
			if(index <= 5)
			{
				costMoney = costMoney * itemNum;
				costGold = costGold * itemNum;
			}
			
			string checkItemId = ShopDatas.GetInstance().shopItems[index].id;
		
			bool passConditions = true;
			
			// Money is checked first, so a gold shortage is reported only when money is enough. A
			// cost of 0 skips its check.
			if(nowMoney < costMoney && costMoney > 0)
			{
				passConditions = false;
				
				UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopMoney, 
					false, 2);
			}
			else if(nowGold < costGold && costGold > 0)
			{
				passConditions = false;
				// Passes the gold amount needed before the popup that offers to buy more opens.
				UISystemPopup.GetInstance().sendBuyNotEnoughGold(costGold);
				UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel",
					UISystemPopup.GetInstance().sendBuyMoney, false, 3);
			}
			else if(index == 3 )
			{
				// Slot 3 needs at least one unlocked character key other than "CHAR1". With none,
				// a notice popup opens and nothing is bought.
				int unlockcharacterCount = 0;
				
				foreach (string s in pInfo.unlockCharsDic.Keys) {
			
					if(s != "CHAR1")
					{
						unlockcharacterCount++;
					}
					
				}
				
				if( unlockcharacterCount == 0 )
				{
					passConditions = false;
					
					UISystemPopup.OpenPopup(string.Empty, TextDatas.NOTICE_RELAY_RULE, "ok");				
				}
				
			}
			
			
			if(passConditions == true)
			{		
				// Slot 4 opens the pet list in non-premium mode instead of buying right away.
				if(index == 4)	
				{
					UIManager.GetInstance().popupChangePet.Open(true, "MODE_LIST");
					UIManager.GetInstance().popupChangePet.isPremium = false;
				}
				else if(index == 5)
				{
				}
				else if(index==6)
				{
					// The price for slot 6 was written into its shopItems entry by
					// RefreshSelectedItemInfo. With no lucky potion data the purchase goes through
					// PlayerInfo directly; otherwise through BuyLockyPotionItem below, which runs
					// the same calls.
					if(pInfo.GetLuckyPotionData() == null)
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
						int costmoney = (int)PlayerInfo.GetInstance().luckyPotionDatas[PlayerInfo.GetInstance().luckyPotion].money / 2;
						BuyLockyPotionItem();
					}
				}
				else
				{			
					// Receives the costs already multiplied by the quantity, together with the
					// quantity.
					pInfo.BuyItem(index, itemNum, costMoney, costGold);
					// After the purchase, every view that shows money, gold, levels or items is
					// refreshed, so all open panels show the same totals.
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
		else if(category == CATE_CPMARKET)
		{
		}
		else if(category == CATE_PREMIUMMARKET)
		{
		}				
	}
	
	/// <summary>
	/// Buys a lucky potion through PlayerInfo, then refreshes every panel that shows money or
	/// items, the same as the direct branch in OnClickBuyItem.
	/// </summary>
	void BuyLockyPotionItem()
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
	/// Assigned with = in OpenShop, so it replaces any earlier handler on the starter pack button.
	/// </summary>
	void OnClickOpenStartPackPopup(GameObject go)
	{
		UISystemPopup.OpenStartPackShop();
		
	}

	void OnClickChangeCharacter(GameObject go)
	{
		UIManager.GetInstance().popupChangeChartacter.Open();
	}
	
	void OnClickChangeVehicle(GameObject go)
	{
		UIManager.GetInstance().popupChangeVehicle.Open();
	}
	
	void OnClickChangeVehicle2(GameObject go)
	{
		UIManager.GetInstance().popupChangeVehicle.Open();
	}
	
	void OnClickChangePet(GameObject go)
	{
		UIManager.GetInstance().popupChangePet.Open();
	}

	/// <summary>
	/// Buys every remaining character level up to 25 at once and pays in gold. When
	/// CanLevelUpCharacter fails, passConditions stays false and costCP stays 0, so that case also
	/// goes to the not-enough-gold popup.
	/// </summary>
	void OnClickLevelUpChar(GameObject go)
	{
		PlayerInfo pInfo = PlayerInfo.GetInstance();
		int nowMoney = (int)pInfo.money;
		int needMoney = 0;
		int costMoney = 0;
		bool passConditions = false;
		int costCP=0;

		if( LevelDatas.GetInstance().CanLevelUpCharacter(pInfo.type) )
		{
			int	_level = pInfo.GetCharacterLevel(pInfo.type);

			// Adds the price of each level from the current one through 24. At level 22, for
			// example, the prices for 22, 23 and 24 are summed.
			for( int count=_level; count < 25; count++ )
			{
				needMoney+=ShopDatas.GetInstance().GetLevelUpPrice(pInfo.type , count);
				Debug.Log("needMoney = " + needMoney);
			}

			// Level-up cost in gold is the summed coin price divided by 500, plus one more unit
			// for any remainder. For example, 1203 gives 2 remainder 203, so 3; 1002 gives 3; 0
			// gives 0.
			costCP = needMoney/500 ;
			int remainder = needMoney%500;
			if( remainder>0 )
				costCP++;
			
			// Gold is compared without an int cast here, unlike money above.
			if( pInfo.gold >= costCP)
				passConditions = true;
			else
				passConditions = false;
		}
		
		if(passConditions == true)
		{
			// Levels up, recomputes level info from the new level, takes the gold and then saves,
			// so the saved data already holds the new level and balance.
			PlayerInfo.GetInstance().CharacterAllLevelUp(pInfo.type);
				
			PlayerInfo.GetInstance().UpdateLevelInfo();
				
			PlayerInfo.GetInstance().gold -= costCP;
			PlayerInfo.GetInstance().SaveLocalDatas();
				
			// Only popups that are currently active are refreshed.
			if(UIManager.GetInstance().popupChangeChartacter.gameObject.activeSelf)
			{
				UIManager.GetInstance().popupChangeChartacter.RefreshMyCharacters();
				UIManager.GetInstance().popupChangeChartacter.RefreshMyMoneyAndGold();
			}
				
			if(UIManager.GetInstance().popupChangeVehicle.gameObject.activeSelf)
			{
				UIManager.GetInstance().popupChangeVehicle.RefreshMyVehicle();
				UIManager.GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
			}
				
			UIManager.GetInstance().popupLevelup.Open(pInfo.type, true);
			
			UIManager.GetInstance().RefreshMainMenu();
		    UIManager.GetInstance().RefreshMyMoneyAndGold();
			UIManager.GetInstance().uiShopPanel.RefreshMyItems();
			UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
            UIManager.GetInstance().uiShopPanel.RefreshMyMoneyAndGold();

			

		}
		else
		{
			
			UISystemPopup.GetInstance().sendBuyNotEnoughGold(costCP); 
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().sendBuyMoney, false, 3);
		}
	}
	
	/// <summary>
	/// Raises the current vehicle to level 25 for gold. With no vehicle it returns at once without
	/// a popup.
	/// </summary>
	void OnClickLevelUpVehicle(GameObject go)
	{
		PlayerInfo pInfo = PlayerInfo.GetInstance();
		
		if(pInfo.vehicle == string.Empty) return;
		
		int nowGold = (int)pInfo.gold;
		int needMoney = 0;
		int costGold = 0;
		int needGold = 0;
		bool passConditions = false;
		
		string rideId = pInfo.vehicle;
		
		
		if( LevelDatas.GetInstance().CanLevelUpVehicle(rideId) == true )
		{
			// A vehicle at level 25 with an evolution level and an "_EX" price entry leaves
			// passConditions false and costGold 0, so it reaches the not-enough-gold popup with a
			// cost of 0.
			if(pInfo.GetVehicleLevel(rideId) >= 25 && pInfo.GetEvolutionVehicleLevel(rideId) > 0 && ShopDatas.GetInstance().levelupPriceLink.ContainsKey(rideId + "_EX"))
			{
			}
			else
			{
				// Priced as the character's max level: the coin prices of the levels left, in
				// rubies at 500 coins each, rounded up.
				for( int count = pInfo.GetVehicleLevel(rideId); count < 25; count++ )
					needMoney += ShopDatas.GetInstance().GetLevelUpPrice(rideId, count, pInfo.GetEvolutionVehicleLevel(rideId));
				// Adding 499 before the integer division rounds up. For example, 1203 gives 1702 /
				// 500 = 3, 1000 gives 1499 / 500 = 2, and 0 gives 0.
				costGold = (needMoney + 499) / 500;
				passConditions = true;
			}
		}
		
		if(passConditions == true)
		{
			if(nowGold >= costGold)
			{
				// Uses the same steps as the character level-up: level up, recompute, take gold,
				// save.
				PlayerInfo.GetInstance().RideAllLevelUp(rideId);
					
				PlayerInfo.GetInstance().UpdateLevelInfo();
					
				PlayerInfo.GetInstance().gold -= costGold;
				PlayerInfo.GetInstance().SaveLocalDatas();
					
				if(UIManager.GetInstance().popupChangeVehicle.gameObject.activeSelf)
				{
					UIManager.GetInstance().popupChangeVehicle.RefreshMyVehicle();
					UIManager.GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
				}
					
				UIManager.GetInstance().popupLevelup.Open(rideId, true);
				
				UIManager.GetInstance().RefreshMainMenu();
			    UIManager.GetInstance().RefreshMyMoneyAndGold();
			    UIManager.GetInstance().uiShopPanel.RefreshMyItems();
				UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
                UIManager.GetInstance().uiShopPanel.RefreshMyMoneyAndGold();
			}
			else
			{
				UISystemPopup.GetInstance().sendBuyNotEnoughGold(costGold);
				UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel",
					UISystemPopup.GetInstance().sendBuyMoney, false, 3);
			}
		}
		else
		{
			UISystemPopup.GetInstance().sendBuyNotEnoughGold(costGold);
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel",
				UISystemPopup.GetInstance().sendBuyMoney, false, 3);
		}
	}
	
	void OnClickEvolution(GameObject go)
	{
		// Opens the evolution popup for the vehicle currently equipped.
		UIManager.GetInstance().popupEvolution.Open(PlayerInfo.GetInstance().vehicle);
	}
	
	void OnClickRuneStone(GameObject go)
	{
		UIManager.GetInstance().popupRuneStoneBack.Open();
	}
	
	/// <summary>
	/// NGUI has already toggled the checkbox when this runs, so its new state decides the quantity.
	/// The value is saved and the slot amounts and price are redrawn.
	/// </summary>
	void OnClickAmount10(GameObject go)
	{
		if(cbxAmount10.isChecked == true)
		{
			buyItemNum = 10;
		}
		else
		{
			buyItemNum = 1;
		}
		
		PlayerPrefs.SetInt("ShopBuyItenNum", buyItemNum);
		
		RefreshMyItems();
		RefreshSelectedItemInfo();
	}
	
	/// <summary>
	/// Acts only when the tab becomes checked and the category actually changes; it then selects
	/// slot 0 and redraws.
	/// </summary>
	void OnClickCateNormal(GameObject go)
	{
		if(cbxCateNormal.isChecked && category != CATE_NORAMAL)
		{
			category = CATE_NORAMAL;
			_selectedItemSlot = 0;
			
			RefreshMyItems();
			RefreshSelectedItemInfo();
		}
	}
	
	void OnClickCateCpMarket(GameObject go)
	{
		if(cbxCateCpmarket.isChecked && category != CATE_CPMARKET)
		{
			category = CATE_CPMARKET;
			_selectedItemSlot = 0;
			
			RefreshMyItems();
			RefreshSelectedItemInfo();
		}
	}
	
	void OnClickCatePremiumMarket(GameObject go)
	{
		if(cbxCatePremiumMarket.isChecked && category != CATE_PREMIUMMARKET)
		{
			category = CATE_PREMIUMMARKET;
			_selectedItemSlot = 0;
			
			RefreshMyItems();
			RefreshSelectedItemInfo();
		}
	}
		
	/// <summary>
	/// The slot index is the last character of the clicked GameObject's name, so slot objects must
	/// end in one digit: "Slot3" gives 3. A name ending in a non-digit makes int.Parse throw.
	/// </summary>
	void OnClickItemSlot(GameObject go)
	{
		ShopDatas sDatas = ShopDatas.GetInstance();
		
		int index = int.Parse(go.name.Substring(go.name.Length - 1));
		
		_selectedItemSlot = index;
		
		// Slot 6 is always bought one at a time, so the x10 toggle is hidden and the quantity is
		// forced to 1.
		if(index == 6)
		{
			lblAmount10.gameObject.SetActive(false);
			cbxAmount10.gameObject.SetActive(false);
			this.buyItemNum = 1;
		}
		else
		{
			lblAmount10.gameObject.SetActive(true);
			cbxAmount10.gameObject.SetActive(true);
			// A saved 0 (never saved) or 1 gives 1; any other saved value gives 10, with the
			// checkbox matched to it.
			buyItemNum = PlayerPrefs.GetInt("ShopBuyItenNum");
			if(buyItemNum == 0 || buyItemNum == 1) {
				buyItemNum = 1;
				cbxAmount10.isChecked = false;
			} else {
				buyItemNum = 10;
				cbxAmount10.isChecked = true;
			}
		}
		
		RefreshMyItems();
		RefreshSelectedItemInfo();
		// Plays the preview effect for the newly chosen slot after the panels are redrawn.
		SetPrevItemEffect(index);
	}
	
	/// <summary>
	/// Looks the slot up in shopItems. When both of its costs are 0, the selection is cleared and
	/// the info panel hidden; otherwise only the info panel is redrawn.
	/// </summary>
	void OnClickCPItemSlot(GameObject go)
	{
		ShopDatas sDatas = ShopDatas.GetInstance();
		
		int index = int.Parse(go.name.Substring(go.name.Length - 1));
		
		if(sDatas.shopItems[index].cost_money == 0 && sDatas.shopItems[index].cost_gold == 0)
		{
			itemInfoPanel.SetActive(false);
			_selectedItemSlot = -1;
		}
		else
		{
			_selectedItemSlot = index;
			RefreshSelectedItemInfo();			
		}
	}
	
	/// <summary>
	/// Takes the index from the last character of the GameObject name, like the normal slot
	/// handler.
	/// </summary>
	void OnClickPremiumItemSlot(GameObject go)
	{
		ShopDatas sDatas = ShopDatas.GetInstance();
		
		int index = int.Parse(go.name.Substring(go.name.Length - 1));
		_selectedItemSlot = index;
		
		RefreshSelectedItemInfo();
	}
	
	/// <summary>
	/// Stops all five particle systems first, so only the chosen slot's effects play. Slots 0 to 2
	/// start a preview that lasts three seconds; slot 3 and any other index leave everything
	/// stopped.
	/// </summary>
	void SetPrevItemEffect(int index_p)
	{
		PlayerInfo pInfo = PlayerInfo.GetInstance();
		
		particleDash.particle.Stop();
		particleDashPetSky.particle.Stop();
		particleDashPetLand.particle.Stop();
		particleShield.particle.Stop();
		particleDashLast.particle.Stop();
		
		switch(index_p)
		{
		case 0:
			particleDash.particle.Play();
			
			// The pet's dash particles follow its isSky flag. When the pet has no data, only the
			// character dash plays.
			PetData petData = pInfo.GetPetData(pInfo.pet);
			
			if(petData != null)
			{
				if(petData.isSky)
				{
					particleDashPetSky.particle.Play();
				}
				else
				{
					particleDashPetLand.particle.Play();
				}
			}
			
			_isDash = true;
			charPreview.SetDisplayCharacterMotion("dash", 20);
			_effectPreViewTime = Time.time + 3;
			break;
		case 1:
			// The shield preview puts the model back at its base height before the run motion
			// starts.
			displayPlayer.y = _basePlayerY;
			particleShield.particle.Play();
			_isDash = false;
			charPreview.SetDisplayCharacterMotion("run", 20);
			_effectPreViewTime = Time.time + 3;
			break;
		case 2:
			particleDashLast.particle.Play();
			_isDash = true;
			charPreview.SetDisplayCharacterMotion("dash", 20);
			_effectPreViewTime = Time.time + 3;
			break;
		case 3:
			break;
		}
		
	}
	
	/// <summary>
	/// Stops every preview particle and puts both the player and the vehicle back at the height
	/// saved in Start, with the run motion playing.
	/// </summary>
	public void ResetPrevItemEffect()
	{
		particleDash.particle.Stop();
		particleDashPetSky.particle.Stop();
		particleDashPetLand.particle.Stop();
		particleShield.particle.Stop();
		particleDashLast.particle.Stop();
		
		_effectPreViewTime = -1f;
		_isDash = false;
		displayPlayer.y = _basePlayerY;
		displayVehicle.y = _basePlayerY;
		charPreview.SetDisplayCharacterMotion("run", 20);
	}
	
	/// <summary>
	/// Redraws the name, description and price of the selected slot for the current category.
	/// Prices shown in red are ones the player cannot pay.
	/// </summary>
	public void RefreshSelectedItemInfo()
	{
		this.isSelectedPremiumPet = false;
		this.isSelectedBestPet = false;
		
		if(category == CATE_NORAMAL)
		{
			pnlItemBuy.gameObject.SetActive(true);
			pnlItemOpen.gameObject.SetActive(false);
			
			if(_selectedItemSlot >= 0)
			{
				ShopDatas sDatas = ShopDatas.GetInstance();
				
				itemInfoPanel.SetActive(true);
				lblItemName.text = sDatas.shopItems[_selectedItemSlot].name;
				lblItemInfo.text = sDatas.shopItems[_selectedItemSlot].info;
				
				// The lucky potion's cost is written back into its shopItems entry here, and
				// OnClickBuyItem later reads that entry, so this refresh must run before a
				// purchase of slot 6.
				if(_selectedItemSlot == 6)
				{
					if(PlayerInfo.GetInstance().GetLuckyPotionData() == null){
						// "EMPTY" marks that no potion has been reserved yet. A random position in
						// [0, Count) is chosen and the key at that position in enumeration order
						// is reserved.
						if(PlayerInfo.GetInstance().reserveluckyPotion == "EMPTY")
						{
							int idx = UnityEngine.Random.Range(0, PlayerInfo.GetInstance().luckyPotionDatas.Count);
							
							string  randomkey;
							int i = 0;
							foreach (string key in PlayerInfo.GetInstance().luckyPotionDatas.Keys)
							{
								if(idx == i)
								{
									PlayerInfo.GetInstance().reserveluckyPotion = key;
									break;
								}
								i++;
							}
							
							// With an empty potion table, Range(0, 0) returns 0, the loop finds no
							// key and the reservation stays "EMPTY", so the fixed key "LP001" is
							// used instead.
							if(PlayerInfo.GetInstance().reserveluckyPotion == "EMPTY" ||
								PlayerInfo.GetInstance().reserveluckyPotion == string.Empty ||
								PlayerInfo.GetInstance().reserveluckyPotion == null)
							{
								PlayerInfo.GetInstance().reserveluckyPotion = "LP001";
							}
						}
						
						sDatas.shopItems[_selectedItemSlot].cost_money = (int)PlayerInfo.GetInstance().luckyPotionDatas[PlayerInfo.GetInstance().reserveluckyPotion].money;
						sDatas.shopItems[_selectedItemSlot].cost_gold = 0;
					}
					else
					{
						// A potion the player already owns costs half its money price, cut to int
						// before the division: 1001 gives 500.
						sDatas.shopItems[_selectedItemSlot].cost_money = (int)PlayerInfo.GetInstance().luckyPotionDatas[PlayerInfo.GetInstance().luckyPotion].money / 2;
						sDatas.shopItems[_selectedItemSlot].cost_gold = 0;
					}
				}
				else if(_selectedItemSlot == 5)
				{
					this.isSelectedPremiumPet = true;
					this.isSelectedBestPet = false;
				}
				
				int price = sDatas.shopItems[_selectedItemSlot].cost_money;
				int gold = sDatas.shopItems[_selectedItemSlot].cost_gold;
				int originPrice = sDatas.shopItems[_selectedItemSlot].originalPrice;
				// Same scaling as the buy handler. The x10 sprite appears only for slots 0 to 5
				// with a quantity of 10.
				if(_selectedItemSlot <= 5)
				{
					price = price * buyItemNum;
					gold = gold * buyItemNum;
				
					if(buyItemNum == 10)
					{
						pnlBuyButton.spriteName = "button_shop_buy2";
					}
					else
					{
						pnlBuyButton.spriteName = "button_shop_buy";
					}
					
				}
				else
				{
					pnlBuyButton.spriteName = "button_shop_buy";
				}
				
				int nowMoney = (int)PlayerInfo.GetInstance().money;
				int nowGold = (int)PlayerInfo.GetInstance().gold;
				
				// All price icons are hidden first; then only the currency actually charged is
				// shown.
				iconMoney.gameObject.SetActive(false);
				iconGold.gameObject.SetActive(false);
				iconCP.gameObject.SetActive(false);
				pnlOpLine.gameObject.SetActive(false);
				
				string colorText = string.Empty;
	
				// A money price takes priority over a gold price. "[FF0000]" is an NGUI color tag
				// that marks a price the player cannot pay.
				if(price > 0)
				{
					iconMoney.gameObject.SetActive(true);
					if(nowMoney < price)
					{
						colorText = "[FF0000]";
					}
					
					if(originPrice > 0)
					{
						pnlOpLine.gameObject.SetActive(true);
						// The original price goes in front of the color tag, so it keeps the
						// default color. With originPrice 500 and an unaffordable price of 300,
						// the label is "500 [FF0000]" followed by the formatted 300.
						colorText =  originPrice.ToString() + " " + colorText;
					}
					
					lblItemMoney.text = colorText + UIManager.GetCommaScore((int)price);
				}
				else if(gold > 0)
				{
					iconGold.gameObject.SetActive(true);
					if(nowGold < gold)
					{
						colorText = "[FF0000]";
					}
					
					if(originPrice > 0)
					{
						pnlOpLine.gameObject.SetActive(true);
						colorText =  originPrice.ToString() + " " + colorText;
					}
					
					lblItemMoney.text = colorText + UIManager.GetCommaScore((int)gold);
				}
				else
				{
					// An item with neither cost shows no price.
					lblItemMoney.text = string.Empty;
				}
			}
		}
		else if(category == CATE_CPMARKET)
		{
			// In the cp category the open panel replaces the buy panel, and the text comes from
			// market data strings instead of ShopDatas.
			pnlItemBuy.gameObject.SetActive(false);
			pnlItemOpen.gameObject.SetActive(true);
			
			iconMoney.gameObject.SetActive(false);
			iconGold.gameObject.SetActive(false);
			iconCP.gameObject.SetActive(false);
			pnlOpLine.gameObject.SetActive(false);
			
			lblItemName.text = string.Empty;
			lblItemInfo.text = string.Empty;
			lblItemMoney.text = string.Empty;
			
			if(_selectedItemSlot > -1)
			{
				// Each entry is split on ';' and then on ':'. "TITLE:Sale;TEXT:Info" gives the
				// name "Sale" and the info "[672D07]Info". Other keys are ignored, and a value
				// that contains ':' is cut at that colon.
				string[] texts = epi.GAME_DATA.cpMarketDatas[_selectedItemSlot].Split(';');
				
				for(int i=0; i < texts.Length; i++)
				{
					string[] keyvalue = texts[i].Split(':');			
					switch(keyvalue[0])
					{
					case "TITLE" : 
						lblItemName.text = keyvalue[1];
						break;
					case "TEXT" :
						lblItemInfo.text = "[672D07]" + keyvalue[1];
						break;
					}
				}
			}
		}
		else if(category == CATE_PREMIUMMARKET)
		{
			// Reads name and info from shopPremiumItems. For slots 8 and 7, a non-empty
			// description in epi.Shop replaces the item's own info.
			ShopDatas sDatas = ShopDatas.GetInstance();
			
			itemInfoPanel.SetActive(true);
			if(_selectedItemSlot == 8)
			{
				lblItemName.text = sDatas.shopPremiumItems[_selectedItemSlot].name;
				if(string.IsNullOrEmpty(epi.Shop.sGradeRidePrice_description))
				{
					lblItemInfo.text = sDatas.shopPremiumItems[_selectedItemSlot].info;
				}
				else
				{
					lblItemInfo.text = epi.Shop.sGradeRidePrice_description;
				}
			}
			else if(_selectedItemSlot == 7)
			{
				lblItemName.text = sDatas.shopPremiumItems[_selectedItemSlot].name;
				if(string.IsNullOrEmpty(epi.Shop.bGradeRidePrice_description))
				{
					lblItemInfo.text = sDatas.shopPremiumItems[_selectedItemSlot].info;
				}
				else
				{
					lblItemInfo.text = epi.Shop.bGradeRidePrice_description;
				}
			}
			else
			{
				lblItemName.text = sDatas.shopPremiumItems[_selectedItemSlot].name;
				lblItemInfo.text = sDatas.shopPremiumItems[_selectedItemSlot].info;
			}
			
			pnlItemBuy.gameObject.SetActive(true);
			pnlItemOpen.gameObject.SetActive(false);
			
			iconMoney.gameObject.SetActive(false);
			iconGold.gameObject.SetActive(false);
			iconCP.gameObject.SetActive(false);
			pnlOpLine.gameObject.SetActive(false);
			
			// The price is drawn the same way as in the normal category, without quantity scaling
			// and always with the single-buy sprite.
			if(_selectedItemSlot > -1)
			{
				int idx = _selectedItemSlot;
				
				int price = sDatas.shopPremiumItems[idx].cost_money;
				int gold = sDatas.shopPremiumItems[idx].cost_gold;
				int originPrice = sDatas.shopPremiumItems[idx].originalPrice;
				
				pnlBuyButton.spriteName = "button_shop_buy";
				
				int nowMoney = (int)PlayerInfo.GetInstance().money;
				int nowGold = (int)PlayerInfo.GetInstance().gold;
				
				iconMoney.gameObject.SetActive(false);
				iconGold.gameObject.SetActive(false);
				iconCP.gameObject.SetActive(false);
				
				string colorText = string.Empty;
	
				if(price > 0)
				{
					iconMoney.gameObject.SetActive(true);
					if(nowMoney < price)
					{
						colorText = "[FF0000]";
					}
					
					if(originPrice > 0)
					{
						pnlOpLine.gameObject.SetActive(true);
						colorText =  originPrice.ToString() + " " + colorText;
					}
					
					lblItemMoney.text = colorText + UIManager.GetCommaScore((int)price);
				}
				else if(gold > 0)
				{
					this.iconGold.gameObject.SetActive(true);
					if(nowGold < gold)
					{
						colorText = "[FF0000]";
					}
					
					if(originPrice > 0)
					{
						pnlOpLine.gameObject.SetActive(true);
						colorText =  originPrice.ToString() + " " + colorText;
					}
					
					lblItemMoney.text = colorText + UIManager.GetCommaScore((int)gold);
				}
			}
		}
	}
	
	void Update()
	{
	}

	
	
	/// <summary>
	/// Redraws the character and vehicle level text, the preview model, the level-up and evolution
	/// buttons, and the stat labels and sliders.
	/// </summary>
	public void RefreshMyLevel()
	{
		PlayerInfo pInfo = PlayerInfo.GetInstance();
		string mylevel;
		
		int charlevel = pInfo.GetCharacterLevel();
		int llll;
		
		// NGUI color tags color the level and the name. The vehicle line is added only when a
		// vehicle is equipped.
		mylevel = "[41E5CC]Lv." + charlevel.ToString() + " [FFEF33]" + TextDatas.GetInstance().CHAR_NAMES[pInfo.type];
		
		if(pInfo.vehicle != string.Empty)
			mylevel += "\n[41E5CC]Lv." + pInfo.GetVehicleLevel().ToString() + " [FFEF33]" + TextDatas.GetInstance().CHAR_NAMES[pInfo.vehicle];
		
		lblNowLevel.text = mylevel;
		
		// Attack distance for the current character type and level, added below the bonus
		// percentage.
		llll = PlayerInfo.GetInstance().AttackDistance(PlayerInfo.GetInstance().type, PlayerInfo.GetInstance().GetCharacterLevel());
		lblNowLevelInfo.text = string.Format(TextDatas.SHOP_MYINFO_EXTRAPERCENT, pInfo.GetSelectLevelBonusMoneyPercentUseRound().ToString());
		lblNowLevelInfo.text += "\n攻击距离  " + llll;
		
		string dressPath = string.Empty;
		// The preview is rebuilt from the current character, vehicle, evolution level and both
		// pets, with an empty dress path, before it is redrawn.
		charPreview.Init(pInfo.type, pInfo.GetDecoCharacterLevel(), pInfo.vehicle, pInfo.GetDecoVehicleLevel(), pInfo.GetEvolutionVehicleLevel(), pInfo.petData, pInfo.petData2, dressPath);

		charPreview.RefreshDisplay();
		
		
		
		// The cost label is a fixed string chosen by grade: "10.00" for grade "A" and "5.00" for
		// any other grade.
		if(LevelDatas.GetInstance().CanLevelUpCharacter() == true)
		{
			if(pInfo.GetCharGrade( pInfo.type ) == "A")
			{
				lblCostNextLevelChar.text = "10.00";
			}
			else
			{
				lblCostNextLevelChar.text = "5.00";
			}
			
			btnLevelUpChar.isEnabled = true;
			btnLevelUpChar.gameObject.SetActive(true);
			this.pnlLevelUpEnoughChar.gameObject.SetActive(false);
			// The next-level label shows the current level plus one; when levelling up is not
			// possible it shows the current level and the full-level panel instead.
			lblNextLevelChar.text = 
				"[B21010]Lv." + (pInfo.GetCharacterLevel() + 1) + "[-] " + TextDatas.GetInstance().CHAR_NAMES[pInfo.type];
		}
		else
		{
			btnLevelUpChar.isEnabled = false;
			btnLevelUpChar.gameObject.SetActive(false);
			this.pnlLevelUpEnoughChar.gameObject.SetActive(true);
			lblNextLevelChar.text = 
				"[B21010]Lv." + pInfo.GetCharacterLevel() + "[-] " + TextDatas.GetInstance().CHAR_NAMES[pInfo.type];
		}
		
		// With no vehicle, every vehicle control is hidden or cleared and only the change-vehicle
		// button is shown.
		if(pInfo.vehicle == string.Empty)
		{
			btnLevelUpVehicle.gameObject.SetActive(false);
			this.lblNextLevelVehicle.text = string.Empty;
			this.lblCostNextLevelVehicle.text = string.Empty;
			btnLevelUpVehicle.isEnabled = false;
			this.pnlLevelUpEnoughVehicle.gameObject.SetActive(false);
			btnEvolution.isEnabled = false;
			btnEvolution.gameObject.SetActive(false);
			this.pnlDonthaveVehicle.gameObject.SetActive(false);
			btnChangeVehicle2.gameObject.SetActive(true);
		}
		else
		{
		    if(pInfo.GetVehicleLevel(pInfo.vehicle) >= 25 && pInfo.GetEvolutionVehicleLevel(pInfo.vehicle) > 0)
			{
				btnLevelUpVehicle.gameObject.SetActive(false);
				this.lblNextLevelVehicle.text = string.Empty;
				this.lblCostNextLevelVehicle.text = string.Empty;
				btnLevelUpVehicle.isEnabled = false;
				this.pnlLevelUpEnoughVehicle.gameObject.SetActive(false);
				btnEvolution.isEnabled = false;
				btnEvolution.gameObject.SetActive(false);
				this.pnlDonthaveVehicle.gameObject.SetActive(false);
				btnChangeVehicle2.gameObject.SetActive(true);
				
				btnChangeVehicle2.gameObject.SetActive(false);
				this.pnlLevelUpEnoughVehicle.gameObject.SetActive(true);
				this.lblNextLevelVehicle.text = 
					"[B21010]Lv." + pInfo.GetVehicleLevel() + "[-] " + TextDatas.GetInstance().CHAR_NAMES[pInfo.vehicle];

			}
			else
			{
				// Every vehicle control is hidden first, so each branch below shows only the
				// controls it needs.
				this.btnChangeVehicle2.gameObject.SetActive(false);
				btnLevelUpVehicle.isEnabled = false;
				btnLevelUpVehicle.gameObject.SetActive(false);
				btnEvolution.isEnabled = false;
				btnEvolution.gameObject.SetActive(false);
				this.pnlLevelUpEnoughVehicle.gameObject.SetActive(false);
				this.pnlDonthaveVehicle.gameObject.SetActive(false);
                this.pnlHybridItem.gameObject.SetActive(false);
				this.levelupIconMoney.gameObject.SetActive(false);
				
				if(LevelDatas.GetInstance().CanLevelUpVehicle() == true)
				{
					if(pInfo.GetVehicleLevel() >= 25 && pInfo.GetEvolutionVehicleLevel() > 0)
					{
					}
					else
					{
						this.levelupIconMoney.gameObject.SetActive(true);
						if(pInfo.GetCharGrade( pInfo.vehicle ) == "A")
						{
							lblCostNextLevelVehicle.text = "10.00";
						}
						else
						{
							lblCostNextLevelVehicle.text = "5.00";
						}
						btnLevelUpVehicle.isEnabled = true;
						btnLevelUpVehicle.gameObject.SetActive(true);
						
						this.lblNextLevelVehicle.text = 
							"[B21010]Lv." + (pInfo.GetVehicleLevel() + 1) + "[-] " + TextDatas.GetInstance().CHAR_NAMES[pInfo.vehicle];
					}
				}
				else
				{
					// A vehicle that cannot level up and has no evolution yet gets the evolution
					// button; one that has evolved shows the full-level panel.
					if(pInfo.GetEvolutionVehicleLevel() < 1)
					{
						this.btnChangeVehicle2.gameObject.SetActive(false);
						lblNextLevelVehicle.text = "[00FCFF]Lv." + pInfo.GetVehicleLevel() + "[-] [00F155]" + TextDatas.GetInstance().CHAR_NAMES[pInfo.vehicle];
						btnEvolution.isEnabled = true;
						btnEvolution.gameObject.SetActive(true);
					}
					else
					{
						this.btnChangeVehicle2.gameObject.SetActive(false);
						this.pnlLevelUpEnoughVehicle.gameObject.SetActive(true);
						this.lblNextLevelVehicle.text = 
							"[B21010]Lv." + pInfo.GetVehicleLevel() + "[-] " + TextDatas.GetInstance().CHAR_NAMES[pInfo.vehicle];
					}
				}
			}
		}
		
		// Level info is recomputed before it is read, so the stats match any level change made
		// just before.
		pInfo.UpdateLevelInfo();
		LevelInfo info = pInfo.levelInfo;
		
		float temp1;
		// Rounds to one decimal place: 2.46 becomes 24.6, then 25, then 2.5.
		temp1 = Mathf.Round(info.timeBooster * 10) * 0.1f;
		
		this.lblMagnet.text = info.timeMagnet.ToString();
		this.lblBridge.text = info.timeBridge.ToString();
		this.lblWingCoin.text = ((int)info.rateWingCoin).ToString();
		this.lblBig.text = info.timeBig.ToString();
		this.lblBooster.text = temp1.ToString();
		
		// A step count from 0 to 6 maps onto the 0 to 1 slider range: step 3 gives 0.5.
		this.sldMagnet.sliderValue = info.stepMagnet / 6.0f;
		this.sldBridge.sliderValue = info.stepBridge / 6.0f;
		this.sldWingCoin.sliderValue = info.stepWingCoin / 6.0f;
		this.sldBig.sliderValue = info.stepBig / 6.0f;
		this.sldBooster.sliderValue = (info.stepBooster / 6.0f);
		
		this.lblMagnet.text = "10";
		this.lblBridge.text = "10";
		this.lblWingCoin.text = "90";
		this.lblBig.text = "10";
		this.lblBooster.text = "2.5";
		
		this.sldMagnet.sliderValue = 1.0f;
		this.sldBridge.sliderValue = 1.0f;
		this.sldWingCoin.sliderValue = 1.0f;
		this.sldBig.sliderValue = 1.0f;
		this.sldBooster.sliderValue = 1.0f;
	}
	
	public void RefreshMyItems()
	{
		
		this.cbxCateCpmarket.gameObject.SetActive(false);
		category = CATE_NORAMAL;
		
		
		for(int i=0; i < pnlCategories.Length; i++)
		{
			pnlCategories[i].gameObject.SetActive(false);
		}
		
		// Checks the normal tab and shows the first category panel, then draws the checked state
		// and owned count for each of the eight slots.
		if(category == CATE_NORAMAL)
		{
			cbxCateNormal.isChecked = true;
			this.pnlCategories[0].gameObject.SetActive(true);
			
			PlayerInfo pInfo = PlayerInfo.GetInstance();
			
			for(int i=0; i < itemNums.Length; i++)
			{
				if(i == _selectedItemSlot)
				{
					itemSlots[i].isChecked = true;
				}
				else
				{
					itemSlots[i].isChecked = false;
				}
				
				// A count of 0 shows a blank label instead of "0".
				if(pInfo.boughtItems[i] == 0)
				{
					itemNums[i].text = string.Empty;
				}
				else
				{
					itemNums[i].text = pInfo.boughtItems[i].ToString(); 
				}
			}
			
			// Keeps the x10 checkbox in step with buyItemNum, since OnClickItemSlot and Start can
			// change the quantity without going through the checkbox.
			if(buyItemNum == 10)
			{
				cbxAmount10.isChecked = true;
			}
			else
			{
				cbxAmount10.isChecked = false;
			}
			
			for(int i=0; i < itemAmounts.Length; i++)
			{
				if(buyItemNum == 1)
				{
					itemAmounts[i].text = string.Empty;
				}
				else
				{
					itemAmounts[i].text = "x" + buyItemNum.ToString();
				}
			}
		}
		else if(category == CATE_CPMARKET)
		{
			cbxCateCpmarket.isChecked = true;
			pnlCategories[1].gameObject.SetActive(true);
			
			if(_selectedItemSlot > -1)
			{
				itemSlots_cp[_selectedItemSlot].isChecked = true;
				itemNums_cp[_selectedItemSlot].text = string.Empty;
				itemAmounts_cp[_selectedItemSlot].text = string.Empty;
			}
		}
		else if(category == CATE_PREMIUMMARKET)
		{
			cbxCatePremiumMarket.isChecked = true;
			pnlCategories[2].gameObject.SetActive(true);
			
			
			
			for(int i=0; i < itemSlots_premium.Length; i++)
			{
				if(i == _selectedItemSlot)
				{
					itemSlots_premium[i].isChecked = true;
				}
				else
				{
					itemSlots_premium[i].isChecked = false;
				}
				
				if(i == 6)
				{
					itemNums_premium[i].text = PlayerInfo.GetInstance().boughtPremiumItems[0].ToString();
				}
				else
				{
					itemNums_premium[i].text = string.Empty;
				}
				
				if(i == 1 || i == 3)
				{
					itemAmounts_premium[i].text = "x" + 10.ToString();
				}
				else
				{
					itemAmounts_premium[i].text = string.Empty;
				}
				
				
				if(i == 8)
				{
					if(epi.Shop.sGradeRidePrice_gold <= 0 && epi.Shop.sGradeRidePrice_money <= 0)
					{
						itemSlots_premium[8].enabled = false;
						itemSlots_premium[8].gameObject.SetActive(false);
					}
					else
					{
						itemSlots_premium[8].enabled = true;
						itemSlots_premium[8].gameObject.SetActive(true);
					}
				}
				else if(i == 7)
				{
					if(epi.Shop.bGradeRidePrice_gold <= 0 && epi.Shop.bGradeRidePrice_money <= 0)
					{
						itemSlots_premium[7].enabled = false;
						itemSlots_premium[7].gameObject.SetActive(false);
					}
					else
					{
						itemSlots_premium[7].enabled = true;
						itemSlots_premium[7].gameObject.SetActive(true);
					}
				}
			}
		}
		
		// The starter pack button is hidden after every item refresh, whatever the category.
		this.btnBuyStarterPack.gameObject.SetActive(false);
		
	}
	
	/// <summary>
	/// Refreshes only this panel's money and gold viewers; the other panels are refreshed by the
	/// callers.
	/// </summary>
	public void RefreshMyMoneyAndGold()
	{
		this.viewerMoney.RefreshValues();
		this.viewerGold.RefreshValues();
	}
}
