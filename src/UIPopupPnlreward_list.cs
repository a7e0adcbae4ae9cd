using UnityEngine;

/// <summary>
/// Last week's winners list of the event panel. It only shows, and hides through its close button.
/// </summary>
public class UIPopupPnlreward_list : MonoBehaviour
{
	public UIButton btnClose;

	public void Open()
	{
		gameObject.SetActive(true);

		// Removed before adding, so reopening does not attach the handler twice.
		UIEventListener.Get(btnClose.gameObject).onClick -= OnClose;
		UIEventListener.Get(btnClose.gameObject).onClick += OnClose;
	}

	public void OnClose(GameObject go)
	{
		gameObject.SetActive(false);
	}
}
