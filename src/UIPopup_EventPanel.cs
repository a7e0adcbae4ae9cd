/*
 * Runs the event panel: one globally reachable instance that hides itself in Awake, wires its
 * buttons in Start, and opens the sub-popups for ads, the ranking, the prize list, the marathon
 * and the monster event. Most handlers read the shared NewEvent singleton, whose isreward code
 * chooses which reward popup and which button art appear. Claiming a reward grants gold, money or
 * items through PlayerInfo, saves them, refreshes the UI and records completion in PlayerPrefs.
 * Info fills the version, reward and prize-list labels from the same data.
 */
using UnityEngine;
//活动事件
public class UIPopup_EventPanel : MonoBehaviour {
	private static UIPopup_EventPanel EventPanel = null;
	
	/// <summary>
	/// Returns the first panel that ran Awake, or null if none has run yet.
	/// </summary>
	public static UIPopup_EventPanel GetInstance()
	{
		return EventPanel;
	}

	public UIButton CloseButton;
	public UISprite PromptSprite;
	
	//后台跟手机对活动有没有修改可以进行提示
	public static bool IsEvent;
	/// <summary>
	/// Info saves the version to PlayerPrefs only while this is true, then clears it.
	/// </summary>
	public static bool IsVersion;
	
	public UILabel Notice_Version_Time;
	public UILabel pnlreward_Lb;
	public UILabel WREvent_list_Version_Time;
	public UIButton btnPnlrewardlist;
	public UIButton btnWinnersList;	
	public UIButton btnRealreward;//领奖
	
	public UIButton btnAD;
	
	public UIPopupWREvent WREvent_list;

	public UIPopupAD popupAD;
	
	public UIPopupPnlreward_list Pnlreward_list;
	
	public UIPopupReward Reward1;
	public UIPopupReward Reward2;
	public UISprite RewardBntImage;//图片名
	public UILabel   RewardText;//文字内容
	public GameObject Real_reward;

	public bool IsGetTopEventjd = false;
	
	public GameObject connectErr;
	public UILabel errText;

	public UIPopupMarathon popupMarathon;
	public UIButton btnMarathon;

	public UIPopupKillMonster popupMonsterKill;
	public UIButton btnKillMonster;

	public GameObject event_Marathon;
	public GameObject event_KillMonster;

	void Awake()
	{
		// Only the first panel to wake becomes the instance; any later panel is reachable only
		// through its own references.
		if(EventPanel == null)
		{
			EventPanel = this;
		}

		// Because the panel starts hidden, Unity delays Start until it is first shown, and the
		// button handlers are wired at that point.
		this.gameObject.SetActive(false);
	}

	void Start () {


		UIEventListener.Get(CloseButton.gameObject).onClick -= OnClose;
		UIEventListener.Get(CloseButton.gameObject).onClick += OnClose;
		UIEventListener.Get(btnPnlrewardlist.gameObject).onClick -= OnPnlrewardlist;
		UIEventListener.Get(btnPnlrewardlist.gameObject).onClick += OnPnlrewardlist;
		UIEventListener.Get(btnWinnersList.gameObject).onClick -= OnWinnersList;
		UIEventListener.Get(btnWinnersList.gameObject).onClick += OnWinnersList;
		UIEventListener.Get(btnRealreward.gameObject).onClick -= OnRealreward;
		UIEventListener.Get(btnRealreward.gameObject).onClick += OnRealreward;
		UIEventListener.Get(btnAD.gameObject).onClick -= OnAd;
		UIEventListener.Get(btnAD.gameObject).onClick += OnAd;	

		UIEventListener.Get (btnMarathon.gameObject).onClick -= OnMarathon;
		UIEventListener.Get (btnMarathon.gameObject).onClick += OnMarathon;

		UIEventListener.Get (btnKillMonster.gameObject).onClick -= OnKillMonster;
		UIEventListener.Get (btnKillMonster.gameObject).onClick += OnKillMonster;
	}

	public void OnAd(GameObject go)
	{
		// Ads open only when the switch equals the string "1"; any other value, null included,
		// ignores the click.
		if ("1" != NetWorkADManager.GetInstance ().Show_on_off)
						return;

		// When ad data has loaded, the popup shows it; otherwise it opens in its no-network form.
		if (NetWorkADManager.GetInstance ().ADjs != null) {

			popupAD.Open(true);
		} else {
			
			popupAD.NoNetWorkOpen();
				}

	}
	public void OnMarathon(GameObject sender) {
		this.popupMarathon.gameObject.SetActive (true);
	}
	public void OnKillMonster(GameObject sender) {
		this.popupMonsterKill.gameObject.SetActive (true);
	}
	public void OpenconnectErr() {
		this.connectErr.SetActive (true);
	}
	public void CloseconnectErr() {
		this.connectErr.SetActive (false);
	}
	public void SetErrText(string text)
	{
		this.errText.text = text;
	}






