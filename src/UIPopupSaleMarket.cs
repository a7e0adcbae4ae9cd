/*
 * Shows one promotion offer and turns a buy click into a purchase request. Open checks
 * promotionPopupData, fills the labels, then shows either a downloaded banner (when priceText is
 * an http address) or an icon or slot chosen by productType, and wires both buttons. OnClickBuy
 * either asks for confirmation through UISystemPopup or calls OnBuyPromotionItem directly. That
 * method checks the player's balance, sends the matching NetworkManager request and closes. Close
 * nulls promotionPopupData, the only state these methods share, so it must be set again before
 * each Open.
 */
using UnityEngine;

/// <summary>
/// Promotion popup for one discounted product; set promotionPopupData before calling Open.
/// </summary>
public class UIPopupSaleMarket : MonoBehaviour
{
	/// <summary>
	/// Click handlers for both buttons are attached in Open.
	/// </summary>
	public UIButton	btnClose;
	public UIButton	btnBuy;

	public UILabel	lblTitle;
	public UILabel	lblText;
	public UILabel	lblBefore;
	public UILabel	lblAfter;
	public UILabel	lblEndTime;
	public UISprite	pnlIcon;
	/// <summary>
	/// Shown only for RIDE and RIDEEV offers; characterSlot is shown only for CHAR.
	/// </summary>
	public VehicleSlot		vehicleSlot;
	public CharacterSlot	characterSlot;
	public GameObject 		pnlSaleTextsRoot;
	public AdvertisementImageDownLoader image;							// 공지 팝업 image 다운로드
	
	/// <summary>
	/// Read by Open, OnClickBuy and OnBuyPromotionItem. Its options map supplies DESCRIPTION,
	/// DUETIME, PRICETYPE, PRICEVALUE and PURCHASE_SETITEM.
	/// </summary>
	public P_PromotionPopup promotionPopupData;

