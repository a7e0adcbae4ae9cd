/*
 * Runs an eight-card lottery popup. A coin purchase grants one pick and a gem purchase grants
 * three; each pick rolls a weighted prize, credits it to PlayerInfo and shows it on the chosen
 * card. Open resets the cards to sample prizes and attaches the click handlers. A buy handler
 * charges the player, flips face-up cards to the back, then chains timed Invoke steps that play
 * the shuffle and set the pick count. OnClickChooseCard spends a pick, resolves the roll, fills
 * the card's slot and flips it, while setLblItemName, GetWin and ShowPet reveal results after
 * delays. The locker flag and the disabled buttons keep purchases, picks and closing from
 * overlapping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every per-card list must be wired in the scene with eight entries in card order, because most
/// loops index 0 to 7 directly and the card-name lookup writes fixed slots 0 to 7; only the itemTry
/// clear loop in Open uses the list's own Count.
/// </summary>
public class UIPopupDrawLottery : MonoBehaviour
{
	/// <summary>
	/// Refreshed after any coin change made here; viewerGold is refreshed after gem changes.
	/// </summary>
	public UIMoneyViewer viewerMoney;

	public UIMoneyViewer viewerGold;

	public GameObject popupPetDetail;

	public UIPopupChangePet popupChangePet;

	/// <summary>
	/// The two hint sprites are always shown, played and hidden together, and fingerDisappear hides
	/// both.
	/// </summary>
	public tk2dAnimatedSprite finger1;

	public tk2dAnimatedSprite finger2;

	public UILabel lblTip;

	public UIButton btnBuy;

	public UIButton btnBuyX5;

	public UIButton btnClose;

	/// <summary>
	/// Card roots whose animation flips them to the back on a purchase and on close; a pick instead
	/// animates the clicked button's parent, which is expected to be the same card object.
	/// </summary>
	public List<GameObject> objCard;

	/// <summary>
	/// Clicks route to OnClickChooseCard; Open hides these buttons, and nothing else in this class
	/// shows them again.
	/// </summary>
	public List<UIButton> btnCard;

	/// <summary>
	/// Clicks on a visible face route to OnClickChooseCardTip, which only plays the hint.
	/// </summary>
	public List<GameObject> cardFace;

	/// <summary>
	/// item, itemNumber and lblItemName share the slot index of the card they belong to: the prize
	/// sprite, its count text and its name.
	/// </summary>
	public List<UISprite> item;

	public List<UILabel> itemNumber;

	public List<UILabel> lblItemName;

	public List<GameObject> objLight;

	public GameObject AllCard;

	/// <summary>
	/// A true entry makes the next purchase or close play that card's toBack clip. Entries are set
	/// true when a card is revealed and false after a shuffle or a close.
	/// </summary>
	private List<bool> isCardStatusFace;

	/// <summary>
	/// Set during the buy flip and shuffle, during the close flip and while a won pet waits to be
	/// shown. While it is set, picks, the hint and Close do nothing.
	/// </summary>
	private bool locker;

	/// <summary>
	/// Keeps the hint from restarting while its 1.6 s play is running.
	/// </summary>
	private bool fingerLocker;

	/// <summary>
	/// Picks left from the current purchase. It is 0 after Open and after the last pick, and
	/// step1_1 or step2_1 sets it to 1 or 3.
	/// </summary>
	private int canBuy;

	/// <summary>
	/// The shop atlas supplies the character and mount sprites; the main UI atlas supplies every
	/// other prize sprite, including the pet voucher and coins.
	/// </summary>
	public UIAtlas UIs_shop_CV;

	public UIAtlas UIs_Main_UI;

	/// <summary>
	/// Win popup opened by GetWin. The four widgets below are filled in OnClickChooseCard before it
	/// opens.
	/// </summary>
	public GameObject popup_get_cv;

	public UISprite graphic_s;

	public UISprite name_s;

	public UISprite title_s;

	public UILabel word_l;

	/// <summary>
	/// Per-slot trial label. Each reveal writes either the trial text or an empty string, so an
	/// earlier trial mark never lingers on a slot.
	/// </summary>
	public List<UILabel> itemTry;

	/// <summary>
	/// Assigned in Awake, so GetInstance returns null until this component has awakened; if several
	/// exist, the one that awoke last is returned.
	/// </summary>
	private static UIPopupDrawLottery instance;

	public static UIPopupDrawLottery GetInstance()
	{
		return UIPopupDrawLottery.instance;
	}

	private void Awake()
	{
		UIPopupDrawLottery.instance = this;
	}

	public void Open()
	{
		// One flag per card, true while the card face is showing. All eight start face up so the
		// first buy turns every card over.
		this.isCardStatusFace = new List<bool>
		{
			true,
			true,
			true,
			true,
			true,
			true,
			true,
			true
		};
		// With no picks, card taps can only trigger the hint until a purchase finishes its
		// shuffle.
		this.canBuy = 0;
		// Clearing here lets picks and Close work again, since DLClose leaves the locker set when
		// the popup hides.
		this.locker = false;
		this.finger1.gameObject.SetActive(false);
		this.finger2.gameObject.SetActive(false);
		// Stays until a purchase writes the pick count into it.
		this.lblTip.text = "抽奖有机会获得大量宝石,\n更有机会获得永久神兽坐骑!";
		this.viewerMoney.RefreshValues();
		this.viewerGold.RefreshValues();
		// Before any draw the eight slots preview sample prizes; slots 0 to 2 use the shop atlas,
		// the rest the main UI atlas.
		this.item[0].spriteName = "pet_07e_4";
		this.itemNumber[0].text = string.Empty;
		this.lblItemName[0].text = "麒麟";
		this.item[1].spriteName = "pet_22e_4";
		this.itemNumber[1].text = string.Empty;
		this.lblItemName[1].text = "神域天马";
		this.item[2].spriteName = "character_10_4";
		this.itemNumber[2].text = string.Empty;
		this.lblItemName[2].text = "龙卷风";
		this.item[3].spriteName = "goldx10";
		this.itemNumber[3].text = "+40";
		this.lblItemName[3].text = "红宝石";
		this.item[4].spriteName = "goldx10";
		this.itemNumber[4].text = "+20";
		this.lblItemName[4].text = "红宝石";
		this.item[5].spriteName = "money";
		this.itemNumber[5].text = "+8000";
		this.lblItemName[5].text = "金币";
		this.item[6].spriteName = "item_petx1";
		this.itemNumber[6].text = "+1";
		this.lblItemName[6].text = "召唤符";
		this.item[7].spriteName = "item_double_scorex1";
		this.itemNumber[7].text = "+4";
		this.lblItemName[7].text = "双倍得分";
		this.item[0].atlas = this.UIs_shop_CV;
		this.item[1].atlas = this.UIs_shop_CV;
		this.item[2].atlas = this.UIs_shop_CV;
		this.item[3].atlas = this.UIs_Main_UI;
		this.item[4].atlas = this.UIs_Main_UI;
		this.item[5].atlas = this.UIs_Main_UI;
		this.item[6].atlas = this.UIs_Main_UI;
		this.item[7].atlas = this.UIs_Main_UI;
		// Trial labels from an earlier session are cleared so the sample prizes show without them.
		for (int i = 0; i < this.itemTry.Count; i++)
		{
			this.itemTry[i].text = string.Empty;
		}
		// All card buttons are hidden and all faces shown, which matches the all-true face flags
		// set above.
		for (int i = 0; i < 8; i++)
		{
			this.btnCard[i].gameObject.SetActive(false);
			this.cardFace[i].SetActive(true);
		}
		// Each handler is removed before adding it, so calling Open again does not attach it
		// twice.
		UIEventListener.Get(this.btnBuy.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickBuy);
		UIEventListener.Get(this.btnBuy.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickBuy);
		UIEventListener.Get(this.btnBuyX5.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickBuyX5);
		UIEventListener.Get(this.btnBuyX5.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickBuyX5);
		UIEventListener.Get(this.btnClose.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickClose);
		UIEventListener.Get(this.btnClose.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickClose);
		for (int i = 0; i < 8; i++)
		{
			UIEventListener.Get(this.btnCard[i].gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickChooseCard);
			UIEventListener.Get(this.btnCard[i].gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickChooseCard);
		}
		for (int i = 0; i < 8; i++)
		{
			UIEventListener.Get(this.cardFace[i]).onClick -= new UIEventListener.VoidDelegate(this.OnClickChooseCardTip);
			UIEventListener.Get(this.cardFace[i]).onClick += new UIEventListener.VoidDelegate(this.OnClickChooseCardTip);
		}
	}

	private void OnClickBuy(GameObject go)
	{
		this.finger1.gameObject.SetActive(false);
		this.finger2.gameObject.SetActive(false);
		// Names are cleared before the balance check, so they disappear even when the purchase is
		// refused.
		for (int i = 0; i < 8; i++)
		{
			this.lblItemName[i].text = string.Empty;
		}
		// When the player is short, only the money-shop prompt opens; nothing is charged, locked
		// or animated.
		if (PlayerInfo.GetInstance().money < 5000)
		{
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.GetInstance().OnGoMoneyShop), false, 2, 0u, 0);
		}
		else
		{
			this.lblTip.text = "可以抽奖1次";
			PlayerInfo playerInfo = PlayerInfo.GetInstance();
			// Coin draw costs 5000 and gives one pick; the gem draw below costs 20 and gives
			// three. Buttons are disabled and locker set until step1_1/step2_1 finish, so a second
			// purchase or close cannot overlap the shuffle.
			playerInfo.money = (Xint)((int)playerInfo.money - 5000);
			this.viewerMoney.RefreshValues();
			UIManager.GetInstance().RefreshMyMoneyAndGold();
			// Analytics records this as a purchase of one "lottery_Gold300" worth 300.0; that
			// label and value differ from the 5000 coins charged above.
			TDGAItem.OnPurchase("lottery_Gold300", 1, 300.0);
			this.btnBuy.isEnabled = false;
			this.btnBuyX5.isEnabled = false;
			this.btnClose.isEnabled = false;
			this.locker = true;
			// Only cards flagged face up get the toBack clip. After Open all eight turn; after a
			// previous draw only the revealed ones do.
			for (int i = 0; i < 8; i++)
			{
				if (this.isCardStatusFace[i])
				{
					this.objCard[i].animation.clip = this.objCard[i].animation.GetClip("card_rotation_toBack");
					this.objCard[i].animation.Play();
				}
			}
			// Waits 0.3 s for face-up cards to turn to the back, then plays the shuffle, then 1.5
			// s later unlocks the picks.
			base.Invoke("step1_0", 0.3f);
		}
	}

	/// <summary>
	/// Second stage of the coin purchase: plays the shuffle on the card container and schedules the
	/// unlock.
	/// </summary>
	private void step1_0()
	{
		this.AllCard.animation.Play();
		base.Invoke("step1_1", 1.5f);
	}

	/// <summary>
	/// Sets the pick count by overwriting it. No pick is lost, because the buy buttons stay
	/// disabled until CalCanBuy runs after the previous purchase's last pick. Every card is then
	/// marked face down.
	/// </summary>
	private void step1_1()
	{
		this.locker = false;
		this.canBuy = 1;
		for (int i = 0; i < 8; i++)
		{
			this.isCardStatusFace[i] = false;
		}
	}

	private void OnClickBuyX5(GameObject go)
	{
		this.finger1.gameObject.SetActive(false);
		this.finger2.gameObject.SetActive(false);
		for (int i = 0; i < 8; i++)
		{
			this.lblItemName[i].text = string.Empty;
		}
		// Same refusal path as the coin draw, except that sendBuyNotEnoughGold(20) is called
		// before the gem-shop prompt opens.
		if (PlayerInfo.GetInstance().gold < 20)
		{
			UISystemPopup.GetInstance().sendBuyNotEnoughGold(20);
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.GetInstance().sendBuyMoney), false, 3, 0u, 0);
		}
		else
		{
			this.lblTip.text = "还可以抽奖3次";
			PlayerInfo playerInfo = PlayerInfo.GetInstance();
			// Gems are read as int, reduced and stored back as Xint; for example, 25 gems become
			// 5.
			playerInfo.gold = (Xint)((int)playerInfo.gold - 20);
			this.viewerGold.RefreshValues();
			UIManager.GetInstance().RefreshMyMoneyAndGold();
			// The gem draw saves immediately after charging; the coin draw does not save at
			// purchase time.
			PlayerInfo.GetInstance().SaveLocalDatas();
			TDGAItem.OnPurchase("lottery_Red3", 1, 3.0);
			this.btnBuy.isEnabled = false;
			this.btnBuyX5.isEnabled = false;
			this.btnClose.isEnabled = false;
			this.locker = true;
			for (int i = 0; i < 8; i++)
			{
				if (this.isCardStatusFace[i])
				{
					this.objCard[i].animation.clip = this.objCard[i].animation.GetClip("card_rotation_toBack");
					this.objCard[i].animation.Play();
				}
			}
			// Uses the same 0.3 s flip and 1.5 s shuffle timing as the coin draw, ending in
			// step2_1.
			base.Invoke("step2_0", 0.3f);
		}
	}

	private void step2_0()
	{
		this.AllCard.animation.Play();
		base.Invoke("step2_1", 1.5f);
	}

	/// <summary>
	/// Ends the gem purchase with three picks and all cards marked face down; the buttons stay
	/// disabled until the third pick schedules CalCanBuy.
	/// </summary>
	private void step2_1()
	{
		this.locker = false;
		this.canBuy = 3;
		for (int i = 0; i < 8; i++)
		{
			this.isCardStatusFace[i] = false;
		}
	}

	/// <summary>
	/// Runs for taps on visible faces, where no prize can be drawn.
	/// </summary>
	private void OnClickChooseCardTip(GameObject go)
	{
		if (!this.locker)
		{
			// Tapping a face-up card before buying plays the finger hint once; fingerLocker blocks
			// replays until fingerDisappear runs 1.6 s later.
			if (this.canBuy == 0 && this.btnBuy.isEnabled && !this.fingerLocker)
			{
				this.fingerLocker = true;
				this.finger1.Stop();
				this.finger2.Stop();
				this.finger1.gameObject.SetActive(true);
				this.finger2.gameObject.SetActive(true);
				this.finger1.Play(1.6f);
				this.finger2.Play(1.6f);
				base.Invoke("fingerDisappear", 1.6f);
			}
		}
	}

	private void OnClickChooseCard(GameObject go)
	{
		if (!this.locker)
		{
			// The clicked button's parent is the card. It supplies the animation for the busy
			// check and the flip, and the name that selects the slot below.
			GameObject card = go.transform.parent.gameObject;
			// A draw is taken only while draws remain and the clicked card is not mid-animation,
			// so double taps during a flip are ignored.
			if (this.canBuy > 0 && !card.animation.isPlaying)
			{
				// For example, a gem draw goes from 3 to 2 and the tip shows 2. On the third pick
				// the count reaches 0 and the tip is cleared.
				this.canBuy--;
				this.lblTip.text = string.Format("还可以抽奖{0}次", this.canBuy);
				if (this.canBuy == 0)
				{
					this.lblTip.text = string.Empty;
				}
				// When the last draw is used, the buy and close buttons come back after 1.8 s,
				// roughly when the flip and name reveal are done.
				if (this.canBuy <= 0)
				{
					base.Invoke("CalCanBuy", 1.8f);
				}
				string spriteName = string.Empty;
				string numberText = string.Empty;
				string itemName = string.Empty;
				string tryText = string.Empty;
				// roll is uniform over [0,100), so each band's width is its chance in percent;
				// e.g. 13.5 to 23.5 gives 3000 coins 10% of the time. Bands must stay contiguous
				// and end at exactly 100 or some rolls fall through with empty sprite, number and
				// name.
				float roll = UnityEngine.Random.Range(0f, 100f);
				// Worked example: a roll of 50.2 fails every earlier test and lands in 47.5 to
				// 57.5, giving five dashes. A roll of 2.0 enters the pet band.
				if (roll >= 0f && roll < 4f)
				{
					// A pet is granted and shown by GetRandomPet; the locker stays set so no other
					// card can be flipped until ShowPet clears it after its delay. If every pet is
					// already unlocked, or the purchase fails, 2500 coins are given instead.
					if (this.GetRandomPet())
					{
						spriteName = "item_petx1";
						numberText = "+1";
						itemName = "召唤符";
						this.locker = true;
					}
					else
					{
						spriteName = "money";
						numberText = "+2500";
						itemName = "金币";
						PlayerInfo playerInfo = PlayerInfo.GetInstance();
						playerInfo.money = (Xint)((int)playerInfo.money + 2500);
						this.viewerMoney.RefreshValues();
						UIManager.GetInstance().RefreshMyMoneyAndGold();
						PlayerInfo.GetInstance().SaveLocalDatas();
					}
				}
				else if (roll >= 4f && roll < 9f)
				{
					// In every item band, the second BuyItem argument equals the count shown on
					// the card, here 4.
					spriteName = "item_relayx1";
					numberText = "+4";
					itemName = "接力跑";
					PlayerInfo.GetInstance().BuyItem(3, 4, 0, 0);
				}
				else if (roll >= 9f && roll < 10f)
				{
					// Gem prizes are added straight to gold. They also refresh the main menu and
					// save at once; for example, a roll of 9.4 adds 20 gems.
					spriteName = "goldx10";
					numberText = "+20";
					itemName = "红宝石";
					PlayerInfo playerInfo = PlayerInfo.GetInstance();
					playerInfo.gold = (Xint)((int)playerInfo.gold + 20);
					this.viewerGold.RefreshValues();
					UIManager.GetInstance().RefreshMyMoneyAndGold();
					UIManager.GetInstance().RefreshMainMenu();
					PlayerInfo.GetInstance().SaveLocalDatas();
				}
				else if (roll >= 10f && roll < 10.5f)
				{
					spriteName = "goldx10";
					numberText = "+40";
					itemName = "红宝石";
					PlayerInfo playerInfo = PlayerInfo.GetInstance();
					playerInfo.gold = (Xint)((int)playerInfo.gold + 40);
					this.viewerGold.RefreshValues();
					UIManager.GetInstance().RefreshMyMoneyAndGold();
					UIManager.GetInstance().RefreshMainMenu();
					PlayerInfo.GetInstance().SaveLocalDatas();
				}
				else if (roll >= 10.5f && roll < 13.5f)
				{
					spriteName = "goldx10";
					numberText = "+10";
					itemName = "红宝石";
					PlayerInfo playerInfo = PlayerInfo.GetInstance();
					playerInfo.gold = (Xint)((int)playerInfo.gold + 10);
					this.viewerGold.RefreshValues();
					UIManager.GetInstance().RefreshMyMoneyAndGold();
					UIManager.GetInstance().RefreshMainMenu();
					PlayerInfo.GetInstance().SaveLocalDatas();
				}
				else if (roll >= 13.5f && roll < 23.5f)
				{
					// Coin prizes add to money, refresh the coin viewer and save; for example,
					// 1200 coins become 4200 on a roll of 15.
					spriteName = "money";
					numberText = "+3000";
					itemName = "金币";
					PlayerInfo playerInfo = PlayerInfo.GetInstance();
					playerInfo.money = (Xint)((int)playerInfo.money + 3000);
					this.viewerMoney.RefreshValues();
					UIManager.GetInstance().RefreshMyMoneyAndGold();
					PlayerInfo.GetInstance().SaveLocalDatas();
				}
				else if (roll >= 23.5f && roll < 26.5f)
				{
					spriteName = "money";
					numberText = "+8000";
					itemName = "金币";
					PlayerInfo playerInfo = PlayerInfo.GetInstance();
					playerInfo.money = (Xint)((int)playerInfo.money + 8000);
					this.viewerMoney.RefreshValues();
					UIManager.GetInstance().RefreshMyMoneyAndGold();
					PlayerInfo.GetInstance().SaveLocalDatas();
				}
				else if (roll >= 26.5f && roll < 36.5f)
				{
					spriteName = "item_sheildx1";
					numberText = "+5";
					itemName = "屏障";
					PlayerInfo.GetInstance().BuyItem(1, 5, 0, 0);
				}
				else if (roll >= 36.5f && roll < 47.5f)
				{
					spriteName = "item_lastsputx2";
					numberText = "+2";
					itemName = "最后冲刺";
					PlayerInfo.GetInstance().BuyItem(2, 2, 0, 0);
				}
				else if (roll >= 47.5f && roll < 57.5f)
				{
					spriteName = "item_dashx3";
					numberText = "+5";
					itemName = "开始猛冲";
					PlayerInfo.GetInstance().BuyItem(0, 5, 0, 0);
				}
				else if (roll >= 57.5f && roll < 63.5f)
				{
					spriteName = "item_super_dashx1";
					numberText = "+5";
					itemName = "超级猛冲";
					// BuyLockyPotionItemRhino is passed only a count and a flag, so each of these
					// bands sets reserveluckyPotion before the call.
					PlayerInfo.GetInstance().reserveluckyPotion = "LP001";
					PlayerInfo.GetInstance().BuyLockyPotionItemRhino(5, false);
				}
				else if (roll >= 63.5f && roll < 68.5f)
				{
					spriteName = "item_super_lastsputx1";
					numberText = "+5";
					itemName = "超级冲刺";
					PlayerInfo.GetInstance().reserveluckyPotion = "LP012";
					PlayerInfo.GetInstance().BuyLockyPotionItemRhino(5, false);
				}
				else if (roll >= 68.5f && roll < 73.5f)
				{
					// This band and the next give the same two super relays, so together they
					// cover 68.5 to 78.5, a 10% chance.
					spriteName = "item_super_relayx1";
					numberText = "+2";
					itemName = "超级接力";
					PlayerInfo.GetInstance().reserveluckyPotion = "LP021";
					PlayerInfo.GetInstance().BuyLockyPotionItemRhino(2, false);
				}
				else if (roll >= 73.5f && roll < 78.5f)
				{
					spriteName = "item_super_relayx1";
					numberText = "+2";
					itemName = "超级接力";
					PlayerInfo.GetInstance().reserveluckyPotion = "LP021";
					PlayerInfo.GetInstance().BuyLockyPotionItemRhino(2, false);
				}
				else if (roll >= 78.5f && roll < 82.5f)
				{
					// This band and the next give the same double score, so together they cover
					// 78.5 to 86.75, an 8.25% chance.
					spriteName = "item_double_scorex1";
					numberText = "+2";
					itemName = "双倍得分";
					PlayerInfo.GetInstance().reserveluckyPotion = "DoubleScore";
					PlayerInfo.GetInstance().BuyLockyPotionItemRhino(2, false);
				}
				else if (roll >= 82.5f && roll < 86.75f)
				{
					spriteName = "item_double_scorex1";
					numberText = "+2";
					itemName = "双倍得分";
					PlayerInfo.GetInstance().reserveluckyPotion = "DoubleScore";
					PlayerInfo.GetInstance().BuyLockyPotionItemRhino(2, false);
				}
				else if (roll >= 86.75f && roll < 91.75f)
				{
					spriteName = "money";
					numberText = "+5000";
					itemName = "金币";
					PlayerInfo playerInfo = PlayerInfo.GetInstance();
					playerInfo.money = (Xint)((int)playerInfo.money + 5000);
					this.viewerMoney.RefreshValues();
					UIManager.GetInstance().RefreshMyMoneyAndGold();
					PlayerInfo.GetInstance().SaveLocalDatas();
				}
				else if (roll >= 91.75f && roll < 96.75f)
				{
					spriteName = "item_relayx1";
					numberText = "+2";
					itemName = "接力跑";
					// The relay prize appears twice: +4 in the 4 to 9 band and +2 here.
					PlayerInfo.GetInstance().BuyItem(3, 2, 0, 0);
				}
				else if (roll >= 96.75f && roll < 96.95f)
				{
					// Trial and permanent character or mount rewards depend on TryOut checks; when
					// a check returns false the card shows coins instead, 8000 for a trial band
					// and 10000 for a permanent band. In those fallbacks the coins are only
					// displayed here; no balance is changed in this method.
					if (TryOut.GetInstance().CharIsCheckedTemp("CHAR10"))
					{
						spriteName = "character_10_4";
						numberText = string.Empty;
						tryText = "试用";
						itemName = "龙卷风";
					}
					else
					{
						spriteName = "money";
						numberText = "+8000";
						itemName = "金币";
					}
				}
				else if (roll >= 96.95f && roll < 96.96f)
				{
					// On success, the card shows the permanent sprite and no count or trial text,
					// and the win popup follows.
					if (TryOut.GetInstance().CharIsCheckedForever("CHAR10"))
					{
						spriteName = "character_10_1";
						numberText = string.Empty;
						itemName = "龙卷风";
						// The win popup waits 1.8 s so the card flip to the face finishes first;
						// its sprites and text are filled right away so they are ready when it
						// opens.
						base.Invoke("GetWin", 1.8f);
						this.graphic_s.spriteName = "character_10_1";
						this.name_s.spriteName = "font_characterName_10";
						this.title_s.spriteName = "Character_ad";
						this.word_l.text = "恭喜你获得酷炫角色龙卷风";
					}
					else
					{
						spriteName = "money";
						numberText = "+10000";
						itemName = "金币";
					}
				}
				else if (roll >= 96.96f && roll < 97.16f)
				{
					if (TryOut.GetInstance().CharIsCheckedTemp("CHAR9"))
					{
						spriteName = "character_09_4";
						numberText = string.Empty;
						tryText = "试用";
						itemName = "花木兰";
					}
					else
					{
						spriteName = "money";
						numberText = "+8000";
						itemName = "金币";
					}
				}
				else if (roll >= 97.16f && roll < 97.17f)
				{
					if (TryOut.GetInstance().CharIsCheckedForever("CHAR9"))
					{
						spriteName = "character_09_1";
						numberText = string.Empty;
						itemName = "花木兰";
						base.Invoke("GetWin", 1.8f);
						this.graphic_s.spriteName = "character_09_1";
						this.name_s.spriteName = "font_characterName_09";
						this.title_s.spriteName = "Character_ad";
						this.word_l.text = "恭喜你获得酷炫角色花木兰";
					}
					else
					{
						spriteName = "money";
						numberText = "+10000";
						itemName = "金币";
					}
				}
				else if (roll >= 97.17f && roll < 97.67f)
				{
					if (TryOut.GetInstance().CharIsCheckedTemp("CHAR11"))
					{
						spriteName = "character_03_4";
						numberText = string.Empty;
						tryText = "试用";
						itemName = "花仙子";
					}
					else
					{
						spriteName = "money";
						numberText = "+8000";
						itemName = "金币";
					}
				}
				else if (roll >= 97.67f && roll < 97.77f)
				{
					if (TryOut.GetInstance().CharIsCheckedForever("CHAR11"))
					{
						spriteName = "character_03_1";
						numberText = string.Empty;
						itemName = "花仙子";
						base.Invoke("GetWin", 1.8f);
						this.graphic_s.spriteName = "character_03_1";
						this.name_s.spriteName = "font_characterName_11";
						this.title_s.spriteName = "Character_ad";
						this.word_l.text = "恭喜你获得酷炫角色花仙子";
					}
					else
					{
						spriteName = "money";
						numberText = "+10000";
						itemName = "金币";
					}
				}
				else if (roll >= 97.77f && roll < 98.27f)
				{
					if (TryOut.GetInstance().CharIsCheckedTemp("CHAR5"))
					{
						spriteName = "character_05_4";
						numberText = string.Empty;
						tryText = "试用";
						itemName = "卢克";
					}
					else
					{
						spriteName = "money";
						numberText = "+8000";
						itemName = "金币";
					}
				}
				else if (roll >= 98.27f && roll < 98.37f)
				{
					if (TryOut.GetInstance().CharIsCheckedForever("CHAR5"))
					{
						spriteName = "character_05_1";
						numberText = string.Empty;
						itemName = "卢克";
						base.Invoke("GetWin", 1.8f);
						this.graphic_s.spriteName = "character_05_1";
						this.name_s.spriteName = "font_characterName_05";
						this.title_s.spriteName = "Character_ad";
						this.word_l.text = "恭喜你获得酷炫角色卢克";
					}
					else
					{
						spriteName = "money";
						numberText = "+10000";
						itemName = "金币";
					}
				}
				else if (roll >= 98.37f && roll < 98.57f)
				{
					// Mount bands follow the same trial-then-permanent pattern as the character
					// bands, using the vehicle checks with RIDE ids in place of the CHAR ids.
					if (TryOut.GetInstance().VehicleIsCheckedTemp("RIDE7"))
					{
						spriteName = "pet_07e_4";
						numberText = string.Empty;
						tryText = "试用";
						itemName = "麒麟";
					}
					else
					{
						spriteName = "money";
						numberText = "+8000";
						itemName = "金币";
					}
				}
				else if (roll >= 98.57f && roll < 98.58f)
				{
					if (TryOut.GetInstance().VehicleIsCheckedForever("RIDE7"))
					{
						spriteName = "pet_07_1";
						numberText = string.Empty;
						itemName = "麒麟";
						base.Invoke("GetWin", 1.8f);
						this.graphic_s.spriteName = "pet_07_1";
						this.name_s.spriteName = "font_petName_07";
						this.title_s.spriteName = "Vehicle_ad";
						this.word_l.text = "恭喜你获得传奇神兽麒麟";
					}
					else
					{
						spriteName = "money";
						numberText = "+10000";
						itemName = "金币";
					}
				}
				else if (roll >= 98.58f && roll < 98.98f)
				{
					if (TryOut.GetInstance().VehicleIsCheckedTemp("RIDE22"))
					{
						spriteName = "pet_22e_4";
						numberText = string.Empty;
						tryText = "试用";
						itemName = "神域天马";
					}
					else
					{
						spriteName = "money";
						numberText = "+8000";
						itemName = "金币";
					}
				}
				else if (roll >= 98.98f && roll < 99.08f)
				{
					if (TryOut.GetInstance().VehicleIsCheckedForever("RIDE22"))
					{
						spriteName = "pet_22_1";
						numberText = string.Empty;
						itemName = "神域天马";
						base.Invoke("GetWin", 1.8f);
						this.graphic_s.spriteName = "pet_22_1";
						this.name_s.spriteName = "font_petName_22";
						this.title_s.spriteName = "Vehicle_ad";
						this.word_l.text = "恭喜你获得传奇神兽神域天马";
					}
					else
					{
						spriteName = "money";
						numberText = "+10000";
						itemName = "金币";
					}
				}
				else if (roll >= 99.08f && roll < 99.38f)
				{
					if (TryOut.GetInstance().VehicleIsCheckedTemp("RIDE6"))
					{
						spriteName = "pet_06e_4";
						numberText = string.Empty;
						tryText = "试用";
						itemName = "红龙";
					}
					else
					{
						spriteName = "money";
						numberText = "+8000";
						itemName = "金币";
					}
				}
				else if (roll >= 99.38f && roll < 99.48f)
				{
					if (TryOut.GetInstance().VehicleIsCheckedForever("RIDE6"))
					{
						spriteName = "pet_06_1";
						numberText = string.Empty;
						itemName = "红龙";
						base.Invoke("GetWin", 1.8f);
						this.graphic_s.spriteName = "pet_06_1";
						this.name_s.spriteName = "font_petName_06";
						this.title_s.spriteName = "Vehicle_ad";
						this.word_l.text = "恭喜你获得传奇神兽红龙";
					}
					else
					{
						spriteName = "money";
						numberText = "+10000";
						itemName = "金币";
					}
				}
				else if (roll >= 99.48f && roll < 99.98f)
				{
					if (TryOut.GetInstance().VehicleIsCheckedTemp("RIDE4"))
					{
						spriteName = "pet_03e_4";
						numberText = string.Empty;
						tryText = "试用";
						itemName = "白虎";
					}
					else
					{
						spriteName = "money";
						numberText = "+8000";
						itemName = "金币";
					}
				}
				else if (roll >= 99.98f && roll < 100f)
				{
					if (TryOut.GetInstance().VehicleIsCheckedForever("RIDE4"))
					{
						spriteName = "pet_03_1";
						numberText = string.Empty;
						itemName = "白虎";
						base.Invoke("GetWin", 1.8f);
						this.graphic_s.spriteName = "pet_03_1";
						this.name_s.spriteName = "font_petName_04";
						this.title_s.spriteName = "Vehicle_ad";
						this.word_l.text = "恭喜你获得传奇神兽白虎";
					}
					else
					{
						spriteName = "money";
						numberText = "+10000";
						itemName = "金币";
					}
				}
				// If no card name matches, the pick is already spent and the prize is already
				// credited, but no slot changes. The flip below still plays.
				string cardName;
				// The card is found by its GameObject.ToString() text, which Unity formats as
				// "name (UnityEngine.GameObject)". Renaming a card object in the scene makes its
				// click consume a draw without updating any slot.
				if ((cardName = card.ToString()) != null)
				{
					if (!(cardName == "card1 (UnityEngine.GameObject)"))
					{
						if (!(cardName == "card2 (UnityEngine.GameObject)"))
						{
							if (!(cardName == "card3 (UnityEngine.GameObject)"))
							{
								if (!(cardName == "card4 (UnityEngine.GameObject)"))
								{
									if (!(cardName == "card5 (UnityEngine.GameObject)"))
									{
										if (!(cardName == "card6 (UnityEngine.GameObject)"))
										{
											if (!(cardName == "card7 (UnityEngine.GameObject)"))
											{
												if (cardName == "card8 (UnityEngine.GameObject)")
												{
													// Uses the shop atlas only when the roll is at or
													// above 96.75, where the character and mount bands
													// start, and the reward is not coins.
													if (roll >= 96.75f && spriteName != "money")
													{
														this.item[7].atlas = this.UIs_shop_CV;
													}
													else
													{
														this.item[7].atlas = this.UIs_Main_UI;
													}
													// Marks this card face up, so the next purchase or
													// close flips it back.
													this.isCardStatusFace[7] = true;
													this.item[7].spriteName = spriteName;
													this.itemNumber[7].text = numberText;
													this.itemTry[7].text = tryText;
													// The sprite, count and trial text are set at once
													// and are hidden until the flip shows them. The name
													// comes from the coroutine 1.2 s later.
													base.StartCoroutine(this.setLblItemName(7, itemName));
												}
											}
											else
											{
												if (roll >= 96.75f && spriteName != "money")
												{
													this.item[6].atlas = this.UIs_shop_CV;
												}
												else
												{
													this.item[6].atlas = this.UIs_Main_UI;
												}
												this.isCardStatusFace[6] = true;
												this.item[6].spriteName = spriteName;
												this.itemNumber[6].text = numberText;
												this.itemTry[6].text = tryText;
												base.StartCoroutine(this.setLblItemName(6, itemName));
											}
										}
										else
										{
											if (roll >= 96.75f && spriteName != "money")
											{
												this.item[5].atlas = this.UIs_shop_CV;
											}
											else
											{
												this.item[5].atlas = this.UIs_Main_UI;
											}
											this.isCardStatusFace[5] = true;
											this.item[5].spriteName = spriteName;
											this.itemNumber[5].text = numberText;
											this.itemTry[5].text = tryText;
											base.StartCoroutine(this.setLblItemName(5, itemName));
										}
									}
									else
									{
										if (roll >= 96.75f && spriteName != "money")
										{
											this.item[4].atlas = this.UIs_shop_CV;
										}
										else
										{
											this.item[4].atlas = this.UIs_Main_UI;
										}
										this.isCardStatusFace[4] = true;
										this.item[4].spriteName = spriteName;
										this.itemNumber[4].text = numberText;
										this.itemTry[4].text = tryText;
										base.StartCoroutine(this.setLblItemName(4, itemName));
									}
								}
								else
								{
									if (roll >= 96.75f && spriteName != "money")
									{
										this.item[3].atlas = this.UIs_shop_CV;
									}
									else
									{
										this.item[3].atlas = this.UIs_Main_UI;
									}
									this.isCardStatusFace[3] = true;
									this.item[3].spriteName = spriteName;
									this.itemNumber[3].text = numberText;
									this.itemTry[3].text = tryText;
									base.StartCoroutine(this.setLblItemName(3, itemName));
								}
							}
							else
							{
								if (roll >= 96.75f && spriteName != "money")
								{
									this.item[2].atlas = this.UIs_shop_CV;
								}
								else
								{
									this.item[2].atlas = this.UIs_Main_UI;
								}
								this.isCardStatusFace[2] = true;
								this.item[2].spriteName = spriteName;
								this.itemNumber[2].text = numberText;
								this.itemTry[2].text = tryText;
								base.StartCoroutine(this.setLblItemName(2, itemName));
							}
						}
						else
						{
							if (roll >= 96.75f && spriteName != "money")
							{
								this.item[1].atlas = this.UIs_shop_CV;
							}
							else
							{
								this.item[1].atlas = this.UIs_Main_UI;
							}
							this.isCardStatusFace[1] = true;
							this.item[1].spriteName = spriteName;
							this.itemNumber[1].text = numberText;
							this.itemTry[1].text = tryText;
							base.StartCoroutine(this.setLblItemName(1, itemName));
						}
					}
					else
					{
						// Slot 0 is written only when the name matches card1; the same pattern
						// repeats for every card and its slot.
						if (roll >= 96.75f && spriteName != "money")
						{
							this.item[0].atlas = this.UIs_shop_CV;
						}
						else
						{
							this.item[0].atlas = this.UIs_Main_UI;
						}
						this.isCardStatusFace[0] = true;
						this.item[0].spriteName = spriteName;
						this.itemNumber[0].text = numberText;
						this.itemTry[0].text = tryText;
						base.StartCoroutine(this.setLblItemName(0, itemName));
					}
				}
				// The flip starts after the slot is filled, so the face never shows the previous
				// prize. card.gameObject is the same object as card.
				card.animation.clip = card.gameObject.animation.GetClip("card_rotation_toFace");
				card.animation.Play();
			}
			// After the last pick, the hint is shown again to point back at the buy buttons.
			if (this.canBuy == 0 && this.btnBuy.isEnabled && !this.fingerLocker)
			{
				this.fingerLocker = true;
				this.finger1.Stop();
				this.finger2.Stop();
				this.finger1.gameObject.SetActive(true);
				this.finger2.gameObject.SetActive(true);
				this.finger1.Play(1.6f);
				this.finger2.Play(1.6f);
				base.Invoke("fingerDisappear", 1.6f);
			}
		}
	}

	/// <summary>
	/// Invoked 1.8 s after a permanent character or mount win; the widgets it shows were filled
	/// when the roll was resolved.
	/// </summary>
	private void GetWin()
	{
		this.popup_get_cv.SetActive(true);
	}

	/// <summary>
	/// Ends the hint: hides both sprites and clears fingerLocker so a later tap can play it again.
	/// </summary>
	private void fingerDisappear()
	{
		this.finger1.gameObject.SetActive(false);
		this.finger2.gameObject.SetActive(false);
		this.fingerLocker = false;
	}

	/// <summary>
	/// Started once per revealed card. Several can run at the same time, each writing only its own
	/// slot index.
	/// </summary>
	private IEnumerator setLblItemName(int i, string lblName)
	{
		// The name appears 1.2 s after the pick, timed with the card flip; the sound plays only
		// for the names listed.
		yield return new WaitForSeconds(1.2f);
		this.lblItemName[i].text = lblName;
		if (lblName == "双倍得分" || lblName == "超级接力" || lblName == "超级冲刺" || lblName == "超级猛冲" || lblName == "红宝石" || lblName == "召唤符")
		{
			SoundManager.GetInstance().lotteryGet_superItem.PlaySound();
		}
	}

	/// <summary>
	/// The only method in this class that re-enables the three buttons. It runs 1.8 s after the
	/// last pick of a purchase.
	/// </summary>
	private void CalCanBuy()
	{
		this.btnBuy.isEnabled = true;
		this.btnBuyX5.isEnabled = true;
		this.btnClose.isEnabled = true;
	}

	/// <summary>
	/// Close button handler. Close is also public, so outside callers pass through the same locker
	/// and button checks.
	/// </summary>
	private void OnClickClose(GameObject go)
	{
		this.Close();
	}

	/// <summary>
	/// Names are cleared before the guard, so they vanish even when the close is refused.
	/// </summary>
	public void Close()
	{
		this.finger1.gameObject.SetActive(false);
		this.finger2.gameObject.SetActive(false);
		for (int i = 0; i < 8; i++)
		{
			this.lblItemName[i].text = string.Empty;
		}
		// Close is ignored while an animation or pet reveal holds the locker or while the close
		// button is disabled, so the popup cannot be hidden mid-draw.
		if (!this.locker && this.btnClose.isEnabled)
		{
			// The locker blocks picks and a second close during the 0.3 s flip. It stays set after
			// the popup hides, until Open clears it.
			this.locker = true;
			for (int i = 0; i < 8; i++)
			{
				if (this.isCardStatusFace[i])
				{
					this.objCard[i].animation.clip = this.objCard[i].animation.GetClip("card_rotation_toBack");
					this.objCard[i].animation.Play();
				}
			}
			base.Invoke("DLClose", 0.3f);
		}
	}

	/// <summary>
	/// Second stage of closing. It marks every card face down, hides the popup, then refreshes the
	/// main money display and the shop slot counts to match the prizes granted.
	/// </summary>
	private void DLClose()
	{
		for (int i = 0; i < 8; i++)
		{
			// Every card is marked face down before hiding, but Open resets them all to face up on
			// the next opening.
			this.isCardStatusFace[i] = false;
		}
		base.gameObject.SetActive(false);
		UIManager.GetInstance().RefreshMyMoneyAndGold();
		UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(true);
	}

	/// <summary>
	/// Grants one not-yet-unlocked pet and starts ShowPet, returning true only when a purchase
	/// succeeds. Both pools are rebuilt on every call from the current unlock state.
	/// </summary>
	private bool GetRandomPet()
	{
		// Range(0, 100) on ints returns 0 to 99, so roll <= 70 picks the normal pool first 71
		// times in 100 and the rare pool first the other 29. Each branch falls back to the other
		// pool when its own is empty, and returns false when both are.
		int roll = UnityEngine.Random.Range(0, 100);
		bool result = false;
		// Only pets the player has not unlocked go into the candidate lists, so a draw never gives
		// a pet already owned.
		List<string> normalPets = new List<string>();
		// strPetList entries are '|' separated id lists; index 3 feeds the normal pool and index 2
		// the rare pool.
		string[] normalIds = ShopDatas.GetInstance().strPetList[3].Split(new char[]
		{
			'|'
		});
		for (int i = 0; i < normalIds.Length; i++)
		{
			if (!PlayerInfo.GetInstance().IsPetUnlock(normalIds[i]))
			{
				normalPets.Add(normalIds[i]);
			}
		}
		List<string> rarePets = new List<string>();
		string[] rareIds = ShopDatas.GetInstance().strPetList[2].Split(new char[]
		{
			'|'
		});
		for (int i = 0; i < rareIds.Length; i++)
		{
			if (!PlayerInfo.GetInstance().IsPetUnlock(rareIds[i]))
			{
				rarePets.Add(rareIds[i]);
			}
		}
		// For example, a roll of 70 tries the normal pool first, and a roll of 71 tries the rare
		// pool first.
		if (roll <= 70)
		{
			int index = 0;
			if (normalPets.Count > 0)
			{
				// Each remaining candidate has the same chance. With three pets left, each is
				// picked with probability 1/3.
				index = UnityEngine.Random.Range(0, normalPets.Count);
				string petId = normalPets[index];
				// On success, ShowPet is started, the pet popup's currency display and all other
				// information are refreshed, and the game saves before returning true.
				result = PlayerInfo.GetInstance().BuyNormalPet(petId, 0);
				if (result)
				{
					string[] petIds = new string[]
					{
						petId
					};
					base.StartCoroutine(this.ShowPet(petIds));
					UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
					UIManager.GetInstance().RefreshAllInformations(true);
					PlayerInfo.GetInstance().SaveLocalDatas();
					return true;
				}
				// A failed purchase returns false at once without trying the rare pool; the caller
				// then credits 2500 coins.
				Debug.Log("BUG!!! can't buy normal pet!!");
				return false;
			}
			else
			{
				if (rarePets.Count > 0)
				{
					index = UnityEngine.Random.Range(0, rarePets.Count);
					string petId = rarePets[index];
					result = PlayerInfo.GetInstance().BuyRarePet(petId, 0);
					if (result)
					{
						string[] petIds = new string[]
						{
							petId
						};
						base.StartCoroutine(this.ShowPet(petIds));
						UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
						UIManager.GetInstance().RefreshAllInformations(true);
						PlayerInfo.GetInstance().SaveLocalDatas();
						return true;
					}
					Debug.Log("BUG!!! can't buy rare pet!!");
					return false;
				}
				else
				{
					// Both pools are empty, so every pet is already unlocked; the caller gives
					// coins instead.
					return false;
				}
			}
		}
		else
		{
			// This branch mirrors the one above with the pools in the opposite order: rare first,
			// then normal when no rare pet remains.
			int index = 0;
			if (rarePets.Count > 0)
			{
				index = UnityEngine.Random.Range(0, rarePets.Count);
				string petId = rarePets[index];
				result = PlayerInfo.GetInstance().BuyRarePet(petId, 0);
				if (result)
				{
					string[] petIds = new string[]
					{
						petId
					};
					base.StartCoroutine(this.ShowPet(petIds));
					UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
					UIManager.GetInstance().RefreshAllInformations(true);
					PlayerInfo.GetInstance().SaveLocalDatas();
					return true;
				}
				Debug.Log("BUG!!! can't buy rare pet!!");
				return false;
			}
			else
			{
				if (normalPets.Count > 0)
				{
					index = UnityEngine.Random.Range(0, normalPets.Count);
					string petId = normalPets[index];
					result = PlayerInfo.GetInstance().BuyNormalPet(petId, 0);
					if (result)
					{
						string[] petIds = new string[]
						{
							petId
						};
						base.StartCoroutine(this.ShowPet(petIds));
						UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
						UIManager.GetInstance().RefreshAllInformations(true);
						PlayerInfo.GetInstance().SaveLocalDatas();
						return true;
					}
					Debug.Log("BUG!!! can't buy normal pet!!");
					return false;
				}
				else
				{
					return false;
				}
			}
		}
	}

	/// <summary>
	/// Receives a one-element array holding the won pet's id, built by GetRandomPet.
	/// </summary>
	private IEnumerator ShowPet(string[] tmpPetIds)
	{
		// Waits 1.6 s so the card flip shows before the pet detail opens; only then is the locker
		// released for further picks.
		yield return new WaitForSeconds(1.6f);
		this.locker = false;
		// The summon flag is cleared before the detail opens; the detail itself is opened through
		// UIManager's popupChangePet reference.
		this.popupChangePet.isBestPetSummon = false;
		UIManager.GetInstance().popupChangePet.OpenDetail(tmpPetIds, true);
		yield break;
	}
}