	public void OnWinnersList(GameObject go)
	{
		// The steps below run even when the ranking popup returns early for lack of data: the
		// current New_ano is stored under "Event" and the prompt sprite is hidden.
		WREvent_list.Open();

		if(IsEvent)
		{
			IsEvent = false;
		}
		
	

		PlayerPrefs.SetInt ("Event",NewEvent.GetInstance ().New_ano);

		ClosePromptSprite();
	}
	
	//点击领奖 显示对应的面板 
	public void OnRealreward(GameObject go)
	{
		// Nothing is shown or granted when the prize list data is null or its string form is
		// empty.
		if (NewEvent.GetInstance ().PnlListjd==null||NewEvent.GetInstance ().PnlListjd.ToString()==string.Empty) {
			return;
				}
		// Codes of 5 or less, including 0 and negatives, use the Reward1 page. Codes 29, 99 and
		// 100 use Reward2. Any other code opens nothing but still sets the flags at the end.
		if (NewEvent.GetInstance().isreward <= 5 ) 
		{
			Reward1.Open();
			
			//抽奖编号
			Reward1.NumberID.text = NewEvent.GetInstance().oid;
			//根据服务器返回的数值判断时奖品类型显示哪一页，前端只显示了相应面板，内容等待服务器返回的数据
			if(NewEvent.GetInstance().isreward == 1)
			{
				//第几名
				string Ranking = string.Format ("恭喜您在本周排行榜活动中获得第[fbd8c2]{0}[-]名",NewEvent.GetInstance ().Copyreward.ToString ());
				//奖品名字
				string Prize = string.Format ("奖品为[fbd8c2]{0}[-].",NewEvent.GetInstance ().TopEventjd[0].ToString ());
				// The two Reward1 branches differ only in the prize index: code 1 reads
				// TopEventjd[0], every other code reads TopEventjd[1].
				Reward1.RewardText.text = Ranking;
				Reward1.RewardText1.text = Prize;
			}
			else 
			{
				//第几名
				string Ranking = string.Format ("恭喜您在本周排行榜活动中获得第[fbd8c2]{0}[-]名",NewEvent.GetInstance ().Copyreward.ToString ());
				//奖品名字
				string Prize = string.Format ("奖品为[fbd8c2]{0}[-].",NewEvent.GetInstance ().TopEventjd[1].ToString ());
				Reward1.RewardText.text = Ranking;
				Reward1.RewardText1.text = Prize;
			}
			
		}
		else if( NewEvent.GetInstance().isreward == 29)
		{
			//50金币奖品
			string Ranking = string.Format ("恭喜您在本周排行榜活动中获得\n第[fbd8c2]{0}[-]名",NewEvent.GetInstance ().Copyreward.ToString ());
			
			Reward2.Open();
			Reward2.RankingText.text = Ranking;
			Reward2.RewardNumber.text = "+50";
			Reward2.MoneyOBJ.SetActive(false);
			Reward2.GoldOBJ.SetActive(true);
			Reward2.PropOBJ.SetActive(false);
			
			PlayerInfo playerInfo  = PlayerInfo.GetInstance();
			// Each grant is added to the local PlayerInfo and saved before the money and shop
			// labels are refreshed; code 99 adds to money instead of gold.
			playerInfo.gold += 50;
			playerInfo.SaveLocalDatas();
			
			UIManager.GetInstance().RefreshMyMoneyAndGold();
			UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(true);
		}
		else if( NewEvent.GetInstance().isreward == 99)
		{
			//20000金币奖品
			string Ranking = string.Format ("恭喜您在本周排行榜活动中获\n得第[fbd8c2]{0}[-]名",NewEvent.GetInstance ().Copyreward.ToString ());
			
			Reward2.Open();
			Reward2.RankingText.text = Ranking;
			Reward2.RewardNumber.text = "+20000";
			Reward2.MoneyOBJ.SetActive(true);
			Reward2.GoldOBJ.SetActive(false);
			Reward2.PropOBJ.SetActive(false);
			PlayerInfo playerInfo  = PlayerInfo.GetInstance();
			playerInfo.money += 20000;
			playerInfo.SaveLocalDatas();
			
			UIManager.GetInstance().RefreshMyMoneyAndGold();
			UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(true);
		}
		else if( NewEvent.GetInstance().isreward == 100)
		{
			//2个双倍卡
			string Ranking = string.Format ("恭喜您在本周排行榜活动中获得\n第[fbd8c2]{0}[-]名",NewEvent.GetInstance ().Copyreward.ToString ());
			
			Reward2.Open();
			Reward2.RankingText.text = Ranking;
			Reward2.RewardNumber.text = "+2";
			Reward2.MoneyOBJ.SetActive(false);
			Reward2.GoldOBJ.SetActive(false);
			Reward2.PropOBJ.SetActive(true);
			
			PlayerInfo playerInfo  = PlayerInfo.GetInstance();
			playerInfo.SaveLocalDatas();
			
			
			//道具都是2个//这些道具直接保存到下一关

			//以下为下一关购买道具
			PlayerInfo.GetInstance().reserveluckyPotion = "DoubleScore";
			// Two DoubleScore potions are reserved for the next run, then item indices 0, 1 and 3
			// are each bought twice for immediate use.
			PlayerInfo.GetInstance().BuyLockyPotionItemRhino(2,false);
			

			//以下为现在购买道具
			PlayerInfo.GetInstance().BuyItem(0,2, 0,0);//防护盾
			PlayerInfo.GetInstance().BuyItem(1,2,0,0);//磁铁
			PlayerInfo.GetInstance().BuyItem(3,2,0,0);//加速冲刺

			
			
			UIManager.GetInstance().RefreshMyMoneyAndGold();
			UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(true);
		}
		
		//点击领奖按钮 实物领取按钮隐藏 status,实物奖励有，则显示实物领取按钮，无，则隐藏
		if(NewEvent.GetInstance().isreward <= 5 && NewEvent.GetInstance().isreward > 0)
		{
			// After claiming, only codes 1 to 5 keep the real-prize button visible; every other
			// code hides it.
			this.Real_reward.SetActive(true);
		}
		else 
		{
			this.Real_reward.SetActive(false);
		}

		// These flags are written whichever branch ran, marking the event as claimed and recording
		// the New_ano it belonged to.
		PlayerPrefs.SetInt ("event_Complete", 1);
		PlayerPrefs.SetInt ("lin_Event",NewEvent.GetInstance().New_ano);
		
	}
	
