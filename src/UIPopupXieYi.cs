/*
 * Shows a popup and hides it again when its close button is clicked. Open re-registers the handler
 * so it is not added twice.
 */
using UnityEngine;

public class UIPopupXieYi : MonoBehaviour {

	public UIButton btnClose;
	
	public void Open(){
		gameObject.SetActive(true);
		
		UIEventListener.Get(btnClose.gameObject).onClick -= OnSelectReturn;
		UIEventListener.Get(btnClose.gameObject).onClick += OnSelectReturn;
	}
		
	
	void OnSelectReturn(GameObject go)
	{
		this.Close();
	}

	public void Close(){
		gameObject.SetActive(false);
	}
	void Update(){}		
}
