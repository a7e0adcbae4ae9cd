/*
 * Popup for a gift bundle. Buy sends a purchase request to the Android side and closes the popup.
 * BuyProcess is a separate public call that grants the bundle's contents.
 */
using UnityEngine;

public class UIPopupBigGift : MonoBehaviour 
{
	public UIButton btnBuy;
	public UIButton btnClose;
	
	private static UIPopupBigGift instance = null;
	public static UIPopupBigGift GetInstance() 
	{
		return instance;
	}
	
	public void Open()
	{
		// Open only wires the buttons; it does not activate the object.
		UIEventListener.Get(this.btnBuy.gameObject).onClick -= this.OnClickBuy;
        UIEventListener.Get(this.btnBuy.gameObject).onClick += this.OnClickBuy;
		
        UIEventListener.Get(this.btnClose.gameObject).onClick -= this.OnClickClose;
        UIEventListener.Get(this.btnClose.gameObject).onClick += this.OnClickClose;
	}
	
	private void OnClickBuy(GameObject go)
	{
		string text=AndroidManager.PURCHASE_BUY_DALIBAO;
		AndroidManager.Instance.sendToAndroid(text);
		
		Close();
	}
	
	private void OnClickClose(GameObject go)
	{
		Close();
	}
	
	public void BuyProcess()
	{
		var DATA = PlayerInfo.GetInstance();
		
		// Adds 10000 money and 100 gold, then five of each of four potion codes. It then saves,
		// refreshes the currency labels and shop slots, and closes.
		DATA.money += 10000;
		DATA.gold += 100;
		
		// Each BuyLockyPotionItemRhino call uses whatever reserveluckyPotion holds at that moment,
		// so each assignment must come right before its call.
		DATA.reserveluckyPotion = "LP001";
		DATA.BuyLockyPotionItemRhino(5, false);
		DATA.reserveluckyPotion = "LP012";
		DATA.BuyLockyPotionItemRhino(5, false);
		DATA.reserveluckyPotion = "LP021";
		DATA.BuyLockyPotionItemRhino(5, false);
		DATA.reserveluckyPotion = "DoubleScore";
		DATA.BuyLockyPotionItemRhino(5, false);
		
		DATA.SaveLocalDatas();
		
		UIManager.GetInstance().leftGold.RefreshValues();
        UIManager.GetInstance().leftMoney.RefreshValues();
		UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(true);
		
		
		Close();
	}
	
	public void Close()
	{
		this.gameObject.SetActive(false);
	}
}
