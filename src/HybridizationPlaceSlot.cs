/*
 * Drives one hybridization room slot from the matching entry in GAME_DATA.hybridRooms. SetData
 * hides the slot when the room code is unknown. Otherwise it calls Refresh, which hides every
 * status panel and then sets art, labels and panels for the room's status, and RefreshTime, which
 * fills in the countdown. Update reruns RefreshTime every frame, so the remaining time and the
 * instant-completion price stay current, and it keeps an open instant-complete popup showing that
 * live price. OnSelect acts on the status: a purchase popup for LOCKED rooms, instant or free
 * completion for HYBRID rooms, and a fee check before opening the hybridization popup for OPENED
 * rooms. ReadyExplore sets a flag that makes the next click only clear it.
 */
using UnityEngine;
using epi;

public class HybridizationPlaceSlot : MonoBehaviour
{
	public static HybridizationPlaceSlot selectedSlot;
	public static string lastClickedCode;

	public UISprite pnlTitleBar;
	public UISprite pnlTitleText;
	public UISprite pnlBackground;
	public UISprite pnlBackground2;
	public UISprite pnlOPline;
	public UISprite pnlPriceIcon;
	public UISprite pnlOpened;
	public UISprite pnlCompleteForFree;
	public UISprite pnlComplete;
	public UISprite pnlEgg;
	public UISprite pnlPricePerHybridOpLine;
	public GameObject pnlLocker;
	public GameObject pnlLeftTime;
	public GameObject pnlInstantComplete;
	public GameObject pnlEggTotal;
	public GameObject pnlPricePerHybrid_Gold;
	public GameObject pnlPricePerHybrid_Money;
	public GameObject pnlStartExplore;
	public UIButton btnSelect;
	public UILabel lblPrice;
	public UILabel lblPriceOP;
	public UILabel lblInfo;
	public UILabel lblLeftTime;
	public UILabel lblInstantPrice;
	public UILabel lblPricePerHybrid_Gold;
	public UILabel lblPricePerHybrid_Money;

	private string targetRoomCode;
	private HybridRoomData targetData;
	private int _leftTotalSec;
	private int _leftDay;
	private int _leftHour;
	private int _leftMin;
	private int _leftSec;
	private int _instantPrice;
	private int _tmpSec;
	private bool _isPopuping;
	private bool _isReadyHybrid;

