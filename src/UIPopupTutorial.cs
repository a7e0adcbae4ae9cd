/*
 * Asks whether to play the tutorial: Start loads it, and Cancel hides this popup and opens the
 * tutorial reward popup with false.
 */
using UnityEngine;

public class UIPopupTutorial : MonoBehaviour
{
	public UIButton btnCancel;
	public UIButton btnStart;

	void Start ()
	{
		UIEventListener.Get(this.btnCancel.gameObject).onClick	-= this.OnSelectClose;
		UIEventListener.Get(this.btnCancel.gameObject).onClick	+= this.OnSelectClose;

		UIEventListener.Get(this.btnStart.gameObject).onClick	-= this.OnSelectStart;
		UIEventListener.Get(this.btnStart.gameObject).onClick	+= this.OnSelectStart;
	}

	public void Open()
	{
		this.gameObject.SetActive(true);
	}

	private void OnSelectClose(GameObject go)
	{
		this.gameObject.SetActive(false);
		// False is the reward flag passed on to the reward popup.
		UIManager.GetInstance().popupTutorialReward.Open(false);
	}

	private void OnSelectStart(GameObject go)
	{
		this.gameObject.SetActive(false);
		SceneManager.GetInstance().GoTutorial();
	}
}
