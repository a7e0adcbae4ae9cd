/*
 * Shows a two-button prompt: OK calls GoReview on the network manager and then closes the system
 * popup, while Cancel only closes it. Both handlers are hooked in Start with remove-then-add.
 */
using UnityEngine;

public class UIPopupEventReview : MonoBehaviour 
{
	public UIButton btnOk;
	public UIButton btnCancel;
	
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(btnOk.gameObject).onClick -= OnClickOk;
		UIEventListener.Get(btnOk.gameObject).onClick += OnClickOk;
		
		UIEventListener.Get(btnCancel.gameObject).onClick -= OnClickCancel;
		UIEventListener.Get(btnCancel.gameObject).onClick += OnClickCancel;
		
	}
	
	void OnClickOk(GameObject go)
	{
		NetworkManager.GetInstance().GoReview();
		UISystemPopup.GetInstance().Close();
	}
	
	void OnClickCancel(GameObject go)
	{
		UISystemPopup.GetInstance().Close();
	}
}
