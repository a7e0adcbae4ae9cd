/*
 * Opens the event popup alone after hiding the others; its close handler does nothing.
 */
using UnityEngine;

public class UIPopupEvent : UIPopupBase
{
	public void Open()
	{
		UIManager.GetInstance().CloseAllPopups();
		base.Open();
		gameObject.SetActive(true);

		OnCloseEvent -= CloseEvent;
		OnCloseEvent += CloseEvent;
	}
	
	void CloseEvent()
	{
	}
}
