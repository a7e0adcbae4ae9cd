/*
 * A popup for a one-time gift bundle. Open shows the ruby button and OpenOuter shows the cancel
 * button; both wire buy and close-X. Buying sends a purchase request to Android and closes.
 * BuyProcess is public and is not called here: it grants items, grants vehicle RIDE3 if the player
 * lacks it, saves, sets a PlayerPrefs flag and hides the entry button on the main menu.
 */
using UnityEngine;
using epi;

public class UIPopupFirstBigGift : MonoBehaviour {

	public UIButton btnBuy;
	public UIButton btnBuyRuby;
	public UIButton btnCancel;
	public UIButton btnCloseX;

	public UnityEngine.GameObject tipFirstBuyMoreCheap;

	public void Open()
	{
		gameObject.SetActive( true);

		btnCancel.gameObject.SetActive(false);
		btnBuyRuby.gameObject.SetActive(true);


		UIEventListener.Get( btnBuy.gameObject ).onClick -= OnClickBuy;
		UIEventListener.Get( btnBuy.gameObject ).onClick += OnClickBuy;
		
		// The ruby button goes to OnClickClose, which tries to buy the vehicle while the tip
		// object is active.
		UIEventListener.Get( btnBuyRuby.gameObject ).onClick -= OnClickClose;
		UIEventListener.Get( btnBuyRuby.gameObject ).onClick += OnClickClose;
		
		UIEventListener.Get( btnCloseX.gameObject ).onClick -= OnClickCloseX;
		UIEventListener.Get( btnCloseX.gameObject ).onClick += OnClickCloseX;

	}
	
	public void OpenOuter()
	{
		gameObject.SetActive( true);
		
		btnCancel.gameObject.SetActive(true);
		btnBuyRuby.gameObject.SetActive(false);

		UIEventListener.Get( btnBuy.gameObject ).onClick -= OnClickBuy;
		UIEventListener.Get( btnBuy.gameObject ).onClick += OnClickBuy;
		
		UIEventListener.Get( btnCancel.gameObject ).onClick -= OnClickCloseX2;
		UIEventListener.Get( btnCancel.gameObject ).onClick += OnClickCloseX2;
		
		UIEventListener.Get( btnCloseX.gameObject ).onClick -= OnClickCloseX;
		UIEventListener.Get( btnCloseX.gameObject ).onClick += OnClickCloseX;
	}
	
	void OnClickBuy( GameObject go )
	{
		string purchasePotion = AndroidManager.PURCHASE_BUY_SHOUCHONGLIBAO;
		AndroidManager.Instance.sendToAndroid(purchasePotion);

		Close();
	}

	public void BuyProcess()
	{
		PlayerInfo pInfo = PlayerInfo.GetInstance();
	
		// Calls BuyItem for indices 0 to 3, each with the same other arguments.
		pInfo.BuyItem( 0, 5, 0, 0 );
		pInfo.BuyItem( 1, 5, 0, 0 );
		pInfo.BuyItem( 2, 5, 0, 0 );
		pInfo.BuyItem( 3, 5, 0, 0 );
		
		string hasIt;
		string vehicle = "RIDE3"; 
		
		// The vehicle is added only if it is missing from the unlock dictionary; if already owned,
		// its level and the current selection stay as they are. The level slot is GetRideNum - 1.
		if (pInfo.unlockVehicleDic.TryGetValue(vehicle, out hasIt) == false)
		{
			pInfo.unlockVehicleDic.Add(vehicle, "Y");
			pInfo.vehicleLevels[pInfo.GetRideNum(vehicle) - 1] = (Xint)25;
			pInfo.vehicle = vehicle;
			pInfo.SelectVehicle(pInfo.vehicle);
		}
		
		// The change-vehicle popup is refreshed only while the tip object is active.
		if(tipFirstBuyMoreCheap.activeSelf)
		{
			UIManager.GetInstance().popupChangeVehicle.RefreshMyVehicle(vehicle);
		}
		
		pInfo.SaveLocalDatas();

		// Sets PlayerPrefs "isFirstBuyBigGift" to 1 after the local save.
		PlayerPrefs.SetInt("isFirstBuyBigGift", 1);
		UIManager.GetInstance().RefreshMainMenu(true);
		UIManager.GetInstance().ShowShouchonglibaoBtn(false);



		Close();
	}
	
	private void OnClickClose( GameObject go )
	{
		// While the tip is active, the popup closes only if OnBuyVehicle returns true; otherwise
		// it stays open.
		if (tipFirstBuyMoreCheap.activeSelf)
		{
			if (UIManager.GetInstance().popupChangeVehicle.OnBuyVehicle("RIDE3"))
			{
				Close();
			}

			return;
		}


		Close();
	}
	private void OnClickCloseX( GameObject go )
	{
		gameObject.SetActive( false );
	}
	private void OnClickCloseX2( GameObject go )
	{
		
		gameObject.SetActive( false );
	}
	
	/// <summary>
	/// Unlike the close-X handlers, this also refreshes the shop item slot.
	/// </summary>
	public void Close()
	{
		gameObject.SetActive( false );
		UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(true);
	}
}
