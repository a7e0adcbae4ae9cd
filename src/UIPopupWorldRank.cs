/*
 * Opens the world ranking view after closing all other popups, then starts its connection.
 */
using UnityEngine;

public class UIPopupWorldRank : MonoBehaviour
{
	public wrPanelConnectManager wrpcm;

	public UIButton btnClose;
	
	public void Open()
	{
		UIManager.GetInstance().CloseAllPopups();

		this.gameObject.SetActive(true);

		wrpcm.StartConnect();

		// Removing before adding keeps one close handler even when Open runs repeatedly.
		UIEventListener.Get(this.btnClose.gameObject).onClick	-= this.OnSelectClose;
		UIEventListener.Get(this.btnClose.gameObject).onClick	+= this.OnSelectClose;
	}
	
	private void OnSelectClose(GameObject go)
	{
		this.Close();
	}
	
	public void Close()
	{
		this.gameObject.SetActive(false);
	}
}