	public void OnPnlrewardlist(GameObject go)
	{
		int ano = NewEvent.GetInstance().New_ano;

		// The prize list opens only when New_ano exceeds 1, the same case in which Info labels the
		// button as last week's winners.
		if (ano>1) {
			Pnlreward_list.Open();
				}



	}
	
	public void OpenPromptSprite()
	{
		this.PromptSprite.gameObject.SetActive(true);
	}
	
	public void ClosePromptSprite()
	{
		this.PromptSprite.gameObject.SetActive(false);
	}
	
	public void OnClose(GameObject go)
	{
		this.gameObject.SetActive(false);
	}

	
	public void Info()
	{
		
		
		WREvent_list_Version_Time.text = NewEvent.GetInstance().Acdate;
		// The version is saved only while IsVersion is set, and the flag is cleared in every case,
		// so a later Info call does not save again.
		if(IsVersion)
		{
			PlayerPrefs.SetString("Version", NewEvent.GetInstance().ver);
		}

		IsVersion = false;
		string Version = "V";
		// Joins the characters of ver with dots after a V: "123" becomes "V1.2.3", and an empty
		// ver gives just "V".
		for(int i = 0; i < NewEvent.GetInstance().ver.Length; i++)
		{
			
			if(i == NewEvent.GetInstance().ver.Length - 1)
			{
				Version = Version + NewEvent.GetInstance().ver[i];
			}
			else
			{
				Version = Version  + NewEvent.GetInstance().ver[i] + ".";
			}
		}
		Notice_Version_Time.text = NewEvent.GetInstance().verTime + "  " + Version;
		
		
		
				
			// Codes 1 to 5 show the real-prize art, 6 to 100 the virtual-item art; 0, negatives
			// and values above 100 hide the button.
			if(NewEvent.GetInstance().isreward <= 5 && NewEvent.GetInstance().isreward > 0)//实物
			{
				this.Real_reward.SetActive(true);
				RewardBntImage.spriteName = "hongdongjiangli1";
				RewardText.text = "实物奖励";
			}
			else if(NewEvent.GetInstance().isreward > 5  && NewEvent.GetInstance().isreward <= 100)//虚拟物品
			{
				this.Real_reward.SetActive(true);
				RewardBntImage.spriteName  = "huodongjiangli2" ;
				RewardText.text = "虚拟物品奖励";
			}
			else
			{
				this.Real_reward.SetActive(false);
			}
				
		
		//返回空时显示提示，返回值时显示你实际名称
		int ano = NewEvent.GetInstance().New_ano;
		
		// A New_ano of 1 or less shows the coming-soon text instead of last week's winners.
		if(ano <= 1)
		{
			pnlreward_Lb.text = "争分夺秒求上榜\n敬请期待";
		}
		else
		{
			pnlreward_Lb.text = "上周中奖名单";
		}
	}
		

		
	
	
	public void Open()
	{
		gameObject.SetActive(true);

		//活动到期处理
		if(ActivityMonsterKill.DatePass())
		{
			// An expired event is hidden, and no code here shows it again on a later Open.
			this.event_KillMonster.SetActive(false);
		}
		if(MarathonData.DatePass())
		{
			this.event_Marathon.SetActive(false);
		}
		// When only the monster event remains visible, it moves to a fixed y of -185 and keeps its
		// x and z.
		if(this.event_KillMonster.activeSelf && !this.event_Marathon.activeSelf)
		{
			this.event_KillMonster.transform.localPosition = new Vector3 (this.event_KillMonster.transform.localPosition.x
			                                                             , -185f
			                                                             ,this.event_KillMonster.transform.localPosition.z);
		}
	}
	

}
