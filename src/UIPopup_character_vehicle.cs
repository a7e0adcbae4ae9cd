/*
 * Counts a game start and sets isFirstGoGame when shown; closing it through the button or through
 * Close starts the game via UIManager, then hides it.
 */
using UnityEngine;

public class UIPopup_character_vehicle : MonoBehaviour 
{
	public UIButton btnColose;


	public string code;
	public string character_vehicle;



	void Start () {
		
		UIEventListener.Get(btnColose.gameObject).onClick -= OnColose;
		UIEventListener.Get(btnColose.gameObject).onClick += OnColose;
	}

	public void Open()
	{
		PlayerInfo.GetInstance().AddStarGame();

		PlayerPrefs.SetInt("isFirstGoGame", 1);
		gameObject.SetActive(true);
	}
	
	public void OnColose(GameObject go)
	{
		// The game is started before the popup hides, in this handler and in Close alike.
		UIManager.GetInstance().StartGame();
		
		this.gameObject.SetActive(false);
	}

	public void Close()
	{
		UIManager.GetInstance().StartGame();
		
		this.gameObject.SetActive(false);
	}
	void Update () 
	{


	}
}
