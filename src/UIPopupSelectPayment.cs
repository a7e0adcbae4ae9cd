/*
 * Offers two purchase routes and a cancel button, each closing the shared system popup after
 * acting.
 */
using UnityEngine;

public class UIPopupSelectPayment : MonoBehaviour {
	public UIButton btnGoogle;
	public UIButton btnEtc;
	public UIButton btnCancel;

	void Start()
	{
		// Removing the handler before adding it leaves exactly one subscription per button.
		UIEventListener.Get(this.btnCancel.gameObject).onClick	-= this.OnClickCancel;
		UIEventListener.Get(this.btnCancel.gameObject).onClick	+= this.OnClickCancel;

		UIEventListener.Get(this.btnGoogle.gameObject).onClick	-= this.OnClickGoogle;
		UIEventListener.Get(this.btnGoogle.gameObject).onClick	+= this.OnClickGoogle;

		UIEventListener.Get(this.btnEtc.gameObject).onClick	-= this.OnClickEtc;
		UIEventListener.Get(this.btnEtc.gameObject).onClick	+= this.OnClickEtc;
	}

	void OnClickGoogle(GameObject obj)
	{
		// The purchase request is sent before the popup is closed.
		NetworkManager.GetInstance().SendBuyGoldNowOrGift();

		UISystemPopup.GetInstance().Close();
	}

	void OnClickEtc(GameObject obj)
	{
		NetworkManager.GetInstance().SendBuyGoldNowUseOutBilling();

		UISystemPopup.GetInstance().Close();
	}

	void OnClickCancel(GameObject obj)
	{
		UISystemPopup.GetInstance().Close();
	}
}
