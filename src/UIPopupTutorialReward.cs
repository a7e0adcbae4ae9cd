/*
 * Shows a tutorial reward button whose click grants the reward chosen by the flag given to Open.
 */
using UnityEngine;

public class UIPopupTutorialReward : MonoBehaviour
{
	public UIButton btnReward;

	private bool bRubyReward;

	void Start()
	{
		UIEventListener.Get(this.btnReward.gameObject).onClick	-= this.OnSelectReward;
		UIEventListener.Get(this.btnReward.gameObject).onClick	+= this.OnSelectReward;
	}

	public void Open(bool b)
	{
		// Kept until the click so the same flag reaches PlayerInfo.TutorialReward.
		this.bRubyReward = b;
		this.gameObject.SetActive(true);
	}

	private void OnSelectReward(GameObject go)
	{
		PlayerInfo pif = PlayerInfo.GetInstance();

		pif.TutorialReward(this.bRubyReward);

		this.gameObject.SetActive(false);
	}
}
