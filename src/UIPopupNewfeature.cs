/*
 * Shows a popup and records its state in the Newfeature preference: 1 while open and 2 once
 * closed, with closing handing off to the task popup.
 */
using UnityEngine;

public class UIPopupNewfeature : MonoBehaviour 
{
	public UIButton btn_close;
	
	void Start () {
	UIEventListener.Get(btn_close.gameObject).onClick -= Close_;
	UIEventListener.Get(btn_close.gameObject).onClick += Close_;
	}
	
	void Close_(GameObject go){
		gameObject.SetActive(false);
		UIManager.GetInstance().popup_task.Open();
		PlayerPrefs.SetInt("Newfeature", 2);
	}
	
	public void Open(){
		PlayerPrefs.SetInt("Newfeature", 1);
		gameObject.SetActive(true);
	}
}
