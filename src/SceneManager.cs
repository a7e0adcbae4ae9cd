/*
 * Switches the app among title, menu and gameplay root objects by turning all of them off, turning
 * one on and recording the matching status string. Other code reaches the single live component
 * through GetInstance. Each frame, Update reads the status to decide what the Escape key does. On
 * the title screen Escape offers to exit. In the menu it closes the highest-priority open popup
 * before offering to exit. In gameplay it closes the revive popup, resumes or pauses. Transitions
 * reset the time scale and ask other managers to reload data, close popups and start loading
 * screens, while an analytics session is started in Awake and restarted around application pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneManager : MonoBehaviour {

	public GameObject rootObject;

	public GameObject title;
	/// <summary>
	/// The status field is compared against these three constants in Update's switch; any other
	/// value makes Update do nothing.
	/// </summary>
	public const string STATUS_TITLE = "title";
	public GameObject menu;
	public const string STATUS_MENU = "menu";
	public GameObject gameplay;
	public const string STATUS_GAME_PLAY = "gameplay";

	public GameObject gameui;

	public GameObject netLoadingPanel;

	public UIPopupDailyReward popupDR;
	public UIPopupDailyReward popupDR2;
	public UIPopupBigGift popupBG;
	public UIPopupFirstBigGift popupFBG;
	public UIPopupDrawLottery popupDL;
	public UIPopupWorldRank_360 popupWR;
	public GameObject popupSummon;
	public UIPopupChangeRelayCharacter popupCRC;



	public UIPopupRivie popupR;

	public UIPopupCredit popupC;

	public UIPopupLevelup popupLV;

	public UILabel lblPolicy1;
	public UILabel lblPolicy2;
	public GameObject pnlAgreement;
	public UICheckbox cbxAgreement0;
	public UICheckbox cbxAgreement1;
	public UIButton btnLogin;
	public UIButton btnGuest;
	public UIButton btnSkipPreDownload;

	public UILabel loadingGuidMessageLabel;

	public UILabel lblVersion;

	/// <summary>
	/// Set in Awake, so the most recently awakened SceneManager is the one every static GetInstance
	/// caller sees.
	/// </summary>
	private static SceneManager instance = null;

	public bool isReadyGiftShopOpen;

	public string status;

	/// <summary>
	/// Hides the skip-download button when one is assigned; an unassigned button is tolerated.
	/// </summary>
	public void ShowSkipDownloadButton() {
		if (btnSkipPreDownload != null) {
			btnSkipPreDownload.gameObject.SetActive (false);
		}
	}
	public static SceneManager GetInstance(){
		return instance;
	}

	/// <summary>
	/// Static, so it survives a reload of the scene. The first Start runs GoTitle, and later Starts
	/// only show the title root without calling LoadGameScene.
	/// </summary>
	public static bool isInitialized = false;

	public SystemLanguage lastLanguage;

	public UIAtlas atlasLangKOR1;
	public UIAtlas atlasLangKOR2;
	public UIAtlas atlasLangENG1;
	public UIAtlas atlasLangENG2;
	public UIAtlas atlasLangJPN1;
	public UIAtlas atlasLangJPN2;


	/// <summary>
	/// Runs before Start. The status is set to menu here and then replaced with title by Start on
	/// the same object.
	/// </summary>
	void Awake ()
	{
		instance = this;

		Application.targetFrameRate = 60;

		status = STATUS_MENU;

		lastLanguage = Application.systemLanguage;

		// TalkingData 초기화
		string locale = PlayerPrefs.GetString("whoareyou");

		// PlayerPrefs.GetString returns an empty string for a missing key, so a missing key and an
		// empty stored value both report the locale as "unknown".
		if(!PlayerPrefs.HasKey("whoareyou") || locale == string.Empty) {
			locale = "unknown";
		}
		
		TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", locale);
		TDGAAccount account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
        account.SetAccountType( AccountType.ANONYMOUS);

	}
	
	// Use this for initialization
	void Start () 
	{
		if(isInitialized==false){
			GoTitle();

		} else{
			CloseAllScenes();
			status = STATUS_TITLE;
			title.SetActive (true);
			btnLogin.gameObject.SetActive (false);
			btnGuest.gameObject.SetActive (false);
			// Repeats the title setup of GoTitle for a reloaded scene, minus the skip-button
			// hiding (done below) and the LoadGameScene call.
			this.pnlAgreement.SetActive (false);;
		}
		isInitialized = true;

		


		// Removing the handler before adding it means that if it is already attached to this
		// listener it ends up attached once, not twice.
		UIEventListener.Get (btnLogin.gameObject).onClick -= this.OnClickLogin;
		UIEventListener.Get (btnLogin.gameObject).onClick += this.OnClickLogin;
		UIEventListener.Get (btnGuest.gameObject).onClick -= this.OnClickGuestMode;
		UIEventListener.Get (btnGuest.gameObject).onClick += this.OnClickGuestMode;
		if (btnSkipPreDownload != null) {
			UIEventListener.Get (btnSkipPreDownload.gameObject).onClick -= this.OnClickSkipPreDownload;
			UIEventListener.Get (btnSkipPreDownload.gameObject).onClick += this.OnClickSkipPreDownload;
		}


		UISystemPopup.GetInstance ().Init();
		UIEventListener.Get (cbxAgreement0.gameObject).onClick -= this.OnClickAgree;
		UIEventListener.Get (cbxAgreement0.gameObject).onClick += this.OnClickAgree;
		UIEventListener.Get (cbxAgreement1.gameObject).onClick -= this.OnClickAgree;
		UIEventListener.Get (cbxAgreement1.gameObject).onClick += this.OnClickAgree;
		// Runs after GoTitle hid the guest button, so the guest button ends up visible on the
		// title screen.
		ShowGuestBtn ();

		if (btnSkipPreDownload != null) {
			btnSkipPreDownload.gameObject.SetActive(false);
		}

		// Update blocks Escape handling while this panel is active, so it must start hidden.
		this.netLoadingPanel.SetActive(false);

		UIEventListener.Get (this.btnPopupKillMonsterTipClose.gameObject).onClick -= this.OnClickMonsterKillTipClose;
		UIEventListener.Get (this.btnPopupKillMonsterTipClose.gameObject).onClick += this.OnClickMonsterKillTipClose;
	}


	/// <summary>
	/// Visits every sprite under rootObject, inactive ones included. Any sprite using one of the
	/// first or second language atlases is moved to the atlas of the same set for the system
	/// language: Korean, Japanese, or English for anything else. For example, a sprite on
	/// atlasLangENG2 with a Japanese system language is switched to atlasLangJPN2. Every visited
	/// sprite, language atlas or not, is then resized by MakePixelPerfect.
	/// </summary>
	public void RefreshLanguageAtlas()
	{
		UISprite[] uiSprites = rootObject.GetComponentsInChildren<UISprite> (true);

		for (int i = 0; i < uiSprites.Length; i++) {
			if(uiSprites[i].atlas == atlasLangKOR1 ||
			   uiSprites[i].atlas == atlasLangENG1 ||
			   uiSprites[i].atlas == atlasLangJPN1){
				switch(Application.systemLanguage) {
					case SystemLanguage.Korean:
						uiSprites[i].atlas = atlasLangKOR1;
					break;
				case SystemLanguage.Japanese:
					uiSprites[i].atlas = atlasLangJPN1;
					break;
					default:
						uiSprites[i].atlas = atlasLangENG1;
						break;
				}
			}
			if(uiSprites[i].atlas == atlasLangKOR2 ||
			   uiSprites[i].atlas == atlasLangENG2 ||
			   uiSprites[i].atlas == atlasLangJPN2){
				switch(Application.systemLanguage) {
				case SystemLanguage.Korean:
					uiSprites[i].atlas = atlasLangKOR2;
					break;
				case SystemLanguage.Japanese:
					uiSprites[i].atlas = atlasLangJPN2;
					break;
				default:
					uiSprites[i].atlas = atlasLangENG2;
					break;
				}
			}
			uiSprites[i].MakePixelPerfect();
		}
	}

	public void ShowGuestBtn()
	{
		btnGuest.gameObject.SetActive(true);
	}
	void OnClickAgree(GameObject go)
	{
	}

	/// <summary>
	/// Coroutine that skips everything when there is no network. It downloads the two texts one
	/// after the other, polling each request every 0.1 seconds until done. The labels are filled
	/// only after both requests finish, and only when lblPolicy1 is assigned.
	/// </summary>
	IEnumerator LoadAgreement()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
			yield break;


		if (this.lblPolicy1 != null) {
			WWW policy1 = new WWW("http://patch.example/policy1.txt");
			
			while (policy1.isDone == false) {
				yield return new WaitForSeconds(0.1f);
			}

			yield return new WaitForSeconds(0.1f);

			WWW policy2 = new WWW("http://patch.example/policy2.txt");
			
			while (policy2.isDone == false) {
				yield return new WaitForSeconds(0.1f);
			}

			lblPolicy1.text = policy1.text;
			lblPolicy2.text = policy2.text;
		}
	}

	void OnClickLogin(GameObject go)
	{
		EpiServer.instance.kakaoLogin ();
	}

	public GameObject popupKillMonsterTip;
	public UIButton btnPopupKillMonsterTipClose;
	public UILabel popupKillMonsterTipLabel;

	void OnClickMonsterKillTipClose(GameObject sender)
	{
		popupKillMonsterTip.SetActive (false);
	}

	public void OnShowMonsterKillTip()
	{
		popupKillMonsterTip.SetActive (true);
		popupKillMonsterTipLabel.text = ActivityMonsterKill.GetCurrentBonusString ();
	}

	void OnClickGuestMode(GameObject go)
	{
	}
	/// <summary>
	/// Declared here alongside the other fields, with no reads or writes anywhere in this class.
	/// </summary>
	int _guestPlayNum;
	int _guestPlayDay;

	void OnClickSkipPreDownload(GameObject go)
	{
		this.btnSkipPreDownload.gameObject.SetActive(false);
		ResourceManager.GetInstance().StopDownloading();
	}
	


	public void OnClickAbsStart (GameObject go)
	{
		GoMenu();
	}


	bool goMenuFirstTime;
	bool _isReadyChampSettingOpen;

	/// <summary>
	/// The Escape branches run at most once per key press because Input.GetKeyDown is true only on
	/// the frame the key goes down.
	/// </summary>
	void Update () {

		switch(status) {
		case STATUS_TITLE:
			// Re-armed on every title frame, so the first GoMenu after the title opens the
			// daily-reward flow.
			this.goMenuFirstTime = true;
			if (this.lblVersion != null) {
				lblVersion.text = string.Empty;
			}
			if (Input.GetKeyDown (KeyCode.Escape)) {
				// Escape closes an open system popup first. Only with no system popup open does it
				// leave: the listed "whoareyou" values load the "scene_loading" scene and store
				// GDSOUND as 1, and any other value asks for confirmation with OnCloseApp as the
				// callback.
				if (UISystemPopup.IsClosed()) {
					if(PlayerPrefs.GetString("whoareyou")=="YidongMM"||PlayerPrefs.GetString("whoareyou")=="YidongGD"){
						Application.LoadLevelAsync("scene_loading");
						PlayerPrefs.SetInt("GDSOUND",1);
					} else if(PlayerPrefs.GetString("whoareyou")=="Dianxin"){
						Application.LoadLevelAsync("scene_loading");
						PlayerPrefs.SetInt("GDSOUND",1);
					}else if(PlayerPrefs.GetString("whoareyou") == "Liantong")
					{
						Application.LoadLevelAsync("scene_loading");
						PlayerPrefs.SetInt("GDSOUND",1);
					}else if (PlayerPrefs.GetString("whoareyou")=="360GWB"){
						Application.LoadLevelAsync("scene_loading");
						PlayerPrefs.SetInt("GDSOUND",1);
					}else{
                        UISystemPopup.OpenPopup(string.Empty, TextDatas.APPLICATION_CLOSE, "ok_cancel", OnCloseApp);
					}
				}
				else
				{
					UISystemPopup.GetInstance().CloseWithCloseEventMethod();
				}
			}
			break;
		case STATUS_MENU:
			// The loading panel is moved to fixed per-status coordinates each frame; the gameplay
			// branch uses a different position.
			netLoadingPanel.transform.position = new Vector3(28f, 2280f, 50f);
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				// Escape is ignored while a loading screen, the loading camera or a pet summon is
				// active, or while the network loading panel is shown.
				if(IsPopupClosableByEscapeKey() && !netLoadingPanel.activeSelf)
				{
					int flagDailyAuto = PlayerPrefs.GetInt("FirstPet");
					// Only when this stored value is -1 does Escape close menu popups; for any
					// other value it goes straight to the exit handling in the else branch below.
					if(PlayerPrefs.GetInt("xinshouyindao_view")==-1)
					{
						// Exactly one popup is closed per press: the first open one in this order.
						// Moving a branch changes which popup Escape closes first when several are
						// open.
						if (!UISystemPopup.IsClosed())
						{
							UISystemPopup.GetInstance().CloseWithCloseEventMethod();
						}
						else if (UISystemPopup.IsPopupShop())
						{
							UISystemPopup.GetInstance().CloseShop();
						}
						else if(this.popupNext.gameObject.activeSelf)
						{
							popupNext.OnClickNextButton(popupNext.gameObject);
						}
						else if(this.popuptask.gameObject.activeSelf)
						{
							popuptask.OnClose(popuptask.gameObject);
						}
						else if(this.popupEvent.gameObject.activeSelf)
						{
							popupEvent.OnClose(popupEvent.gameObject);
						}
						else if(this.MenuPop_vehicle[0].gameObject.activeSelf){
							MenuPop_vehicle[0].Close();
						}
						else if(this.MenuPop_vehicle[1].gameObject.activeSelf){
							MenuPop_vehicle[1].Close();
						}
						else if(this.MenuPop_vehicle[2].gameObject.activeSelf){
							MenuPop_vehicle[2].Close();
						}
						else if(this.MenuPop_vehicle[3].gameObject.activeSelf){
							MenuPop_vehicle[3].Close();
						}
						else if(this.popupSummon.gameObject.activeSelf && flagDailyAuto!=2){
							this.popupSummon.gameObject.SetActive(false);

						}
						else if(this.popupFBG.gameObject.activeSelf)
						{
							popupFBG.Close();
						}
						else if(this.popupBG.gameObject.activeSelf)
						{
							popupBG.Close();
						}
						else if(this.popupDL.gameObject.activeSelf)
						{
							popupDL.Close();
						}
						else if(this.popupWR.gameObject.activeSelf)
						{
							// The world-rank popup unwinds in steps: the preview panel first, then
							// the nickname input, and the whole popup only when neither is
							// showing.
							if(popupWR.wrpcm.wrPnl.wrPreviewPanel.gameObject.activeSelf)
							{
								popupWR.wrpcm.wrPnl.wrPreviewPanel.gameObject.SetActive(false);
							}
							else if(popupWR.wrpcm.wrPnl.inputNick.gameObject.activeSelf)
							{
								popupWR.wrpcm.wrPnl.inputNick.gameObject.SetActive(false);
							}
							else{
								popupWR.Close();
							}
						}
						else if(this.popupCRC.gameObject.activeSelf)
						{
							popupCRC.gameObject.SetActive(false);
						}
						else if(this.popupC.gameObject.activeSelf)
						{
							popupC.gameObject.SetActive(false);
						}
						else if(PrivilegeGiftManager.GetInstance().PopupPrivilegeGiftInput.activeSelf)
						{
							PrivilegeGiftManager.GetInstance().PopupPrivilegeGiftInput.SetActive(false);
						}
						else if(PrivilegeGiftManager.GetInstance().PopupPrivilegeGift.activeSelf)
						{
							PrivilegeGiftManager.GetInstance().PopupPrivilegeGift.SetActive(false);
						}
						else if(this.popupDR.gameObject.activeSelf)
				        {
					            popupDR.OnClickClose(popupDR.btnClose.gameObject);
				        }
						else if(this.popupLV.gameObject.activeSelf)
						{
							popupLV.gameObject.SetActive(false);
						}else if( UIManager.GetInstance().IsOpenedSomething() && flagDailyAuto!=1 && flagDailyAuto!=2 ) {
								UIManager.GetInstance().CloseAllPopups();
						} else if (UIManager.GetInstance().nowPageName == "PAGE_SHOP") {
							UIManager.GetInstance().GoRankingFromShop();
						}
						else if (UISystemPopup.IsClosed()) {
							if(PlayerPrefs.GetString("whoareyou")=="YidongMM"||PlayerPrefs.GetString("whoareyou")=="YidongGD"){
							Application.LoadLevelAsync("scene_loading");
							PlayerPrefs.SetInt("GDSOUND",1);
							}else if(PlayerPrefs.GetString("whoareyou")=="Dianxin"){
							Application.LoadLevelAsync("scene_loading");
							PlayerPrefs.SetInt("GDSOUND",1);
							}else if(PlayerPrefs.GetString("whoareyou")=="Liantong"){
							Application.LoadLevelAsync("scene_loading");
							PlayerPrefs.SetInt("GDSOUND",1);
							}else if (PlayerPrefs.GetString("whoareyou")=="360GWB"){
					  	    Application.LoadLevelAsync("scene_loading");
							PlayerPrefs.SetInt("GDSOUND",1);
							}
						else{
						    UISystemPopup.OpenPopup(string.Empty, TextDatas.APPLICATION_CLOSE, "ok_cancel", OnCloseApp);
						}
					}
					}else{
						
						if (UISystemPopup.IsClosed()) {
							if(PlayerPrefs.GetString("whoareyou")=="YidongMM"||PlayerPrefs.GetString("whoareyou")=="YidongGD"){
								Application.LoadLevelAsync("scene_loading");
								PlayerPrefs.SetInt("GDSOUND",1);
							}else if(PlayerPrefs.GetString("whoareyou")=="Dianxin"){
								Application.LoadLevelAsync("scene_loading");
								PlayerPrefs.SetInt("GDSOUND",1);
							}else if(PlayerPrefs.GetString("whoareyou")=="Liantong"){
								Application.LoadLevelAsync("scene_loading");
								PlayerPrefs.SetInt("GDSOUND",1);
							}else if (PlayerPrefs.GetString("whoareyou")=="360GWB"){
								Application.LoadLevelAsync("scene_loading");
								PlayerPrefs.SetInt("GDSOUND",1);
							}else{
    							UISystemPopup.OpenPopup(string.Empty, TextDatas.APPLICATION_CLOSE, "ok_cancel", OnCloseApp);
							}
						}
					}
				}
			}
			break;
		case STATUS_GAME_PLAY:
			netLoadingPanel.transform.position = new Vector3(190f, 1160f, 400f);
			// A playStatus of 30, which GoMenuFirst assigns directly, disables Escape in gameplay
			// entirely.
			if(Main.GetInstance().playStatus == 30)
			{
			}
			else
			{
				if (Input.GetKeyDown (KeyCode.Escape)) {
					if(IsPopupClosableByEscapeKey() && !netLoadingPanel.activeSelf)
					{
						// Escape first closes the revive popup, then resumes from an open pause
						// popup, and otherwise pauses the game.
						if(this.popupR.gameObject.activeSelf)
						{
							popupR.Close();
							Debug.Log("`````````````````````````````````````````````````````````````````````````````");
						} else if (UIManager.GetInstance().popupPaused.gameObject.activeSelf) {
							UIManager.GetInstance().popupPaused.OnSelectResume(UIManager.GetInstance().popupPaused.gameObject);
						}
						else{
							
							UIManager.GetInstance().Pause();
						}
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Returns true only when the loading progress panel, the loading camera object and pet
	/// summoning are all inactive.
	/// </summary>
	bool IsPopupClosableByEscapeKey()
	{
		return !UISystemPopup.GetInstance().loadingProgressPanel.active &&
			!LoadingCameraManager.GetInstance().gameObject.activeSelf &&
			!UIManager.GetInstance().popupChangePet.isSummoning;
	}

	/// <summary>
	/// Follows the device between the two landscape orientations. Portrait, face-up and other
	/// device orientations leave the screen orientation unchanged.
	/// </summary>
	void CheckAutoLandScape(){
		if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft && Screen.orientation != ScreenOrientation.LandscapeLeft) {
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		} else if(Input.deviceOrientation == DeviceOrientation.LandscapeRight && Screen.orientation != ScreenOrientation.LandscapeRight) {
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
	}
	
	/// <summary>
	/// Callback for the exit confirmation popup. For the one listed "whoareyou" value it sends an
	/// action to the Android side instead of starting the app shutdown.
	/// </summary>
	void OnCloseApp ()
	{
		if(PlayerPrefs.GetString("whoareyou") == "Soco_wdj"){
			string actionName = AndroidManager.ANDROID_SEND_SHOW_WDJ_AD;
			AndroidManager.Instance.sendToAndroid(actionName);
		} else {
			UISystemPopup.GetInstance().StartEndApp();
		}
	}

	// Scene Control
	void CloseAllScenes()
	{
		// Each root is null-checked, which also covers the title object after GoMenuFirst destroys
		// it, since Unity compares destroyed objects equal to null.
		if(menu!=null)
		{
			menu.SetActive(false);
		}
		if(gameplay!=null)
			gameplay.SetActive(false);
		if(gameui!=null)
			gameui.SetActive(false);
		if(title!=null)
			title.SetActive(false);
	}
	
	/// <summary>
	/// Shows only the title root, with the login, guest, agreement and skip controls hidden, and
	/// then calls LoadGameScene.
	/// </summary>
	public void GoTitle()
	{
		CloseAllScenes();
		status = STATUS_TITLE;
		title.SetActive (true);
		btnLogin.gameObject.SetActive (false);
		btnGuest.gameObject.SetActive (false);
		this.pnlAgreement.SetActive (false);
		if (btnSkipPreDownload != null) {
			btnSkipPreDownload.gameObject.SetActive(false);
		}
		LoadGameScene();
	}

	public void GoGameWithLoading()
	{
		// Switches to a 16:9 resolution and restores normal time before the loading screen starts,
		// so a paused time scale does not carry into the run.
		CameraManager.GetInstance().SetResolution16x9();
		Time.timeScale = 1f;
		LoadingCameraManager.GetInstance().StartLoadingScreenWithGoGame(TextDatas.LOADING);
	}

	/// <summary>
	/// The order matters: scenes are closed and resources released before the gameplay roots are
	/// activated and Main starts the run. The result and pause popups left over from a previous run
	/// are closed last.
	/// </summary>
	public void GoGame()
	{
		PlayUIPositionManager.GetInstance().SetPositionAuto();
		Time.timeScale = 1f;
		CloseAllScenes ();
		ResourceManager.GetInstance().RemoveAllResources();
		status = STATUS_GAME_PLAY;
		gameplay.SetActive (true);
		gameui.SetActive (true);
		Main.GetInstance ().GameStart ();
		UIManager.GetInstance().popupResult.Close();
		UIManager.GetInstance().popupPaused.Close();
	}

	public void GoMenuWithLoading()
	{
		Time.timeScale = 1f;
		LoadingCameraManager.GetInstance().StartLoadingScreen(TextDatas.LOADING);
		// GoMenu is called by name after 1.5 seconds, so renaming GoMenu breaks this call without
		// a compile error.
		Invoke ("GoMenu", 1.5f);
	}

	public void GoMenuFirst()
	{
		if(title!=null)
		{
			// Destroys the title immediately, so no later code in this frame sees it as a live
			// object.
			DestroyImmediate (title.gameObject);
		}
		Main.GetInstance ().playStatus = 30;
		GoMenu ();
	}

	/// <summary>
	/// Local player data is loaded before the shop data is initialised and the UI is refreshed. The
	/// menu root is switched on 0.01 seconds later through MenuSetActive, after CloseAllScenes has
	/// turned it off.
	/// </summary>
	public void GoMenu()
	{
		CameraManager.GetInstance().SetResolution16x9();

		Time.timeScale = 1f;
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		CloseAllScenes();
		playerInfo.LoadLocalDatas();
		ShopDatas.GetInstance().Init();
		
		status = STATUS_MENU;
		
		Invoke ("MenuSetActive", 0.01f);
		UIManager uiManager = UIManager.GetInstance ();
		uiManager.CloseAllPopups();
		uiManager.RefreshAllInformations();
		LoadingCameraManager.GetInstance().EndLoadingScreen ();
		SoundManager.GetInstance ().bgm_lobby.PlayBGM ();

		if(playerInfo.tutorialStep==0) //튜토리얼이 완료 되지 않은 상태
		{
			// While the tutorial is unfinished (step 0), the daily reward, marathon and
			// monster-kill popups are suppressed for this visit.
			goMenuFirstTime = false;
		} 

		if(goMenuFirstTime)
		{
			goMenuFirstTime = false;
			// A stored NotFirst7Days of 0, or no value at all, opens popupDR; any other value
			// opens popupDR2.
			if(PlayerPrefs.GetInt("NotFirst7Days")==0||!PlayerPrefs.HasKey("NotFirst7Days")){
				popupDR.Open();
			}else{
				popupDR2.Open();
			}
			
			// These popups open when their data reports false for the begin-open check, and the
			// exclamation icon mirrors whether a marathon bonus is still untaken.
			if(!MarathonData.hasMarathonBeginOpen())
			{
				popupMarathon.gameObject.SetActive(true);
			}
			
			if(!ActivityMonsterKill.hasMonsterKillBeginOpen())
			{
				popupKillMonster.gameObject.SetActive(true);
			}
			
			if ( MarathonData.isThereBonusNotTaken() ) {
				UIManager.GetInstance().exclamMark_Icon.SetActive(true);
			} else {
				UIManager.GetInstance().exclamMark_Icon.SetActive(false);
			}
		}
			
		if(playerInfo.tutorialStep==0) //튜토리얼이 완료 되지 않은 상태
		{
			// Resets the loadout to CHAR1 with no vehicle and no pet before the tutorial start
			// popup opens.
			playerInfo.SelectCharacter("CHAR1");
			playerInfo.SelectVehicleNone();
			playerInfo.SelectPet(string.Empty);
			UIManager.GetInstance().popupTutorialStart.Open();
		}
		else if(playerInfo.tutorialStep==1) //튜토리얼은 완료되었으나 보상은 받지 않은 상태
		{
			// At step 1 the reward popup opens only if IsHavedTutorialReward reports true.
			if(playerInfo.IsHavedTutorialReward())
			{
				UIManager.GetInstance().popupTutorialReward.Open(true);
			}
		}
	}
	
	/// <summary>
	/// Invoked by name from GoMenu; turns the menu root on and refreshes the shop slot counts and
	/// checkboxes.
	/// </summary>
	void MenuSetActive()
	{
		menu.SetActive(true);
		UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(false);
	}

	/// <summary>
	/// Makes the next GoMenu run the daily-reward flow, unless the tutorial is still at step 0.
	/// </summary>
	public void OpenDailyRewardFlag()
	{
		goMenuFirstTime = true;
	}

	public void setReadyCampSettingOpen()
	{
		this._isReadyChampSettingOpen = true;
	}

	public void GoTutorial()
	{
		UIManager.GetInstance().UIAnimationGoToShop();
		GoGameWithLoading();
	}

	public void LoadGameScene()
	{
	}

	/// <summary>
	/// Coroutine that waits for the request to finish and logs its error text if it failed.
	/// </summary>
	IEnumerator loadImageUrl(WWW www) {
		yield return www;
		if (www.error != null) {
			Debug.LogError("WWW Error: "+ www.error);
		}
	}
	
	public void ShowResult()
	{
		// Guarded so that repeated calls while the result popup is open neither reopen it nor
		// change the status again.
		if ( ! UIManager.GetInstance().popupResult.IsOpen() )
		{
			Main.GetInstance().ChangeStatus(30);
			UIManager.GetInstance().popupPaused.Close();
			UIManager.GetInstance().popupResult.Open(0);
		}
	}

	public void ShowRivie(){
		UIManager.GetInstance().popupRivie.Open();
	}

	public void CloseRivie(){
	}
	/// <summary>
	/// Acts on the registered instance from GetInstance rather than on this object. Main menu entry
	/// happens 0.1 seconds later through GoMenuFirst.
	/// </summary>
	public void InitData(){
		 Debug.Log("call---InitData");
		GetInstance ().btnLogin.gameObject.SetActive (false); 
		GetInstance ().loadingGuidMessageLabel.text = TextDatas.START_GAME_LOAD;
		GetInstance ().Invoke ("GoMenuFirst", 0.1f);
		Options.GetInstance ().RefreshDatas();
	}

	/// <summary>
	/// Ends the analytics session when the app pauses and starts a new one on resume, using the
	/// same locale rule as Awake.
	/// </summary>
	void OnApplicationPause(bool flag){
		if ( flag ) {
			TalkingDataGA.OnEnd();
		}
		else {
			string locale = PlayerPrefs.GetString("whoareyou");
			
			if(!PlayerPrefs.HasKey("whoareyou") || locale == string.Empty) {
				locale = "unknown";
			}
			
			TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", locale);
			TDGAAccount account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
			account.SetAccountType( AccountType.ANONYMOUS);
		}
	}

	static Dictionary<string,int> eq;

	public UIPopup_character_vehicle[] MenuPop_vehicle;
	public UIPopupTaskRoot popuptask;
	public UIPopup_EventPanel popupEvent;

	public UIPopup_unlock_next popupNext;
	public UIPopupMarathon popupMarathon;
	public UIPopupKillMonster popupKillMonster;
}
