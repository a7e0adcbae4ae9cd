/*
 * Runs the pet popup. It shows the player's sky pets and land pets in two rows of five slots with
 * paging, lets the player summon random unowned pets, shows a detail view with a short summon
 * animation, and lets the player equip, unequip or collect a pet's product. Open sets the mode and
 * prices, then calls RefreshMyPets, which rebuilds the sky and land lists whenever isChangedMode
 * is set. The buy handlers pick a random locked pet from the '|'-separated tier lists in
 * ShopDatas.strPetList, buy it through PlayerInfo, take the currency and call OpenDetail.
 * OpenDetail fills the info text and calls StartSummon, which schedules EndSummon 1.5 seconds
 * later through Invoke; EndSummon lays out the result and calls RefreshMyPets again. Update polls
 * PlayerInfo every frame to keep the buttons, prices and countdowns current.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopupChangePet : UIPopupBase
{
	/// <summary>
	/// Mode strings are compared by value. RefreshMyPets only runs in the three list modes, and
	/// only MODE_LIST adds codes to the sky and land lists. MODE_COMBINE skips the list refresh
	/// entirely and picks the combine particles and sounds in StartSummon and EndSummon.
	/// </summary>
	public const string MODE_LIST = "MODE_LIST";
	public const string MODE_COMBINE = "MODE_COMBINE";
	public const string MODE_COMBINE_LIST1 = "MODE_COMBINE_LIST1";
	public const string MODE_COMBINE_LIST2 = "MODE_COMBINE_LIST2";
	public UILabel lblSkyPetName;
	public UILabel lblLandPetName;
	public UIPanel pnlBuyNormalPet;
	public UIPanel pnlBuyPrimiumPet;
	public UIButton btnBuyGold;
	public UIButton btnBuyPet;
	public UIButton btnBuyPetAmount10;
	public UIButton btnBuyPetPremium;
	public UIButton btnBuyPetPremiumAmount10;
	public UIButton btnBuyPetBest;
	public UIButton btnPrevPage;
	public UIButton btnLandPrevPage;
	public UIButton btnNextPage;
	public UIButton btnLandNextPage;
	public UIButton btnPetCancel;
	public UIButton btnCombineStart;
	public UIButton btnBuyCombine;
	public UIButton btnCloseCombine;
	public UIButton btnCloseCombineList;
	public UIButton btnSelectCombinePetTarget;
	public UIButton btnSelectCombinePetMaterial;
	public UIButton btnGetOff;
	public UILabel lblMyGold;
	public UILabel lblMyMoney;
	public UILabel lblNeedMoney;
	public UILabel lblNeedMoneyAmount10;
	public UILabel lblNeedGoldPremium;
	public UILabel lblNeedGoldPremiumAmount10;
	public UILabel lblNeedGoldBest;
	public UILabel lblPleaseSelect;
	public UILabel lblCombineMoney;
	public UILabel lblCombineSuccessInfo;
	public UISprite pnlTitle;
	
	public UIPanel pnlList;
	public UIPanel pnlList2;
	public UIPanel pnlCombine;
	public UIPanel pnlCombineList;
	
	/// <summary>
	/// Set by the buy handlers before a draw and read by StartSummon to choose the summon particle
	/// and sound. Premium and best summons share the second particle and the summon2 sound.
	/// </summary>
	public bool isPremium;
	public bool isBestPetSummon;
	public GameObject popupDetail;
	public PetSlot slotPrefab;
	/// <summary>
	/// Ten slots created on the first list refresh: indices 0–4 show the current sky page and 5–9
	/// the current land page. Update walks this array every frame, so RefreshMyPets must have built
	/// it in a list mode before the first frame.
	/// </summary>
	PetSlot[] slots;
	/// <summary>
	/// Two slots for the equipped pets: index 0 shows player.pet2 in the sky row and index 1 shows
	/// player.pet in the land row.
	/// </summary>
	PetSlot[] MyPetslots;
	public GameObject slotField;
	
	public string mode;
	public string combineListType;
	public int combinePrice;
	public string combinePetCodeTarget;
	public string combinePetCodeMaterial;
	public PetSlot combinePetSlotTarget;
	public PetSlot combinePetSlotMaterial;
	public UISprite combinePetSlotClassTarget;
	public UISprite combinePetSlotClassMaterial;
	public GameObject pnlCombinePetSlotTarget;
	public GameObject pnlCombinePetSlotMaterial;
	public GameObject pnlCombinePoint;
	public GameObject pnlCombineItem;
	/// <summary>
	/// -1 means unset. Open uses a value of 0 or more for one purchase and then resets the field to
	/// -1, so the next purchase falls back to the shop panel's buyItemNum.
	/// </summary>
	public int absoluteBuyAmount = -1;

	public UICheckbox cbxUseItem0;
	public UICheckbox cbxUseItem1;
	public UIButton btnBuyPrimium0;
	public UIButton btnBuyPrimium1;
	public UILabel lblPrimiumPrice0;
	public UILabel lblPrimiumPrice1;
	public UISprite pnlOpLine0;
	public UISprite pnlOpLine1;
	public UILabel lblLegendPoint;
	public UILabel lblSuperLegendPoint;
	public UILabel lblItemNum0;
	public UILabel lblItemNum1;
	public UISlider progressLegendPoint;
	public UISlider progressSuperLegendPoint;
	public UIButton btnLegendPoint;
	public UIButton btnSuperLegendPoint;
	/// <summary>
	/// At most one of these is true after a click, because each checkbox handler clears the other
	/// flag when it turns its own on. Update copies both into the checkboxes every frame.
	/// </summary>
	public bool isUseItem0 = false;
	public bool isUseItem1 = false;
	
	/// <summary>
	/// When true, RefreshMyPets clears and refills the sky and land lists and resets the pages to
	/// the equipped pets, then clears the flag. Paging leaves it false, so the lists are reused
	/// while the page index moves.
	/// </summary>
	bool isChangedMode = false;
	/// <summary>
	/// Page indices start at 0, and each max is ceil(count/5)-1. For example, 12 sky pets give
	/// ceil(2.4)-1 = 2, so pages run from 0 to 2, and 0 pets give -1.
	/// </summary>
	int _skypage;
	int _skypage_max;
	int _landpage;
	int _landpage_max;
	List<string> petList;	
	/// <summary>
	/// Both lists keep the order of ShopDatas.petList and are split by PetData.isSky. Codes that
	/// have no PetData are left out.
	/// </summary>
	List<string> petSkyList;	
	List<string> petLandList;	
	string _combineClass;
	/// <summary>
	/// Set by the LuckDraw_* methods to the result of the PlayerInfo buy call. Callers reset it to
	/// false before drawing, because a draw with no locked candidates leaves it unchanged, and read
	/// it afterwards to decide whether to fall back to another tier.
	/// </summary>
	bool bfind;
	bool _isPremiumAmount10;
	
	public UIButton btnPopupClose;
	public UIButton btnPopupSelect;
	public UIButton btnPopupPetCancel;
	public UIButton btnGetProduct;
	public UIButton btnPopupCloseAmount10;
	public UILabel lblPetInfo;
	public GameObject pnlSummon;
	public ParticleSystem particleSummon;
	public ParticleSystem particleSummon2;
	public ParticleSystem particleCombine;
	public ParticleSystem particleCombine2;
	public PetSlot nowPetSlot;
	public PetSlot[] summonPetSlotList;
	public UISprite pnlClass;
	public UISprite txtGetItem;
	public UISprite pnlNoAbillity;
	public UILabel lblSpecialAbillityInfo;
	public UILabel lblSpecialAbillityLeftTime;
	public GameObject pnlSummonTitleText;
	public GameObject pnlCombineTitleText;
	public GameObject pnlSummonAmount10;
	/// <summary>
	/// Set by OpenDetail when the first code starts with "FAIL" and read by EndSummon. EndSummon
	/// drops the first five characters of the message and splits the rest on '|', so "FAIL:a|b"
	/// gives two message popups, "a" and "b".
	/// </summary>
	bool isCombineFail;
	string combineFailMsg;
	/// <summary>
	/// Index 0 is shown for ordinary pets. Index 1 is shown for the four PET_X codes once unlocked,
	/// and indices 2–5 are shown for each of those four while it is locked.
	/// </summary>
	public GameObject[] pnlAbillities;
	
	/// <summary>
	/// Each handler is removed before it is added, so running this again does not leave duplicate
	/// click handlers on a button. The cancel, combine-start and get-off buttons start hidden.
	/// </summary>
	void Start()
	{
		UIEventListener.Get(btnBuyGold.gameObject).onClick -= this.OnBtnBuyMoney;
		UIEventListener.Get(btnBuyGold.gameObject).onClick += this.OnBtnBuyMoney;
		UIEventListener.Get(btnBuyPet.gameObject).onClick -= this.OnBtnBuyPet;
		UIEventListener.Get(btnBuyPet.gameObject).onClick += this.OnBtnBuyPet;
		UIEventListener.Get(btnBuyPetAmount10.gameObject).onClick -= this.OnBtnBuyPetAmount10;
		UIEventListener.Get(btnBuyPetAmount10.gameObject).onClick += this.OnBtnBuyPetAmount10;
		UIEventListener.Get(btnBuyPetPremium.gameObject).onClick -= this.OnBtnBuyPetPremium;
		UIEventListener.Get(btnBuyPetPremium.gameObject).onClick += this.OnBtnBuyPetPremium;
		UIEventListener.Get(btnBuyPetPremiumAmount10.gameObject).onClick -= this.OnBtnBuyPetPremiumAmount10;
		UIEventListener.Get(btnBuyPetPremiumAmount10.gameObject).onClick += this.OnBtnBuyPetPremiumAmount10;
		UIEventListener.Get(btnGetOff.gameObject).onClick -= this.OnBtnGetOff;
		UIEventListener.Get(btnGetOff.gameObject).onClick += this.OnBtnGetOff;
		UIEventListener.Get(btnBuyPetBest.gameObject).onClick -= this.OnBtnBuyPetBest;
		UIEventListener.Get(btnBuyPetBest.gameObject).onClick += this.OnBtnBuyPetBest;
		UIEventListener.Get(btnPrevPage.gameObject).onClick -= this.OnBtnPrevPage;
		UIEventListener.Get(btnPrevPage.gameObject).onClick += this.OnBtnPrevPage;
		UIEventListener.Get(btnNextPage.gameObject).onClick -= this.OnBtnNextPage;
		UIEventListener.Get(btnNextPage.gameObject).onClick += this.OnBtnNextPage;
		UIEventListener.Get(btnLandPrevPage.gameObject).onClick -= this.OnBtnLandPrevPage;
		UIEventListener.Get(btnLandPrevPage.gameObject).onClick += this.OnBtnLandPrevPage;
		UIEventListener.Get(btnLandNextPage.gameObject).onClick -= this.OnBtnLandNextPage;
		UIEventListener.Get(btnLandNextPage.gameObject).onClick += this.OnBtnLandNextPage;
		btnPetCancel.gameObject.SetActive(false);
		btnCombineStart.gameObject.SetActive(false);
		UIEventListener.Get(btnBuyCombine.gameObject).onClick -= this.OnBtnCombineBuy;
		UIEventListener.Get(btnBuyCombine.gameObject).onClick += this.OnBtnCombineBuy;
		UIEventListener.Get(btnCloseCombine.gameObject).onClick -= this.OnBtnCombineClose;
		UIEventListener.Get(btnCloseCombine.gameObject).onClick += this.OnBtnCombineClose;
		UIEventListener.Get(btnCloseCombineList.gameObject).onClick -= this.OnBtnCombineListClose;
		UIEventListener.Get(btnCloseCombineList.gameObject).onClick += this.OnBtnCombineListClose;
		UIEventListener.Get(btnSelectCombinePetTarget.gameObject).onClick -= this.OnBtnSelectCombinePetTarget;
		UIEventListener.Get(btnSelectCombinePetTarget.gameObject).onClick += this.OnBtnSelectCombinePetTarget;
		UIEventListener.Get(btnSelectCombinePetMaterial.gameObject).onClick -= this.OnBtnSelectCombinePetMaterial;
		UIEventListener.Get(btnSelectCombinePetMaterial.gameObject).onClick += this.OnBtnSelectCombinePetMaterial;
		UIEventListener.Get(btnLegendPoint.gameObject).onClick -= this.OnBuyLegendPoint;
		UIEventListener.Get(btnLegendPoint.gameObject).onClick += this.OnBuyLegendPoint;
		UIEventListener.Get(btnSuperLegendPoint.gameObject).onClick -= this.OnBuySuperLegendPoint;
		UIEventListener.Get(btnSuperLegendPoint.gameObject).onClick += this.OnBuySuperLegendPoint;
		UIEventListener.Get(cbxUseItem0.gameObject).onClick -= this.OnCheckUseItem0;
		UIEventListener.Get(cbxUseItem0.gameObject).onClick += this.OnCheckUseItem0;
		UIEventListener.Get(cbxUseItem1.gameObject).onClick -= this.OnCheckUseItem1;
		UIEventListener.Get(cbxUseItem1.gameObject).onClick += this.OnCheckUseItem1;
		isUseItem0 = false;
		isUseItem1 = false;
		btnGetOff.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Frees resources that are no longer referenced once the popup closes. RefreshMyPets does the
	/// same on every redraw.
	/// </summary>
	public override void CloseEvent()
	{
		ResourceManager.RemoveUnusedResouces();
	}
	
	/// <summary>
	/// Opens in list mode without sending a purchase.
	/// </summary>
	public void Open()
	{
		Open(false, MODE_LIST);
	}
	
	/// <summary>
	/// Sets the mode, closes the other popups, shows this one with the detail view hidden, fills
	/// the price labels and redraws the pets. When isBuy_p is true it also sends a buy request to
	/// the server, chosen from what the shop panel has selected.
	/// </summary>
	public void Open(bool isBuy_p, string mode_p)
	{
		// The guide dialogue appears only when the FirstPet key exists and equals 0. Setting it to
		// 1 makes this a one-time show; OpenNewbieGuidePetView later checks for the value 2
		// instead.
		if(PlayerPrefs.HasKey("FirstPet") && PlayerPrefs.GetInt("FirstPet") == 0)
		{
			PlayerPrefs.SetInt("FirstPet", 1);
			UIPopupNewbieGuide.GetInstance().DialogueView.SetActive(true);
			UIPopupNewbieGuide.GetInstance().SetDialogueViewOpen(true);
			UIPopupNewbieGuide.GetInstance().lbl_Meun_duihua.text="哇,好多萌宠哦~~赶快免费试试吧!!!";
		}
		mode = mode_p;
		isSummoning = false;
		UIManager.GetInstance().CloseAllPopups();
		base.Open();
		gameObject.SetActive(true);
		popupDetail.SetActive(false);
		// Fresh lists are allocated on every open. Setting isChangedMode below makes RefreshMyPets
		// fill them for the new mode.
		petSkyList = new List<string>();
		petLandList = new List<string>();
		// Prices are cast to int before comma formatting, so any fractional part is dropped from
		// the label.
		lblNeedMoney.text = UIManager.GetCommaScore((int)ShopDatas.GetInstance().petPrice);
		lblNeedMoneyAmount10.text = UIManager.GetCommaScore((int)ShopDatas.GetInstance().petPriceAmount10);
		lblNeedGoldPremium.text = UIManager.GetCommaScore((int)ShopDatas.GetInstance().petPricePremium);
		lblNeedGoldPremiumAmount10.text = UIManager.GetCommaScore((int)ShopDatas.GetInstance().petPricePremiumAmount10);
		lblNeedGoldBest.text = UIManager.GetCommaScore((int)ShopDatas.GetInstance().petPriceBest);
		RefreshMyMoneyAndGold();
		
		// Must be set before RefreshMyPets runs, or that call would page through the lists of a
		// previous mode.
		isChangedMode = true;
		RefreshMyPets();
		
		if(isBuy_p)
		{
			// Example: absoluteBuyAmount 10 gives an amount of 10 and resets the field to -1, so a
			// later open with isBuy_p reads the shop panel's buyItemNum instead.
			int amount_p = 1;
			if(absoluteBuyAmount > -1)
			{
				amount_p = absoluteBuyAmount;
				absoluteBuyAmount = -1;
			}
			else
			{
				amount_p = UIManager.GetInstance().uiShopPanel.buyItemNum;
			}
			// Best pet sends "BST" whatever the amount. Premium sends "SET10:PRM" for any amount
			// above 1, so an amount of 3 also uses the ten-pack code, and "PRM" otherwise. A
			// normal pet sends "SET10" or the parameterless request in the same way.
			if(UIManager.GetInstance().uiShopPanel.isSelectedBestPet)
			{
				NetworkManager.GetInstance().SendBuyPet("BST");
			}
			else if(UIManager.GetInstance().uiShopPanel.isSelectedPremiumPet)
			{
				if(amount_p > 1)
				{
					NetworkManager.GetInstance().SendBuyPet("SET10:PRM");
				}
				else
				{
					NetworkManager.GetInstance().SendBuyPet("PRM");
				}
			}
			else
			{
				if(UIManager.GetInstance().uiShopPanel.isSelectedBestPet)
				{
					return;
				}
				if(amount_p > 1)
				{
					NetworkManager.GetInstance().SendBuyPet("SET10");
				}
				else
				{
					NetworkManager.GetInstance().SendBuyPet();
				}
			}
		}
	}
	
	// <펫 구매내역을 화면에 뿌려줍니다.
	public void RefreshMyPets()
	{
		// Redraws without opening a detail view and without jumping to a particular pet's page.
		RefreshMyPets(null, null);
	}
	
	/// <summary>
	/// In list modes this rebuilds the lists if isChangedMode is set and opens the detail view for
	/// a newly unlocked code. It moves the matching row to findPetCode_p's page, creates the slots
	/// on first use, then fills the equipped slots, the ten page slots and the paging buttons.
	/// EndSummon passes the pet it just showed, so the list scrolls to it.
	/// </summary>
	public void RefreshMyPets(string newUnlockPetCode_p, string findPetCode_p)
	{
		ResourceManager.RemoveUnusedResouces();
		PlayerInfo player = PlayerInfo.GetInstance();
		// In MODE_COMBINE only the resource cleanup above runs; slots and buttons keep their
		// previous state.
		if(mode == MODE_LIST || mode == MODE_COMBINE_LIST1 || mode == MODE_COMBINE_LIST2)
		{
			if(isChangedMode)
			{
				petSkyList.Clear();
				petLandList.Clear();
				
				switch(mode)
				{
				case MODE_LIST:
					for(int i = 0; i < ShopDatas.GetInstance().petList.Count; i++)
					{
						PetData pd = player.GetPetData(ShopDatas.GetInstance().petList[i]);
						if(pd == null)
						{
							continue;
						}
						if(pd.isSky)
						{
							petSkyList.Add(ShopDatas.GetInstance().petList[i]);
						}
						else
						{
							petLandList.Add(ShopDatas.GetInstance().petList[i]);
						}
					}
					pnlList.gameObject.SetActive(true);
					pnlList2.gameObject.SetActive(true);
					pnlCombine.gameObject.SetActive(false);
					pnlCombineList.gameObject.SetActive(false);
					break;
				case MODE_COMBINE_LIST1:
					break;
				case MODE_COMBINE_LIST2:
					break;
				}
				// Pages reset to the ones holding the equipped pets, pet2 for sky and pet for
				// land. A code that is not in the list, such as an empty slot, gives page 0.
				_skypage = GetSkyPetPage(player.pet2);
				_landpage = GetLandPetPage(player.pet);
				// Float division before Ceil, so 7 pets give 1.4, then 2, then max 1. With no pets
				// the max is -1, which the button logic below handles through its page-0 branch,
				// and OnBtnNextPage does not advance because 0 < -1 is false.
				_skypage_max = (int)Mathf.Ceil(petSkyList.Count/5.0f) - 1;
				_landpage_max = (int)Mathf.Ceil(petLandList.Count/5.0f) - 1;
				isChangedMode = false;
			}
			
			if(newUnlockPetCode_p != null)
			{
				// A new unlock passes isNew true, so OpenDetail plays the summon animation.
				OpenDetail(new string[]{newUnlockPetCode_p}, true);
			}
			
			if(findPetCode_p != null)
			{
				// Only the row the pet belongs to is moved, chosen by PetData.isSky. An unknown
				// code leaves both pages unchanged.
				PetData pd = player.GetPetData(findPetCode_p);
				if(pd != null)
				{
					if(pd.isSky)
					{
						_skypage = GetSkyPetPage(findPetCode_p);
					}
					else
					{
						_landpage = GetLandPetPage(findPetCode_p);
					}
				}
			}
			
			if(slots == null)
			{
				// Columns are i%5 and sit 112 apart starting at x -135; rows are i/5, with y 71
				// for sky and -129 for land. For example, slot 7 lands at (89, -129).
				slots = new PetSlot[10];
				// 양쪽 5개씩의 슬롯을 생성합니다.
				for(int i = 0; i < slots.Length; i++)
				{
					slots[i] = (PetSlot)Instantiate(slotPrefab);
					slots[i].transform.parent = slotField.transform;
					slots[i].transform.localPosition = new Vector3(-135 + (i%5)*112, 71-(i/5)*200, 0);
				}
			}
			if(MyPetslots == null)
			{
				// Equipped-pet slots sit at x -302, to the left of each row and at the same y.
				// They start hidden until the loop below fills them.
				MyPetslots = new PetSlot[2];
				for(int i = 0; i < MyPetslots.Length; i++)
				{
					MyPetslots[i] = (PetSlot)Instantiate(slotPrefab);
					MyPetslots[i].transform.parent = slotField.transform;
					MyPetslots[i].transform.localPosition = new Vector3(-302.0f, 71-(i)*200, 0);
					MyPetslots[i].gameObject.SetActive(false);
					MyPetslots[i].pnlSelect.gameObject.SetActive(false);
				}
			}
			
			// The name label gets text only when a pet is equipped in that slot. The last line of
			// the loop hides the selection panel for both slots whichever branch ran.
			for(int i = 0; i < 2; i++)
			{
				if(i == 0)
				{
					PetData pd = player.GetPetData(player.pet2);
					if(pd != null)
					{
						MyPetslots[i].SetMySlotData(player.pet2);
						MyPetslots[i].ModifyPetCount();
						MyPetslots[i].pnlSelect.gameObject.SetActive(true);
						lblSkyPetName.text = TextDatas.MYPETSLOTMSG;
						MyPetslots[i].gameObject.SetActive (true);
					}
					else
					{
						MyPetslots[i].SetNone();
						MyPetslots[i].pnlSelect.gameObject.SetActive(false);
						lblSkyPetName.text = string.Empty;
						MyPetslots[i].gameObject.SetActive (false);
					}
				}
				else if(i == 1)
				{
					PetData pd = player.GetPetData(player.pet);

					if(pd != null)
					{
						MyPetslots[i].SetMySlotData(player.pet);
						MyPetslots[i].ModifyPetCount();
						MyPetslots[i].pnlSelect.gameObject.SetActive(true);
						lblLandPetName.text = TextDatas.MYPETSLOTMSG;
						MyPetslots[i].gameObject.SetActive (true);
					}
					else
					{
						MyPetslots[i].SetNone();
						MyPetslots[i].pnlSelect.gameObject.SetActive(false);
						lblLandPetName.text = string.Empty;
						MyPetslots[i].gameObject.SetActive (false);
					}
				}
				MyPetslots[i].pnlSelect.gameObject.SetActive(false);
			}
			
			// Sky slots map to i + page*5. Land slots subtract 5 because they occupy indices 5–9,
			// so land page 2, slot 6 reads item 6+10-5 = 11. Slots past the end of a list are
			// hidden, and locked pets go through SetEmpty with their PetData.
			int dataIndex = 0;
			for(int i = 0; i < 10; i++)
			{
				if( i < 5)
				{
					dataIndex = i + (_skypage*5);
					if(dataIndex < petSkyList.Count)
					{
						slots[i].gameObject.SetActive(true);
						if(player.IsPetUnlock(petSkyList[dataIndex]))
						{
							slots[i].SetSlotData(petSkyList[dataIndex]);
							slots[i].ModifyPetCount();
						}
						else
						{
							PetData costPetData = player.GetPetData(petSkyList[dataIndex]);
							slots[i].SetEmpty(costPetData);
						}
					}
					else
					{
						slots[i].gameObject.SetActive(false);
					}
				}
				else
				{
					dataIndex = i + ( _landpage*5 ) - 5;
					if(dataIndex < petLandList.Count)
					{
						slots[i].gameObject.SetActive(true);
						if(player.IsPetUnlock(petLandList[dataIndex]))
						{
							slots[i].SetSlotData(petLandList[dataIndex]);
							slots[i].ModifyPetCount();
						}
						else
						{
							PetData costPetData = player.GetPetData(petLandList[dataIndex]);
							slots[i].SetEmpty(costPetData);
						}
					}
					else
					{
						slots[i].gameObject.SetActive(false);
					}
				}
			}
			
			// For each row: a max of 0 hides both arrows, the first page shows only next, the last
			// page shows only previous, and any middle page shows both.
			btnBuyPet.isEnabled = true;
			btnBuyPet.gameObject.SetActive(true);
			if(_skypage_max == 0)
			{
				btnPrevPage.gameObject.SetActive(false);
				btnNextPage.gameObject.SetActive(false);
			}
			else if(_skypage == 0)
			{
				btnPrevPage.gameObject.SetActive(false);
				btnNextPage.gameObject.SetActive(true);
			}
			else if(_skypage == _skypage_max)
			{
				btnPrevPage.gameObject.SetActive(true);
				btnNextPage.gameObject.SetActive(false);
			}
			else
			{
				btnPrevPage.gameObject.SetActive(true);
				btnNextPage.gameObject.SetActive(true);
			}
			if(_landpage_max == 0)
			{
				btnLandPrevPage.gameObject.SetActive(false);
				btnLandNextPage.gameObject.SetActive(false);
			}
			else if(_landpage == 0)
			{
				btnLandPrevPage.gameObject.SetActive(false);
				btnLandNextPage.gameObject.SetActive(true);
			}
			else if(_landpage == _landpage_max)
			{
				btnLandPrevPage.gameObject.SetActive(true);
				btnLandNextPage.gameObject.SetActive(false);
			}
			else
			{
				btnLandPrevPage.gameObject.SetActive(true);
				btnLandNextPage.gameObject.SetActive(true);
			}
			if(_skypage == _skypage_max && mode == MODE_LIST)
			{
				for(int i = 0; i < 5; i++)
				{
					if(!slots[i].gameObject.activeSelf)
					{
						break;
					}
				}
			}
			if(_landpage == _landpage_max && mode == MODE_LIST)
			{
				for(int i = 5; i < 10; i++)
				{
					if(!slots[i].gameObject.activeSelf)
					{
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Shows the owned counts of premium items 0 and 1, which requires boughtPremiumItems to hold
	/// at least two entries.
	/// </summary>
	public void RefreshCombineItems()
	{
		lblItemNum0.text = PlayerInfo.GetInstance().boughtPremiumItems[0].ToString();
		lblItemNum1.text = PlayerInfo.GetInstance().boughtPremiumItems[1].ToString();
	}
	
	/// <summary>
	/// Amounts of 9,999,999 or more show as "+9,999,999". Smaller amounts are cast to int and
	/// comma-formatted.
	/// </summary>
	public void RefreshMyMoneyAndGold()
	{
		if(PlayerInfo.GetInstance().money >= 9999999)
		{
			lblMyMoney.text = "+" + UIManager.GetCommaScore(9999999);
		}
		else
		{
			lblMyMoney.text = UIManager.GetCommaScore((int)PlayerInfo.GetInstance().money);
		}
		if(PlayerInfo.GetInstance().gold >= 9999999)
		{
			lblMyGold.text = "+" + UIManager.GetCommaScore(9999999);
		}
		else
		{
			lblMyGold.text = UIManager.GetCommaScore((int)PlayerInfo.GetInstance().gold);
		}
	}
	
	/// <summary>
	/// Uses 15 codes per page. i/15 is integer division, so FloorToInt gets an already-floored
	/// value, and a code that is not found gives page 0.
	/// </summary>
	public int GetPetPage(string petCode_p)
	{
		int retPage = 0;
		for(int i = 0; i < petList.Count; i++)
		{
			if(petCode_p == petList[i])
			{
				retPage = Mathf.FloorToInt(i/15);
				break;
			}
		}
		return retPage;
	}
	
	/// <summary>
	/// Five codes per page: sky index 7 gives page 1, and a code that is not found gives page 0.
	/// GetLandPetPage does the same over the land list.
	/// </summary>
	public int GetSkyPetPage(string petCode_p)
	{
		int retPage = 0;
		for(int i = 0; i < petSkyList.Count; i++)
		{
			if(petCode_p == petSkyList[i])
			{
				retPage = Mathf.FloorToInt(i/5);
				break;
			}
		}
		return retPage;
	}
	
	public int GetLandPetPage(string petCode_p)
	{
		int retPage = 0;
		for(int i = 0; i < petLandList.Count; i++)
		{
			if(petCode_p == petLandList[i])
			{
				retPage = Mathf.FloorToInt(i/5);
				break;
			}
		}
		return retPage;
	}
	
	void OnBtnBuyMoney(GameObject go)
	{
		UISystemPopup.OpenPopupShopGold();
	}
	
	/// <summary>
	/// Normal summon paid with money and resolved locally, with no server request, and only in list
	/// mode. It clears the premium flags so StartSummon plays the normal effect. Money is checked
	/// only when the price is above 0, so a price of 0 skips both the shortage popup and the
	/// deduction.
	/// </summary>
	public void OnBtnBuyPet(GameObject go)
	{
		if(mode == MODE_LIST)
		{	
			isPremium = false;
			isBestPetSummon = false;
			PlayerInfo player = PlayerInfo.GetInstance();
			// Counts are compared with the number of '|'-separated codes in strPetList[3], which
			// feeds BuyNormalPet, and strPetList[2], which feeds BuyRarePet. When both are fully
			// unlocked there is nothing left to draw. Update hides this button under the same
			// condition.
			if(player.unlocknormalpetscount >= ShopDatas.GetInstance().strPetList[3].Split('|').Length && player.unlockrarepetscount >= ShopDatas.GetInstance().strPetList[2].Split('|').Length)
			{
				return;
			}
			
			int myMoney = (int)PlayerInfo.GetInstance().money;
			int needMoney = 0;
			int needGold = 0;
			needMoney = (int)ShopDatas.GetInstance().petPrice;
			if(needMoney > 0 && myMoney < needMoney)
			{
				UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoMoneyShop);
				return;
			}
			
			// A roll of 0–70 (71 of 100) tries the strPetList[3] draw, and a higher roll goes to
			// the strPetList[2] draw. Example: a roll of 40 with every strPetList[3] pet unlocked
			// becomes 100 and skips to the rare draw. A roll of 85 with every rare unlocked
			// becomes 0 and tries the normal draw.
			int rand = UnityEngine.Random.Range(0, 100);
			bfind = false;
			if(rand <= 70 && player.unlocknormalpetscount >= ShopDatas.GetInstance().strPetList[3].Split('|').Length)
			{
				rand = 100;
			}
			else if(player.unlockrarepetscount >= ShopDatas.GetInstance().strPetList[2].Split('|').Length)
			{
				rand = 0;
			}
			List<string> canBuyList = new List<string>();
			if(rand <= 70)
			{
				LuckDraw_D(player, canBuyList, needMoney);
			}
			// Runs when the roll skipped the normal draw or that draw bought nothing. It picks
			// uniformly among locked strPetList[2] codes and pays with money, while LuckDraw_C
			// pays the same tier with gold.
			if(!bfind)
			{
				
				canBuyList.Clear();
				string[] rare = ShopDatas.GetInstance().strPetList[2].Split('|');
				for(int i = 0; i < rare.Length; i++)
				{
					if(!player.IsPetUnlock(rare[i]))
					{
						canBuyList.Add(rare[i]);
					}
				}
				
				if(canBuyList.Count > 0)
				{
					int index = UnityEngine.Random.Range(0, canBuyList.Count);
					bfind = PlayerInfo.GetInstance().BuyRarePet(canBuyList[index], needMoney);
					if(bfind)
					{
						if(needMoney > 0)
						{
							PlayerInfo.GetInstance().money -= needMoney;
						}
						string[] codeArr = new string[]{canBuyList[index]};
						UIManager.GetInstance().popupChangePet.OpenDetail(codeArr, true);
						UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
						UIManager.GetInstance().RefreshAllInformations(true);
						
						PlayerInfo.GetInstance().SaveLocalDatas();
					}
				}
			}
			
			
		}	
	}
	
	void OnBtnBuyPetAmount10(GameObject go)
	{
		if(mode == MODE_LIST)
		{
			isPremium = false;
			isBestPetSummon = false;
		}	
	}
	
	/// <summary>
	/// Only the single premium summon starts a draw directly here. The ten-pack and best handlers
	/// set the flags.
	/// </summary>
	void OnBtnBuyPetPremium(GameObject go)
	{
		if(mode == MODE_LIST)
		{
			isPremium = true;
			isBestPetSummon = false;
			_isPremiumAmount10 = false;
			BuyPremiumItemNow();
		}
	}
	
	void OnBtnBuyPetPremiumAmount10(GameObject go)
	{
		if(mode == MODE_LIST)
		{
			isPremium = true;
			isBestPetSummon = false;
			_isPremiumAmount10 = true;
		}
	}
	
	void OnBtnBuyPetBest(GameObject go)
	{
		if(mode == MODE_LIST)
		{
			isPremium = false;
			isBestPetSummon = true;
			_isPremiumAmount10 = false;
		}
	}
	
	/// <summary>
	/// Premium summon paid with gold. It returns when the strPetList[2], [1] and [0] tiers are all
	/// fully unlocked. A shortage with a price above 0 reports it and opens the buy-gold popup.
	/// </summary>
	void BuyPremiumItemNow()
	{
		PlayerInfo player = PlayerInfo.GetInstance();
		if(player.unlockrarepetscount >= ShopDatas.GetInstance().strPetList[2].Split('|').Length && player.unlocksuperrarepetscount >= ShopDatas.GetInstance().strPetList[1].Split('|').Length && player.unlocklegendpetscount >= ShopDatas.GetInstance().strPetList[0].Split('|').Length)
		{
			return;
		}
		
		int myGold = (int)PlayerInfo.GetInstance().gold;
		int needGold = (int)ShopDatas.GetInstance().petPricePremium;
		if(needGold > 0 && myGold < needGold)
		{
			UISystemPopup.GetInstance().sendBuyNotEnoughGold(needGold);
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().sendBuyMoney, false, 3);
			return;
		}
		
		// With nothing complete, 0–70 goes to LuckDraw_C, 71–94 to LuckDraw_B and 95–99 to
		// LuckDraw_A. Example: 97 with legends incomplete becomes 95, skips the rare draw and
		// calls LuckDraw_A. 50 with every rare unlocked becomes 100 and calls LuckDraw_B. The
		// super-rare check applies only when neither earlier condition matched, and its 0 sends
		// the roll to the rare draw.
		int rand = UnityEngine.Random.Range(0, 100);
		bfind = false;
		bool isOver95 = false;
		if(rand >= 95 && player.unlocklegendpetscount < ShopDatas.GetInstance().strPetList[0].Split('|').Length)
		{
			rand = 95;
		}
		else if(rand <= 70 && player.unlockrarepetscount >= ShopDatas.GetInstance().strPetList[2].Split('|').Length)
		{
			rand = 100;
		}
		else if(player.unlocksuperrarepetscount >= ShopDatas.GetInstance().strPetList[1].Split('|').Length)
		{
			rand = 0;
		}
		List<string> canBuyList = new List<string>();
		if(rand <= 70)
		{
			LuckDraw_C(player, canBuyList, needGold);
		}
		if(!bfind)
		{
			if(rand == 95)
			{
				LuckDraw_A(player, canBuyList, needGold);
			}
			else
			{
				LuckDraw_B(player, canBuyList, needGold);
			}
			
		}
	}
	
	/// <summary>
	/// Gold-priced draw from the locked codes of strPetList[2], bought through BuyRarePet. Gold is
	/// taken only after a successful buy and only for a price above 0. The purchase is reported as
	/// "ruby_summon" with the gold spent. It calls no other draw, so every fallback chain ends
	/// here.
	/// </summary>
	void LuckDraw_C(PlayerInfo pi, List<string> canBuyList, int needMoney)
	{
		canBuyList.Clear();
		string[] rare = ShopDatas.GetInstance().strPetList[2].Split('|');
		for(int i = 0; i < rare.Length; i++)
		{
			if(!pi.IsPetUnlock(rare[i]))
			{
				canBuyList.Add(rare[i]);
			}
		}
		
		if(canBuyList.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, canBuyList.Count);
			bfind = PlayerInfo.GetInstance().BuyRarePet(canBuyList[index], needMoney);
			if(bfind)
			{
				if(needMoney > 0)
				{
					PlayerInfo.GetInstance().gold -= needMoney;
				}
				string[] codeArr = new string[]{canBuyList[index]};
				UIManager.GetInstance().popupChangePet.OpenDetail(codeArr, true);
				UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
				UIManager.GetInstance().RefreshAllInformations(true);
				
				PlayerInfo.GetInstance().SaveLocalDatas();
				TDGAItem.OnPurchase("ruby_summon", 1, needMoney);
			}
		}
	}
	
	// 슈퍼레어
	void LuckDraw_B(PlayerInfo pi, List<string> canBuyList, int needMoney)
	{
		canBuyList.Clear();
		string[] legend = ShopDatas.GetInstance().strPetList[1].Split('|');
		for(int i = 0; i < legend.Length; i++)
		{
			if(!pi.IsPetUnlock(legend[i]))
			{
				canBuyList.Add(legend[i]);
			}
		}
		
		if(canBuyList.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, canBuyList.Count);
			bfind = PlayerInfo.GetInstance().BuySuperRarePet(canBuyList[index], needMoney);
			if(bfind)
			{
				if(needMoney > 0)
				{
					PlayerInfo.GetInstance().gold -= needMoney;
				}
				string[] codeArr = new string[]{canBuyList[index]};
				UIManager.GetInstance().popupChangePet.OpenDetail(codeArr, true);
				UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
				UIManager.GetInstance().RefreshAllInformations(true);
				
				PlayerInfo.GetInstance().SaveLocalDatas();
				TDGAItem.OnPurchase("ruby_summon", 1, needMoney);
			}
		}
		else if(pi.unlockrarepetscount >= ShopDatas.GetInstance().strPetList[2].Split('|').Length)
		{
			LuckDraw_A(pi, canBuyList, needMoney);
		}
		else
		{
			LuckDraw_C(pi, canBuyList, needMoney);
		}
	}
	
	// 일반펫
	void LuckDraw_D(PlayerInfo pi, List<string> canBuyList, int needMoney)
	{
		canBuyList.Clear();
		string[] normal = ShopDatas.GetInstance().strPetList[3].Split('|');
		for(int i = 0; i < normal.Length; i++)
		{
			if(!pi.IsPetUnlock(normal[i]))
			{
				canBuyList.Add(normal[i]);
			}
		}
		
		if(canBuyList.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, canBuyList.Count);
			bfind = PlayerInfo.GetInstance().BuyNormalPet(canBuyList[index], needMoney);
			if(bfind)
			{
				if(needMoney > 0)
				{
					PlayerInfo.GetInstance().money -= needMoney;
				}
				string[] codeArr = new string[]{canBuyList[index]};
				UIManager.GetInstance().popupChangePet.OpenDetail(codeArr, true);
				UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
				UIManager.GetInstance().RefreshAllInformations(true);
				
				PlayerInfo.GetInstance().SaveLocalDatas();
			}
		}
	}
	
	// 전설펫
	void LuckDraw_A(PlayerInfo pi, List<string> canBuyList, int needMoney)
	{
		canBuyList.Clear();
		string[] legend = new string[]{"PET_L_002", "PET_L_005", "PET_L_006", "PET_L_007", "PET_L_011", "PET_L_009", "PET_L_013"};
		for(int i = 0; i < legend.Length; i++)
		{
			if(!pi.IsPetUnlock(legend[i]))
			{
				canBuyList.Add(legend[i]);
			}
		}
		
		if(canBuyList.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, canBuyList.Count);
			bfind = PlayerInfo.GetInstance().BuyLegendPet(canBuyList[index], needMoney);
			if(bfind)
			{
				if(needMoney > 0)
				{
					PlayerInfo.GetInstance().gold -= needMoney;
				}
				string[] codeArr = new string[]{canBuyList[index]};
				UIManager.GetInstance().popupChangePet.OpenDetail(codeArr, true);
				UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
				UIManager.GetInstance().RefreshAllInformations(true);
				
				PlayerInfo.GetInstance().SaveLocalDatas();
				TDGAItem.OnPurchase("ruby_summon", 1, needMoney);
			}
		}
		else
		{
			LuckDraw_C(pi, canBuyList, needMoney);
		}
	}
	
	void BuyBestItemNow()
	{
	}
	
	/// <summary>
	/// The bounds check keeps the page within 0..max. The redraw leaves isChangedMode false, so
	/// only the slot contents change.
	/// </summary>
	void OnBtnPrevPage(GameObject go)
	{
		if(_skypage > 0)
		{
			_skypage--;
			RefreshMyPets();	
		}
	}
	
	void OnBtnLandPrevPage(GameObject go)
	{
		if(_landpage > 0)
		{
			_landpage--;
			RefreshMyPets();	
		}
	}
	
	void StartPrevPage()
	{
		
	}
	
	void OnBtnNextPage(GameObject go)
	{
		if(_skypage < _skypage_max)
		{
			_skypage++;
			RefreshMyPets();	
		}
	}
	
	void OnBtnLandNextPage(GameObject go)
	{
		if(_landpage < _landpage_max)
		{
			_landpage++;
			RefreshMyPets();	
		}
	}
	
	void StartNextPage()
	{
		
	}

	/// <summary>
	/// Unequips both pets, then redraws this popup and the other UI that shows pet information.
	/// </summary>
	void OnBtnPetCancel(GameObject go)
	{
		PlayerInfo.GetInstance().SelectPetAllNone();
		RefreshMyPets();
		UIManager.GetInstance().RefreshAllInformations(true);
	}
	
	/// <summary>
	/// Compares money with combinePrice and opens the money-shop popup when it is short.
	/// </summary>
	void OnBtnCombineBuy(GameObject go)
	{
		if(PlayerInfo.GetInstance().money < combinePrice)
		{
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopMoney);
			return;
		}
	}
	
	
	void OnBtnCombineStart(GameObject go)
	{
	}
	
	/// <summary>
	/// Clears both combine selections and returns to list mode. Setting isChangedMode makes the
	/// redraw rebuild the lists.
	/// </summary>
	void OnBtnCombineClose(GameObject go)
	{
		combinePetCodeTarget = null;
		combinePetCodeMaterial = null;
		mode = MODE_LIST;
		isChangedMode = true;
		RefreshMyPets();
	}
	
	void OnBtnCombineListClose(GameObject go)
	{
		ChangeMode(MODE_COMBINE);
	}
	
	void OnBtnSelectCombinePetTarget(GameObject go)
	{
		_combineClass = "ALL";
		mode = MODE_COMBINE_LIST1;
		isChangedMode = true;
		RefreshMyPets();
	}
	
	/// <summary>
	/// A material can be chosen only after a target is set; otherwise a message popup asks for the
	/// target first.
	/// </summary>
	void OnBtnSelectCombinePetMaterial(GameObject go)
	{
		if(string.IsNullOrEmpty(combinePetCodeTarget))
		{
			UISystemPopup.OpenPopup(string.Empty, TextDatas.PET_COMBINE_FIRSTSELECT, "ok");
		}
		else
		{
			mode = MODE_COMBINE_LIST2;
			isChangedMode = true;
			RefreshMyPets();
		}
	}
	
	/// <summary>
	/// Both point purchases are sent to the server as request codes, with no local cost check.
	/// </summary>
	void OnBuyLegendPoint(GameObject go)
	{
		NetworkManager.GetInstance().SendBuyPet("APOINT");
	}
	void OnBuySuperLegendPoint(GameObject go)
	{
		NetworkManager.GetInstance().SendBuyPet("SPOINT");
	}
	
	/// <summary>
	/// A click toggles the flag only while at least one item is owned; with none it forces the flag
	/// off. Example: item0 checked and item1 clicked with 2 owned gives item1 true and item0 false.
	/// </summary>
	void OnCheckUseItem0(GameObject go)
	{
		if(PlayerInfo.GetInstance().boughtPremiumItems[0] > 0)
		{
			
			isUseItem0 = !isUseItem0;
		}else{
			isUseItem0 = false;
		}
		if(isUseItem0)
		{
			isUseItem1 = false;
		}
	}
	void OnCheckUseItem1(GameObject go)
	{
		if(PlayerInfo.GetInstance().boughtPremiumItems[1] > 0)
		{
			isUseItem1 = !isUseItem1;
		}else{
			isUseItem1 = false;
		}
		if(isUseItem1)
		{
			isUseItem0 = false;
		}
	}
	void OnBuyPrimiumItem0(GameObject go)
	{
		
	}
	void OnBuyPrimiumItem1(GameObject go)
	{
		
	}
	
	/// <summary>
	/// Polls every frame. It counts down the pet product while the detail view is open, refreshes
	/// the visible slots, lays out the premium combine items, colours the combine price, and swaps
	/// each buy button for its panel once the tiers it draws from are fully unlocked.
	/// </summary>
	void Update()
	{
		// for popup detail
		if(popupDetail.active)
		{
			RefreshSpecialAbilityLeftTime();
		}
		
		// common
		for(int i = 0; i < slots.Length; i++)
		{
			if(slots[i].gameObject.activeSelf)
			{
				slots[i].RefreshIssue();
			}
		}
		if(pnlCombineItem.gameObject.activeSelf)
		{
			if(PlayerInfo.GetInstance().boughtPremiumItems[0] > 0)
			{
				cbxUseItem0.gameObject.SetActive(true);
				btnBuyPrimium0.gameObject.SetActive(false);
			}
			else
			{
				cbxUseItem0.gameObject.SetActive(false);
				btnBuyPrimium0.gameObject.SetActive(false);
				// Both branches hide the buy button. A positive originalPrice shows the strike
				// line and prints the original price before the current gold cost.
				// shopPremiumItems entries 6 and 7 belong to items 0 and 1.
				if(ShopDatas.GetInstance().shopPremiumItems[6].originalPrice > 0)
				{
					pnlOpLine0.gameObject.SetActive(true);
					lblPrimiumPrice0.text = ShopDatas.GetInstance().shopPremiumItems[6].originalPrice + " " + UIManager.GetCommaScore(ShopDatas.GetInstance().shopPremiumItems[6].cost_gold);
				}
				else
				{
					pnlOpLine0.gameObject.SetActive(false);
					lblPrimiumPrice0.text = UIManager.GetCommaScore(ShopDatas.GetInstance().shopPremiumItems[6].cost_gold);
				}
			}
			if(PlayerInfo.GetInstance().boughtPremiumItems[1] > 0)
			{
				cbxUseItem1.gameObject.SetActive(true);
				btnBuyPrimium1.gameObject.SetActive(false);
			}
			else
			{
				cbxUseItem1.gameObject.SetActive(false);
				btnBuyPrimium1.gameObject.SetActive(false);
				if(ShopDatas.GetInstance().shopPremiumItems[7].originalPrice > 0)
				{
					pnlOpLine1.gameObject.SetActive(true);
					lblPrimiumPrice1.text = ShopDatas.GetInstance().shopPremiumItems[7].originalPrice + " " + UIManager.GetCommaScore(ShopDatas.GetInstance().shopPremiumItems[7].cost_gold);
				}
				else
				{
					pnlOpLine1.gameObject.SetActive(false);
					lblPrimiumPrice1.text = UIManager.GetCommaScore(ShopDatas.GetInstance().shopPremiumItems[7].cost_gold);
				}
			}
		}
		cbxUseItem0.isChecked = isUseItem0;
		cbxUseItem1.isChecked = isUseItem1;
		if(PlayerInfo.GetInstance().money < combinePrice)
		{
			// NGUI colour markup turns the price red while money is below combinePrice.
			lblCombineMoney.text = "[FF0000]" + UIManager.GetCommaScore(combinePrice) +"[-]";
		}
		else
		{
			lblCombineMoney.text = UIManager.GetCommaScore(combinePrice);
		}
		PlayerInfo player = PlayerInfo.GetInstance();
		// Same completion test as the early return in OnBtnBuyPet, so the button is hidden exactly
		// when a click would do nothing. The premium test below matches BuyPremiumItemNow.
		if(player.unlocknormalpetscount >= ShopDatas.GetInstance().strPetList[3].Split('|').Length && player.unlockrarepetscount >= ShopDatas.GetInstance().strPetList[2].Split('|').Length)
		{
			btnBuyPet.gameObject.SetActive(false);
			pnlBuyNormalPet.gameObject.SetActive(true);
		}
		else
		{
			btnBuyPet.gameObject.SetActive(true);
			pnlBuyNormalPet.gameObject.SetActive(false);
		}
		if(player.unlocklegendpetscount >= ShopDatas.GetInstance().strPetList[0].Split('|').Length
				&& player.unlockrarepetscount >= ShopDatas.GetInstance().strPetList[2].Split('|').Length
					&& player.unlocksuperrarepetscount >= ShopDatas.GetInstance().strPetList[1].Split('|').Length)
		{
			btnBuyPetPremium.gameObject.SetActive(false);
			pnlBuyPrimiumPet.gameObject.SetActive(true);
		}
		else
		{
			btnBuyPetPremium.gameObject.SetActive(true);
			pnlBuyPrimiumPet.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Sets isChangedMode so the redraw rebuilds the lists for the new mode instead of reusing the
	/// old ones.
	/// </summary>
	public void ChangeMode(string mode_p)
	{
		isChangedMode = true;
		mode = mode_p;
		RefreshMyPets();
	}
	
	//펫 이름옆에 쎄, 에 , 비 등 계급 표시 
	void SetClassUISprite(UISprite sprite_p, string class_p)
	{
		// "X" has no case here, so X-type pets get a hidden badge while OpenDetail still gives
		// them their own title sprite. MakePixelPerfect resizes the sprite to match the newly
		// chosen image.
		switch( class_p ) 
		{
		case "P" :sprite_p.gameObject.SetActive(true);
				sprite_p.spriteName = "bg_class_S";
				
				break;
		case "L" :sprite_p.gameObject.SetActive(true);
				sprite_p.spriteName = "bg_class_A";
				
				break;
		case "S" : sprite_p.gameObject.SetActive(true);
				sprite_p.spriteName = "bg_class_B";
				
				break;
		case "R" : sprite_p.gameObject.SetActive(true);
				sprite_p.spriteName = "bg_class_C";
				
				break;
		case "N" : sprite_p.gameObject.SetActive(true);
				sprite_p.spriteName = "bg_class_D";
				
				break;
		default :
				sprite_p.gameObject.SetActive(false);
				
				break;
		}
		sprite_p.MakePixelPerfect();
	}
	
	public void OpenNewbieGuidePetView()
	{
		// Runs 1.5 seconds after a detail view opens, through Invoke. It acts only when FirstPet
		// equals 2.
		if(PlayerPrefs.HasKey("FirstPet") && PlayerPrefs.GetInt("FirstPet") == 2)
		{
			UIPopupNewbieGuide.GetInstance().PetView[1].SetActive(true);
		}
	}
	
	/// <summary>
	/// A "FAIL" result opens the view and runs the summon only when isNew_p is true; otherwise it
	/// returns without showing anything. For real codes it binds the buttons, loads the pet data,
	/// builds the title, class badge, info text and ability panel, then animates (new) or lays out
	/// the result at once.
	/// </summary>
	public void OpenDetail(string[] detailPetCodes_p, bool isNew_p)
	{
		isCombineFail = false;
		if(detailPetCodes_p == null || detailPetCodes_p[0].Substring(0, 4) == "FAIL")
		{
			if(isNew_p)
			{
				combineFailMsg = detailPetCodes_p[0];
				popupDetail.SetActive(true);
				Invoke("OpenNewbieGuidePetView", 1.5f);
				isCombineFail = true;
				StartSummon();
			}
			return;
		}
		popupDetail.SetActive(true);
		Invoke("OpenNewbieGuidePetView", 1.5f);
		nowPetSlot.gameObject.SetActive(false);
		// Handlers are removed before they are added, so repeated opens do not stack them.
		UIEventListener.Get(btnPopupClose.gameObject).onClick -= this.OnBtnPopupClose;
		UIEventListener.Get(btnPopupClose.gameObject).onClick += this.OnBtnPopupClose;
		UIEventListener.Get(btnPopupCloseAmount10.gameObject).onClick -= this.OnBtnPopupClose;
		UIEventListener.Get(btnPopupCloseAmount10.gameObject).onClick += this.OnBtnPopupClose;
		UIEventListener.Get(btnPopupSelect.gameObject).onClick -= this.OnBtnPopupSelect;
		UIEventListener.Get(btnPopupSelect.gameObject).onClick += this.OnBtnPopupSelect;
		UIEventListener.Get(btnPopupPetCancel.gameObject).onClick -= this.OnBtnPopupPetSelectCancel;
		UIEventListener.Get(btnPopupPetCancel.gameObject).onClick += this.OnBtnPopupPetSelectCancel;
		UIEventListener.Get(btnGetProduct.gameObject).onClick -= this.OnBtnGetProduct;
		UIEventListener.Get(btnGetProduct.gameObject).onClick += this.OnBtnGetProduct;
		PlayerInfo player = PlayerInfo.GetInstance();
		// _summonPetList keeps every result for the ten-pack grid, while _nowSelectPetData ends up
		// holding the last code's data. With three codes the title, badge and info text describe
		// the third.
		_summonPetList = new PetData[detailPetCodes_p.Length];
		for(int i = 0; i < detailPetCodes_p.Length; i++)
		{
			_nowSelectPetData = player.GetPetData(detailPetCodes_p[i]);
			_summonPetList[i] = player.GetPetData(detailPetCodes_p[i]);
		}
		
		// "N" and any unknown type use the default title sprite.
		switch(_nowSelectPetData.type)
		{
		case "P" :pnlTitle.spriteName = "bg_babypetSelect_sl";
			  break;
		case "L" :pnlTitle.spriteName = "bg_babypetSelect_lg";
			  break;
		case "S" :pnlTitle.spriteName = "bg_babypetSelect_sr";
			  break;
		case "R" :pnlTitle.spriteName = "bg_babypetSelect_r";
			  break;
		case "X" :pnlTitle.spriteName = "bg_babypetSelect_x";
			  break;
		default:
			pnlTitle.spriteName = "bg_babypetSelect_n";
			break;
		}
		pnlTitle.MakePixelPerfect();
		
		SetClassUISprite(pnlClass, _nowSelectPetData.type);
		
		// Each line is added only when its stat is above 0 and is wrapped in NGUI colour tags. A
		// feverMagnetPercent above 60 prints the percentage, while 1–60 prints the generic
		// fever-magnet line; so 80 shows the number and 40 does not.
		lblPetInfo.text = string.Empty;
		if(_nowSelectPetData.startDashAddSec > 0)
		{
			lblPetInfo.text += string.Format("[A50E0E]" + TextDatas.INFO_PET_STARTDASH + "[-]\n", MathDatas.GetRoundOneDeciamlPlace(_nowSelectPetData.startDashAddSec));
		}
		if(_nowSelectPetData.lastSpurtAddSec > 0)
		{
			lblPetInfo.text += string.Format("[A50E0E]" + TextDatas.INFO_PET_LASTSPURT + "[-]\n", MathDatas.GetRoundOneDeciamlPlace(_nowSelectPetData.lastSpurtAddSec));
		}
		
		if(_nowSelectPetData.reviveFromLeftFallNum > 0)
		{
			lblPetInfo.text += string.Format("[A50E0E]" + TextDatas.INFO_PET_REVIVE_LEFTFALL + "[-]\n", MathDatas.GetRoundOneDeciamlPlace((int)_nowSelectPetData.reviveFromLeftFallNum));
		}
		if(_nowSelectPetData.reviveFromDownFallNum > 0)
		{
			lblPetInfo.text += string.Format("[A50E0E]" + TextDatas.INFO_PET_REVIVE_DOWNFALL + "[-]\n", MathDatas.GetRoundOneDeciamlPlace((int)_nowSelectPetData.reviveFromDownFallNum));
		}
		
		if(_nowSelectPetData.isSky)
		{
			lblPetInfo.text += TextDatas.INFO_PET_SKY;
		}
		else
		{
			lblPetInfo.text += TextDatas.INFO_PET_LAND;
		}
		
		lblPetInfo.text += "\n[077a73]" + string.Format(TextDatas.INFO_PET_WINGCOIN_MULTIPLE, _nowSelectPetData.wingCoinMultiple);
	
		if(_nowSelectPetData.moneyBonusPercent > 0)
		{
			lblPetInfo.text += "\n[077a73]" + string.Format(TextDatas.INFO_PET_MONEYBONUS, _nowSelectPetData.moneyBonusPercent) + "[-]";
		}
		if(_nowSelectPetData.magnetTime > 0)
		{
			lblPetInfo.text += "\n[077a73]" + string.Format(TextDatas.INFO_PET_MAGNET, MathDatas.GetRoundOneDeciamlPlace(_nowSelectPetData.magnetTime)) + "[-]";
		}
		if(_nowSelectPetData.boosterTime > 0)
		{
			lblPetInfo.text += "\n[077a73]" + string.Format(TextDatas.INFO_PET_BOOSTER, MathDatas.GetRoundOneDeciamlPlace(_nowSelectPetData.boosterTime)) + "[-]";
		}
		if(_nowSelectPetData.bridgeTime > 0)
		{
			lblPetInfo.text += "\n[077a73]" + string.Format(TextDatas.INFO_PET_BRIDGE, MathDatas.GetRoundOneDeciamlPlace(_nowSelectPetData.bridgeTime)) + "[-]";
		}
		if(_nowSelectPetData.bombTime > 0)
		{
			lblPetInfo.text += "\n[077a73]" + string.Format(TextDatas.INFO_PET_BOMB, MathDatas.GetRoundOneDeciamlPlace(_nowSelectPetData.bombTime)) + "[-]";
		}
		if(_nowSelectPetData.wingCoinPercent > 0)
		{
			lblPetInfo.text += "\n[077a73]" + string.Format(TextDatas.INFO_PET_WINGCOIN_PERCENT, MathDatas.GetRoundOneDeciamlPlace(_nowSelectPetData.wingCoinPercent)) + "[-]";
		}
		if(_nowSelectPetData.feverMagnetPercent > 60)
		{
			lblPetInfo.text += "\n[A50E0E]" + string.Format(TextDatas.INFO_PET_FEVERTIMEWINGCOINEFFECT_PERCENT, MathDatas.GetRoundOneDeciamlPlace(_nowSelectPetData.feverMagnetPercent)) + "[-]";
		}
		else if(_nowSelectPetData.feverMagnetPercent > 0)
		{
			lblPetInfo.text += "\n[A50E0E]" + TextDatas.INFO_PET_FEVERMAGNET + "[-]";
		}
		if(_nowSelectPetData.goldMonsterPercentMultiple > 0)
		{
			lblPetInfo.text += "\n[A50E0E]" + string.Format(TextDatas.INFO_PET_GOLDMONSTER_MULTIPLE, MathDatas.GetRoundOneDeciamlPlace(_nowSelectPetData.goldMonsterPercentMultiple)) + "[-]";
		}
		if(_nowSelectPetData.reviveNum > 0)
		{
			lblPetInfo.text += "\n[A50E0E]" + string.Format(TextDatas.INFO_PET_REVIVENUM, MathDatas.GetRoundOneDeciamlPlace((int)_nowSelectPetData.reviveNum)) + "[-]";
		}
		if(_nowSelectPetData.superFeverPercentMultiple > 0)
		{
			lblPetInfo.text += "\n[A50E0E]" + string.Format(TextDatas.INFO_PET_SUPERFEVERPERCENT_MULTIPLE, MathDatas.GetRoundOneDeciamlPlace(_nowSelectPetData.superFeverPercentMultiple)) + "[-]";
		}
		if(_nowSelectPetData.addShieldNum > 0)
		{
			lblPetInfo.text += "\n[A50E0E]" + string.Format(TextDatas.INFO_PET_ADDSHIELDNUM, MathDatas.GetRoundOneDeciamlPlace((int)_nowSelectPetData.addShieldNum)) + "[-]";
		}
		if(_nowSelectPetData.bombItemPercentMultiple > 0)
		{
			lblPetInfo.text += "\n[A50E0E]" + string.Format(TextDatas.INFO_PET_BOMBITEMPERCENT_MULTIPLE, MathDatas.GetRoundOneDeciamlPlace(_nowSelectPetData.bombItemPercentMultiple)) + "[-]";
		}
		if(_nowSelectPetData.boosterItemPercentMultiple > 0)
		{
			lblPetInfo.text += "\n[A50E0E]" + string.Format(TextDatas.INFO_PET_BOOSTERITEMPERCENT_MULTIPLE, MathDatas.GetRoundOneDeciamlPlace(_nowSelectPetData.boosterItemPercentMultiple)) + "[-]";
		}
		if(_nowSelectPetData.magicFeverPercent > 0)
		{
			lblPetInfo.text += "\n[A50E0E]" + string.Format(TextDatas.INFO_PET_MAGICFEVER_PERCENT_SET, _nowSelectPetData.magicFeverPercent) + "[-]";
		}
		if(_nowSelectPetData.shieldNumWhenRelay > 0)
		{
			lblPetInfo.text += "\n[A50E0E]" + string.Format(TextDatas.INFO_PET_SHIELDNUM_WHEN_RELAY, _nowSelectPetData.shieldNumWhenRelay) + "[-]";
		}
		if(_nowSelectPetData.bombTimeWhenRelay > 0)
		{
			lblPetInfo.text += "\n[A50E0E]" + string.Format(TextDatas.INFO_PET_BOMBTIME_WHEN_RELAY, _nowSelectPetData.bombTimeWhenRelay) + "[-]";
		}
		
		// All ability panels are hidden first so that only the one chosen below stays visible.
		for(int i = 0; i < pnlAbillities.Length; i++)
		{
			pnlAbillities[i].gameObject.SetActive(false);
		}
		if(_nowSelectPetData.code == "PET_X_001")
		{
			if(player.IsPetUnlock(_nowSelectPetData.code))
			{
				pnlAbillities[1].gameObject.SetActive(true);
			}
			else
			{
				pnlAbillities[2].gameObject.SetActive(true);
			}
		}
		else if(_nowSelectPetData.code == "PET_X_002")
		{
			if(player.IsPetUnlock(_nowSelectPetData.code))
			{
				pnlAbillities[1].gameObject.SetActive(true);
			}
			else
			{
				pnlAbillities[3].gameObject.SetActive(true);
			}
		}
		else if(_nowSelectPetData.code == "PET_X_003")
		{
			if(player.IsPetUnlock(_nowSelectPetData.code))
			{
				pnlAbillities[1].gameObject.SetActive(true);
			}
			else
			{
				pnlAbillities[4].gameObject.SetActive(true);
			}
		}
		else if(_nowSelectPetData.code == "PET_X_004")
		{
			if(player.IsPetUnlock(_nowSelectPetData.code))
			{
				pnlAbillities[1].gameObject.SetActive(true);
			}
			else
			{
				pnlAbillities[5].gameObject.SetActive(true);
			}
		}
		else
		{
			pnlAbillities[0].gameObject.SetActive(true);
		}
		// A new pet runs the 1.5-second animation and then EndSummon; an existing pet goes
		// straight to EndSummon.
		if(isNew_p)
		{
			StartSummon();
		}
		else
		{
			EndSummon();
		}
	}
	
	/// <summary>
	/// True from StartSummon until EndSummon runs. Open resets it to false.
	/// </summary>
	public bool isSummoning = false;
	
	/// <summary>
	/// Hides the result buttons and title and shows the summon panel. In MODE_COMBINE isPremium
	/// picks the combine particles and sound; otherwise a best or premium summon uses the second
	/// particle and summon2 sound, and a normal summon uses the first.
	/// </summary>
	void StartSummon()
	{
		isSummoning = true;
		btnPopupClose.gameObject.SetActive(false);
		btnPopupSelect.gameObject.SetActive(false);
		btnPopupPetCancel.gameObject.SetActive(false);
		pnlTitle.gameObject.SetActive(false);
		pnlSummonAmount10.SetActive(false);
		pnlSummon.SetActive(true);
		if(mode == MODE_COMBINE)
		{
			if(isPremium)
			{
				particleCombine.Stop();
				particleCombine2.Play();
				SoundManager.GetInstance().combine_premium.PlaySound();
			}
			else
			{
				particleCombine.Play();
				particleCombine2.Stop();
				SoundManager.GetInstance().combine.PlaySound();
			}
		}
		else
		{
			if(isBestPetSummon)
			{
				particleSummon.Stop();
				particleSummon2.Play();
				SoundManager.GetInstance().summon2.PlaySound();
			}
			else if(isPremium)
			{
				particleSummon.Stop();
				particleSummon2.Play();
				SoundManager.GetInstance().summon2.PlaySound();
			}
			else
			{
				particleSummon.Play();
				particleSummon2.Stop();
				SoundManager.GetInstance().summon.PlaySound();
			}
		}
		if(mode == MODE_COMBINE)
		{
			pnlSummonTitleText.SetActive(false);
			pnlCombineTitleText.SetActive(true);
		}
		else
		{
			pnlSummonTitleText.SetActive(true);
			pnlCombineTitleText.SetActive(false);
		}
		
		// Invoke looks up the method by its name as a string, so renaming EndSummon would stop the
		// summon from ever finishing, with no compile error.
		base.Invoke("EndSummon", 1.5f);
	}
	
	/// <summary>
	/// Ends the summon: it clears the combine selections and either shows the failure messages or
	/// lays out the result. The close button is centred when only it is shown and moved to x -60 to
	/// make room for select or cancel. The list then scrolls to the pet, and the ten-pack grid
	/// appears when there was more than one result.
	/// </summary>
	public void EndSummon()
	{
		isSummoning = false;
		combinePetCodeTarget = null;
		combinePetCodeMaterial = null;
		if(isCombineFail)
		{
			popupDetail.SetActive(false);
			// Substring(5) drops "FAIL" and the one separator character after it, and each
			// '|'-separated piece gets its own popup.
			string[] cc = combineFailMsg.Substring(5).Split('|');
			for(int i = 0; i < cc.Length; i++)
			{
				UISystemPopup.OpenPopup(string.Empty, cc[i], "ok");	
			}
			SoundManager.GetInstance().combine_fail.PlaySound();
			
			RefreshMyPets();
			return;
		}
		if(mode == MODE_COMBINE)
		{
			// Success sounds play only in combine mode, chosen by the pet's type; "P" and "L"
			// share the legend sound.
			switch(_nowSelectPetData.type)
			{
			case "P" :
			case "L" :
					SoundManager.GetInstance().combine_success_legend.PlaySound();
					break;
		        case "S" :
					SoundManager.GetInstance().combine_success_superrare.PlaySound();
					break;
		        case "R" :
					SoundManager.GetInstance().combine_success_rare.PlaySound();
					break;
			case "X" :
			default:
					SoundManager.GetInstance().combine_success_rare.PlaySound();
					break;
			}
		}
		
		nowPetSlot.gameObject.SetActive(true);
		nowPetSlot.pnlSelect.gameObject.SetActive(false);
		// A pet with no server data is shown as locked through SetEmpty, with only a centred close
		// button.
		if(_nowSelectPetData == null || _nowSelectPetData.serverPetData == null)
		{
			nowPetSlot.SetEmpty(_nowSelectPetData);
			RefreshSpecialAbilityLeftTime();
			btnPopupClose.gameObject.SetActive(true);
			btnPopupClose.transform.localPosition = new Vector3(0, btnPopupClose.transform.localPosition.y, btnPopupClose.transform.localPosition.z);
			btnPopupSelect.gameObject.SetActive(false);
			btnPopupPetCancel.gameObject.SetActive(false);
		}
		else
		{
			nowPetSlot.SetSlotData(_nowSelectPetData.code);
			nowPetSlot.lblPetNum.text = string.Empty;
			btnPopupClose.gameObject.SetActive(true);
			btnPopupClose.transform.localPosition = new Vector3(-60, btnPopupClose.transform.localPosition.y, btnPopupClose.transform.localPosition.z);
			PlayerInfo player = PlayerInfo.GetInstance();
			// Cancel replaces select when the pet sits in either equipped slot.
			if(player.pet == _nowSelectPetData.code || player.pet2 == _nowSelectPetData.code)
			{
				btnPopupSelect.gameObject.SetActive(false);
				btnPopupPetCancel.gameObject.SetActive(true);
			}
			else
			{
				btnPopupSelect.gameObject.SetActive(true);
				btnPopupPetCancel.gameObject.SetActive(false);
			}
		}
		// When this popup's own GameObject is inactive, the detail view drops to view-only: a
		// centred close button, no select or cancel, and no product button.
		if(!gameObject.activeSelf)
		{
			nowPetSlot.SetSlotData(_nowSelectPetData.code);
			nowPetSlot.lblPetNum.text = string.Empty;
			btnPopupClose.gameObject.SetActive(true);
			btnPopupPetCancel.gameObject.SetActive(false);
			btnPopupClose.transform.localPosition = new Vector3(0, btnPopupClose.transform.localPosition.y, btnPopupClose.transform.localPosition.z);
			btnPopupSelect.gameObject.SetActive(false);
			lblSpecialAbillityLeftTime.text = string.Empty;
			btnGetProduct.isEnabled = false;
			btnGetProduct.gameObject.SetActive(false);
		}
		if(_nowSelectPetData != null && _nowSelectPetData.serverPetDefaultAbillity != null && !string.IsNullOrEmpty(_nowSelectPetData.serverPetDefaultAbillity.product))
		{
			string productName = string.Empty;
			// The value defaults to "1" when the server leaves it empty, and an unlisted product
			// code leaves the name empty. Example: product "GOLD" with an empty value formats
			// TextDatas.GOLD with "1".
			string productValue = "1";
			if(!string.IsNullOrEmpty(_nowSelectPetData.serverPetDefaultAbillity.productValue))
			{
				productValue = _nowSelectPetData.serverPetDefaultAbillity.productValue;
			}
			
			switch(_nowSelectPetData.serverPetDefaultAbillity.product)
			{
			case "GOLD" :	productName = TextDatas.GOLD;
							break;
			case "MONEY" :	productName = TextDatas.MONEY;
							break;
			case "LIFE" :	productName = TextDatas.LIFE;
							break;
			case "ITM1" :	productName = TextDatas.ITEM_NAME_0;
							break;
			case "ITM2" :	productName = TextDatas.ITEM_NAME_1;
							break;
			case "ITM3" :	productName = TextDatas.ITEM_NAME_2;
							break;
			case "ITM4" :	productName = TextDatas.ITEM_NAME_3;
							break;
			case "ITEMFULLSET" :	productName = TextDatas.ITEM_ALL;
							break;
			case "LP" :	productName = TextDatas.ITEM_NAME_6;
							break;
			case "ICP1" :	productName = TextDatas.ITEM_PREMIUM_NAME_1;
							break;
			case "ICP2" :	productName = TextDatas.ITEM_PREMIUM_NAME_2;
							break;
			case "PET" :	productName = TextDatas.ITEM_NAME_4;
							break;
			case "PRMPET" :	productName = TextDatas.ITEM_PREMIUM_NAME_0;
							break;
			}
			lblSpecialAbillityInfo.text = string.Format(TextDatas.INFO_PET_SPECIAL_INFO, productName, productValue);
			pnlNoAbillity.gameObject.SetActive(false);
		}
		else
		{
			lblSpecialAbillityInfo.text = string.Empty;
			pnlNoAbillity.gameObject.SetActive(true);
		}
		
		pnlTitle.gameObject.SetActive(true);
		nowPetSlot.pnlSelect.gameObject.SetActive(false);
		pnlSummon.SetActive(false);
		particleSummon.Stop();
		particleSummon2.Stop();
		// Passing the shown code makes RefreshMyPets move that pet's row to the page containing
		// it.
		RefreshMyPets(null, _nowSelectPetData.code);
		if(_summonPetList.Length > 1)
		{
			pnlSummonAmount10.gameObject.SetActive(true);
			// summonPetSlotList can hold more slots than results, and the extras are hidden. The
			// single-pet ability panels and info text are cleared because the grid replaces them.
			for(int i = 0; i < summonPetSlotList.Length; i++)
			{
				if(_summonPetList.Length <= i)
				{
					summonPetSlotList[i].gameObject.SetActive(false);
				}
				else
				{
					summonPetSlotList[i].gameObject.SetActive(true);
					summonPetSlotList[i].SetSlotData(_summonPetList[i].code);
					summonPetSlotList[i].pnlSelect.gameObject.SetActive(false);
					summonPetSlotList[i].lblPetNum.text = string.Empty;
				}
			}
			for(int i = 0; i < pnlAbillities.Length; i++)
			{
				pnlAbillities[i].gameObject.SetActive(false);
			}
			lblPetInfo.text = string.Empty;
		}
		else
		{
			pnlSummonAmount10.gameObject.SetActive(false);
		}
	}
	
	public void OnBtnPopupClose(GameObject go)
	{
		popupDetail.SetActive(false);
	}
	
	/// <summary>
	/// Equips the shown pet through SelectPet, saves, refreshes the shop level and main menu,
	/// redraws the slots and closes the detail view.
	/// </summary>
	public void OnBtnPopupSelect(GameObject go)
	{
		PlayerInfo player = PlayerInfo.GetInstance();
		player.SelectPet(_nowSelectPetData.code);
		player.SaveLocalDatas();
		UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
		UIManager.GetInstance().RefreshMainMenu(true);
		RefreshMyPets();
		popupDetail.SetActive(false);
	}
	
	/// <summary>
	/// Clears whichever equipped slot holds this code, or both if both do, then saves and redraws
	/// as selection does.
	/// </summary>
	public void OnBtnPopupPetSelectCancel(GameObject go)
	{
		PlayerInfo player = PlayerInfo.GetInstance();
		if(player.pet == _nowSelectPetData.code)
		{
			player.pet = string.Empty;
			player.petData = null;
		}
		if(player.pet2 == _nowSelectPetData.code)
		{
			player.pet2 = string.Empty;
			player.petData2 = null;
		}
		player.SaveLocalDatas();
		UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
		UIManager.GetInstance().RefreshMainMenu(true);
		RefreshMyPets();
		popupDetail.SetActive(false);
	}
	
	void OnBtnGetProduct(GameObject go)
	{
		// The collect request is sent only when the pet has a product and its countdown is exactly
		// 0. RefreshSpecialAbilityLeftTime also disables the button the rest of the time.
		if(_nowSelectPetData != null && _nowSelectPetData.serverPetData != null && !string.IsNullOrEmpty(_nowSelectPetData.serverPetData.product) && _nowSelectPetData.serverPetData.leftProductSec == 0)
		{
			NetworkManager.GetInstance().SendCollectPetProduct(_nowSelectPetData.code);
		}
	}
	
	/// <summary>
	/// Set by OpenDetail and read by EndSummon, the select and cancel handlers, the product
	/// handlers and Update's countdown.
	/// </summary>
	PetData _nowSelectPetData;
	PetData[] _summonPetList;
	int _leftHour;
	int _leftMin;
	int _leftSec;
	/// <summary>
	/// A product time below 0 hides the button, 0 shows the ready text with the button enabled, and
	/// a positive time shows an h:m:s countdown with the button visible but disabled. Example: 3725
	/// seconds gives 3725/3600 = 1 hour, (3725-3600)/60 = 2 minutes and 3725%60 = 5 seconds.
	/// </summary>
	void RefreshSpecialAbilityLeftTime()
	{
		if(_nowSelectPetData != null && _nowSelectPetData.serverPetData != null && !string.IsNullOrEmpty(_nowSelectPetData.serverPetData.product))
		{
			if(_nowSelectPetData.serverPetData.leftProductSec > -1)
			{
				btnGetProduct.isEnabled = true;
				btnGetProduct.gameObject.SetActive(true);
				if(_nowSelectPetData.serverPetData.leftProductSec == 0)
				{
					lblSpecialAbillityLeftTime.text = string.Empty;
					txtGetItem.gameObject.SetActive(true);
				}
				else
				{
					_leftHour = _nowSelectPetData.serverPetData.leftProductSec/3600;
					_leftMin = (_nowSelectPetData.serverPetData.leftProductSec - _leftHour*3600)/60;
					_leftSec = _nowSelectPetData.serverPetData.leftProductSec%60;
					lblSpecialAbillityLeftTime.text = string.Format(TextDatas.TIME_DIGITAL, _leftHour, _leftMin, _leftSec);
					txtGetItem.gameObject.SetActive(false);
					btnGetProduct.isEnabled = false;
				}
			}
			else
			{
				lblSpecialAbillityLeftTime.text = string.Empty;
				btnGetProduct.isEnabled = false;
				btnGetProduct.gameObject.SetActive(false);
			}
		}
		else
		{
			lblSpecialAbillityLeftTime.text = string.Empty;
			btnGetProduct.isEnabled = false;
			btnGetProduct.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Unequips every pet and redraws. The button is hidden in Start, so it does nothing until
	/// something else shows it.
	/// </summary>
	void OnBtnGetOff(GameObject go)
	{
		PlayerInfo.GetInstance().SelectPetAllNone();
		RefreshMyPets();
		UIManager.GetInstance().RefreshAllInformations(true);
	}
}