	public void Open()
	{
		// Open without data closes immediately, so the popup never shows empty.
		if(this.promotionPopupData == null)
		{
			// Close also deactivates the GameObject, so a popup still visible from an earlier
			// showing is hidden as well.
			this.Close();
			return;
		}
		
		// Any product type outside this list is not shown at all.
		if(this.promotionPopupData.productType != "GOLD" 
			&& this.promotionPopupData.productType != "MONEY"
			&& this.promotionPopupData.productType != "LIFE"
			&& this.promotionPopupData.productType != "RIDE"
			&& this.promotionPopupData.productType != "RIDEEV"
			&& this.promotionPopupData.productType != "CHAR"
			&& this.promotionPopupData.productType != "SETITEM" )
		{
			this.Close();
			return;
		}

		// Activation comes only after both checks pass, so rejected data never makes the popup
		// visible.
		this.gameObject.SetActive(true);

		// All four visual holders start hidden, so a reused popup shows only the one picked below.
		this.pnlIcon.gameObject.SetActive(false);
		this.vehicleSlot.gameObject.SetActive(false);
		this.characterSlot.gameObject.SetActive(false);
		this.image.gameObject.SetActive(false);

		this.lblTitle.text	= this.promotionPopupData.title;
		this.lblText.text	= this.promotionPopupData.text;

		// DESCRIPTION is checked with ContainsKey first, like DUETIME below.
		if(this.promotionPopupData.options.ContainsKey("DESCRIPTION") && this.promotionPopupData.options["DESCRIPTION"] != null)
		{
			this.lblBefore.text	= this.promotionPopupData.options["DESCRIPTION"];
			// The price text is shown only next to a description; with no description, both labels
			// are blank.
			this.lblAfter.text 	= this.promotionPopupData.priceText;
		}
		else
		{
			this.lblBefore.text	= string.Empty;
			this.lblAfter.text 	= string.Empty;
		}

		if(this.promotionPopupData.options.ContainsKey("DUETIME") && this.promotionPopupData.options["DUETIME"] != null)
		{
			// The due time is shown exactly as the string arrives, with no date formatting.
			this.lblEndTime.text 	= this.promotionPopupData.options["DUETIME"];
		}
		else
		{
			this.lblEndTime.text 	= string.Empty;
		}


		if(!string.IsNullOrEmpty(this.promotionPopupData.priceText) && this.promotionPopupData.priceText.StartsWith("http://", System.StringComparison.Ordinal))
		{
			this.image.gameObject.SetActive(true);
			this.image.init(this.promotionPopupData.priceText);

			// The image is downloaded at width 410 and displayed at 410 by 220.
			this.image.down(this.promotionPopupData.priceText, 410);
			this.image.SetSize(410,220);

			// With a banner, every label is cleared, including the title and text set above, so
			// only the image remains.
			this.lblTitle.text	= string.Empty;
			this.lblText.text	= string.Empty;
			this.lblBefore.text	= string.Empty;
			this.lblAfter.text 	= string.Empty;
			this.lblEndTime.text 	= string.Empty;
		}
		else
		{
			// The text block is reset to x 0 each time, since SETITEM shifts it to -43 and the
			// popup is reused.
			this.pnlSaleTextsRoot.transform.localPosition = new Vector3(0, this.pnlSaleTextsRoot.transform.localPosition.y, this.pnlSaleTextsRoot.transform.localPosition.z);
			// SETITEM shows no icon or slot; only its text block moves.
			switch(this.promotionPopupData.productType)
			{
			case "SETITEM": 
				this.pnlSaleTextsRoot.transform.localPosition = new Vector3(-43, this.pnlSaleTextsRoot.transform.localPosition.y, this.pnlSaleTextsRoot.transform.localPosition.z);
				break;
			case "GOLD" :
				this.pnlIcon.gameObject.SetActive(true);
				// Sprite names differ from type names: GOLD shows the ruby icon, MONEY the gold
				// icon, LIFE the shoes icon.
				this.pnlIcon.spriteName	= "ruby";
				break;
			case "MONEY" :
				this.pnlIcon.gameObject.SetActive(true);
				this.pnlIcon.spriteName	= "gold";
				break;		
			case "LIFE" :
				this.pnlIcon.gameObject.SetActive(true);
				this.pnlIcon.spriteName	= "shoes";
				break;		
			case "RIDE" :
			case "RIDEEV" :
				this.vehicleSlot.gameObject.SetActive(true);
				// A vehicle icon may carry a level after '_', e.g. "code_2" gives icon "code" at
				// level 2; the suffix must be an integer.
				string[] vehicleIcon = promotionPopupData.icon.Split('_');
				// Without '_', Split returns one part and no level is passed. With '_', only the
				// first two parts are used.
				if(vehicleIcon.Length == 1)
					this.vehicleSlot.RefreshIcon(vehicleIcon[0]);
				else
					this.vehicleSlot.RefreshIcon(vehicleIcon[0], int.Parse(vehicleIcon[1]));
				break;
			case "CHAR" :
				this.characterSlot.gameObject.SetActive(true);
				this.characterSlot.RefreshIcon(this.promotionPopupData.icon);
				break;		
			}
		}		

		// Removing before adding keeps one handler per button even though Open runs many times.
		UIEventListener.Get(this.btnClose.gameObject).onClick	-= this.OnClickClose;
		UIEventListener.Get(this.btnClose.gameObject).onClick	+= this.OnClickClose;

		UIEventListener.Get(this.btnBuy.gameObject).onClick	-= this.OnClickBuy;
		UIEventListener.Get(this.btnBuy.gameObject).onClick	+= this.OnClickBuy;
	}

