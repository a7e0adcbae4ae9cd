/*
 * Handles privilege-gift codes. Start parses a table of code lists into PrivilegeGiftDec by period
 * index and picks the current period from today's yyyymmdd integer. It shows the gift button when
 * today's entry is newer than the token saved in PlayerPrefs. The button opens an input panel,
 * where OnClickOKInput matches the typed code against the current period's list or the limited
 * list at index 5, fills the reward labels and opens the gift panel. OnClickOKGift then grants the
 * reward to PlayerInfo, saves the claim and refreshes the money and shop UI. PrivilegeGift5,
 * isPrivilegeGift and nowRewardIndex carry state between these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PrivilegeGiftManager : MonoBehaviour {

	static private PrivilegeGiftManager instance;
	public UIButton	btnPrivilegeGift;
	public GameObject	PopupPrivilegeGiftInput;
	public UIInput	inputPrivilegeGift;
	public UIButton	btnOK_inputPanel;
	public UIButton	btnClose_inputPanel;
	public GameObject	PopupPrivilegeGift;
	public UIButton	btnOK_giftPanel;
	public UILabel	pg_gold;
	public UILabel	pg_money;
	public UILabel	pg_item1;
	public UILabel	pg_item2;
	public UILabel	pg_item3;
	public UILabel	pg_item4;
	
	
	/// <summary>
	/// 0:今日領取5點點堅定特權
	/// </summary>
	public int	PrivilegeGift5;
	
	
	/// <summary>
	/// 玩家是否也沒有領今天的禮包
	/// </summary>
	public bool	isPrivilegeGift;
	
	/// <summary>
	/// One redeemable code: its numeric value, its reward type (the period index from the table)
	/// and an inclusive yyyymmdd window compared as integers.
	/// </summary>
	public class PrivilegeGift{

		public int	FromDate;
		public int	ToDate;
		public int	code;
		public int	rewardType;
		/// <summary>
		/// getTodayPriviegeGift skips entries with this set.
		/// </summary>
		public bool	bReward;
	}
	/// <summary>
	/// Each string holds code:type entries separated by '|'. The string's position in the array is
	/// the period index, used as the PrivilegeGiftDec key and matched by the date windows in Start.
	/// </summary>
	private string[] strPrivilegeGiftCode = {
		"325954:0|561833:0|971344:0|729251:0|251034:0|999010:0|135015:0|276443:0|529887:0|524106:0|672515:0|574566:0|624359:0|660360:0",	//5/30實用
		"921434:1|515617:1|131430:1|636650:1|304890:1|343073:1|255765:1|264869:1|857501:1|928011:1|905495:1|602793:1|918665:1|266928:1",	//6/30實用
		"440865:2|241047:2|260440:2|300215:2|480459:2|260540:2|391741:2|258869:2|990322:2|802321:2|610411:2|545278:2|834700:2|548145:2",	//9/05實用
		"392127:3|792228:3|556226:3|554962:3|234500:3|820963:3|800671:3|366670:3|776807:3|497530:3|929024:3|673851:3|344417:3|279017:3",	//9/30實用
		"177405:4|263820:4|810376:4|333082:4|474376:4|454746:4|202760:4|833723:4|230361:4|205806:4|949329:4|634432:4|925493:4|376953:4",	//11/10實用	
		"893144:5|576372:5|928897:5|891926:5|136723:5|975524:5|866106:5|681376:5|743612:5|842348:5|624685:5|750564:5|617444:5|425233:5"	// 限定
	};
	/// <summary>
	/// Maps each period index to its parsed gifts. Start rebuilds it from scratch.
	/// </summary>
	public Dictionary<int, List<PrivilegeGift>> PrivilegeGiftDec = new Dictionary<int, List<PrivilegeGift>>();
	
	private bool	bTodayCompleted;

	/// <summary>
	/// The period whose list is checked. Start sets it from today's date, and it is recomputed when
	/// a limited code is accepted.
	/// </summary>
	private int nowRewardIndex;

	public static PrivilegeGiftManager GetInstance() {

		return instance;		
	}
	
	void Awake() {

		instance = this;
	}


	// Use this for initialization
	void Start ()
	{
        PrivilegeGift5 = -1;
        isPrivilegeGift = true;
		nowRewardIndex = 0;
		bTodayCompleted = false;
		// Cleared first so that running Start again does not append duplicate entries.
		PrivilegeGiftDec.Clear();
		List<PrivilegeGift> li;
		
		int year = 2014;
		// Removing the handler before adding it keeps a single click subscription even if Start
		// runs again, because delegate removal matches by target and method.
		UIEventListener.Get(btnPrivilegeGift.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickPopupInput);
		UIEventListener.Get(btnPrivilegeGift.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickPopupInput);
		for(int i=0; i<strPrivilegeGiftCode.Length; i++)
		{
			if(!PrivilegeGiftDec.TryGetValue(i, out li)){
				li = new List<PrivilegeGift>();
				PrivilegeGiftDec.Add(i, li);
			}
			
			// Splitting on '|' gives one code:type pair per entry, and ':' then separates the code
			// from its reward type. Both parts go through int.Parse, so a non-numeric part throws.
			string[] Codes = strPrivilegeGiftCode[i].Split('|');
            
			if(Codes.Length>0)
			{
				for(int nIdx=0; nIdx< Codes.Length; nIdx++)
				{
					
					string[] code_typs = Codes[nIdx].Split(':');
					if(code_typs.Length>0)
					{
						for(int k = 0; k<code_typs.Length;k++)
						{
							PrivilegeGift gift = new PrivilegeGift();
							gift.code = int.Parse(code_typs[0]);
							gift.rewardType = int.Parse(code_typs[1]);
							// Each period index gets a fixed window built as year*10000 plus
							// month*100 plus day. Index 5 gets a window far wider than any
							// ordinary clock date.
							if(i==0)
							{
								gift.FromDate = year*10000 + 530;
								gift.ToDate = year*10000 + 603;
							}
							else if(i==1)
							{
								gift.FromDate = year*10000 + 630;
								gift.ToDate = year*10000 + 901;							
							}
							else if(i==2)
							{
								gift.FromDate = year*10000 + 905;
								gift.ToDate = year*10000 + 909;
							}
							else if(i==3)
							{
								gift.FromDate = year*10000 + 930;
								gift.ToDate = year*10000 + 1008;
							}
							else if(i==4)
							{
								gift.FromDate = year*10000 + 1110;
								gift.ToDate = year*10000 + 1111;
							}
							else if(i==5)
							{
								gift.FromDate = 19701110;
								gift.ToDate = 22001111;
							}
							li.Add(gift);						
						}	
					}		
				}
			}
		}
		
		// Zero-padding month and day to two digits each keeps integer order the same as calendar
		// order, so today compares directly against the windows.
		int month = System.DateTime.Now.Month;
		int day = System.DateTime.Now.Day;
		
		// yyyymmdd
		string strTody = string.Format("{0:D4}{1:D2}{2:D2}",System.DateTime.Now.Year,month,day);
		int today = int.Parse(strTody);
		// The checks run in order, and the first matching window wins. The last window is wide, so
		// any date outside the earlier windows but within its bounds falls to index 5. These
		// windows must match the ones in the parse loop and in OnClickOKInput.
		if(today >= year*10000 + 530 && today <= year*10000 + 603)
		{
			nowRewardIndex = 0;			
		}
		else if(today >= year*10000 + 630 && today <= year*10000 + 901)
		{
			nowRewardIndex = 1;
		}
		else if(today >= year*10000 + 905 && today <= year*10000 + 909)
		{
			nowRewardIndex = 2;
		}
		else if(today >= year*10000 + 930 && today <= year*10000 + 1008)
		{
			nowRewardIndex = 3;
		}
		else if(today >= year*10000 + 1110 && today <= year*10000 + 1111)
		{
			nowRewardIndex = 4;
		}
		else if(today >= 19701110 && today <= 22001111)
		{
			nowRewardIndex = 5;
		}
        
		PrivilegeGift ptt = getTodayPriviegeGift(today);
		if(ptt == null)
		{
			Debug.Log("Have not today's priviegegift");
		}
		else{
			Debug.Log("Today's code found");
			// A missing or non-numeric saved token falls back to year*10 - 1. The saved form is
			// the year followed by a period index, which parses to year*10 + index, so TokenOld -
			// YearTokenNew gives the index claimed this year, or -1 if none. For example, a saved
			// index 1 gives 1, so a rewardType of 3 shows the button and 1 does not. A token from
			// an earlier year gives index - 10, which is at most -5.
			int TokenOld = 0;
			if(!int.TryParse(PlayerPrefs.GetString("PrivilegeGift"), out TokenOld))
			{
				TokenOld = System.DateTime.Now.Year * 10 - 1;
			}
			int YearTokenNew = System.DateTime.Now.Year * 10;

			if(ptt.rewardType > TokenOld - YearTokenNew)
			{
				btnPrivilegeGift.gameObject.SetActive(true);
			}
			else
			{
				// Otherwise the button still shows while the limited code is unclaimed, which
				// GetInt reports as 0 when the key is absent.
				if(PlayerPrefs.GetInt("PrivilegeGift5") == 0)
				{
					btnPrivilegeGift.gameObject.SetActive(true);
				}
			}

			
		}
	}
	
	/// <summary>
	/// Returns the first entry in the current period's list that is not marked rewarded and whose
	/// inclusive window contains today. It returns null when bTodayCompleted is set, when the index
	/// has no list, or when nothing matches.
	/// </summary>
	public PrivilegeGift getTodayPriviegeGift(int today)
	{
		
		if(bTodayCompleted)
		{
			return null;
		}
		
		if(nowRewardIndex >= strPrivilegeGiftCode.Length)
		{
			return null;
		}
		
		List<PrivilegeGift> li;
		if(!PrivilegeGiftDec.TryGetValue(nowRewardIndex, out li))
		{
			return null;
		}
		
		
		for(int i=0; i<li.Count; i++){

			if(li[i].bReward)
			{
				continue;
			}
			
			if(li[i].FromDate <= today && today <= li[i].ToDate)
			{
				return li[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Opens the input panel with an empty field and binds its close and OK buttons, removing each
	/// handler before adding it so that repeated opens don't stack handlers.
	/// </summary>
	void OnClickPopupInput(GameObject go)
	{
        PopupPrivilegeGiftInput.SetActive(true);
		inputPrivilegeGift.text = string.Empty;
		
		UIEventListener.Get(btnClose_inputPanel.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickCloseInput);
		UIEventListener.Get(btnClose_inputPanel.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickCloseInput);
				
		UIEventListener.Get(btnOK_inputPanel.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickOKInput);
		UIEventListener.Get(btnOK_inputPanel.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickOKInput);
	}
	
	void OnClickCloseInput(GameObject go)
	{
		PopupPrivilegeGiftInput.SetActive(false);
	}
	
	/// <summary>
	/// Tries the current period's list first, then the limited list at index 5. A match fills the
	/// reward labels, swaps the input panel for the gift panel and binds OnClickOKGift. No match
	/// falls through to the error popup.
	/// </summary>
	void OnClickOKInput(GameObject go)
	{
		List<PrivilegeGift> li;
		PrivilegeGiftDec.TryGetValue(nowRewardIndex, out li);
		// Runs only after isPrivilegeGift has been cleared and only when the period is not index
		// 5. Matching compares the typed text with the code's decimal string, so extra leading
		// zeros or spaces do not match.
		if(!isPrivilegeGift && nowRewardIndex != 5)
		{
			for(int i=0; i<li.Count; i++)
			{
				if(inputPrivilegeGift.text == li[i].code.ToString())
				{
					if(nowRewardIndex == 1 || nowRewardIndex == 3 ) //台版 1萬金、50魔幣、4道具
					{
						pg_money.text = "10000";
						pg_gold.text = "50";
						pg_item1.text = "x4";
						pg_item2.text = "x4";
						pg_item3.text = "x4";
						pg_item4.text = "x4";
					}
					else if(nowRewardIndex == 0 || nowRewardIndex == 2 ) // 韓版 5千金、30魔幣、2道具
					{
						pg_money.text = "5000";
						pg_gold.text = "30";
						pg_item1.text = "x2";
						pg_item2.text = "x2";
						pg_item3.text = "x2";
						pg_item4.text = "x2";
					}
					else if(nowRewardIndex == 4)
					{
						pg_money.text = "1111";
						pg_gold.text = "11";
						pg_item1.text = "x1";
						pg_item2.text = "x1";
						pg_item3.text = "x1";
						pg_item4.text = "x1";
					}
					
					PopupPrivilegeGift.SetActive(true);
					PopupPrivilegeGiftInput.SetActive(false);
					// -1 sends OnClickOKGift to its index-based branch instead of the limited
					// reward.
					PrivilegeGift5 = -1;
					UIEventListener.Get(btnOK_giftPanel.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickOKGift);
					UIEventListener.Get(btnOK_giftPanel.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickOKGift);
					return;
				}

			}
		}
		
		
		int year = 2014;
		PrivilegeGiftDec.TryGetValue(5, out li);
		// The limited code is accepted only while this pref is 0 (absent). OnClickOKGift sets it
		// to 1 after the claim.
		if(PlayerPrefs.GetInt("PrivilegeGift5") == 0)
		{
			for(int i=0; i<li.Count; i++)
			{
				if(inputPrivilegeGift.text == li[i].code.ToString())
				{
                    #region 扣除其他國家的逐月token
                    // Recomputes the period from today without an index-5 branch, so outside the
                    // first five windows nowRewardIndex keeps its earlier value. It then repeats
                    // Start's token test to decide whether to open the period path.
                    int month = System.DateTime.Now.Month;
                    int day = System.DateTime.Now.Day;

                    // yyyymmdd
                    string strTody = string.Format("{0:D4}{1:D2}{2:D2}", System.DateTime.Now.Year, month, day);
                    int today = int.Parse(strTody);
                    if (today >= year * 10000 + 530 && today <= year * 10000 + 603)
                    {
                        nowRewardIndex = 0;
                    }
                    else if (today >= year * 10000 + 630 && today <= year * 10000 + 901)
                    {
                        nowRewardIndex = 1;
                    }
                    else if (today >= year * 10000 + 905 && today <= year * 10000 + 909)
                    {
                        nowRewardIndex = 2;
                    }
                    else if (today >= year * 10000 + 930 && today <= year * 10000 + 1008)
                    {
                        nowRewardIndex = 3;
                    }
                    else if (today >= year * 10000 + 1110 && today <= year * 10000 + 1111)
                    {
                        nowRewardIndex = 4;
                    }
                    PrivilegeGift ptt = getTodayPriviegeGift(today);
                    if (ptt == null)
                    {
                        Debug.Log("Have not today's priviegegift");
                    }
                    else
                    {
                        Debug.Log("Today's code found");
                        int TokenOld = 0;
                        if (!int.TryParse(PlayerPrefs.GetString("PrivilegeGift"), out TokenOld))
                        {
                            TokenOld = System.DateTime.Now.Year * 10 - 1;
                        }
                        int YearTokenNew = System.DateTime.Now.Year * 10;

                        // When today's entry is newer than the saved token, clearing
                        // isPrivilegeGift lets the next OnClickOKInput check the period list.
                        if (ptt.rewardType > TokenOld - YearTokenNew)
                        {
                            isPrivilegeGift = false; // 顯示按鈕
                            btnPrivilegeGift.gameObject.SetActive(true);
                        }
                    }
                    #endregion

                    // These labels match what the PrivilegeGift5 == 0 branch of OnClickOKGift
                    // grants: 10000 money, 30 gold and 2 of each item.
                    pg_money.text = "10000";
					pg_gold.text = "30";
					pg_item1.text = "x2";
					pg_item2.text = "x2";
					pg_item3.text = "x2";
					pg_item4.text = "x2";
					
					// 0 tells OnClickOKGift to grant the limited reward.
					PrivilegeGift5 = 0;
                    
					PopupPrivilegeGift.SetActive(true);
					PopupPrivilegeGiftInput.SetActive(false);
					UIEventListener.Get(btnOK_giftPanel.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickOKGift);
					UIEventListener.Get(btnOK_giftPanel.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickOKGift);
					return;
				}
				
			}
		}
		
		//輸入錯誤
		UISystemPopup.OpenPopup("提示", "特权码输入错误", "ok");
	}
	
	/// <summary>
	/// Grants the reward chosen by PrivilegeGift5 and nowRewardIndex to PlayerInfo, saves it
	/// locally, records the claim in PlayerPrefs and refreshes the money and gold display and the
	/// shop slot counts.
	/// </summary>
	void OnClickOKGift(GameObject go)
	{
		PlayerInfo player = PlayerInfo.GetInstance();
		if(PrivilegeGift5 == 0)
		{
			Debug.Log("30................................................");
			player.money += 10000; 
			player.gold += 30;
			// reserveluckyPotion is set before each BuyLockyPotionItemRhino call, and each count
			// passed matches the x2 shown on the labels.
			player.reserveluckyPotion = "LP001";
			player.BuyLockyPotionItemRhino(2,false);
			player.reserveluckyPotion = "LP012";
			player.BuyLockyPotionItemRhino(2,false);
			player.reserveluckyPotion = "LP021";
			player.BuyLockyPotionItemRhino(2,false);
			player.reserveluckyPotion = "DoubleScore";
			player.BuyLockyPotionItemRhino(2,false);
			player.SaveLocalDatas();	
			// Setting this pref to 1 blocks the limited code in later OnClickOKInput calls. The
			// early return below skips saving the period token, so a limited claim leaves the
			// token unchanged.
			PlayerPrefs.SetInt("PrivilegeGift5",1);
			PopupPrivilegeGift.SetActive(false);
			PrivilegeGift5 = 1; // 領過
			UIManager.GetInstance().RefreshMyMoneyAndGold();
			UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(true);
			return;
		}			
		else if(nowRewardIndex == 1 || nowRewardIndex == 3)
		{
			Debug.Log("dsadsadsad..................");
			player.money += 10000; 
			player.gold += 50;
			player.reserveluckyPotion = "LP001";
			player.BuyLockyPotionItemRhino(4,false);
			player.reserveluckyPotion = "LP012";
			player.BuyLockyPotionItemRhino(4,false);
			player.reserveluckyPotion = "LP021";
			player.BuyLockyPotionItemRhino(4,false);
			player.reserveluckyPotion = "DoubleScore";
			player.BuyLockyPotionItemRhino(4,false);
			player.SaveLocalDatas();	
		}
		else if(nowRewardIndex==0 || nowRewardIndex == 2)
		{
			Debug.Log("30qqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqq");
			player.money += 5000; 
			player.gold += 30;
			player.reserveluckyPotion = "LP001";
			player.BuyLockyPotionItemRhino(2,false);
			player.reserveluckyPotion = "LP012";
			player.BuyLockyPotionItemRhino(2,false);
			player.reserveluckyPotion = "LP021";
			player.BuyLockyPotionItemRhino(2,false);
			player.reserveluckyPotion = "DoubleScore";
			player.BuyLockyPotionItemRhino(2,false);
			player.SaveLocalDatas();
		}
		else if(nowRewardIndex==4)
		{
			player.money += 1111; 
			player.gold += 11;
			player.reserveluckyPotion = "LP001";
			player.BuyLockyPotionItemRhino(1,false);
			player.reserveluckyPotion = "LP012";
			player.BuyLockyPotionItemRhino(1,false);
			player.reserveluckyPotion = "LP021";
			player.BuyLockyPotionItemRhino(1,false);
			player.reserveluckyPotion = "DoubleScore";
			player.BuyLockyPotionItemRhino(1,false);
			
			player.SaveLocalDatas();
		}
		
		// Saves the year followed by the index. For example, index 3 appends "3", which Start
		// reads back as year*10 + 3 for the token comparison.
		PlayerPrefs.SetString("PrivilegeGift",System.DateTime.Now.Year.ToString()+nowRewardIndex);
				
		// With isPrivilegeGift set back to true below, the period path stays closed until the
		// token check in OnClickOKInput opens it again.
		PrivilegeGift5 = 0;
		PopupPrivilegeGift.SetActive(false);
		isPrivilegeGift = true;
		UIManager.GetInstance().RefreshMyMoneyAndGold();
		UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(true);
	}
    /// <summary>
    /// Starts a coroutine that waits for the pet detail popup to close before opening the task
    /// popup.
    /// </summary>
    public void logicPopupMission()
    {
        StartCoroutine(popupDetailIsDisappear());
    }
    IEnumerator popupDetailIsDisappear()
    {
        // Polls every 0.01 seconds while popupDetail is active. Today's mission data is set before
        // the task popup opens, so the popup shows current data.
        while (UIManager.GetInstance().popupChangePet.popupDetail.activeSelf)
        {
            yield return new WaitForSeconds(0.01f);
        }
        AdvancedMissionManager.GetInstance().SetTodayMissionData();
        UIManager.GetInstance().popup_task.Open();
    }
}
