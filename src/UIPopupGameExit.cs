using UnityEngine;

/// <summary>
/// Exit question of the first screen (LoadScene opens it on Escape). Yes quits the application,
/// no hides the popup.
/// </summary>
public class UIPopupGameExit : MonoBehaviour
{
	public UILabel lblContent;
	public UIButton btnYes;
	public UIButton btnNo;

	public void Open()
	{
		gameObject.SetActive(true);
		lblContent.text = TextDatas.APPLICATION_CLOSE;

		// Removed before adding, so Escape pressed again does not attach the handlers twice.
		UIEventListener.Get(btnYes.gameObject).onClick -= OnClickYes;
		UIEventListener.Get(btnYes.gameObject).onClick += OnClickYes;

		UIEventListener.Get(btnNo.gameObject).onClick -= OnClickNo;
		UIEventListener.Get(btnNo.gameObject).onClick += OnClickNo;
	}

	void OnClickYes(GameObject go)
	{
		Application.Quit();
	}

	void OnClickNo(GameObject go)
	{
		Close();
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
