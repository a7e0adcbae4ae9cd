/*
 * Shows a one-button guide panel; pressing OK sets Player.GameType to 1, asks the UI manager to
 * start a game and hides the panel again.
 */
using UnityEngine;

public class NewbieGuideAttackView : MonoBehaviour {
	
	public UIButton btn_OK;
	
	// Use this for initialization
	void Start () {
	
		 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Open (  )
	{
		  // Removing the handler before adding it keeps repeated Open calls from stacking
		  // duplicate click handlers.
		  UIEventListener.Get(btn_OK .gameObject).onClick -= OnOkButton;
		  UIEventListener.Get(btn_OK.gameObject).onClick += OnOkButton;
		  
		  gameObject.SetActive (true);
		  
	}
	
	private void OnOkButton(GameObject go)
	{
	  Player.GameType = 1;
	  UIManager.GetInstance().StartGame ();
	  gameObject.SetActive (false);
	}
}
