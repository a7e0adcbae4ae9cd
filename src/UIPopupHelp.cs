/*
 * Help screen whose close button shows the new-feature object, hides the screen, sets today's
 * mission data and opens the task popup.
 */
using UnityEngine;

public class UIPopupHelp : MonoBehaviour {

	public UIButton btnClose;
	
	public GameObject version_newfeature;
	
	private void Start()
	{
		UIEventListener.Get( btnClose.gameObject ).onClick -= OnSelectReturn;
		UIEventListener.Get( btnClose.gameObject ).onClick += OnSelectReturn;
	}
	
	private void OnSelectReturn( GameObject go )
	{
		version_newfeature.SetActive(true);
		
		gameObject.SetActive( false );
		
		AdvancedMissionManager.GetInstance().SetTodayMissionData();
		UIManager.GetInstance().popup_task.Open();
	}
}
