/*
 * Shows a scrollable list of messages in a popup. Open hides every list panel and asks the network
 * manager for the list, and RefreshMassage later fills the grid with the result. The receive-all
 * button asks for confirmation first, then sends one request covering all messages.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopupMessage : UIPopupBase
{
	public UIButton btnReceiveAll;
	public listGrid messageListGrid;
	public UIDraggablePanel panel;
	public void Open()
	{
		base.Open();
		gameObject.SetActive(true);
		for (int i = 0; i < messageListGrid.panels.Count; i++)
		{
			messageListGrid.panels[i].gameObject.SetActive(false);
		}
		NetworkManager.GetInstance().SendGetMessageList();
	}
	public void RefreshMassage(List<MessageData> list_p)
	{
		messageListGrid.gameObject.SetActive(true);
		for (int i = 0; i < messageListGrid.panels.Count; i++)
		{
			// Only the first list_p.Count panels stay visible: with 5 panels and 3 messages,
			// panels 0 to 2 are shown and 3 to 4 are hidden.
			if (i < list_p.Count) messageListGrid.panels[i].gameObject.SetActive(true);
			else messageListGrid.panels[i].gameObject.SetActive(false);
		}
		// setData takes a List<object>, so the messages are copied into one first.
		List<object> convertList = new List<object>();
		for (int i = 0; i < list_p.Count; i++)
		{
			convertList.Add(list_p[i]);
		}
		messageListGrid.setData(convertList, true);
		panel.ResetPosition();
		if (list_p.Count == 0) btnReceiveAll.isEnabled = false;
		else
		{
			btnReceiveAll.isEnabled = true;
			// Removing the handler before adding it keeps a single handler when the list is
			// refreshed more than once.
			UIEventListener.Get(btnReceiveAll.gameObject).onClick -= OnReceiveAll;
			UIEventListener.Get(btnReceiveAll.gameObject).onClick += OnReceiveAll;
		}
	}

    void OnReceiveAll(GameObject go)
    {
        UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_MESSAGE_RECEIVE_ALL, "ok_cancel", new UISystemPopup.ExcuteAfterClose(ReceiveAll));
    }

    void ReceiveAll()
    {
        NetworkManager.GetInstance().SendReceiveShoes("ALL", false, null);
    }
}

public class MessageData
{
	public string msgId;
	public string userId;
	public string type;
	public string message;
	public string name;		// 닉네임
	public float delay;
	public string face_url;
}
