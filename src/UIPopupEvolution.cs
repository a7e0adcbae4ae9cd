/*
 * Shows a popup that previews a vehicle's current and next evolution stage, asks Android for a
 * purchase when the evolve button is clicked, and plays an evolution animation. Open stores the
 * vehicle code, wires the buttons and lays out both previews and the cost labels.
 * EvolutionNowVehicle is public and is not called from this class: it applies the evolution to the
 * stored code, saves, and starts the animation through the popupEvolution held by UIManager.
 * OpenPopupEvolution then uses timed Invoke calls: at 1 second EvolutionComplete swaps the
 * previews, and at 2 seconds ShowPopupCloseBtn reveals the close button.
 */
using UnityEngine;

public class UIPopupEvolution : MonoBehaviour {

	public CharacterPerview charPreviewNow;
	public CharacterPerview charPreviewNext;

	public UILabel lblInfo;
	
	public UILabel lblCost;
	public UILabel lblCost2;
	public GameObject pnlOPLine;
	
	public GameObject popupEvolution;

	public UIButton btnClose;

	public UIButton btnCloseEvolutionPopup;
	public UILabel lblTitle;

	public UIButton btnEvolution;

	/// <summary>
	/// Set to 6 in Open and used there only to build the cost text.
	/// </summary>
	int needGold;

	/// <summary>
	/// Vehicle code stored by Open; EvolutionNowVehicle evolves this code, so Open must run before
	/// it.
	/// </summary>
	string code;

	public ParticleSystem particleEvolution;

	/// <summary>
	/// Code passed to OpenPopupEvolution and read one second later by EvolutionComplete.
	/// </summary>
	string evolCode;

	//================================================================================
	// Public Methods
	//================================================================================	

	public void Open( string code_p ) {
		code	= code_p;

		gameObject.SetActive( true );
		popupEvolution.gameObject.SetActive(false);

		// Removing before adding keeps exactly one handler per button however often Open runs;
		// adding alone would stack a second call per click on each reopen.
		UIEventListener.Get( btnClose.gameObject ).onClick -= OnClose;
		UIEventListener.Get( btnClose.gameObject ).onClick += OnClose;

		UIEventListener.Get( btnEvolution.gameObject ).onClick -= OnClickEvolution;
		UIEventListener.Get( btnEvolution.gameObject ).onClick += OnClickEvolution;
		
		PlayerInfo pInfo = PlayerInfo.GetInstance();
				
		// The current-stage preview uses the player's stored decoration and evolution levels for
		// this vehicle.
		charPreviewNow.Init( pInfo.type, 
		                     pInfo.GetDecoCharacterLevel(),
		                     code_p, 
							 pInfo.GetDecoVehicleLevel(code_p),
		                     pInfo.GetEvolutionVehicleLevel(code_p),
		                     null,
		                     null,
		                     null
		                   );
		
		charPreviewNow.RefreshDisplay();		
		charPreviewNow.transform.localPosition = new Vector3( -152f, 14f, 0f );
		charPreviewNow.transform.localScale = new Vector3( 0.58f, 0.58f, 1f );
		
		// The next-stage preview passes the literals 3 and 1 where the current preview passes the
		// player's decoration and evolution levels for the vehicle.
		charPreviewNext.Init( pInfo.type, 
		                     pInfo.GetDecoCharacterLevel(),
		                     code_p,
		                     3, 1,
		                     null,
		                     null,
		                     null
		                    );

		charPreviewNext.RefreshDisplay();		
		charPreviewNext.transform.localPosition = new Vector3( 33f, 14f, 1f );
		
		lblInfo.text = TextDatas.POPUP_EVOLUTION_INFO;

		
		needGold = 6;

		// With a positive OP price, lblCost2 holds two lines: e.g. price 10 gives "10\n6.00", and
		// the line panel is shown. Otherwise lblCost alone shows "6.00" and the panel is hidden.
		if(ShopDatas.GetInstance().GetVehicleEv1PriceOP(code) > 0)
		{
			pnlOPLine.gameObject.SetActive(true);
			lblCost.text = "";
			lblCost2.text = ShopDatas.GetInstance().GetVehicleEv1PriceOP(code) + "\n" + needGold +".00";
		}
		else
		{
			pnlOPLine.gameObject.SetActive(false);
			lblCost.text = needGold+".00" ;
			lblCost2.text = "";
		}
		
	}
	
	/// <summary>
	/// Only sends the purchase request; the evolution itself happens in EvolutionNowVehicle, which
	/// this handler does not call.
	/// </summary>
	void OnClickEvolution( GameObject go )
	{
		string purchaseVehicle = AndroidManager.PURCHASE_BUY_JINHUA;

		AndroidManager.Instance.sendToAndroid(purchaseVehicle);
	}
	
