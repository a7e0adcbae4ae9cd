/*
 * Previews a character or vehicle before the player owns it and then starts a game with it
 * equipped. Open parses a "KEY:VALUE|KEY:VALUE" string into type, code and title, and shows the
 * player's current look with the tried item swapped in. OnClickTry stores the trial codes on
 * PlayerInfo, saves the current selection, picks a map at random and loads the game.
 */
using UnityEngine;

public class UIPopupTry : UIPopupBase
{
	public CharacterPerview charPreview;

	private string 		type;
	private string 		code;
	private string 		text;

	public UILabel lblTitle;
	public UIButton btnTry;

	public bool isProductPopup = false;

	public void Open(string dataStr_p)
	{
		// Empty input leaves the popup closed and its state unchanged.
		if(string.IsNullOrEmpty(dataStr_p))
			return;

		Open();

		this.gameObject.SetActive(true);

		UIEventListener.Get(this.btnTry.gameObject).onClick -= this.OnClickTry;
		UIEventListener.Get(this.btnTry.gameObject).onClick += this.OnClickTry;

		// Fields are reset so values from an earlier open do not carry over when a key is absent.
		type 	  			= string.Empty;
		code 	  			= string.Empty;
		text 	  			= string.Empty;
		isProductPopup 		= false;

		string[] parse 		= dataStr_p.Split('|');

		// E.g. "TYPE:CHAR|CODE:c1|TEXT:Try" sets type CHAR, code c1 and title Try; unrecognised
		// keys are ignored.
		for(int i = 0 ; i < parse.Length ; ++i)
		{
			string[] contents	= parse[i].Split(':');

			switch(contents[0])
			{
			case "TYPE" :
				type 	= contents[1];
				break;
			case "CODE" :
				code 	= contents[1];
				break;
			case "TEXT" :
				text 	= contents[1];
				break;
			case "PRDPOPUP" :
					if(contents[1] == "Y") isProductPopup = true;
				break;
			}
		}

		epi.GAME_DATA.tryCode		= string.Empty;

		lblTitle.text 					= text;

		PlayerInfo pif 					= PlayerInfo.GetInstance();

		string ctype		 			= pif.type;
		int 	   clevel 				= pif.GetDecoCharacterLevel();
		string 	   vtype 				= pif.vehicle;
		int 	   vlevel 				= pif.GetDecoVehicleLevel();
		int		   elevel				= pif.GetEvolutionVehicleLevel();

		// A tried vehicle is previewed at deco level 3 and evolution level 1, and a tried
		// character at level 3; the other half keeps the player's own values.
		if(type == "RIDE")
		{
			vtype 							= code;
			vlevel							= 3;
			elevel							= 1;
		} 
		else if(type == "CHAR")
		{
			ctype							= code;
			clevel							= 3;
		}

		charPreview.Init(ctype, clevel, vtype, vlevel, elevel, pif.petData, pif.petData2);
		charPreview.RefreshDisplay();
	}

	private void OnClickTry(GameObject go)
	{
		PlayerInfo pif = PlayerInfo.GetInstance();

		pif.isTry				= true;

		if(type == "RIDE")
		{
			pif.tryVehicleCode	= code;
		} 
		else
		{
			pif.tryVehicleCode	= string.Empty;
		}

		if(type == "CHAR")
		{
			pif.tryCharCode		= code;
		} 
		else
		{
			pif.tryCharCode		= string.Empty;
		}

		{
			if(!string.IsNullOrEmpty(pif.tryCharCode))
			{
				// The current character and vehicle are saved before the trial ones are selected.
				pif.savedType = pif.type;
				pif.SelectCharacter(pif.tryCharCode);
			}	

			if(!string.IsNullOrEmpty(pif.tryVehicleCode))
			{
				pif.savedVehicle = pif.vehicle;
				pif.SelectVehicle(pif.tryVehicleCode);
			}
		}

		// Random.Range with int bounds returns 0 or 1, so each map kind is chosen about half the
		// time.
		if(Random.Range(0,2) == 0)
			PlayerInfo.GetInstance().SelectWrMap();
		else
			PlayerInfo.GetInstance().SelectNormalMap();

		UIManager.GetInstance().UIAnimationGoToShop();
		SceneManager.GetInstance().GoGameWithLoading();

		Close();
	}
}
