/*
 * Connects the game's UI to the EpiServer request layer and keeps one persistent instance alive
 * across scene loads. Public Send methods usually check the player's money or gold, show the
 * loading indicator and issue an EpiServer request. Many of them first open a confirmation popup
 * whose callback reads a value saved earlier in a private _reservate field. EpiServer reports each
 * result through the handlers wired in Start, and OnServerReqComplete switches on the command
 * string to refresh PlayerInfo from epi.GAME_DATA and redraw the open panels. After that switch it
 * drains the queued notices, system alerts and action popup. Startup runs OnServerCheck, then
 * ServerStart, OnServerStart and OnStartLogin, and a restart reloads scene 0 after clearing the
 * static login flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public class NetworkManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake and cleared by RemoveManager; GetInstance returns it as is, so
    /// callers get null before any Awake runs or after removal.
    /// </summary>
    private static NetworkManager _instance;

    /// <summary>
    /// Time.time before which SendStartGame drops further start requests. It starts at 0, so the
    /// first call always passes, and each accepted call moves it three seconds ahead.
    /// </summary>
    public float gameStartLimitTime;

    /// <summary>
    /// One-shot flag read by the SENDLIFE and MESSAGE_BLOCK completion. When it is true, that
    /// refresh passes false to RefreshAllInformations and the flag is cleared; otherwise true is
    /// passed. Start also resets it.
    /// </summary>
    public bool isRefreshRankPanel;

    /// <summary>
    /// While true, OnServerReqComplete returns on its first line, so no completion of any command
    /// is handled. Awake and the login completion set it back to false.
    /// </summary>
    public static bool isGuest = false;

    // Serverstart
    private string serverStartURL;

    //application
    private string applicationURL;

    /// <summary>
    /// Notice URL saved for mode 2 of OnServerStart and read by OnCloseNoticeType2; each
    /// OnServerStart call first resets it to null.
    /// </summary>
    private string noticeURLinServerStart;

    // servererror
    private int _savedErrorCode = 0;

    //init
    public static bool isInit = false;
    /// <summary>
    /// Set when the AUTH completion arrives; RestartApplication clears it together with isInit.
    /// </summary>
    public static bool isLogined = false;
    /// <summary>
    /// Shoe quantity picked in SendBuyShoes and sent by the parameterless SendBuyShoesNow once the
    /// player confirms.
    /// </summary>
    private Int32 _reservateBuyShoe = 0;

    //finish
    private Dictionary<string, string> _lastSendedExt;
    /// <summary>
    /// These _lastSended fields snapshot what SendFinishGame sent, so OnResendFinishData can send
    /// the same values again after a FINISH failure. The FINISH success clears the mission progress
    /// string to empty. _lastSendedExt is only assigned when the big-star event is active.
    /// </summary>
    private string _lastSendedMissionPreogress = "H:0,M:0:,L:0";
    private Xint _lastSendedTotalScore = 0;
    private Xint _lastSendedOptionScore = 0;
    private Xint _lastSendedDistance = 0;
    private Xint _lastSendedMoney = 0;
    private Xint _lastSendedPassedFriendsNum = 0;
    private String _lastSendedLog = null;
    private String _lastSendedMode = String.Empty;
    /// <summary>
    /// Set to 5 by each SendFinishGame call and inserted into the text of the FINISH failure popup.
    /// </summary>
    private int _leftReconnectNums = 0;

	//buyMoney
    private int _reservateBuyMoney = 0;

	//buyGold
    private int _reservateBuyGold = 0;
	/// <summary>
	/// Cash price of the selected gold product as a whole number. It is parsed from text with its
	/// commas removed, so "1,200" becomes 1200, and it stays 0 when parsing fails. The out-billing
	/// URL carries it as the item amount.
	/// </summary>
	private int _reservateBuyGoldAmount = 0;
    /// <summary>
    /// Id of the gold product chosen in SendBuyGold; SendBuyGoldNow, SendGift and
    /// SendBuyGoldNowUseOutBilling all send this id.
    /// </summary>
    private string _reservateBuyGoldId = null;
	/// <summary>
	/// Gift recipient for the reserved gold product. An empty string means the player buys for
	/// themselves, and SelectPayment and SendBuyGoldNowOrGift branch on exactly that.
	/// </summary>
	private string _reservateGiftTargetId = null;
	/// <summary>
	/// Raised just before the out-billing page opens. The next resume of the app
	/// (OnApplicationPause with false) clears it and shows the loading indicator.
	/// </summary>
	private bool _isOtherPaymentReturn = false;

	/// <summary>
	/// Product code stored by buyStarterPack and sent by StartPackPayment after confirmation.
	/// </summary>
	private string _reservateStarterPackCode = null;

    /// <summary>
    /// False until the first OnApplicationPause call, which only sets it. From then on every resume
    /// calls PandoraManager.checkCyronex.
    /// </summary>
    private bool isNotFirstReturn = false;

	/// <summary>
	/// Item code saved by SendBuyPremiumItem; BuyPremiumItemNow routes the confirmed purchase by
	/// matching this string.
	/// </summary>
	private string _reservatedPremiumItemCode = null;

    //buy levelup
    private string _lastLevelUpChar = null;
    /// <summary>
    /// After SendLevelUp sends a request, exactly one of _lastLevelUpChar and _lastLevelUpVehicle
    /// is non-null. The BUYLEVELUP completion opens the level-up popup when either is set.
    /// </summary>
    private string _lastLevelUpVehicle = null;

    /// <summary>
    /// Vehicle code and total gold worked out by SendLevelUp when the vehicle lacks hybrid level-up
    /// items. DoLevelUpUseGold shows the total and SendLevelUpUseGold spends it.
    /// </summary>
    private string goldLevelUpCode = null;
    private Int32 goldLevelUpGold = 0;

    //messageList
    private string _sendedReceiveShoesMsgCode = null;
    /// <summary>
    /// The name of the player whose shoes were accepted, inserted into the auto-send result popups;
    /// it is cleared after a successful SENDLIFE.
    /// </summary>
    private string _autoSendUserName = null;
    /// <summary>
    /// When true, the ACCEPTLIFE completion tries to send shoes back to the sender. The SENDLIFE
    /// completion clears it after showing its success popup.
    /// </summary>
    private bool isAutoSend = false;

    //Event
    private string _eventURL = null;

    //system alert
    private List<string> _systemAlertKeyList = new List<string>();

    /// <summary>
    /// The action popup that is on screen. OnCloseActionPopup reads its event and URL and then
    /// clears it.
    /// </summary>
    P_ActionPopup _savedActionPopup = null;

    /// <summary>
    /// Static guard so that Start subscribes to the server events only while it is false. Awake of
    /// the first instance and RestartApplication both reset it.
    /// </summary>
    private static bool isInitialized = false;
    public static NetworkManager GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Destroys the singleton's game object and component and nulls the reference, so the next
    /// Awake of a NetworkManager becomes the new instance.
    /// </summary>
    public static void RemoveManager()
    {
        if (_instance != null)
        {
            DestroyObject(_instance.gameObject);
            Destroy(_instance);
            _instance = null;
        }
    }

    /// <summary>
    /// The first instance survives scene loads. Any later copy, such as the one in scene 0 after a
    /// restart, is destroyed at once, so only one set of handlers ever exists.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            DontDestroyOnLoad(gameObject);
            _instance = this;
            NetworkManager.isGuest = false;

            isInitialized = false;
        }
          else DestroyImmediate(gameObject);
    }

    /// <summary>
    /// Each subscription is removed before it is added, so a second run of this block still leaves
    /// exactly one handler per event instead of two.
    /// </summary>
    void Start()
    {
        if (!isInitialized)
        {
            isInitialized = true;
            EpiServer.instance.onServerReqComplete -= this.OnServerReqComplete;
            EpiServer.instance.onServerReqComplete += this.OnServerReqComplete;

            EpiServer.instance.onServerReqError -= this.OnServerReqError;
            EpiServer.instance.onServerReqError += this.OnServerReqError;

            EpiServer.instance.onServerCheck -= this.OnServerCheck;
            EpiServer.instance.onServerCheck += this.OnServerCheck;

            EpiServer.instance.onServerCheckForCyronexGate -= this.OnServerCheckForCyronexGate;
            EpiServer.instance.onServerCheckForCyronexGate += this.OnServerCheckForCyronexGate;

            EpiServer.instance.onServerStart -= this.OnServerStart;
            EpiServer.instance.onServerStart += this.OnServerStart;

            EpiServer.instance.onServerState -= this.OnServerStatus;
            EpiServer.instance.onServerState += this.OnServerStatus;

            PandoraManager.instance.onPurchaseFail -= OnPurchaseFail;
            PandoraManager.instance.onPurchaseFail += OnPurchaseFail;
        }
        // Runs on every Start, even when the subscriptions are skipped.
        isRefreshRankPanel = false;
    }

    public int GetLeftTick()
    {
        return epi.GAME_DATA.getLifeTick();
    }

    public int GetLeftTick(string userId_p)
    {
        return epi.GAME_DATA.getLifeTick(userId_p);
    }

    public string GetTip()
    {
        return string.Empty;
    }

    private void ShowProgress()
    {
        UISystemPopup.ViewLoadingProgress();
    }

    private void HideProgress()
    {
        UISystemPopup.HideLoadingProgress();
    }

    public void ServerCheck()
    {
        EpiServer.instance.serverCheck();
    }

    public void ServerCheckForCyronexGate()
    {
        EpiServer.instance.serverCheckForCyronexGate();
    }
    
    public void ServerStart(string url_p)
    { 
           EpiServer.instance.serverStart(url_p);
    } 

    //ok - no - restart
    public void OnServerCheck(int mode_p, string noticeMsg_p, string url_p){

        // mode_p picks the startup path. 0 starts the server at once, 1 shows the notice and
        // starts after OK, and 2 shows the notice and then restarts the app, or opens the given
        // URL first when one is supplied.
        switch (mode_p)
        {
        case 0:
            ServerStart(url_p);
            break;
        case 1:
            // Kept in a field because the popup callback takes no arguments;
            // OnServerStartAfterPopup reads it back.
            this.serverStartURL = url_p;
            UISystemPopup.OpenPopup(string.Empty, noticeMsg_p, "ok", this.OnServerStartAfterPopup);
            break;
        case 2:
            if(string.IsNullOrEmpty(url_p)){
                UISystemPopup.OpenPopup(string.Empty, noticeMsg_p, "ok", this.OnRestartApplication);
            }else{
                this.applicationURL = url_p;
                UISystemPopup.OpenPopup(string.Empty, noticeMsg_p, "ok", this.OnApplicationOpenAfterPopup);
            }
            break;
        }
    }

    /// <summary>
    /// Only logs each game_domain key and its value; nothing is stored.
    /// </summary>
    public void OnServerCheckForCyronexGate(CyronexGateData data) {

        CyronexGateData datas_p = data;

        foreach (string key in datas_p.game_domain.Keys)
        {
            Debug.Log(key + " : " + datas_p.game_domain[key]);
        }
    }

    private void OnServerStartAfterPopup()
    {
        ServerStart(this.serverStartURL);
    }

    /// <summary>
    /// Opens the stored URL and then runs the delayed restart.
    /// </summary>
    private void OnApplicationOpenAfterPopup()
    {
        Application.OpenURL(this.applicationURL);
        this.OnRestartApplication();
    }

    /// <summary>
    /// ccs equal to "Y" starts CPA tracking through PandoraManager before the notice mode is
    /// handled. noticeMode 0 logs in at once, 1 logs in after the notice popup closes, and 2 shows
    /// the notice and then opens its URL and restarts.
    /// </summary>
    public void OnServerStart(int noticeMode, string noticeMsg, string ccs, string noticeURL_p){

        if (ccs == "Y") PandoraManager.instance.startCPA("YOUR_CPA_ID");

        // Cleared first so that a URL from an earlier call cannot be opened by OnCloseNoticeType2.
        this.noticeURLinServerStart = null;

        switch (noticeMode)
        {
        case 0:
            // Hides the login and guest buttons before the automatic login, so they cannot be
            // pressed while it is running.
            SceneManager.GetInstance().btnLogin.gameObject.SetActive(false);
            SceneManager.GetInstance().btnGuest.gameObject.SetActive(false);
            OnStartLogin();
            break;
        case 1:
            UISystemPopup.OpenPopup(string.Empty, noticeMsg, "ok", this.OnStartLogin, 1);
            break;
        case 2:
            this.noticeURLinServerStart = noticeURL_p;
            UISystemPopup.OpenPopup(string.Empty, noticeMsg, "ok", this.OnCloseNoticeType2);
            break;
        }
    }

    private void OnCloseNoticeType2()
    {
        if (!string.IsNullOrEmpty(this.noticeURLinServerStart))
        {
            if (this.noticeURLinServerStart.Substring(0, 4) == "cyronex")
            {
                if (PandoraManager.instance.installedCyronex)
                {
                    Application.OpenURL(this.noticeURLinServerStart);
                }
                else
                {
                    PandoraManager.instance.goCyronex(null, null, null);
                }
            }
            else
            {
                Application.OpenURL(this.noticeURLinServerStart);
            }
        }
        // Whether or not a URL was opened, closing a mode-2 notice always restarts the
        // application.
        OnRestartApplication();
    }

    /// <summary>
    /// Stops any ResourceManager download before asking EpiServer to log in automatically.
    /// </summary>
    private void OnStartLogin()
    {
        if (ResourceManager.GetInstance() != null)
        {
            ResourceManager.GetInstance().StopDownloading();
        }
    
        EpiServer.instance.AutoLogin();
    }

    //statue
    public void OnServerStatus(string msg)
    {
        // Newlines become spaces so the status fits on the single loading-guide label.
        string message = msg.Replace('\n',' ');
    
        SceneManager.GetInstance().loadingGuidMessageLabel.text = message;
    }

    /// <summary>
    /// Entry point for failed requests. The default branch stores errCode for AfterPopupClose,
    /// except for 10005, which logs out, and 10001, which restarts. Every path ends by closing the
    /// loading camera screen when one exists.
    /// </summary>
    public void OnServerReqError(string cmd, string msg, int errCode, int errLv){
        // Reset first so that a code left over from an earlier failure cannot steer the popups
        // opened here.
        _savedErrorCode = 0;
        switch (cmd)
        {
        // A failed login check shows the login and guest buttons again so the player can pick a
        // login method.
        case "kakao_loginCekck":
            SceneManager.GetInstance().btnLogin.gameObject.SetActive(true);
            SceneManager.GetInstance().ShowGuestBtn();
            break;
        case "FINISH":
            HideProgress();
            // The popup offers to resend; its callback resubmits the snapshot saved by
            // SendFinishGame.
            UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_FINISH_SEND_ERROR_AND_RESEND, _leftReconnectNums.ToString()), "ok", this.OnResendFinishData);
            break;
        // Payment failures only hide the loading indicator; OnPurchaseFail shows the
        // purchase-failed popup.
        case "PAYMENT": //eliminate Cash Purchase Error
            HideProgress();
            break;
        default:
            HideProgress();

            // Example: errCode 3 takes the last branch, and closing that popup makes
            // AfterPopupClose restart the app.
            if (errCode == 10005)
            {
                _savedErrorCode = errCode;
                UISystemPopup.OpenPopup(string.Empty, msg, "ok", this.OnKakaoInitError);
            }
            else if (errCode == 10001)
            {
                _savedErrorCode = errCode;
                UISystemPopup.OpenPopup(string.Empty, msg, "ok", this.OnRestartApplication);
            }
            else
            {
                _savedErrorCode = errCode;
                UISystemPopup.OpenPopup(string.Empty, msg, "ok", this.AfterPopupClose);
            }
            break;
        }

        if (LoadingCameraManager.GetInstance() != null)
        {
            LoadingCameraManager.GetInstance().EndLoadingScreen();
        }
       
    }

    /// <summary>
    /// Resends the stored snapshot. The relay character is read from PlayerInfo again at this point
    /// instead of being stored.
    /// </summary>
    private void OnResendFinishData()
    {
        ShowProgress();
        EpiServer.instance.sendFinish(_lastSendedTotalScore, _lastSendedDistance, _lastSendedMoney, _lastSendedOptionScore, _lastSendedMissionPreogress, _lastSendedPassedFriendsNum, PlayerInfo.GetInstance().usedRelayChar, _lastSendedExt, _lastSendedLog);
    }

    private void OnKakaoInitError()
    {
        SendLogout();
    }

    /// <summary>
    /// Codes 2 to 6 trigger the market, a restart, a logout or an unregister followed by a restart.
    /// Any other code only closes the popup, and the stored code is always reset afterwards.
    /// </summary>
    private void AfterPopupClose()
    {
        switch (_savedErrorCode)
        {
            case 2: // market
                EpiServer.instance.goMarket();
                break;
            case 3: // restart
            case 4:
                OnRestartApplication();
                break;
            case 5: // auth
                SendLogout();
                break;
            case 6: // blocked User
                EpiServer.instance.kakaoUnregister();
                OnRestartApplication();
                break;
        }
        _savedErrorCode = 0;
    }

    /// <summary>
    /// The restart runs one second later through Invoke by method name, so renaming
    /// RestartApplication would silently stop restarts. The loading indicator covers the wait.
    /// </summary>
    public void OnRestartApplication(){
        ShowProgress();
        this.Invoke("RestartApplication",1f);
    }

    public void OnEndApplication(){
        Application.Quit();
    }

    /// <summary>
    /// Clears the static login and init flags and the initialized flags of this class, PlayerInfo
    /// and SceneManager. It then resets EpiServer login state before scene 0 reloads, so the
    /// startup flow runs from the beginning.
    /// </summary>
    private void RestartApplication()
    {
        isInit = false;
        isLogined = false;

        isInitialized = false;

        PlayerInfo.isLoadedGame = false;
        
        SceneManager.isInitialized = false;

        EpiServer.instance.InitLogin();
        UnityEngine.Application.LoadLevel(0);
    }

    /// <summary>
    /// Any purchase failure hides the loading indicator and shows the failure popup. On OK,
    /// OpenEtcPaymentPopup may offer another payment method.
    /// </summary>
    public void OnPurchaseFail(string cmd)
    {
        HideProgress();
        UISystemPopup.OpenPopup(string.Empty, TextDatas.PURCHASE_FAIL, "ok", this.OpenEtcPaymentPopup);
    }

    /// <summary>
    /// Returns without doing anything unless both the GUID and the out-billing URL are set. Even
    /// then the payment-method popup opens only while the shop popup is showing.
    /// </summary>
    public void OpenEtcPaymentPopup()
    {
		if (string.IsNullOrEmpty(epi.GAME_DATA.valvotoGUID) || string.IsNullOrEmpty(epi.GAME_DATA.outBillingURL))
		{
			return;
		}
		else if (UISystemPopup.IsPopupShop())
		{
			UISystemPopup.OpenPopup(string.Empty, string.Empty, "select_payment");
		}
    }

    /// <summary>
    /// Handles every successful request by its command string. Most cases hide the loading
    /// indicator, refresh PlayerInfo from epi.GAME_DATA and redraw the affected panels. Commands
    /// without a case still reach the queue processing after the switch.
    /// </summary>
    public void OnServerReqComplete(string cmd){
        // Guest sessions skip all completion handling, including the notice and alert queues
        // below.
        if(isGuest)return;
    
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        switch(cmd){
            // Matches the server's command string exactly as spelled here; changing the spelling
            // would stop this case from matching.
            case "RESATART":
                OnRestartApplication();
                break;
            case "kakao_login":
                NetworkManager.isGuest = false;
                SceneManager.GetInstance().btnLogin.gameObject.SetActive(false);
                SceneManager.GetInstance().btnGuest.gameObject.SetActive(false);

                break;
            case "kakao_loginCekck":
                break;
            // After login, a game that has not been loaded yet gets its game scene loaded after
            // 0.5 seconds; otherwise the INIT request is sent directly.
            case "AUTH":

                SceneManager.GetInstance().btnLogin.gameObject.SetActive(false);
                SceneManager.GetInstance().btnGuest.gameObject.SetActive(false);
                isLogined = true;

                // LoadGameScene is called by name through Invoke, so it has to keep that name on
                // SceneManager.
                if (!PlayerInfo.isLoadedGame)
                {
                    SceneManager.GetInstance().Invoke("LoadGameScene", 0.5f);
                }
                else
                {
                    EpiServer.instance.sendInit();
                }
                
                break;
            // Applies the initial data set: version check, server texts, last selected character,
            // ride, pets and relay, shoe lock, notices, missions, purchase restore, ranking-reset
            // popups and reward boxes.
            case "INIT":
                float nowTime = Time.time;

                isInit = true;

                SceneManager.GetInstance().btnLogin.gameObject.SetActive(false);

                // Compares the versions as floats, so "1.5" over "1.4" offers the update popup.
                // Parsing follows float.Parse, so a value such as "1.4.2" throws instead of
                // comparing.
                if (float.Parse(epi.GAME_DATA.rcmClientVer) > float.Parse(EpiServer.instance._clientVer))
                {
                    UISystemPopup.OpenPopup(string.Empty, epi.GAME_DATA.rcmClientMsg, "ok_cancel", OnGoNewVersion);
                }

                TextDatas.GetInstance().textDataFromSever = epi.GAME_DATA.textDatas;

                // CHARACTER, RIDE and PET are read with the indexer and must be present. RELAY
                // falls back to "CHAR1" and PET2 falls back to an empty string when they are
                // missing.
                playerInfo.type = epi.GAME_DATA.lastOptions["CHARACTER"];
                playerInfo.vehicle = epi.GAME_DATA.lastOptions["RIDE"];
                playerInfo.pet = epi.GAME_DATA.lastOptions["PET"];
                if (epi.GAME_DATA.lastOptions.ContainsKey("RELAY"))
                {
                    playerInfo.SelectRelayChar(epi.GAME_DATA.lastOptions["RELAY"]);
                }
                else
                {
                    playerInfo.SelectRelayChar("CHAR1");
                }
				string value;
				if(!epi.GAME_DATA.lastOptions.TryGetValue("PET2",out value)) value = string.Empty;
                playerInfo.pet2 = value;
                playerInfo.petData = playerInfo.GetPetData(playerInfo.pet);
				playerInfo.petData2 = playerInfo.GetPetData(playerInfo.pet2);

                // With more than one pet slot, slot one keeps only a non-sky pet and slot two
                // keeps only a sky pet; a pet in the wrong slot is cleared before SaveOptions
                // stores the selection.
                if(epi.GAME_DATA.totalPetSlot > 1)
                {
                    if(playerInfo.petData != null && playerInfo.petData.isSky)
                    {
                        playerInfo.pet = string.Empty;
                        playerInfo.petData = null;
                    }
                    if(playerInfo.petData2 != null && !playerInfo.petData2.isSky)
                    {
                        playerInfo.pet2 = string.Empty;
                        playerInfo.petData2 = null;
                    }
                }

                playerInfo.SaveOptions();

                PhotoDownLoader.downloadInit();
              
                SceneManager.GetInstance().loadingGuidMessageLabel.text = TextDatas.START_GAME_LOAD;

                CheckShoesLeftTime();

                // Each notice string gets its own popup, in array order.
                if (epi.GAME_DATA.noticeMsg != null && epi.GAME_DATA.noticeMsg.Length > 0)
                {
                    for (int index = 0; index < epi.GAME_DATA.noticeMsg.Length; index++)
                    {
                        UISystemPopup.OpenPopup(string.Empty, epi.GAME_DATA.noticeMsg[index],"ok",1);
                    }
                }


                // GoMenuFirst is invoked by name after 0.1 seconds, so the menu switch happens
                // after the work below has already run in this frame.
                SceneManager.GetInstance().Invoke("GoMenuFirst", 0.1f);

                //AdvancedMission
                AdvancedMissionManager.GetInstance().SetMissionFromServerData(epi.GAME_DATA.missionDatas);
            
                // Shows a ranking-reset popup if the server sent one; only when none was shown
                // does the try popup open.
                CheckInitAfterPopup(); //Check recored Reset

                // Once INIT succeeds, PandoraManager is asked to restore in-app purchases.
                CheckLostPurchase();

				// Server URLs for PerformanceManager replace the current ones only when dtrp is
				// present; CheckRoot runs either way.
				if(epi.GAME_DATA.dtrp != null){
					PerformanceManager.GetInstance().checkurls = epi.GAME_DATA.dtrp;
				}
				
				PerformanceManager.GetInstance().CheckRoot();

                //promotion dialog list
                UIManager.GetInstance().Invoke("StartAdv", 0.5f);
              
                // Opens one reward popup with a sound for each pending box, counting
                // rewardBoxCount down to 0. Example: a count of 2 gives two popups.
                while (epi.GAME_DATA.rewardBoxCount > 0)
                {
                    epi.GAME_DATA.rewardBoxCount--;
                    SoundManager.GetInstance().missionSuccess.PlaySound();
                    UISystemPopup.OpenPopupReward("SOCIAL");
                }

                // The big-star total comes from eventDatas["EVT_BIGSTAR"]["BIGSTAR_CNT"] only when
                // the dictionary and both keys exist; otherwise it is 0.
                if( epi.GAME_DATA.eventDatas != null && epi.GAME_DATA.eventDatas.ContainsKey("EVT_BIGSTAR") && epi.GAME_DATA.eventDatas["EVT_BIGSTAR"].ContainsKey("BIGSTAR_CNT"))
                {
                    PlayerInfo.GetInstance().numTotalBigStarEvent = int.Parse(epi.GAME_DATA.eventDatas["EVT_BIGSTAR"]["BIGSTAR_CNT"]);
                }
                else
                {
                    PlayerInfo.GetInstance().numTotalBigStarEvent = 0;
                }
                Options.GetInstance().RefreshDatas();
                break;
            // After the agreement is accepted, the agreement panel hides, the menu opens after 0.5
            // seconds, and the shoe lock and notices are handled as in INIT.
            case "AGREE":
                HideProgress();
                SceneManager.GetInstance().pnlAgreement.SetActive(false);
                SceneManager.GetInstance().Invoke("GoMenuFirst", 0.5f);

                UIManager.GetInstance().loadingGuidMessageLabel.text = TextDatas.START_GAME_LOAD;

                CheckShoesLeftTime();

                if (epi.GAME_DATA.noticeMsg != null && epi.GAME_DATA.noticeMsg.Length > 0)
                {
                    for (int index = 0; index < epi.GAME_DATA.noticeMsg.Length; index++)
                    {
                        UISystemPopup.OpenPopup(string.Empty, epi.GAME_DATA.noticeMsg[index],"ok");
                    }
                }
                break;
            // Prepares a run: it clears every ready-item flag, marks the items the server reports
            // as in use, reads the play options and switches to the game after 0.8 seconds.
            case "START":
                playerInfo.RefreshFromServerDatas();
                ShopDatas shopDatas = ShopDatas.GetInstance();
                for (int index = 0; index < playerInfo.readyItems.Length; index++)
                {
                    playerInfo.readyItems[index] = 0;
                }

				// "EMPTY" marks that no lucky potion is in use; a potion listed in usingItems
				// replaces it below.
				playerInfo.luckyPotion = "EMPTY";
				
				//before duplecate item check
				if(epi.GAME_DATA.usingItems != null)
                {
                    // usingItems is a comma-separated id list. Empty entries such as the middle
                    // one in "A,,B" are skipped by the id match.
                    string[] itemList = epi.GAME_DATA.usingItems.Split(',');
                    for (int index = 0; index < itemList.Length; index++)
                    {
                        for (int itemIndex = 0; itemIndex < playerInfo.readyItems.Length; itemIndex++)
                        {
                            // readyItems[i] is paired with shopItems[i] by position, so only the
                            // first readyItems.Length shop items can be marked.
                            if (!String.IsNullOrEmpty(itemList[index]) && shopDatas.shopItems[itemIndex].id == itemList[index])
                            {
                                playerInfo.readyItems[itemIndex] = 1;
                            }
                        }

						// Any id that is a lucky-potion key also sets ready slot 4 and is stored
						// as the active potion, in addition to any match by position above.
						if(TextDatas.GetInstance().LUCKYPOTION_INFO.ContainsKey(itemList[index])){
							playerInfo.readyItems[4] = 1;
							playerInfo.luckyPotion = itemList[index];
						}
                    }
                }

                Main.GetInstance().rollingMessage = epi.GAME_DATA.gameNotice;
                for (int i = 0; i < Main.GetInstance().advPanels.Count; i++)
                {
                    Main.GetInstance().advPanels[i].isUse = false;
                }

                // Defaults are reset before the play options are parsed, so an option missing this
                // round leaves 0 or false instead of last round's value.
                PlayerInfo.GetInstance().isBigStarEvent = false;
                string[] playOptions = epi.GAME_DATA.playOptions;
                PlayerInfo.GetInstance().nowPlayingMaxMoney = 0;
                PlayerInfo.GetInstance().nowPlayingRankPointBonusPercent = 0; // 1.4.0 add custom bonus percent
                if (playOptions != null)
                {
                    for (int index = 0; index < playOptions.Length; index++)
                    {
                        // Each option has the form "KEY:VALUE". For example "PLAYMONEYMAX:5000"
                        // sets a money cap of 5000 and "RANKBONUS:10.5" a bonus of 10.5; unknown
                        // keys are ignored.
                        string[] keyValue = playOptions[index].Split(':');
                        switch (keyValue[0])
                        {
                            case "PLAYMONEYMAX":
                                PlayerInfo.GetInstance().nowPlayingMaxMoney = Int32.Parse(keyValue[1]);
                                break;
                                // 1.4.0 add custom bonus percent
                            case "RANKBONUS":
                                PlayerInfo.GetInstance().nowPlayingRankPointBonusPercent = float.Parse(keyValue[1]);
                                break;
                            case "EVT_BIGSTAR":
                                // Only "Y" turns the event on. The total uses the same lookup as
                                // in INIT, but this lookup does not check eventDatas for null
                                // first.
                                if(keyValue[1] == "Y") 
                                {
                                    PlayerInfo.GetInstance().isBigStarEvent = true;
                                    if(epi.GAME_DATA.eventDatas.ContainsKey("EVT_BIGSTAR") && epi.GAME_DATA.eventDatas["EVT_BIGSTAR"].ContainsKey("BIGSTAR_CNT"))
                                    {
                                        PlayerInfo.GetInstance().numTotalBigStarEvent = int.Parse(epi.GAME_DATA.eventDatas["EVT_BIGSTAR"]["BIGSTAR_CNT"]);
                                    }
                                    else
                                    {
                                        PlayerInfo.GetInstance().numTotalBigStarEvent = 0;
                                    }
                                }
                                break;
                        }
                    }
                }

                // GoGame runs by name after 0.8 seconds; the shoe lock is updated right away,
                // before that.
                SceneManager.GetInstance().Invoke("GoGame", 0.8f);

                CheckShoesLeftTime();
                break;
            // The result popup opens through ShowResult by name after 0.3 seconds, so the
            // best-score flag, player data and missions set below are in place by then.
            case "FINISH":
                HideProgress();
                UIManager.GetInstance().popupResult.popupSaleMarket.promotionPopupData = epi.GAME_DATA.promotionPopup;
                this.Invoke("ShowResult",0.3f);
                _lastSendedMissionPreogress = String.Empty;

                if (epi.GAME_DATA.isBest)
                {
                    UIManager.GetInstance().popupResult.isBest = true;
                }
                else
                {
                    UIManager.GetInstance().popupResult.isBest = false;
                }

                playerInfo.RefreshFromServerDatas();

                AdvancedMissionManager.GetInstance().SetMissionFromServerData(epi.GAME_DATA.missionDatas);
                // Removes the local user from both friend ranking dictionaries so the player is
                // not listed as their own friend.
                if( epi.GAME_DATA.champFriendDatas.ContainsKey(epi.GAME_DATA.localUser.userID) )
                {
                  	epi.GAME_DATA.champFriendDatas.Remove(epi.GAME_DATA.localUser.userID);
                }
                if( epi.GAME_DATA.classicFriendDatas.ContainsKey(epi.GAME_DATA.localUser.userID) )
                {
                  	epi.GAME_DATA.classicFriendDatas.Remove(epi.GAME_DATA.localUser.userID);
                }
                break;
            case "OPENREWARDBOX_MISSION":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                UISystemPopup.GetInstance().rewardPanel.ShowResult();
                UIManager.GetInstance().RefreshAllInformations(true);
                break;
            // Refreshes level data and whichever character or vehicle popups are open. The
            // level-up popup opens for the code the server returned when SendLevelUp recorded a
            // character or vehicle.
            case "BUYLEVELUP":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                playerInfo.UpdateLevelInfo();

                if(UIManager.GetInstance().popupChangeChartacter.gameObject.activeSelf)
                {
                    UIManager.GetInstance().popupChangeChartacter.RefreshMyCharacters();
                    UIManager.GetInstance().popupChangeChartacter.RefreshMyMoneyAndGold();
                }

                if(UIManager.GetInstance().popupChangeVehicle.gameObject.activeSelf)
                {
                    UIManager.GetInstance().popupChangeVehicle.RefreshMyVehicle();
                    UIManager.GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
                }
               
                if (_lastLevelUpChar != null)
                {
                    UIManager.GetInstance().popupLevelup.Open(epi.GAME_DATA.lastLevelUpCode, true);
                }
                else if (_lastLevelUpVehicle != null)
                {
                    UIManager.GetInstance().popupLevelup.Open(epi.GAME_DATA.lastLevelUpCode, true);
                }

                UIManager.GetInstance().RefreshMainMenu();
                UIManager.GetInstance().RefreshMyMoneyAndGold();

                UIManager.GetInstance().uiShopPanel.RefreshMyItems();
                UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
                UIManager.GetInstance().uiShopPanel.RefreshMyMoneyAndGold();

                RefreshHybridization();
                break;
            // After evolving, the evolution popup opens for the code the server returned, and the
            // hybridization panels refresh if they are showing.
            case "BUYEVOLUTION":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                playerInfo.UpdateLevelInfo();
                UIManager.GetInstance().popupEvolution.OpenPopupEvolution(epi.GAME_DATA.lastEvolCode);
                RefreshHybridization();
                break;
            // Item and coin purchases share one refresh that touches every panel that shows money
            // or gold.
            case "BUYITEM":
            case "BUYCOIN":
                HideProgress();
                playerInfo.RefreshFromServerDatas();

                UISystemPopup.RefreshMyMoneyAndGold();
                UIManager.GetInstance().RefreshMyMoneyAndGold();
                
                UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
                UIManager.GetInstance().uiShopPanel.RefreshMyItems();
                UIManager.GetInstance().uiShopPanel.RefreshSelectedItemInfo();
                UIManager.GetInstance().uiShopPanel.RefreshMyMoneyAndGold();
                
                UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
                UIManager.GetInstance().popupChangePet.RefreshCombineItems();
                UIManager.GetInstance().popupChangeChartacter.RefreshMyMoneyAndGold();
                UIManager.GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
                UIManager.GetInstance().popupFindRuneStone.RefreshMyMoneyAndGold();
                UIManager.GetInstance().popupRuneStoneBack.RefreshMyMoneyAndGold();
                UIManager.GetInstance().popupHybridizationPlace.RefreshMyMoneyAndGold();

                break;
            case "UNLOCK_CHARACTER":
                HideProgress();
                playerInfo.RefreshFromServerDatas();

                UIManager.GetInstance().popupChangeChartacter.RefreshMyCharacters();
                UIManager.GetInstance().popupChangeChartacter.RefreshMyMoneyAndGold();
                UIManager.GetInstance().RefreshAllInformations(true);
                break;
            case "UNLOCK_RIDE":
                HideProgress();
                playerInfo.RefreshFromServerDatas();

                UIManager.GetInstance().popupChangeVehicle.RefreshMyVehicle();
                UIManager.GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
                UIManager.GetInstance().RefreshAllInformations(true);

                RefreshHybridization();
                break;
            case "UNLOCK_PET":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                // Opens the pet detail for the codes EpiServer recorded as unlocked.
                UIManager.GetInstance().popupChangePet.OpenDetail(EpiServer.instance.lastUnlockedPetCodes, true);
                UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
				
                UIManager.GetInstance().RefreshAllInformations(true);
                break;
            // Lifts the shoe lock, refreshes the data, and then lets CheckShoesLeftTime put the
            // lock back if the life tick is still over 2000.
            case "LIFETICK":
                playerInfo.isShoesCheckLock = false;
                playerInfo.RefreshFromServerDatas();
                CheckShoesLeftTime();
                UIManager.GetInstance().RefreshAllShoes();
                break;
            case "BUYLIFE":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                UIManager.GetInstance().RefreshAllShoes();
                UIManager.GetInstance().RefreshAllInformations(true);
                break;
            case "INVITEFRIEND":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                UIManager.GetInstance().RefreshSocialScore();
                UIManager.GetInstance().popupInvite.RefreshWithoutList();
                UIManager.GetInstance().RefreshAllInformations(true);
                break;
            // Covers both sending shoes and changing the message block setting. An auto-send
            // started from ACCEPTLIFE ends here with the success popup, and the auto-send state is
            // cleared.
            case "SENDLIFE":
            case "MESSAGE_BLOCK":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                if (isRefreshRankPanel)
                {
                    UIManager.GetInstance().RefreshAllInformations(false);
                    isRefreshRankPanel = false;
                }
                else
                {
                    UIManager.GetInstance().RefreshAllInformations(true);
                }
				
                while (epi.GAME_DATA.rewardBoxCount > 0)
                {
                    epi.GAME_DATA.rewardBoxCount--;
                    SoundManager.GetInstance().missionSuccess.PlaySound();
                    UISystemPopup.OpenPopupReward("SOCIAL");
                }

                if (isAutoSend)
                {
                    UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_MESSAGE_RECEIVE_SEND_SUCCESS, _autoSendUserName), "ok");
                    _autoSendUserName = string.Empty;
                    isAutoSend = false;
                }
                break;
            case "OPENREWARDBOX_SOCIAL":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                UISystemPopup.GetInstance().rewardPanel.ShowResult();
                UIManager.GetInstance().RefreshAllInformations(true);
                break;
            case "OPENMISSIONBOX":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                UISystemPopup.GetInstance().rewardPanel.ShowResult();
                UIManager.GetInstance().RefreshAllInformations(true);
                
                AdvancedMissionManager.GetInstance().SetMissionFromServerData(epi.GAME_DATA.missionDatas);
                UIManager.GetInstance().RefreshAllMissions();

                break;
            case "LIFEMSGLIST":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                RefreshMessageBox();
                break;
            // "ALL" empties the local message list and sets the count to zero. Any other code
            // removes only the first message whose orgMsg matches and lowers the count by one.
            case "ACCEPTLIFE":
                HideProgress();

                if (_sendedReceiveShoesMsgCode == "ALL")
                {
                    epi.GAME_DATA.msgCount = 0;
                    epi.GAME_DATA.messageList.Clear();
                }
                else
                {
                    for (int index = 0; index < epi.GAME_DATA.messageList.Count; index++)
                    {
                        if (epi.GAME_DATA.messageList[index].orgMsg == _sendedReceiveShoesMsgCode)
                        {
                            epi.GAME_DATA.messageList.RemoveAt(index);
                            epi.GAME_DATA.msgCount--;
                            break;
                        }
                    }
                }

                playerInfo.RefreshFromServerDatas();
                RefreshMessageBox();
                UIManager.GetInstance().RefreshAllInformations();
                UIManager.GetInstance().RefreshMessageCount();
                // For a single accepted message with auto-send on, the text before the first ':'
                // in the code is the sender id; for example "u123:x" gives "u123". Shoes go back
                // to that sender only when they can receive them and the life tick for them is 0
                // or less.
                if (_sendedReceiveShoesMsgCode != "ALL")
                {
                    string[] userData = _sendedReceiveShoesMsgCode.Split(':');
                    if (userData != null && userData.Length > 0 && isAutoSend)
                    {
                        string[] shoesData = _sendedReceiveShoesMsgCode.Split(':');
                        int shoesLeftTime = 0;
                        if (shoesData != null && shoesData.Length > 0)
                        {
                            shoesLeftTime = GetInstance().GetLeftTick(shoesData[0]);
                        }

                        // Looks in the app friend dictionary first and then in the friend
                        // dictionary. A sender found in neither, or one who blocks messages in
                        // either way, cannot receive shoes.
                        bool canSendShoes = false;
                        if (epi.GAME_DATA.appFriendDic.ContainsKey(shoesData[0]))
                        {
                            if (epi.GAME_DATA.appFriendDic[shoesData[0]].isBlockMessage == false
                                && epi.GAME_DATA.appFriendDic[shoesData[0]].isKakaoBlock == false)
                                canSendShoes = true;
                        }
                        else if (epi.GAME_DATA.friendDic.ContainsKey(shoesData[0]))
                        {
                            if (epi.GAME_DATA.friendDic[shoesData[0]].isBlockMessage == false
                                && epi.GAME_DATA.friendDic[shoesData[0]].isKakaoBlock == false )
                                canSendShoes = true;
                        }
                        
                        // The block check comes before the timer check, so a blocked sender always
                        // gets the "can't send" popup even if the timer has run out.
                        if (canSendShoes == false)
                        {
                            UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_MESSAGE_RECEIVE_SEND_CANT, _autoSendUserName), "ok");
                        }
                        else if (shoesLeftTime > 0)
                        {
                            UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_MESSAGE_RECEIVE_SEND_FAIL, _autoSendUserName), "ok");
                        }
                        else
                        {
                            SendShoes(userData[0]);
                        }
                    }
                }
                break;
            case "INVITEDLIST":
                HideProgress();
                UIManager.GetInstance().popupInvite.SetDrawList(true);
                playerInfo.RefreshFromServerDatas();
                UIManager.GetInstance().RefreshAllInformations(true);
                break;
            // Account removal ends with a popup whose OK restarts the application.
            case "REMOVEDATA":
                HideProgress();
                UISystemPopup.OpenPopup(string.Empty, TextDatas.DROPOUT_COMPLETE + "\n" + TextDatas.GOTITLE, "ok", this.OnRestartApplication,false,0,0,0);
                break;
            case "PAYMENT":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                UIManager.GetInstance().RefreshAllInformations(false);

                // The success popup appears only when EpiServer reports gold was bought; a
                // gift-only payment shows the per-gift popups below instead.
                if (EpiServer.instance.purchasedGold > 0)
                {
                    UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.PURCHASE_SUCCESS, EpiServer.instance.purchasedGold.ToString()), "ok");
                }

                // Each entry has the form "userId:amount" and is taken from the front until the
                // list is empty. Entries whose user cannot be found are dropped without a popup.
                while(epi.GAME_DATA.sendedGiftIdList != null && epi.GAME_DATA.sendedGiftIdList.Count > 0)
                {
                    string[] giftInfos = epi.GAME_DATA.sendedGiftIdList[0].Split(':');
                    epi.GAME_DATA.sendedGiftIdList.RemoveAt(0);
                    
                    epi.GameUser targetUser = epi.GAME_DATA.getUser(giftInfos[0]);
                    if(targetUser != null)
                    {
						UISystemPopup.OpenPopup(string.Empty, TextDatas.GetInstance().GetTextFromServer("SENDMSGPOPUP_GIFTRUBY_COMPLETE", string.Empty, targetUser.nickname, giftInfos[1]), "ok");
                    }
                }

                UIManager.GetInstance().RefreshAllInformations(true);
            break;
            case "REFRESHGOLD":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                UIManager.GetInstance().RefreshAllInformations(true);
                break;
            case "kakao_logout":
                HideProgress();
                UISystemPopup.OpenPopup(string.Empty, TextDatas.LOGOUT_COMPLETE + "\n" + TextDatas.GOTITLE, "ok", this.OnRestartApplication, false, 0, 0, 0);
                break;
            case "SYSTEMALERT":
            case "EVENT":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                UIManager.GetInstance().RefreshAllInformations();
                if(UIManager.GetInstance().popupEventsViewer.gameObject.activeSelf)
                {
                    UIManager.GetInstance().popupEventsViewer.RefreshAll();
                }
                break;

            // Clears every pet selection before refreshing and then returns from the shop to the
            // ranking screen.
            case "ADDPETSLOT":
                        HideProgress();
                        playerInfo.SelectPetAllNone();
                        playerInfo.RefreshFromServerDatas();
                        UIManager.GetInstance().RefreshAllInformations(true);
                        UIManager.GetInstance().GoRankingFromShop();
                break;

            case "COLLECTPETPRODUCT":

                        HideProgress();
                        playerInfo.RefreshFromServerDatas();
                        UIManager.GetInstance().RefreshAllInformations(true);
                        // Opens the pet detail with no codes after collecting a pet product.
                        UIManager.GetInstance().popupChangePet.OpenDetail(null,false);
                break;

            case "COMBINEPET":

                        HideProgress();
                        // The successful combine result is wrapped in a one-element array because
                        // OpenDetail takes a list of pet codes.
                        string[] combinedPetCode = new string[] { EpiServer.instance.successedCombinePetId };
                        UIManager.GetInstance().popupChangePet.OpenDetail(combinedPetCode,true);

                        playerInfo.RefreshFromServerDatas();
                        UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
                        UIManager.GetInstance().RefreshAllInformations(true);
                break;

            case "WRPOINTBOX_INFO":
                        HideProgress();
                        UIManager.GetInstance().popupCPMarket.RefreshInfo(epi.GAME_DATA.cpMarket_title, epi.GAME_DATA.cpMarket_imgURL, epi.GAME_DATA.cpMarket_info, epi.GAME_DATA.cpMarket_myCP, epi.GAME_DATA.cpMarket_needCP);
                break;
            case "WRPOINTBOX_OPEN":
                        HideProgress();
						UIManager.GetInstance().popupCPMarket.OpenedBox(epi.GAME_DATA.cpMarket_openedIndex, epi.GAME_DATA.cpMarket_openedProductList, epi.GAME_DATA.cpMarket_myCP, epi.GAME_DATA.cpMarket_popups);
                        playerInfo.RefreshFromServerDatas();
                        UIManager.GetInstance().RefreshAllInformations(true);
                break;

            case "USERDETAILINFO":
                HideProgress();
                UIManager.GetInstance().previewPanel.RefreshDetailInfo();
                break;

            case "BUYLUCKYPOTION":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                UIManager.GetInstance().RefreshAllInformations(true);
                break;

                //runestone
                //Exploration
            case "RUNESTONE_EXPLORE":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                UIManager.GetInstance().popupFindRuneStone.popupSelectChar.Close();
                UIManager.GetInstance().popupFindRuneStone.RefreshAll();
                break;
                //Search End
            case "RUNESTONE_EXPLORE_FINISH":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                UIManager.GetInstance().popupFindRuneStone.RefreshAll();
                UIManager.GetInstance().popupFindRuneStone.popupResult.Open();
                break;
            case "RUNESTONE_UNLOCK":
            case "RUNESTONE_EXPLORE_INSTANTCOMPLETE":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                UIManager.GetInstance().RefreshAllInformations(true);
                UIManager.GetInstance().popupFindRuneStone.RefreshAll();
                break;

                //Purchase rune stone
            case "RUNESTONE_BUY":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                UIManager.GetInstance().RefreshAllInformations(true);
                // The rune stone panel opens first if it is closed, so its refresh and result
                // popup have a visible parent.
                if (!UIManager.GetInstance().popupRuneStoneBack.gameObject.activeSelf)
                {
                    UIManager.GetInstance().popupRuneStoneBack.Open();
                }
                UIManager.GetInstance().popupRuneStoneBack.Refresh();
                UIManager.GetInstance().popupRuneStoneBack.popupResult.Open();
                UIManager.GetInstance().popupRuneStoneBack.popupResult.ChangeTitle_buy();
                break;

            // Equipping does not refresh PlayerInfo; only the shop level and rune stone panel
            // redraw.
            case "RUNESTONE_EQUIP":
                HideProgress();
                UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
                UIManager.GetInstance().popupRuneStoneBack.Refresh();
                break;
            case "RUNESTONE_LEVEL":
                HideProgress();

                UIManager.GetInstance().popupRuneStoneBack.StartRefreshFromReinforcement();
                break;


            // Hybridization
            case "HYBRID_START":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                UIManager.GetInstance().RefreshAllInformations(true);
                UIManager.GetInstance().popupHybridizationPlace.Open();
                break;
            case "HYBRID_INSTANTCOMPLETE":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                UIManager.GetInstance().RefreshAllInformations(true);
                UIManager.GetInstance().popupHybridizationPlace.RefreshAll();
                break;
            case "HYBRID_FINISH":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                UIManager.GetInstance().RefreshAllInformations(true);
                UIManager.GetInstance().popupHybridizationPlace.RefreshAll();
                UIManager.GetInstance().popupHybridizationPlace.OpenResult();
                break;
            // Both ride purchases also reload shop data before refreshing the player and opening
            // the hybrid result.
            case "BUYSGRADERIDE":
            case "BUYBGRADERIDE":
                HideProgress();
                ShopDatas.GetInstance().UpdateFromServerData();
                playerInfo.RefreshFromServerDatas();
                UIManager.GetInstance().RefreshAllInformations(true);
                UIManager.GetInstance().popupHybridizationPlace.RefreshAll();
                UIManager.GetInstance().popupHybridizationPlace.OpenResult();
                break;
            case "HYBRID_BUY_ROOM":
                HideProgress();
                playerInfo.RefreshFromServerDatas();
                UIManager.GetInstance().RefreshAllInformations(true);
                UIManager.GetInstance().popupHybridizationPlace.RefreshAll();
				break;
            // Only a world ranking page is redrawn after options are saved.
            case "SAVEOPTIONS":
                if (UIManager.GetInstance().rankPageType == REFRESH_TYPE.WORLD.ToString())
                {
                    UIManager.GetInstance().RefreshRanking(false);
                }
                break;
        }

        // Runs after every non-guest completion. Queued notices are taken from the front, have
        // {mynick} replaced, and open with the delay and type the server gave them.
        while (epi.GAME_DATA.notifyMsgList.Count > 0)
        {
            P_Message msg_p = epi.GAME_DATA.notifyMsgList[0];
            epi.GAME_DATA.notifyMsgList.RemoveAt(0);

            UISystemPopup.OpenPopup(string.Empty, ParsePopupMessage(msg_p.text), "ok", msg_p.delay, msg_p.type);
        }

        // Alert keys have the form "userId:...". {from} becomes that user's nickname, or the raw
        // id when the user is unknown. Each key is queued so OnCloseSystemAlert can acknowledge
        // them oldest first, and the dictionary is cleared only after the loop because changing it
        // while enumerating would throw.
        if(epi.GAME_DATA.systemAlertList != null)
        {
            foreach(string key in epi.GAME_DATA.systemAlertList.Keys)
            {
                P_Message msg = epi.GAME_DATA.systemAlertList[key];
                string[] ids = key.Split(':');
                epi.GameUser gameUser = epi.GAME_DATA.getUser(ids[0]);
                string text;
                if (gameUser == null)
                {
                    text = msg.text.Replace("{from}", ids[0]);
                }
                else
                {
                    text = msg.text.Replace("{from}", gameUser.nickname);
                }

                _systemAlertKeyList.Add(key);

                UISystemPopup.OpenPopup(string.Empty, text, "ok", this.OnCloseSystemAlert);
            }
            epi.GAME_DATA.systemAlertList.Clear();
        }

        // A button value of "1" gives OK and Cancel; any other value gives OK only. The popup is
        // kept for its close callback and removed from the game data so it opens just once.
        if(epi.GAME_DATA.actionPopup != null)
        {
            float delay = epi.GAME_DATA.actionPopup.delay;
            if(epi.GAME_DATA.actionPopup.button == "1")
            {
                UISystemPopup.OpenPopup(string.Empty, epi.GAME_DATA.actionPopup.contents, "ok_cancel", this.OnCloseActionPopup, false, 0, delay, 0);
            }
            else
            {
                UISystemPopup.OpenPopup(string.Empty, epi.GAME_DATA.actionPopup.contents, "ok", this.OnCloseActionPopup, false, 0, delay, 0);
            }
            _savedActionPopup = epi.GAME_DATA.actionPopup;
            epi.GAME_DATA.actionPopup = null;
        }

        // Invite rewards are shown only after the queued notices and alerts have been opened
        // above.
        if (cmd == "INVITEFRIEND")
        {
            while (epi.GAME_DATA.rewardBoxCount > 0)
            {
                epi.GAME_DATA.rewardBoxCount--;
                SoundManager.GetInstance().missionSuccess.PlaySound();
                UISystemPopup.OpenPopupReward("SOCIAL");
            }
        }
    }

    public string ParsePopupMessage(string originalMsg_p)
    {
        // Only the {mynick} token is replaced; any other braces stay as they are.
        string returnMsg = originalMsg_p.Replace("{mynick}", epi.GAME_DATA.localUser.nickname);
        return returnMsg;
    }

    private void CheckLostPurchase()
    {
        EpiServer server = EpiServer.instance;
        List<string> lostPurchase = server.getPuchasedList();
        PandoraManager.instance.resotreIAP();
    }



    private void CheckInitAfterPopup()
    {
        // The && operator stops at the first true result, so when the regular reset message is
        // shown the world reset message stays set and is not shown in this pass.
        if (CheckLastRankingMsg() == false && CheckLastRankingWrMsg() == false)
        {
			CheckTryPopup();
        }
    }

    private void OnGoNewVersion()
    {
        EpiServer.instance.goMarket();
    }

    /// <summary>
    /// Shows the reset notice once by clearing the message after opening it; OK then opens the last
    /// ranking.
    /// </summary>
    public bool CheckLastRankingMsg()
    {
        if (epi.GAME_DATA.resetRecordMsg != null && epi.GAME_DATA.resetRecordMsg != string.Empty)
        {
            UISystemPopup.OpenPopup(string.Empty, epi.GAME_DATA.resetRecordMsg, "ok", this.OnOpenLastRanking);
            epi.GAME_DATA.resetRecordMsg = null;
            return true;
        }
        return false;
    }
    
    public bool CheckLastRankingWrMsg()
    {
        if (!string.IsNullOrEmpty(epi.GAME_DATA.wrResetRecordMsg))
        {
            UISystemPopup.OpenPopup(string.Empty, epi.GAME_DATA.wrResetRecordMsg, "ok", this.OnOpenLastRankingWr);
            epi.GAME_DATA.wrResetRecordMsg = null;
            return true;
        }
        return false;
    }
    public void CheckTryPopup()
	{
		StartCoroutine(CheckTryPopup2());
	}

    /// <summary>
    /// Waits 0.3 seconds before opening the try popup with the server's try code; CheckTryPopup
    /// starts it as a coroutine.
    /// </summary>
    public IEnumerator CheckTryPopup2()
    {
        yield return new WaitForSeconds(.3f);
		UIManager.GetInstance().popupTry.Open(epi.GAME_DATA.tryCode);
    }

    private void OnOpenLastRanking()
    {
        epi.GAME_DATA.resetRecordMsg = null;
        UIManager.GetInstance().popupLastRanking.Open(string.Empty);
    }
    
    private void OnOpenLastRankingWr()
    {
        epi.GAME_DATA.wrResetRecordMsg = null;
        UIManager.GetInstance().popupLastRanking.Open("WORLD");
    }

    /// <summary>
    /// Closing the action popup sends its event when an event id is set, and opens its action as a
    /// URL when one is set; both can happen.
    /// </summary>
    private void OnCloseActionPopup()
    {
        if(_savedActionPopup != null)
        {
            if(_savedActionPopup.eventId != null && _savedActionPopup.eventId != string.Empty)
            {
                EpiServer.instance.sendEvent(_savedActionPopup.eventId, _savedActionPopup.eventVal);
            }
            if(_savedActionPopup.action != null && _savedActionPopup.action != string.Empty)
            {
                Application.OpenURL(_savedActionPopup.action);
            }
            _savedActionPopup = null;
        }
    }

    /// <summary>
    /// Acknowledges alerts in the order they were queued; each close acknowledges one key.
    /// </summary>
    private void OnCloseSystemAlert()
    {
        if (_systemAlertKeyList.Count > 0)
        {    
            EpiServer.instance.SendSystemAlert(_systemAlertKeyList[0]);
            _systemAlertKeyList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Copies the server messages into MessageData for the message popup. Messages without user
    /// data get empty id, face URL and name so the list never holds nulls.
    /// </summary>
    public void RefreshMessageBox()
    {
        List<MessageData> dataList = new List<MessageData>();
        for (int index = 0; index < epi.GAME_DATA.messageList.Count; index++)
        {
            epi.MsgData data = epi.GAME_DATA.messageList[index];
            MessageData newData = new MessageData();

            newData.msgId = data.orgMsg;

            if (data.userData != null)
            {
                newData.userId = data.userData.userID;
                newData.face_url = data.userData.image_url;
                newData.name = data.userData.nickname;
            }
            else
            {
                newData.userId = string.Empty;
                newData.face_url = string.Empty;
                newData.name = string.Empty;
            }

            newData.type = data.type;
            newData.message = data.textMsg;
            dataList.Add(newData);
        }
        UIManager.GetInstance().popupMessage.RefreshMassage(dataList);
        UIManager.GetInstance().RefreshMessageCount();
    }

    /// <summary>
    /// Invoked by name after FINISH. Nothing happens if the result popup is already open. Otherwise
    /// pending reward boxes are handed to the popup and the count is zeroed so they are not shown
    /// twice.
    /// </summary>
    public void ShowResult()
    {
        if (!UIManager.GetInstance().popupResult.IsOpen())
        {
            Main.GetInstance().ChangeStatus(Constant_Path.GameStatus.RESULT_POPUPING);
            UIManager.GetInstance().popupPaused.Close();
            if(epi.GAME_DATA.rewardBoxCount > 0)
            {
                UIManager.GetInstance().popupResult.Open(epi.GAME_DATA.rewardBoxCount);
                epi.GAME_DATA.rewardBoxCount = 0;
            }
            else
            {
                UIManager.GetInstance().popupResult.Open(0);
            }
        }

    }

    public void SendOpenBox(string type_p)
    {
        ShowProgress();
        EpiServer.instance.sendOpenRewardBox(type_p);
    }

    public void SendOpenMissionBox(string type_p)
    {
        ShowProgress();
        EpiServer.instance.sendOpenMissionBox(type_p);
    }

    /// <summary>
    /// Compares the player's gold with the menu entry's gold cost. If it is enough, the quantity is
    /// reserved and a confirmation popup follows; if not, the gold shop is offered.
    /// </summary>
    public void SendBuyShoes(int index_p)
    {
        ShopDatas shopDatas = ShopDatas.GetInstance();
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        int haveMoney = (int)playerInfo.gold;
        int awardMoney = shopDatas.shoesPriceMenu[index_p].cost_gold;
            if (haveMoney >= awardMoney)
            {
                _reservateBuyShoe = shopDatas.shoesPriceMenu[index_p].quentity;
                UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_BUY_SHOES_CONFORM_CONTENT, _reservateBuyShoe, awardMoney),
                    "ok_cancel", this.SendBuyShoesNow);
            }
            else
            {
                UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT,
                    "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0, 0);
            }
    }

    private void SendBuyShoesNow()
    {
        ShowProgress();
        EpiServer.instance.buyLife(_reservateBuyShoe);
    }

    /// <summary>
    /// Sends the quantity directly, without the confirmation popup or the reserved field.
    /// </summary>
    public void SendBuyShoesNow(int itemValue)
    {
        ShowProgress();
        EpiServer.instance.buyLife(itemValue);
    }

    public void SendStartGame(string chatCode_p, string vehicleCode_p, string pet_p, string pet2_p, string mode_p, string relayChar_p)
    {
        // Example: a request accepted at Time.time 10 blocks further requests until 13, so a
        // second tap at 12 is ignored without any message.
        if (gameStartLimitTime < Time.time)
        {
            EpiServer.instance.sendStart(chatCode_p, vehicleCode_p, pet_p, pet2_p, mode_p, relayChar_p);
            gameStartLimitTime = Time.time + 3f;
        }
    }

    /// <summary>
    /// Snapshots every submitted value into the _lastSended fields before sending, so a FINISH
    /// failure can resend the identical payload.
    /// </summary>
    public void SendFinishGame(int totalScore_p, int distance_p, int money_p, int passedFriendsNum_p, int optionScore_p)
    {
        ShowProgress();

        PerformanceManager.GetInstance().CheckRoot();

        _leftReconnectNums = 5;
        _lastSendedTotalScore = totalScore_p;
        _lastSendedDistance = distance_p;
        _lastSendedOptionScore = optionScore_p;
        _lastSendedMoney = money_p;
        _lastSendedPassedFriendsNum = passedFriendsNum_p;

        _lastSendedMode = PlayerInfo.GetInstance().mapType;

        // The log is the performance data, a comma, and then the player's play log.
        _lastSendedLog = PerformanceManager.GetInstance().GetRootingPlayData() + "," + PlayerInfo.GetInstance().log.ToString();

        _lastSendedMissionPreogress = AdvancedMissionManager.GetInstance().GetMissionProgress();

        // The extras dictionary is created only for the big-star event.
        if(PlayerInfo.GetInstance().isBigStarEvent)
        {
            _lastSendedExt = new Dictionary<string, string>();
            _lastSendedExt.Add("BIGSTAR_CNT", PlayerInfo.GetInstance().numGotBigStarEvent.ToString());
        }

        EpiServer.instance.sendFinish(totalScore_p, distance_p, money_p, optionScore_p, _lastSendedMissionPreogress, passedFriendsNum_p, PlayerInfo.GetInstance().usedRelayChar, _lastSendedExt, _lastSendedLog);
    }

    public void SendEvent(string eventId_p, int eventValue_p)
    {
        ShowProgress();
        EpiServer.instance.sendEvent(eventId_p, eventValue_p);
    }

    /// <summary>
    /// Same two-step flow as SendBuyShoes, for coin packs paid in gold.
    /// </summary>
    public void SendBuyMoney(int index_p)
    {
        ShopDatas shopDatas = ShopDatas.GetInstance();
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        int haveMoney = (int)playerInfo.gold;
        int awardMoney = shopDatas.moneyPriceMenu[index_p].cost_gold;
        int quentity = shopDatas.moneyPriceMenu[index_p].quentity;
            if (haveMoney >= awardMoney)
            {
                _reservateBuyMoney = quentity;
                UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_BUY_MONEY_CONFORM_CONTENT, quentity, awardMoney),
                    "ok_cancel", this.SendBuyMoneyNow);
            }
            else
            {
                UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT,
                    "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0, 0);
            }
    }

    private void SendBuyMoneyNow()
    {
        ShowProgress();
        EpiServer.instance.buyCoin(_reservateBuyMoney);
    }

    /// <summary>
    /// Sends the quantity directly, without confirmation.
    /// </summary>
    public void SendBuyMoneyNow(int itemValue)
    {
        ShowProgress();
        EpiServer.instance.buyCoin(itemValue);
    }

    public void SendBuyGold(int index_p)
    {
        SendBuyGold(index_p, string.Empty, string.Empty);
    }

	/// <summary>
	/// In gift mode, index_p counts only the gift-enabled entries and is turned into a full menu
	/// index. Example: gift flags N,Y,N,Y with index_p 1 skip the first gift entry at 1 and stop at
	/// 3. If no match is found, index_p stays unchanged.
	/// </summary>
	public void SendBuyGold(int index_p, string giftUserId_p, string giftUserName_p)
	{
        ShopDatas shopDatas = ShopDatas.GetInstance();
		
		_isOtherPaymentReturn = false;

		if(!string.IsNullOrEmpty(giftUserId_p))
		{
			//if gift mode adjust index for selling.
			int goldGiftIndex = 0;
			for(int i = 0; i < shopDatas.goldPriceMenu.Length; i++)
			{
				if(shopDatas.goldPriceMenu[i].gift == "Y")
				{
					if(goldGiftIndex == index_p)
					{
						index_p = i;
						break;
					}
					goldGiftIndex++;
				}
			}
		}

        // Reserves the quantity, product id and cash amount for the later payment step, whichever
        // payment route is chosen.
        int qty = shopDatas.goldPriceMenu[index_p].quentity;
        _reservateBuyGold = qty;
        _reservateBuyGoldId = shopDatas.goldPriceMenu[index_p].id;

        _reservateBuyGoldAmount = 0;
        Int32.TryParse(shopDatas.goldPriceMenu[index_p].cash.Replace(",", string.Empty), out _reservateBuyGoldAmount);

		// A gift stores the recipient and confirms with the server text; a self-purchase clears
		// the recipient so SelectPayment buys directly.
		if(!string.IsNullOrEmpty(giftUserId_p))
		{
			_reservateGiftTargetId = giftUserId_p;
			UISystemPopup.OpenPopup(string.Empty, TextDatas.GetInstance().GetTextFromServer("SENDMSGPOPUP_GIFTRUBY_CONFIRM", string.Empty, giftUserName_p, _reservateBuyGold.ToString()), "ok_cancel", SelectPayment);
		}else{
			_reservateGiftTargetId = string.Empty;
			UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_BUY_GOLD_CONFORM_CONTENT, _reservateBuyGold), "ok_cancel", SelectPayment);
		}
	}	
	
    public void buyStarterPack(string code, string itemName)
    {
        _reservateStarterPackCode = code;
        UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_BUY_STARTPACK_CONFORM_CONTENT, itemName), "ok_cancel", this.StartPackPayment);
    }

    public void StartPackPayment()
    {
        ShowProgress();
        EpiServer.instance.buyItemByID(_reservateStarterPackCode);
    }

    /// <summary>
    /// Confirmation callback: buys directly when no gift recipient is reserved and sends a gift
    /// otherwise. SendBuyGoldNowOrGift below does the same.
    /// </summary>
    public void SelectPayment()
    {
		if(string.IsNullOrEmpty(_reservateGiftTargetId))
		{
		    SendBuyGoldNow();
		}else{
			SendGift();
		}
    }

    public void SendBuyGoldNowOrGift()
    {
		if(string.IsNullOrEmpty(_reservateGiftTargetId))
		{
		    SendBuyGoldNow();
		}else{
			SendGift();
		}
    }

    public void SendBuyGoldNow()
    {
        ShowProgress();
        EpiServer.instance.buyItemByID(_reservateBuyGoldId);
    }

    /// <summary>
    /// Sends the given id without showing the loading indicator.
    /// </summary>
    public void SendBuyGoldNow(string itemID)
    {
        EpiServer.instance.buyItemByID(itemID);
    }

    public void SendBuySetItemNow(string itemID, string setItemCode)
    {
        EpiServer.instance.buySetItemByID(itemID, setItemCode);
    }

    /// <summary>
    /// Grade 0 is paid in money and sent at once; grade 1 is paid in gold and needs a confirmation
    /// that calls BuyRuneStoneGoldNow. A price of 0 or less counts as affordable, and any other
    /// grade does nothing.
    /// </summary>
    public void SendBuyRuneStone(int grade_p)
    {
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        int pricedMoney;
        int money = (int)playerInfo.money;
        int gold = (int)playerInfo.gold;
        switch (grade_p)
        {
            case 0: // Normal
                pricedMoney = epi.Shop.runestonePriceNormal;
                if (money < pricedMoney && pricedMoney > 0)
                {
                    UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT,
                    "ok_cancel", UISystemPopup.OpenPopupShopMoney, false, 2, 0, 0);
                }
                else
                {
                    ShowProgress();
                    EpiServer.instance.SendBuyRuneStone("NORMAL");
                }
                break;
            case 1: // Premium
                pricedMoney = epi.Shop.runestonePricePremium;
                if (gold < pricedMoney && pricedMoney > 0)
                {
                    UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT,
                    "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0, 0);
                }
                else
                {
                    UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_BUY_ITEM_FORGOLD, TextDatas.RUNESTONE_PREMIUM, pricedMoney), "ok_cancel", this.BuyRuneStoneGoldNow);
                }
                break;
        }
    }

    private void BuyRuneStoneGoldNow()
    {
        ShowProgress();
        EpiServer.instance.SendBuyRuneStone("PREMIUM");
    }

    public void SendGift()
    {
		UISystemPopup.ViewLoadingProgress();
		EpiServer.instance.giftItem(this._reservateBuyGoldId, this._reservateGiftTargetId);
    }
	
    /// <summary>
    /// Opens the external billing page for the reserved product and recipient. The flag makes the
    /// next resume show the loading indicator.
    /// </summary>
    public void SendBuyGoldNowUseOutBilling()
    {
		_isOtherPaymentReturn = true;
        Application.OpenURL(GetOutBillingURL(_reservateBuyGoldId, _reservateBuyGoldAmount, _reservateGiftTargetId));
    }

	/// <summary>
	/// Called with true when the app is paused and false when it resumes; the resume handling after
	/// an external payment runs before the first-call check.
	/// </summary>
	void OnApplicationPause(bool flag)
	{
        if (_isOtherPaymentReturn == true && flag == false)
        {
        	_isOtherPaymentReturn = false;
        	ShowProgress();
        }

        if (isNotFirstReturn)
        {
            if (flag == false)
            {
                PandoraManager.instance.checkCyronex();
            }
        }
        else
        {
            isNotFirstReturn = true;
        }
	}

    /// <summary>
    /// Shop item slots have special meanings: 3 is the relay character, 4 opens the pet chooser, 5
    /// is the premium pet, 6 is the lucky potion, and the others are bought directly. Negative
    /// indices are ignored.
    /// </summary>
    public void SendBuyItem(int itemIndex_p, int quentity_p)
    {
        if (itemIndex_p < 0) return;
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        int money = (int)PlayerInfo.GetInstance().money;
        int gold = (int)PlayerInfo.GetInstance().gold;
        int itemMoney = ShopDatas.GetInstance().shopItems[itemIndex_p].cost_money;
        int itemGold = ShopDatas.GetInstance().shopItems[itemIndex_p].cost_gold;

        // Only slots 0 to 5 have their price multiplied by the quantity; for example cost_money
        // 100 times 3 gives 300.
        if (itemIndex_p <= 5)
        {
            itemMoney = itemMoney * quentity_p;
            itemGold = itemGold * quentity_p;
        }
        string targetItemId = ShopDatas.GetInstance().shopItems[itemIndex_p].id;
        bool isEnoughMoney = true;
        // Money is checked before gold, so an item short of both gets the money-shop prompt only.
        if (money < itemMoney && itemMoney > 0)
        {
            isEnoughMoney = false;
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopMoney, false, 2, 0, 0);
        }
        else if (gold < itemGold && itemGold > 0)
        {
            isEnoughMoney = false;
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_TITLE, "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0, 0);
        }
		else if (itemIndex_p == 3) //relay char
		{
			//check other gacha char
			int lockedCharNum = 0;
			// Counts unlocked characters other than "CHAR1". With none, the relay item is refused
			// and the relay rule is shown.
			foreach(string key in playerInfo.unlockCharsDic.Keys)
			{
				if(key != "CHAR1") lockedCharNum ++;
			}
			if(lockedCharNum == 0)
			{
				isEnoughMoney = false;
				UISystemPopup.OpenPopup(string.Empty, TextDatas.NOTICE_RELAY_RULE, "ok");
			}
		}
        if (isEnoughMoney)
        {
            if (itemIndex_p == 4)
            {
                UIManager.GetInstance().popupChangePet.Open(true, REFRESH_TYPE.MODE_LIST.ToString());
                UIManager.GetInstance().popupChangePet.isPremium = false;
            }
            else if (itemIndex_p == 5)
            {
                UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_BUY_ITEM_FORMONEY, ShopDatas.GetInstance().shopItems[5].name, UIManager.GetCommaScore((int)itemMoney)), "ok_cancel", this.BuyPremiumPet);
            }
            else if (itemIndex_p == 6)
            {
				if(epi.GAME_DATA.luckyPotion == "EMPTY"){
					SendBuyLuckyPotion();
				}else{
	                // The repurchase price is shown as a percentage of the regular price. Example:
	                // 300 against 1000 gives 30.
	                UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_BUY_LUCKYPOTION, (int)((float)epi.Shop.luckyPriceList["REPURCHASE"].money/ (float)epi.Shop.luckyPriceList["PRICE"].money *100), itemMoney.ToString()), "ok_cancel", this.SendBuyLuckyPotion);
				}
            }
            else
            {
                ShowProgress();
                // Multi-buys are sent as "SET" plus the quantity and the id; for example 3 of item
                // X gives "SET3:X".
                if (quentity_p > 1)
                {
                    EpiServer.instance.sendBuyItem("SET" + quentity_p.ToString() + ":" + targetItemId);
                }
                else
                {
                    EpiServer.instance.sendBuyItem(targetItemId);
                }
            }
        }
    }

	//1.3.4 pet premium patch
	private void BuyPremiumPet()
	{
        UIManager.GetInstance().popupChangePet.Open(true, REFRESH_TYPE.MODE_LIST.ToString());
        UIManager.GetInstance().popupChangePet.isPremium = true;
	}

    /// <summary>
    /// A gold price takes precedence: when itemGold is above 0, only gold is checked; otherwise
    /// money is checked.
    /// </summary>
    public void SendBuyPremiumItem(int itemIndex_p, int quentity_p)
    {
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        int money = (int)PlayerInfo.GetInstance().money;
        int gold = (int)PlayerInfo.GetInstance().gold;
        
		int itemMoney = 0; 
		int itemGold = 0;
		string targetItemId = string.Empty;

        itemMoney = ShopDatas.GetInstance().shopPremiumItems[itemIndex_p].cost_money;
        itemGold = ShopDatas.GetInstance().shopPremiumItems[itemIndex_p].cost_gold;
		targetItemId = ShopDatas.GetInstance().shopPremiumItems[itemIndex_p].id;
        
        bool isEnoughMoney = true;
		if (itemGold > 0)
        {
            if (gold < itemGold && itemGold > 0)
        {
                isEnoughMoney = false;
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_TITLE, "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0, 0);
        }
        }
        else if (money < itemMoney && itemMoney > 0)
        {
            isEnoughMoney = false;
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopMoney, false, 2, 0, 0);
        }
        
		
        if (isEnoughMoney)
        {
			bool isRuneStone = false;
			
            // Indices 0 to 3 and 9 also tell the shop panel how many pets the purchase gives.
            // Indices 6 to 8 only reserve the code, and 4 and 5 go straight to the rune stone
            // purchase.
            if (itemIndex_p == 0 || itemIndex_p == 1)
            {
				UIManager.GetInstance().uiShopPanel.premiumMarketShopPetBuyNum = ShopDatas.GetInstance().shopPremiumItems[itemIndex_p].quentity;
				_reservatedPremiumItemCode = targetItemId;
            }
			else if (itemIndex_p == 2 || itemIndex_p == 3)
            {
                UIManager.GetInstance().uiShopPanel.premiumMarketShopPetBuyNum = ShopDatas.GetInstance().shopPremiumItems[itemIndex_p].quentity;
                _reservatedPremiumItemCode = targetItemId;
			}else if(itemIndex_p == 9) //set10
			{
				UIManager.GetInstance().uiShopPanel.premiumMarketShopPetBuyNum = ShopDatas.GetInstance().shopPremiumItems[itemIndex_p].quentity;
                _reservatedPremiumItemCode = targetItemId;
			}
			else if(itemIndex_p == 4)
			{
				isRuneStone = true;
				SendBuyRuneStone(0);
			}
			else if(itemIndex_p == 5)
			{
				isRuneStone = true;
				SendBuyRuneStone(1);
			}
			else if (itemIndex_p == 6 || itemIndex_p == 7 || itemIndex_p == 8)
            {		
                _reservatedPremiumItemCode = targetItemId;
            }

			// Rune stones skip this popup because SendBuyRuneStone runs its own flow; every other
			// item is confirmed here in gold, or in money when there is no gold price.
			if(isRuneStone == false)
			{
				if (itemGold > 0)
				{
					UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_BUY_ITEM_FORGOLD, ShopDatas.GetInstance().shopPremiumItems[itemIndex_p].name, itemGold), "ok_cancel", this.BuyPremiumItemNow);
				}
				else
				{
					UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_BUY_ITEM_FORMONEY, ShopDatas.GetInstance().shopPremiumItems[itemIndex_p].name, itemMoney), "ok_cancel", this.BuyPremiumItemNow);
				}
			}
        }
    }

    /// <summary>
    /// Routes the reserved code. Ride and slot codes go to their own requests; pet codes open the
    /// pet chooser with a buy amount of 1 or 10 and with premium or best flags; any other code is
    /// sent as an item purchase.
    /// </summary>
    private void BuyPremiumItemNow()
    {
        if (_reservatedPremiumItemCode == "SGRADE_RIDE")
        {
            SendBuySGradeRide();
        }
        else if (_reservatedPremiumItemCode == "BGRADE_RIDE")
        {
            SendBuyBGradeRide();
        }
        else if (_reservatedPremiumItemCode == "SLOT4")
        {
            SendBuyRuneStone(0);
        }
        else if (_reservatedPremiumItemCode == "SLOT5")
        {
            SendBuyRuneStone(1);
        }
        else if (_reservatedPremiumItemCode == "PRM" || _reservatedPremiumItemCode == "SET10:PRM")
        {
			UIManager.GetInstance().uiShopPanel.isSelectedBestPet = false;
			UIManager.GetInstance().uiShopPanel.isSelectedPremiumPet = true;
			
			if(_reservatedPremiumItemCode == "SET10:PRM")
			{	
				UIManager.GetInstance().popupChangePet.absoluteBuyAmount = 10;
			}else
			{
				UIManager.GetInstance().popupChangePet.absoluteBuyAmount = 1;
			}
			UIManager.GetInstance().popupChangePet.Open(true,REFRESH_TYPE.MODE_LIST.ToString());
			UIManager.GetInstance().popupChangePet.isPremium = true;
		}else if(_reservatedPremiumItemCode == "BST")
		{
			UIManager.GetInstance().uiShopPanel.isSelectedPremiumPet = false;
			UIManager.GetInstance().uiShopPanel.isSelectedBestPet = true;

			UIManager.GetInstance().popupChangePet.absoluteBuyAmount = 1;
     
			UIManager.GetInstance().popupChangePet.Open(true,REFRESH_TYPE.MODE_LIST.ToString());
			UIManager.GetInstance().popupChangePet.isPremium = true;
		}else if(_reservatedPremiumItemCode == "PET" ||  _reservatedPremiumItemCode == "SET10")
		{
			UIManager.GetInstance().uiShopPanel.isSelectedPremiumPet = false;
			UIManager.GetInstance().uiShopPanel.isSelectedBestPet = false;

            if (_reservatedPremiumItemCode == "SET10")
			{	
				UIManager.GetInstance().popupChangePet.absoluteBuyAmount = 10;
			}else
			{
				UIManager.GetInstance().popupChangePet.absoluteBuyAmount = 1;
			}
			UIManager.GetInstance().popupChangePet.Open(true,REFRESH_TYPE.MODE_LIST.ToString());
			UIManager.GetInstance().popupChangePet.isPremium = false;
        }
		else
		{
			ShowProgress();
			EpiServer.instance.sendBuyItem(_reservatedPremiumItemCode);
		}
	}

    private void SendBuySGradeRide()
    {
        ShowProgress();
        EpiServer.instance.sendBuySGradeRide();
    }

    private void SendBuyBGradeRide()
    {
        ShowProgress();
        EpiServer.instance.sendBuyBGradeRide();
    }

    /// <summary>
    /// Buys an extra pet slot when the player's gold covers ShopDatas.petSlotPrice; otherwise the
    /// gold shop is offered.
    /// </summary>
    public void SendAddPetSlot()
    {
        int gold = (int)PlayerInfo.GetInstance().gold;
        int price = (int)ShopDatas.GetInstance().petSlotPrice;
        if(gold < price)
        {
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_TITLE, "ok_cancel", UISystemPopup.OpenPopupShopGold,false,3,0,0);
        }
        else
        {
            ShowProgress();
            EpiServer.instance.sendAddPetSlot();
        }
    }

	public void SendBuyLuckyPotion()
	{
		ShowProgress();
		EpiServer.instance.sendBuyLuckyPotion();
	}

	public void SendBuyItemNow(string itemCode)
	{
		ShowProgress();
		EpiServer.instance.sendBuyItem(itemCode);
	}

    /// <summary>
    /// The unlock is sent only when money and gold both cover the price. Otherwise the money shop
    /// is offered if there is a money price, or else the gold shop.
    /// </summary>
    public void SendBuyCharacter(string code_p)
    {
        int money = (int)PlayerInfo.GetInstance().money;
        int gold = (int)PlayerInfo.GetInstance().gold;
        int priceMoney = ShopDatas.GetInstance().GetCharacterPrice(code_p).money;
        int priceGold = ShopDatas.GetInstance().GetCharacterPrice(code_p).gold;
        string targetCharacterCode = code_p;
		
        if (money >= priceMoney && gold >= priceGold)
        {
            ShowProgress();
			EpiServer.instance.sendCharacterUnlock(targetCharacterCode);
        }
        else if(priceMoney > 0)
        {
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoMoneyShop, false, 2, 0, 0);
        }
        else if(priceGold > 0)
        {
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoGoldShop, false, 3, 0, 0);
        }
    }

    /// <summary>
    /// Failing the gold check also clears the vehicle popup's unlocking code.
    /// </summary>
    public void SendBuyVehicle(string code_p)
    {
        int gold = (int)PlayerInfo.GetInstance().gold;
        int priceGold = ShopDatas.GetInstance().GetVehiclePrice(code_p).gold;
        string targetVehicleCode = code_p;
        if(gold >= priceGold)
        {
            ShowProgress();
            EpiServer.instance.sendRideUnlock(targetVehicleCode);
        }
        else
        {
            UIManager.GetInstance().popupChangeVehicle.unlockingCode = null;
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoGoldShop, false, 3, 0, 0);
        }
    }

    public void SendBuyVehicleForPromotion(string code_p)
    {
        ShowProgress();
        EpiServer.instance.sendRideUnlock(code_p);
    }

    public void SendBuyPet()
    {
        SendBuyPet(null);
    }

    /// <summary>
    /// type_p sets the price: "SET10" and both "PRM" variants are paid in money, "BST" in gold,
    /// "SPOINT" and "APOINT" are free, and null or any other value uses the normal money price.
    /// </summary>
    public void SendBuyPet(string type_p)
    {
        int money = (int)PlayerInfo.GetInstance().money;
        int gold = (int)PlayerInfo.GetInstance().gold;
        int priceMoney = 0;
        int priceGold = 0;
		
		if(type_p == "SET10"){
			priceMoney = (int)ShopDatas.GetInstance().petPriceAmount10;
		}
		else if (type_p == "PRM")
        {
            priceMoney = (int)ShopDatas.GetInstance().petPricePremium;
        }
		else if (type_p == "SET10:PRM"){
			priceMoney = (int)ShopDatas.GetInstance().petPricePremiumAmount10;
		}
        else if (type_p == "BST")
        {
            priceGold = (int)ShopDatas.GetInstance().petPriceBest;
        }
        else if(type_p == "SPOINT")
        {
            priceGold = 0;
        }
		else if(type_p == "APOINT")
        {
            priceGold = 0;
            priceMoney = 0;
        }
        else
        {
            priceMoney = (int)ShopDatas.GetInstance().petPrice;
        }

        // A price of 0 skips its check, so the free types always reach the request.
        if (priceMoney > 0 && money < priceMoney)
        {
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoMoneyShop, false, 2, 0, 0);
        }
        else if (priceGold > 0 && gold < priceGold)
        {
            UnityEngine.Debug.Log(TextDatas.POPUP_BUY_GOLD_TITLE);

            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoGoldShop, false, 3, 0, 0);
        }
        else
        {
            ShowProgress();
            
            // The premium flag ends up true for "PRM" and "SET10:PRM" and false for every other
            // type, because the if/else below runs after the "BST" check.
            if(type_p == "BST")
            {
                UIManager.GetInstance().popupChangePet.isPremium = true;
            }
            if (type_p == "PRM" || type_p == "SET10:PRM")
            {
                UIManager.GetInstance().popupChangePet.isPremium = true;
            }
            else
            {
                UIManager.GetInstance().popupChangePet.isPremium = false;
            }
			
            EpiServer.instance.sendPetUnlock(type_p);
        }
    }

    /// <summary>
    /// A code found in unlockVehicleDic is treated as a vehicle, and any other code as a character.
    /// Vehicles at level 25 or above with an evolution and an "_EX" price entry need hybrid items
    /// instead of money.
    /// </summary>
    public void SendLevelUp(string code_p)
    {
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        bool isVehicle = playerInfo.unlockVehicleDic.ContainsKey(code_p);
        int money = (int)playerInfo.money;
        int needMoney = 0;
        int needItem = 0;
        bool canLevelUp = false;

        if (LevelDatas.GetInstance().CanLevelUpCharacter(code_p) && !isVehicle)
        {
            canLevelUp = true;
            needMoney = ShopDatas.GetInstance().GetLevelUpPrice(code_p, playerInfo.GetCharacterLevel(code_p), 0);
        }
        else if (LevelDatas.GetInstance().CanLevelUpVehicle(code_p) && isVehicle)
        {
            // Example of the "_EX" entry: code "R1" needs a levelupPriceLink key "R1_EX" to use
            // the item path.
            if (playerInfo.GetVehicleLevel(code_p) >= 25 && playerInfo.GetEvolutionVehicleLevel(code_p) >0 && epi.Shop.levelupPriceLink.ContainsKey(code_p+"_EX") == true)
            {
                string uniqueItem = playerInfo.GetHybridLevelUpItem(code_p);
                int haveItem = 0;
                if(epi.GAME_DATA.localUser.items.ContainsKey(uniqueItem))
                {
                    haveItem = epi.GAME_DATA.localUser.items[uniqueItem];
                }
                needItem = ShopDatas.GetInstance().GetLevelUpPrice(code_p, playerInfo.GetVehicleLevel(code_p), playerInfo.GetEvolutionVehicleLevel(code_p));

                // When items are short, no request is sent. Instead the gold needed is computed
                // and the shortage popup is shown.
                if (needItem <= haveItem) // Have it
                {
                    canLevelUp = true;
                }
                else
                {
                    goldLevelUpGold = 0;
                    goldLevelUpCode = code_p;

                    // Gold needed is the per-item price for the grade times the missing items.
                    // Example: price "50", 5 needed and 2 held give 3 × 50 = 150.
                    string charGrade = playerInfo.GetCharGrade(code_p);
                    string goldPrice = epi.Shop.levelUpItemPrice[charGrade];
                    Int32.TryParse(goldPrice, out goldLevelUpGold);

                    int needMoreItem = needItem - haveItem;
                    goldLevelUpGold = goldLevelUpGold * needMoreItem;

                    UISystemPopup.levelUpUseGold = goldLevelUpGold;
                    UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.NOTENOUGH_HYBRIDITEM, needMoreItem, charGrade, goldPrice), "ok");
                }
            }
            else
            {
                canLevelUp = true;
                needMoney = ShopDatas.GetInstance().GetLevelUpPrice(code_p, playerInfo.GetVehicleLevel(code_p), playerInfo.GetEvolutionVehicleLevel(code_p));
            }
        }
        if (canLevelUp)
        {
            // The hybrid item path leaves needMoney at 0, so this check always passes for it.
            if(money >= needMoney)
            {
                ShowProgress();

                if(isVehicle == false)
                {
                    EpiServer.instance.sendCharacterLevelUp(code_p);
                    // Stores the currently selected character or vehicle, not code_p; BUYLEVELUP
                    // only checks which of the two is non-null.
                    _lastLevelUpChar = playerInfo.type;
                    _lastLevelUpVehicle = null;
                }
                else
                {
                    EpiServer.instance.sendRideLevelUp(code_p,0);
                    _lastLevelUpChar = null;
                    _lastLevelUpVehicle = playerInfo.vehicle;
                }
            }
            else
            {
                UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopMoney, false, 2, 0, 0);
            }
        }
    }

    /// <summary>
    /// Closes the current system popup and asks the player to confirm spending the gold total
    /// SendLevelUp computed.
    /// </summary>
    public void DoLevelUpUseGold()
    {
        UISystemPopup.GetInstance().Close();
        UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.NOTENOUGH_HYBRIDITEM_GO, goldLevelUpGold), "ok_cancel", this.SendLevelUpUseGold);
        
    }

    private void SendLevelUpUseGold()
    {
        int gold = (int)PlayerInfo.GetInstance().gold;
        // Requires a positive total, so a level-up without a prior shortage calculation falls
        // through to the gold-shop prompt.
        if (gold >= goldLevelUpGold && goldLevelUpGold > 0)
        {
            ShowProgress();

            EpiServer.instance.sendRideLevelUp(goldLevelUpCode, goldLevelUpGold);
        }
        else
        {
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0, 0);
        }
    }

    /// <summary>
    /// Evolution is sent without the loading indicator once gold covers the first evolution price.
    /// </summary>
    public void SendEvolution(string code_p)
    {
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        ShopDatas shopDatas = ShopDatas.GetInstance();

        int needGold = shopDatas.GetVehicleEv1Price(code_p);
        
        int gold = (int)playerInfo.gold;

        if (gold < needGold)
        {
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0, 0);
        }
        else
        {
            EpiServer.instance.sendRideEvolution(code_p);
        }
    }

    public void SendEvolutionForPromotion(string code_p)
    {
        EpiServer.instance.sendRideEvolution(code_p);
    }

    /// <summary>
    /// Locks shoe checks while the life tick is above 2000 and unlocks them otherwise; a tick of
    /// exactly 2000 unlocks.
    /// </summary>
    public void CheckShoesLeftTime()
    {
        if (epi.GAME_DATA.getLifeTick() > 2000)
        {
            PlayerInfo.GetInstance().isShoesCheckLock = true;
        }
        else
        {
            PlayerInfo.GetInstance().isShoesCheckLock = false;
        }
    }

    /// <summary>
    /// Locks first so repeated checks wait for the LIFETICK completion, which unlocks.
    /// </summary>
    public void SendCheckShoes()
    {
        PlayerInfo.GetInstance().isShoesCheckLock = true;
        EpiServer.instance.checkLifeTick();
    }

    public void SendInvite(string userId_p)
    {
        ShowProgress();
        EpiServer.instance.inviteFriend(userId_p);
    }
	
	public void SendShoes(string userId_p)
	{
        ShowProgress();
        EpiServer.instance.sendLife(userId_p);
    }

    public void SendGetMessageList()
    {
        ShowProgress();
        EpiServer.instance.getMessages();
    }

    public void SendLogout()
    {
        ShowProgress();
        EpiServer.instance.kakaoLogout();
    }

    public void SendDropout()
    {
        ShowProgress();
        EpiServer.instance.unregister();
    }

    /// <summary>
    /// The code and name are kept for the ACCEPTLIFE completion, which removes the message and may
    /// send shoes back.
    /// </summary>
    public void SendReceiveShoes(string msgCode_p, bool isAutoSend_p, string name_p)
    {
        isAutoSend = isAutoSend_p;
        ShowProgress();
        EpiServer.instance.acceptLife(msgCode_p);
        _sendedReceiveShoesMsgCode = msgCode_p;
        _autoSendUserName = name_p;
    }

    public string GetOutBillingURL(string itemCode_p, int itemAmount_p)
    {
		return GetOutBillingURL(itemCode_p, itemAmount_p, string.Empty);
    }
	
    /// <summary>
    /// Builds the external billing URL: a query string of 13 fields, encrypted with SeedCs.SEED,
    /// Base64-encoded, URL-escaped and appended to the server's out-billing base URL.
    /// </summary>
    public string GetOutBillingURL(string itemCode_p, int itemAmount_p, string giftReceivedID_p)
    {
		byte[] encKEY = {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};

        // The third space-separated token of the OS description becomes the ov field; for example
        // "Android OS 4.4.2 / API-19" gives "4.4.2". Fewer than three tokens make the index throw.
        string[] os_tokens = SystemInfo.operatingSystem.Split(' ');

        string os_version = "20";

        string url = epi.GAME_DATA.outBillingURL;
		// The placeholders match the format arguments by position, so adding a field means
		// updating this string and the argument list together.
		string format = 
            "bk={0}&" +
            "gc={1}&" +
            "pc={2}&" +
            "ci={3}&" +
            "gi={4}&" +
            "mi={5}&" +
            "os={6}&" +
            "ov={7}&" +
            "sn={8}&" +
            "ic={9}&" +
            "ia={10}&" +
            "ti={11}&" +
			"ri={12}";;

        // The ti field is local time in yyyyMMddHHmmss form; the gift recipient goes last and is
        // empty for a self-purchase.
        string source = string.Format(format, 
                                       "1",
                                       "YOUR_GAME_CODE", 
                                       "7",  
                                       epi.GAME_DATA.valvotoGUID,
                                       epi.GAME_DATA.valvotoGUID,
                                       epi.GAME_DATA.localUser.userID,
                                       os_version,
                                       os_tokens[2],
                                       "0", 
                                       itemCode_p,
                                       itemAmount_p, 
                                       DateTime.Now.ToString("yyyyMMddHHmmss"),
                                       giftReceivedID_p
                                       );

        Debug.Log("URL BASE : " + url);

		// Encoding.Default uses the platform's default code page, so non-ASCII ids may encode
		// differently on different devices.
		byte[] encryptedData = SeedCs.SEED.Encrypt(Encoding.Default.GetBytes(source), encKEY, true);
        string hash = System.Convert.ToBase64String(encryptedData); // Base64 string converting.
        string encodedHash = WWW.EscapeURL(hash);
        string receivedURL = url + encodedHash;
        Debug.Log("TARGET URL : " + receivedURL);

        return receivedURL;
    }

    //Event
    public void GoEventButton()
    {
        // An empty event button shows a "no event" popup. A value starting with "http" is a URL,
        // optionally followed by "|" and a custom prompt, that opens after confirmation; any other
        // value is shown as plain text.
        string buttonData = epi.GAME_DATA.eventButton;
		
        if (string.IsNullOrEmpty(buttonData))
        {
            _eventURL = string.Empty;
            UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_EVENT_BUTTON_NONE, "ok");
        }
        else
        {
            if (buttonData.Substring(0,4) == "http")
            {
				string[] splitData = buttonData.Split('|');
				if(splitData.Length == 1)
				{
	                _eventURL = buttonData;
	                UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_EVENT_BUTTON,
	                    "ok_cancel", this.OnGoEventPage);
				}
				else
				{
                    _eventURL = splitData[0];
                    UISystemPopup.OpenPopup(string.Empty, splitData[1],
                        "ok_cancel", this.OnGoEventPage);
				}
            }
            else
            {
                UISystemPopup.OpenPopup(string.Empty, buttonData, "ok");
            }
        }
    }

    /// <summary>
    /// Opens the stored event URL only if one was stored.
    /// </summary>
    private void OnGoEventPage()
    {
        if (!string.IsNullOrEmpty(_eventURL))
        {
   
            Application.OpenURL(_eventURL);
        }
    }

    public void GoReview()
    {
        EpiServer.instance.goReview();
    }

    public void GoMarket()
    {
        EpiServer.instance.goMarket();
    }

    public void CheckEventReview()
    {
        // Offers the review reward popup only when EVT_REVIEW is present and equals 0.
        if (epi.GAME_DATA.EventDatas.ContainsKey("EVT_REVIEW") &&
            epi.GAME_DATA.EventDatas["EVT_REVIEW"] == 0)
        {
            // popup open
            UISystemPopup.OpenPopup(string.Empty, string.Empty, "event_reward");
        }
    }

    public void SendRankBoast(string userId_p)
    {
        ShowProgress();
        EpiServer.instance.winSendLife(userId_p);
    }

    //new - check ruby friend
    public void SendGetInvitedList()
    {
        ShowProgress();
        EpiServer.instance.getInvitedList();
    }

	public void SendKakaoLogin()
	{
		EpiServer.instance.kakaoLogin();
	}

    public void SendMessageBlock(bool isBlock_p)
    {
        ShowProgress();
        EpiServer.instance.sendMessageBlock(isBlock_p);
    }

    public void SendAgreement()
    {
        ShowProgress();
        EpiServer.instance.sendAgree();
    }

    //new - 2013-12-30
    public void SendWrPointBoxInfo()
    {
        ShowProgress();
        EpiServer.instance.sendWrPointBoxInfo();
    }

    //new - 2013-12-30
    public void SendWrPointBoxOpen(int openIndex_p)
    {
        ShowProgress();
        EpiServer.instance.sendWrPointBoxOpen(openIndex_p);
    }

    public void SendCollectPetProduct(string petId_p)
    {
        ShowProgress();
        EpiServer.instance.sendCollectPetProduct(petId_p);
    }

    public void SendCombinePet()
    {
        // Requires both a target and a material pet. ICP1 wins over ICP2 when both are flagged,
        // and no item is sent when neither is. Both codes are cleared after sending so the same
        // combine cannot be sent twice.
        if (!string.IsNullOrEmpty(UIManager.GetInstance().popupChangePet.combinePetCodeTarget)
            && !string.IsNullOrEmpty(UIManager.GetInstance().popupChangePet.combinePetCodeMaterial))
        {
            ShowProgress();

            string itemId = null;
            if (UIManager.GetInstance().popupChangePet.isUseItem0)
            {
                itemId = "ICP1";
            }
            else if (UIManager.GetInstance().popupChangePet.isUseItem1)
            {
                itemId = "ICP2";
            }

            EpiServer.instance.sendCombinePet(UIManager.GetInstance().popupChangePet.combinePetCodeTarget,
                                              UIManager.GetInstance().popupChangePet.combinePetCodeMaterial,
                                              itemId);
            UIManager.GetInstance().popupChangePet.combinePetCodeTarget = null;
            UIManager.GetInstance().popupChangePet.combinePetCodeMaterial = null;
        }
    }

    //RuneStone
    public void SendStartExploreRuneStoneZone(string zoneCode_p, string charCode_p)
    {
        ShowProgress();
        EpiServer.instance.SendStartExplore(zoneCode_p, charCode_p);
    }
    public void SendFinishExploreRuneStoneZone(string zoneCode_p)
    {
        ShowProgress();
        EpiServer.instance.SendFinishExplore(zoneCode_p);
    }
    public void SendInstantCompleteExploreRuneStoneZone(string zoneCode_p, int price_p)
    {
        // Instant completion is sent with its price only when gold covers it; the gold shop is
        // offered otherwise.
        if (PlayerInfo.GetInstance().gold < price_p)
        {
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT,
                "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0, 0);
        }
        else
        {
            ShowProgress();
            EpiServer.instance.SendInstantCompleteExplore(zoneCode_p, price_p);
        }
    }
	
	//1.3.4 runestone
	public void SendBuyRuneStoneZone(string zoneCode_p, int gold_p)
	{
        // Buying a zone checks gold against gold_p but sends only the zone code.
        if (PlayerInfo.GetInstance().gold < gold_p)
        {
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT,
                "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0, 0);
        }
        else
        {
		    ShowProgress();
		    EpiServer.instance.SendBuyRuneStoneZone(zoneCode_p);
        }
	}
	
    public void SendEquipRuneStone(string charCode_p, string runeStoneCode_p)
    {
        ShowProgress();
        EpiServer.instance.SendEquipRuneStone(charCode_p, runeStoneCode_p);
    }
    public void SendRuneStoneLevelUp(string targetId_p, string materialIds_p)
    {
        ShowProgress();
        EpiServer.instance.SendRuneStoneLevelUp(targetId_p, materialIds_p);
    }

	//Hybnridization
    public void SendStartHybridRoom(string zoneCode_p, string rideCode0_p, string rideCode1_p)
    {
        ShowProgress();
        EpiServer.instance.SendStartHybrid(zoneCode_p, rideCode0_p, rideCode1_p);
    }
    public void SendFinishHybridRoom(string roomCode_p)
    {
        ShowProgress();
        EpiServer.instance.SendFinishHybrid(roomCode_p);
    }
    /// <summary>
    /// Same gold check as the rune stone instant completion, for a hybrid room.
    /// </summary>
    public void SendInstantCompleteHybridRoom(string zoneCode_p, int price_p)
    {
        if (PlayerInfo.GetInstance().gold < price_p)
        {
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT,
                "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0, 0);
        }
        else
        {
            ShowProgress();
            EpiServer.instance.SendInstantCompleteHybrid(zoneCode_p, price_p);
        }
    }
    public void SendBuyHybridRoom(string roomCode_p, int gold_p)
    {
        if (PlayerInfo.GetInstance().gold < gold_p)
        {
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT,
                "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0, 0);
        }
        else
        {
            ShowProgress();
            EpiServer.instance.SendBuyHybridRoom(roomCode_p);
        }
    }

    public void SendDetailUserInfo(string userId_p, string type_p)
    {
        ShowProgress();
        EpiServer.instance.sendDetailUserInfo(userId_p, type_p);
    }

    /// <summary>
    /// A negative remaining time rolls over by 604800 and restarts the reset date from now.
    /// Example: -100 becomes 604700.
    /// </summary>
    public int GetRankingLeftTime()
    {
        int leftTime = epi.GAME_DATA.getResetLeftTime();
        if (leftTime < 0)
        {
            leftTime += 604800;
            epi.GAME_DATA.resetLeftDate = DateTime.Now;
        }
        return leftTime;
    }
    /// <summary>
    /// Same rollover for the world ranking, and it also resets the same resetLeftDate.
    /// </summary>
    public int GetWrRankingLeftTime()
    {
        int leftTime = epi.GAME_DATA.getWrResetLeftTime();
        if (leftTime < 0)
        {
            leftTime += 604800;
            epi.GAME_DATA.resetLeftDate = DateTime.Now;
        }
        return leftTime;
    }

    public string GetCouponURL()
    {
        return epi.GAME_DATA.couponURL;
    }

    public string GetNowVersion()
    {
        return EpiServer.instance.clientVer;
    }

    public string GetRecommandVersion()
    {
        return epi.GAME_DATA.rcmClientVer;
    }

    /// <summary>
    /// Shows the restart prompt; OK restarts the application.
    /// </summary>
    public void TooLongTimeStandby()
    {

        UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_RESTART_APP, 
            "ok", this.OnRestartApplication,true,0,0,0);
    }

    public int GetPlayNum()
    {
        // Each stat is parsed from the server's text value with Int32.Parse, and 0 is returned
        // when the value is null.
        if (epi.GAME_DATA.statDatas["PLAY"] != null)
        {
            return Int32.Parse(epi.GAME_DATA.statDatas["PLAY"]);
        }
        return 0;
    }
    public int GetTotalDistance()
    {
        if (epi.GAME_DATA.statDatas["DIST"] != null)
        {
            return Int32.Parse(epi.GAME_DATA.statDatas["DIST"]);
        }
        return 0;
    }
    public int GetPassingFriendsNum()
    {
        if (epi.GAME_DATA.statDatas["BEAT"] != null)
        {
            return Int32.Parse(epi.GAME_DATA.statDatas["BEAT"]);
        }
        return 0;
    }
    public int GetGettingTotalMoney()
    {
        if (epi.GAME_DATA.statDatas["MONEY"] != null)
        {
            return Int32.Parse(epi.GAME_DATA.statDatas["MONEY"]);
        }
        return 0;
    }

    public string GetAdvertisementBtnURL()
    {
        // Returns null when no advertisement data was received.
        if (epi.GAME_DATA.advertisement == null) return null;
        return epi.GAME_DATA.advertisement.imgUrl_RunButton;
    }

    public string GetAdvertisementBoxURL()
    {
        if (epi.GAME_DATA.advertisement == null) return null;
        return epi.GAME_DATA.advertisement.imgUrl_RewardBox;
    }

    //hybnridization
    private void RefreshHybridization()
    {
        // Redraws the hybridization panel and its detail view only while they are active in the
        // hierarchy.
        if (UIManager.GetInstance().popupHybridization.gameObject.activeInHierarchy)
        {
            UIManager.GetInstance().popupHybridization.Refresh();

            if (UIManager.GetInstance().popupHybridization.popupDetailInfo.gameObject.activeInHierarchy)
            {
                UIManager.GetInstance().popupHybridization.popupDetailInfo.Refresh();
            }
        }
    }

	//2.0.1 change options
    public void SendChangeOptions()
	{
		// Sends both options on every call: SHOW_CLOUD is "Y" unless the 4:3 resolution setting is
		// on, and GAME_ALERT follows the push setting.
		Dictionary<string, string> options = new Dictionary<string, string>();

		if (!Options.GetInstance().GetResolutoin4x3())
		{
			options.Add("SHOW_CLOUD", "Y");
		}
		else
		{
			options.Add("SHOW_CLOUD", "N");
		}
		if(Options.GetInstance().GetPushEnable()){
			options.Add("GAME_ALERT", "Y");
		}else{
			options.Add("GAME_ALERT", "N");
		}
		
		EpiServer.instance.changeOptions(options);

	}
	//2.1.1 champ_point change
	public void SendChangeChampOptions(string newNickname_p)
	{
		// NICKNAME is added only when a new name is given; RUN_CHAMPS is always sent, as "Y"
		// unless the player opted out of the champ mode.
		Dictionary<string, string> options = new Dictionary<string, string>();
		if(newNickname_p != null)
		{
			options.Add("NICKNAME", newNickname_p);
		}
		
		if (!Options.GetInstance().GetNotJoinChamp())
		{
			options.Add("RUN_CHAMPS", "Y");
		}
		else
		{
			options.Add("RUN_CHAMPS", "N");
		}
		
		EpiServer.instance.changeOptions(options);
	}
}