	public void EvolutionNowVehicle()
	{
		PlayerInfo pInfo = PlayerInfo.GetInstance();
		ShopDatas shopData = ShopDatas.GetInstance();
		// This local is 0 and hides the field, so the subtraction below leaves gold unchanged; the
		// clamp then sets any gold at or below zero to 0.
		int needGold = 0;
		int orgGold = (int)pInfo.gold;

		pInfo.EvolutionVehicle(code);

		pInfo.gold -= needGold;
		
		if( pInfo.gold <= 0 )
		{
			pInfo.gold = (Xint)0;
		}
		
		// Saving comes after both the evolution and the gold change, so the two are stored
		// together.
		pInfo.SaveLocalDatas();
		
		pInfo.UpdateLevelInfo();
		
		UIManager.GetInstance().popupEvolution.OpenPopupEvolution(code);
		UIManager.GetInstance().RefreshAllInformations();

		RefreshHybridization();
	}

	/// <summary>
	/// Refreshes the hybridization popup, and its detail panel, only while they are active in the
	/// hierarchy.
	/// </summary>
	void RefreshHybridization()
	{
		if(UIManager.GetInstance().popupHybridization.gameObject.activeInHierarchy)
		{
			UIManager.GetInstance().popupHybridization.Refresh();

			if(UIManager.GetInstance().popupHybridization.popupDetailInfo.gameObject.activeInHierarchy)
			{
				UIManager.GetInstance().popupHybridization.popupDetailInfo.Refresh();
			}
		}
	}

	/// <summary>
	/// Refreshes all information with the true flag, then closes this popup and the level-up popup.
	/// </summary>
	void OnClickCloseEvolutionPopup( GameObject go )
	{

		UIManager.GetInstance().RefreshAllInformations(true);
		OnClose(this.gameObject);
	}
	
	/// <summary>
	/// The close button is hidden and disabled here and comes back only through ShowPopupCloseBtn
	/// at 2 seconds, so the popup cannot be closed before the preview swap at 1 second.
	/// </summary>
	public void OpenPopupEvolution( string code_p )
	{
		PlayerInfo pInfo = PlayerInfo.GetInstance();

		evolCode = code_p;
		UIEventListener.Get( btnCloseEvolutionPopup.gameObject ).onClick -= OnClickCloseEvolutionPopup;
		UIEventListener.Get( btnCloseEvolutionPopup.gameObject ).onClick += OnClickCloseEvolutionPopup;

		popupEvolution.SetActive( true );
		btnCloseEvolutionPopup.isEnabled = false;
		btnCloseEvolutionPopup.gameObject.SetActive( false );
		particleEvolution.Play();

		charPreviewNow.transform.localPosition = new Vector3( -59f, -29f, -187 );
				charPreviewNow.transform.localScale = new Vector3( 0.75f, 0.75f, 1f );
		// Invoke looks methods up by name at runtime, so renaming EvolutionComplete or
		// ShowPopupCloseBtn stops these calls without a compile error.
		Invoke("EvolutionComplete", 1f);

		Invoke("ShowPopupCloseBtn", 2f);

		lblTitle.text = TextDatas.EVOLUTION_ING;

		SoundManager.GetInstance().summon.PlaySound();
	}

	/// <summary>
	/// Puts the current preview back at its Open position and moves the next preview to the spot
	/// the current one held during the animation, then re-initialises it for evolCode with the
	/// literals 0 and 1.
	/// </summary>
	void EvolutionComplete()
	{
		charPreviewNow.transform.localPosition = new Vector3( -152f, 14f, 0f );
		charPreviewNext.transform.localPosition = new Vector3( -59f, -29f, -187f );

		PlayerInfo pInfo = PlayerInfo.GetInstance();
		pInfo.SelectVehicle(pInfo.vehicle);
		charPreviewNext.Init( pInfo.type, 
		                     pInfo.GetDecoCharacterLevel(),
		                     evolCode,
		                     0,
		                     1,
		                     null,
		                     null,
		                     null
		                    );

		charPreviewNext.RefreshDisplay();

		UIManager.GetInstance().popupChangeVehicle.RefreshMyVehicle();
	}

	void ShowPopupCloseBtn()
	{
		lblTitle.text = TextDatas.EVOLUTION_COMPLETE;
		btnCloseEvolutionPopup.gameObject.SetActive( true );
		btnCloseEvolutionPopup.isEnabled = true;
	}

	/// <summary>
	/// Also hides UIManager's level-up popup.
	/// </summary>
	void OnClose( GameObject go )
	{
		gameObject.SetActive( false );
		UIManager.GetInstance().popupLevelup.gameObject.SetActive(false);
	}
}