	/// <summary>
	/// With null data or null options, the click does nothing. On OK, the confirmation popup calls
	/// OnBuyPromotionItem.
	/// </summary>
	public void OnClickBuy(GameObject go)
	{
		// PRICETYPE GOLD or MONEY asks for confirmation first; any other price type buys straight
		// away.
		if(this.promotionPopupData	!= null && this.promotionPopupData.options != null)
		{
			if(this.promotionPopupData.options.ContainsKey("PRICETYPE") && this.promotionPopupData.options["PRICETYPE"] == "GOLD")
			{
				// The PRICEVALUE string is joined to the currency word before formatting. For
				// example, "500" becomes "500" followed by TextDatas.GOLD inside
				// POPUP_BUY_EVENTGOODS.
				UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_BUY_EVENTGOODS, this.promotionPopupData.options["PRICEVALUE"] + TextDatas.GOLD), "ok_cancel", this.OnBuyPromotionItem);
			}
			else if(this.promotionPopupData.options.ContainsKey("PRICETYPE") && this.promotionPopupData.options["PRICETYPE"] == "MONEY")
			{
				UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_BUY_EVENTGOODS, this.promotionPopupData.options["PRICEVALUE"] + TextDatas.MONEY), "ok_cancel", this.OnBuyPromotionItem);
			}
			else
			{
				this.OnBuyPromotionItem();
			}
		}
	}

	/// <summary>
	/// Picks the request by productType. Every branch that sends a request also closes the popup. A
	/// short balance instead opens a shop prompt and leaves this popup open with its data intact.
	/// </summary>
	public void OnBuyPromotionItem()
	{
		// Set only when a purchase request was sent, so a failed balance check keeps the special
		// product.
		bool isPurchase = false;

		switch(this.promotionPopupData.productType)
		{
			case "SETITEM":
				// A non-empty PURCHASE_SETITEM option selects the set item request; otherwise the
				// gold purchase request is used. Neither path checks the player's balance.
				if(this.promotionPopupData.options.ContainsKey("PURCHASE_SETITEM") && !string.IsNullOrEmpty(this.promotionPopupData.options["PURCHASE_SETITEM"]))
				{
					NetworkManager.GetInstance().SendBuySetItemNow(this.promotionPopupData.productId, this.promotionPopupData.options["PURCHASE_SETITEM"]);
				}
				else
				{
					NetworkManager.GetInstance().SendBuyGoldNow(this.promotionPopupData.productId);
				}

				isPurchase = true;
				this.Close();

				break;
			case "GOLD":
				// There is no balance check here; the request goes out at once.
				NetworkManager.GetInstance().SendBuyGoldNow(this.promotionPopupData.productId);

				isPurchase = true;
				this.Close();

				break;
			case "MONEY":
				// Without a PRICETYPE option, nothing is sent and the popup stays open.
				if(this.promotionPopupData.options.ContainsKey("PRICETYPE"))
				{
					// For MONEY and LIFE the price is compared with gold whatever PRICETYPE says.
					int priceValue = int.Parse(this.promotionPopupData.options["PRICEVALUE"]);
					// The check is inclusive. A PRICEVALUE of 300 with 300 gold buys; with 299
					// gold, the shortfall path runs.
					if(priceValue <=PlayerInfo.GetInstance().gold)
					{
						// Here productId must parse as an integer, unlike the GOLD and SETITEM
						// requests, which pass the string.
						NetworkManager.GetInstance().SendBuyMoneyNow(int.Parse(this.promotionPopupData.productId));

						isPurchase = true;
						this.Close();
					}
					else
					{
						// When short of gold the missing amount is recorded before offering the
						// buy gold popup.
						UISystemPopup.GetInstance().sendBuyNotEnoughGold(priceValue);
						UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().sendBuyMoney);
					}
				}

				break;		
			case "LIFE":
				if(this.promotionPopupData.options.ContainsKey("PRICETYPE"))
				{
					int priceValue = int.Parse(this.promotionPopupData.options["PRICEVALUE"]);
					if(priceValue <=PlayerInfo.GetInstance().gold)
					{
						NetworkManager.GetInstance().SendBuyShoesNow(int.Parse(this.promotionPopupData.productId));

						isPurchase = true;
						this.Close();
					}
					else
					{
						UISystemPopup.GetInstance().sendBuyNotEnoughGold(priceValue);
						UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().sendBuyMoney);
					}
				}

				break;		
			case "RIDE":
				// RIDE compares with gold when PRICETYPE is GOLD. In every other case, including a
				// missing PRICETYPE, it compares with money.
				if(this.promotionPopupData.options.ContainsKey("PRICETYPE") && this.promotionPopupData.options["PRICETYPE"] == "GOLD")
				{
					int priceValue = int.Parse(this.promotionPopupData.options["PRICEVALUE"]);
					if(priceValue <=PlayerInfo.GetInstance().gold)
					{
						NetworkManager.GetInstance().SendBuyVehicleForPromotion(this.promotionPopupData.productId);

						isPurchase = true;
						this.Close();
					}
					else
					{
						UISystemPopup.GetInstance().sendBuyNotEnoughGold(priceValue);
						UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().sendBuyMoney);
					}
				}
				else
				{
					int priceValue = int.Parse(this.promotionPopupData.options["PRICEVALUE"]);
					if(priceValue <=PlayerInfo.GetInstance().money)
					{
						NetworkManager.GetInstance().SendBuyVehicleForPromotion(this.promotionPopupData.productId);

						isPurchase = true;
						this.Close();
					}
					else
					{
						// A money shortfall records no amount and offers a route to the gold shop
						// instead of the buy gold prompt.
						UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoGoldShop);
					}
				}
				break;
			case "RIDEEV":
				// RIDEEV follows the same gold or money rules as RIDE but sends the evolution
				// request.
				if(this.promotionPopupData.options.ContainsKey("PRICETYPE") && this.promotionPopupData.options["PRICETYPE"] == "GOLD")
				{
					int priceValue = int.Parse(this.promotionPopupData.options["PRICEVALUE"]);
					if(priceValue <=PlayerInfo.GetInstance().gold)
					{
						NetworkManager.GetInstance().SendEvolutionForPromotion(this.promotionPopupData.productId);

						isPurchase = true;
						this.Close();
					}
					else
					{
						UISystemPopup.GetInstance().sendBuyNotEnoughGold(priceValue);
						UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().sendBuyMoney);
					}
				}
				else
				{
					int priceValue = int.Parse(this.promotionPopupData.options["PRICEVALUE"]);
					if(priceValue <=PlayerInfo.GetInstance().money)
					{
						NetworkManager.GetInstance().SendEvolutionForPromotion(this.promotionPopupData.productId);

						isPurchase = true;
						this.Close();
					}
					else
					{
						UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoGoldShop);
					}
				}
				break;
			case "CHAR":
				// CHAR follows the same gold or money rules as RIDE.
				if(this.promotionPopupData.options.ContainsKey("PRICETYPE") && this.promotionPopupData.options["PRICETYPE"] == "GOLD")
				{
					int priceValue = int.Parse(this.promotionPopupData.options["PRICEVALUE"]);
					if(priceValue <=PlayerInfo.GetInstance().gold)
					{
						NetworkManager.GetInstance().SendBuyVehicleForPromotion(this.promotionPopupData.productId);

						isPurchase = true;
						this.Close();
					}
					else
					{
						UISystemPopup.GetInstance().sendBuyNotEnoughGold(priceValue);
						UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().sendBuyMoney);
					}
				}
				else
				{
					int priceValue = int.Parse(this.promotionPopupData.options["PRICEVALUE"]);
					if(priceValue <=PlayerInfo.GetInstance().money)
					{
						NetworkManager.GetInstance().SendBuyVehicleForPromotion(this.promotionPopupData.productId);

						isPurchase = true;
						this.Close();
					}
					else
					{
						UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoGoldShop);
					}
				}
				break;
		}

		if(isPurchase)
		{
			// Clearing the special product and refreshing all UI happens only after a request was
			// actually sent.
			epi.GAME_DATA.specialProduct = null;
			// Runs after Close, so it refreshes the rest of the UI with the special product
			// already cleared.
			UIManager.GetInstance().RefreshAllInformations();
		}
	}

	public void OnClickClose(GameObject go)
	{
		this.Close();
	}

	public void Close()
	{
		// Data is cleared on close, so Open needs fresh data before each showing.
		this.promotionPopupData	= null;
		// The button handlers stay attached while the popup is hidden. The next Open removes and
		// re-adds them.
		this.gameObject.SetActive(false);
	}
}