	public HybridizationPlaceSlot()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		// Removing the handler before adding it keeps a repeated Start from registering OnSelect
		// twice.
		UIEventListener.Get (btnSelect.gameObject).onClick -= this.OnSelect;
		UIEventListener.Get (btnSelect.gameObject).onClick += this.OnSelect;
	}

	public void SetData(string zoneRoom_p)
	{
		if(GAME_DATA.hybridRooms.ContainsKey(zoneRoom_p))
		{
			base.gameObject.SetActive(true);
			this.targetRoomCode = zoneRoom_p;
			this.Refresh();
			this.RefreshTime();
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Rebuilds the static look of the slot. It runs only from SetData, so the countdown parts are
	/// left to RefreshTime.
	/// </summary>
	private void Refresh()
	{
		// Any pending ReadyExplore state is cancelled by a refresh.
		this._isReadyHybrid = false;
		if(GAME_DATA.hybridRooms.ContainsKey(this.targetRoomCode))
		{
			this.targetData = GAME_DATA.hybridRooms[this.targetRoomCode];

			switch(this.targetRoomCode)
			{
			// Each room code selects its background and title art. HBR03 and HBR04 share a look,
			// and any other code falls back to the HBR01 art.
			case "HBR01":
				this.pnlBackground.spriteName = "bg_cross_nest01";
				this.pnlBackground2.spriteName = "bg_n_egg";
				this.pnlTitleBar.spriteName = "title_normal";
				this.pnlTitleText.spriteName = "title_crossbar_font01";
				break;
			case "HBR02":
				this.pnlBackground.spriteName = "bg_cross_nest02";
				this.pnlBackground2.spriteName = "bg_n_egg";
				this.pnlTitleBar.spriteName = "title_normal";
				this.pnlTitleText.spriteName = "title_crossbar_font01";
				break;
			case "HBR03":
			case "HBR04":
				this.pnlBackground.spriteName = "bg_cross_nest03";
				this.pnlBackground2.spriteName = "bg_p_egg";
				this.pnlTitleBar.spriteName = "title_normal";
				this.pnlTitleText.spriteName = "title_crossbar_font02";
				break;
			default:
				this.pnlBackground.spriteName = "bg_cross_nest01";
				this.pnlBackground2.spriteName = "bg_n_egg";
				this.pnlTitleBar.spriteName = "title_normal";
				this.pnlTitleText.spriteName = "title_crossbar_font01";
				break;
			}

			this.pnlTitleText.MakePixelPerfect();
			
			// Every label is cleared and every optional panel hidden first, so only what the
			// current status switches on below stays visible.
			this.lblPrice.text = string.Empty;
			this.lblPriceOP.text = string.Empty;
			this.lblInfo.text = string.Empty;
			
			this.pnlOPline.gameObject.SetActive(false);
			this.pnlOpened.gameObject.SetActive(false);
			this.pnlLocker.gameObject.SetActive(false);
			this.pnlPriceIcon.gameObject.SetActive(false);
			this.pnlLeftTime.gameObject.SetActive(false);

			this.pnlComplete.gameObject.SetActive(false);
			this.pnlCompleteForFree.gameObject.SetActive(false);
			this.pnlInstantComplete.gameObject.SetActive(false);
			this.pnlStartExplore.gameObject.SetActive(false);
			this.pnlEggTotal.gameObject.SetActive(false);
			this.pnlPricePerHybrid_Gold.gameObject.SetActive(false);
			this.pnlPricePerHybrid_Money.gameObject.SetActive(false);
			

			switch(this.targetData.status)
			{
			case "OPENED":
				// A gold fee takes precedence over a money fee. The plain opened marker shows only
				// when both fees are zero or less.
				if(targetData.goldPerHybrid > 0)
				{
					lblInfo.text = string.Format(TextDatas.HYBRID_USE_RUBY_ONCE,targetData.goldPerHybrid);
				}
				else if(targetData.moneyPerHybrid > 0)
				{
					lblInfo.text = string.Format(TextDatas.HYBRID_USE_GOLD_ONCE,targetData.moneyPerHybrid);
				}
				else
				{		
					this.pnlOpened.gameObject.SetActive(true);
				}
				if(!string.IsNullOrEmpty(this.targetData.text)) 
				{
					this.pnlLeftTime.gameObject.SetActive(true);
					this.lblLeftTime.text = this.targetData.text;
				}
				break;
			case "LOCKED":
				this.pnlLocker.gameObject.SetActive(true);
				this.pnlPriceIcon.gameObject.SetActive(true);
				if(!string.IsNullOrEmpty(this.targetData.text)) 
				{
					this.pnlLeftTime.gameObject.SetActive(true);
					this.lblLeftTime.text = this.targetData.text;
				}
				break;
			case "HYBRID":
				this.pnlLeftTime.gameObject.SetActive(true);
				this.pnlEggTotal.gameObject.SetActive(true);
				break;
			}
			
			if(!string.IsNullOrEmpty(this.targetData.statusType))
			{
				switch(this.targetData.statusType)
				{
					// Known ride pairs map to fixed egg sprites. Random.Range(0,4) returns 0 to 3,
					// so any other pair gets a random sprite from bg_n_egg01 to bg_n_egg04.
					case "RIDE1+RIDE3": this.pnlEgg.spriteName = "bg_egg01"; break;
					case "RIDE3+RIDE5": this.pnlEgg.spriteName = "bg_egg02"; break;
					case "RIDE1+RIDE2": this.pnlEgg.spriteName = "bg_egg03"; break;
					case "RIDE2+RIDE5": this.pnlEgg.spriteName = "bg_egg04"; break;
					case "RIDE7+RIDE8": this.pnlEgg.spriteName = "bg_egg05"; break;
					case "RIDE7+RIDE9": this.pnlEgg.spriteName = "bg_egg06"; break;
					case "RIDE7+RIDE10": this.pnlEgg.spriteName = "bg_egg07"; break;
					case "RIDE7+RIDE11": this.pnlEgg.spriteName = "bg_egg08"; break;
					case "RIDE6+RIDE8": this.pnlEgg.spriteName = "bg_egg09"; break;
					case "RIDE6+RIDE9": this.pnlEgg.spriteName = "bg_egg10"; break;
					case "RIDE6+RIDE10": this.pnlEgg.spriteName = "bg_egg11"; break;
					case "RIDE6+RIDE11": this.pnlEgg.spriteName = "bg_egg12"; break;
					default: this.pnlEgg.spriteName = "bg_n_egg0"+(Random.Range(0,4)+1); break;
				}
			}
			// Locked rooms show a ruby or cash icon by locktype, plus the unlock price. Any other
			// locktype keeps the icon's current sprite.
			if(this.targetData.status == "LOCKED")
			{
				switch(this.targetData.locktype)
				{
				case "GOLD": this.pnlPriceIcon.spriteName = "icon_money_ruby"; break;
				case "MONEY": this.pnlPriceIcon.spriteName = "icon_money_cash"; break;
				}
				this.lblPrice.text = this.targetData.unlockvalue.ToString();
			}
		}
	}

	/// <summary>
	/// Recomputes the remaining seconds, the instant-completion price and the countdown text. It
	/// has an effect only for rooms in HYBRID status.
	/// </summary>
	private void RefreshTime()
	{
		if(this.targetData != null && this.targetData.status == "HYBRID")
		{
			// DateTime ticks are 100 ns, so dividing by 10,000,000 gives seconds. The value turns
			// negative once the expiry has passed.
			this._leftTotalSec = (int)((this.targetData.expiredTick - System.DateTime.Now.Ticks)/10000000);
			
			if(GAME_DATA.hybridCashSec == 0)
			{
				// A zero seconds-per-cash setting makes instant completion free and keeps the
				// division below from dividing by zero.
				this._instantPrice = 0;
			}
			else
			{
				//count up
				this._instantPrice = (_leftTotalSec/GAME_DATA.hybridCashSec)+1;
			}

			// Above the hybridCompelableSec threshold, only paid instant completion is offered. At
			// or below it, the slot shows free completion while time remains and the complete
			// panel once time runs out.
			if(this._leftTotalSec > GAME_DATA.hybridCompelableSec)
			{
				this.pnlInstantComplete.gameObject.SetActive(true);
				this.pnlComplete.gameObject.SetActive(false);
				this.lblInstantPrice.text = UIManager.GetCommaScore((int)this._instantPrice);
			}
			else
			{
				this.pnlInstantComplete.gameObject.SetActive(false);
				if(this._leftTotalSec <= 0)
				{
					this.pnlComplete.gameObject.SetActive(true);
					this.pnlCompleteForFree.gameObject.SetActive(false);
				}
				else
				{
					this.pnlComplete.gameObject.SetActive(false);
					this.pnlCompleteForFree.gameObject.SetActive(true);
				}
			}
			
			// Splits the total into days, hours, minutes and seconds. For example, 93784 s becomes
			// 1 day, remainder 7384, then 2 h, remainder 184, then 3 min and 4 s.
			this._tmpSec = this._leftTotalSec;
			this._leftDay = this._tmpSec/86400;
			this._tmpSec = this._tmpSec%86400;
			this._leftHour = this._tmpSec/3600;
			this._tmpSec = this._tmpSec%3600;
			this._leftMin = this._tmpSec/60;
			this._tmpSec = this._tmpSec%60;
			this._leftSec = this._tmpSec;
			
			string leftTimeText = string.Empty;
			
			// Only the largest non-zero unit and the unit or two after it are shown. For example,
			// 1 day 2 h 3 min prints as day/hour/min, and the seconds are dropped.
			if(this._leftDay > 0)
			{
				leftTimeText = string.Format(TextDatas.TIME_DAY_HOUR_MIN,this._leftDay.ToString(),this._leftHour.ToString(),this._leftMin.ToString());
			}
			else if(this._leftHour > 0)
			{
				leftTimeText = string.Format(TextDatas.TIME_HOUR_MIN,this._leftHour.ToString(),this._leftMin.ToString());
			}
			else if(this._leftMin > 0)
			{
				leftTimeText = string.Format(TextDatas.TIME_MIN_SEC,this._leftMin.ToString(),this._leftSec.ToString());
			}
			else
			{
				leftTimeText = string.Format(TextDatas.TIME_SEC,this._leftSec.ToString());
			}
			// At zero or negative time, the completed text replaces the countdown.
			if(this._leftTotalSec > 0)
			{
				this.lblLeftTime.text = string.Format(TextDatas.TOCOMPLETE_HYBRIDIZATION,leftTimeText);
			}
			else
			{
				this.lblLeftTime.text = TextDatas.COMPLETE_HYBRID;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs every frame so the countdown and price keep moving without new data.
		this.RefreshTime();
		this.RefreshPopupText();
	}

	/// <summary>
	/// While the instant-complete popup is open, its text is rewritten every frame with the current
	/// price, so the quote drops as time passes.
	/// </summary>
	private void RefreshPopupText()
	{
		if(this._isPopuping)
		{
			if(UISystemPopup.IsClosed())
			{
				this._isPopuping = false;
			}

			UISystemPopup.GetInstance().lblContent.text = string.Format(TextDatas.POPUP_BUY_HYBRIDIZATION_COMPLETE,(int)this._instantPrice);
		}
	}

	/// <summary>
	/// Handles a click on the slot according to the room status set by the last Refresh.
	/// </summary>
	private void OnSelect(GameObject go)
	{
		if(targetData == null)
		{
			return;
		}
		this._isPopuping = false;
		if(this.targetData != null)
		{
			// A click after ReadyExplore only clears the ready state and does nothing else.
			if(this._isReadyHybrid)
			{
				this._isReadyHybrid = false;
			}
			else if(this.targetData.status == "LOCKED")
			{
				if(targetData.locktype == "MONEY")
				{
					UISystemPopup.OpenPopup("", string.Format(TextDatas.POPUP_BUY_ITEM_FORMONEY,TextDatas.NEST_NORMAL,this.targetData.unlockvalue), "ok_cancel", this.BuyHybridRoomNow);
				}
				else if(targetData.locktype == "GOLD")
				{
					UISystemPopup.OpenPopup("", string.Format(TextDatas.POPUP_BUY_ITEM_FORGOLD,TextDatas.NEST_NORMAL,this.targetData.unlockvalue), "ok_cancel", this.BuyHybridRoomNow);
				}
			}
			else if(this.targetData.status == "HYBRID")
			{
				// Uses the same threshold as RefreshTime, so the action matches the panel on
				// screen: a paid instant-complete confirmation, or a direct finish request.
				if(this._leftTotalSec > GAME_DATA.hybridCompelableSec)
				{
					this._isPopuping = true;
					UISystemPopup.OpenPopup("", string.Format(TextDatas.POPUP_BUY_HYBRIDIZATION_COMPLETE,(int)this._instantPrice), "ok_cancel", this.InstantCompleteNow);
				}
				else
				{
					NetworkManager.GetInstance().SendFinishHybridRoom(this.targetRoomCode);
				}
			}
			else if(this.targetData.status == "OPENED")
			{
				if(targetData.goldPerHybrid > 0)
				{
					// When the player has too little gold, a request tied to the missing amount is
					// sent and a purchase popup opens. Otherwise the hybridization popup opens
					// with the gold fee.
					int checkGold = (int)PlayerInfo.GetInstance().gold;
					int priceGold = targetData.goldPerHybrid;
					if(checkGold < priceGold)
					{
						UISystemPopup.GetInstance().sendBuyNotEnoughGold(priceGold);
						UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().sendBuyMoney, false, 3, 0f, 0);
					}
					else
					{
						GoHybridByGold();
					}
				}
				else if(targetData.moneyPerHybrid > 0)
				{
					// When the player has too little money, the money shop prompt opens instead of
					// the hybridization popup.
					int checkMoney = (int)PlayerInfo.GetInstance().money;
					int priceMoney = targetData.moneyPerHybrid;
					if(checkMoney < priceMoney)
					{
						UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, string.Format(TextDatas.POPUP_BUY_MONEY_CONFORM_CONTENT, priceMoney), "ok_cancel", UISystemPopup.OpenPopupShopMoney, false, 3, 0f, 0);
					}
					else
					{
						GoHybridByMoney();
					}
				}
				else
				{
					// With no fee, the hybridization popup opens with both prices set to zero.
					UIManager.GetInstance().popupHybridization.Open(this.targetRoomCode,"TYPE_MENU",0,0);
				}
			}
		}
	}
	private void GoHybridByGold()
	{
		UIManager.GetInstance().popupHybridization.Open(this.targetRoomCode,"TYPE_MENU",this.targetData.goldPerHybrid,0);
	}
	private void GoHybridByMoney()
	{
		UIManager.GetInstance().popupHybridization.Open(this.targetRoomCode,"TYPE_MENU",0, this.targetData.moneyPerHybrid);
	}

	private void InstantCompleteNow()
	{
		this._isPopuping = false;
		// Sends the price as shown at confirmation time, which is the value kept fresh by
		// RefreshTime.
		NetworkManager.GetInstance().SendInstantCompleteHybridRoom(this.targetRoomCode, (int)this._instantPrice);
	}

	void BuyHybridRoomNow()
	{
		// Only gold unlocks pass the unlock value to the server; money unlocks send 0.
		NetworkManager.GetInstance().SendBuyHybridRoom(this.targetRoomCode, this.targetData.locktype == "GOLD" ? this.targetData.unlockvalue : 0);
	}

	/// <summary>
	/// Shows the start-explore panel in place of the opened marker. The next OnSelect consumes the
	/// flag set here.
	/// </summary>
	public void ReadyExplore(string charCode_p)
	{
		pnlStartExplore.gameObject.SetActive(true);
		pnlOpened.gameObject.SetActive(false);
		_isReadyHybrid = true;
	}
}
