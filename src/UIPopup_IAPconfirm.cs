/*
 * Confirmation popup hidden at Start; OK hides it and calls the level-up popup's OnMaxLevelUp with
 * a null sender, while close only hides it.
 */
using UnityEngine;

public class UIPopup_IAPconfirm : MonoBehaviour {

	public UIButton btnClose;
	public UIButton btnOK;
	
	void Start () {
	
		gameObject.SetActive (false);
		
		UIEventListener.Get(btnClose.gameObject).onClick -= OnClose;
		UIEventListener.Get(btnClose.gameObject).onClick += OnClose;
		
		UIEventListener.Get(btnOK.gameObject).onClick -= OnOk;
		UIEventListener.Get(btnOK.gameObject).onClick += OnOk;
	}
	
	public void Open()
	{
	    gameObject.SetActive (true);
	}
	
	private void OnClose(GameObject go)
	{
	    gameObject.SetActive (false);
	}
	private void OnOk(GameObject go)
	{
	    gameObject.SetActive (false);
	    	
		// A null sender is passed, so OnMaxLevelUp must not rely on its GameObject argument.
		UIManager.GetInstance().popupLevelup.OnMaxLevelUp(null);
	}
}
