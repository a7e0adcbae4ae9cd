/*
 * Drives one popup layer that shows queued message popups, a reward panel, an in-game currency
 * shop, a starter pack panel, a loading indicator and an app-exit fade. Callers use static methods
 * that forward to the single instance registered in Awake. Each message request becomes a
 * PopupData entry in a first-in, first-out list, and only the head of that list is on screen.
 * Close removes the head and opens the next entry. The camera and GameObject are switched on when
 * any panel opens and off when the close checks find nothing left showing. Shop purchases first
 * store amounts in reservation fields, then either apply them to PlayerInfo directly or send a
 * purchase message through AndroidManager.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class UISystemPopup : MonoBehaviour
{
	/// <summary>
	/// Callback stored on each popup. OnBtnOk runs it before closing, and CloseWithCloseEventMethod
	/// runs it only for an OK-type head.
	/// </summary>
	public delegate void ExcuteAfterClose();
	
	/// <summary>
	/// Popup type strings compared in Open, RestoreBtns and Close. A type that no case matches
	/// falls into the default layout, and RestoreBtns then shows both OK and Cancel for it.
	/// </summary>
	public  const string TYPE_OK = "ok";
	public  const string TYPE_OK_CANCEL = "ok_cancel";
	public  const string TYPE_RECEIVE_ANDSEND = "receive_andsend";
	public  const string TYPE_NONE = "none";
	public  const string TYPE_REWARD = "reward";
	public  const string TYPE_TUTOIRIAL_REWARD = "tutorialreward";
	public  const string TYPE_EVENT_REWARD = "event_reward";
	public  const string TYPE_SELECTPAYMENT = "select_payment";
	
	/// <summary>
	/// Shop tab values passed to RefreshShop and stored in _shopType; OnBtnBuyItem switches on
	/// them.
	/// </summary>
	public const int SHOP_TYPE_SHOES = 0;
	public const int SHOP_TYPE_MONEY = 1;
	public const int SHOP_TYPE_GOLD = 2;
	
	/// <summary>
	/// Reward panel kinds, carried in PopupData.content for reward popups. Open picks a title
	/// sprite for SOCIAL and MISSION.
	/// </summary>
	public const string REWARD_TYPE_MISSION = "MISSION";
	public const string REWARD_TYPE_SOCIAL = "SOCIAL";
	public const string REWARD_TYPE_TUTORIAL = "TUTORIAL";

    /// <summary>
    /// One-shot values consumed by the next OpenPopup call. That call copies a non-empty URL or a
    /// positive gold amount into the new PopupData and resets the static, so set them immediately
    /// before opening the popup that should carry them.
    /// </summary>
    public static string inputCodeURL = null;
    public static int levelUpUseGold = 0;
	
	
	/// <summary>
	/// Time.time plus 0.2 seconds, recorded in Close when the message queue becomes empty.
	/// </summary>
	public static float allClosedTime = 0f;
	
	/// <summary>
	/// While true, CheckAllClose leaves the layer active. StartEndApp sets it so the exit fade
	/// stays visible.
	/// </summary>
	public static bool isCloseLock = false;
	
	/// <summary>
	/// Holds a gold cost for money purchases, a gold amount to buy for gold purchases, or the
	/// shortfall set by sendBuyNotEnoughGold. SendBuyGold and SelectGold read it; SelectMoney and
	/// SelectGold reset it to 0.
	/// </summary>
	int _reservateBuyGold = 0; // /예약된 골드
	/// <summary>
	/// Price of the chosen gold item, parsed from its cash string with commas removed, e.g. "1,200"
	/// becomes 1200. It stays 0 if parsing fails.
	/// </summary>
	int _reservateBuyGoldAmount = 0;
	string _reservateBuyGoldId = null;
	string _reservateGiftTargetId = null;
	bool _isOtherPaymentReturn = false;
	
	/// <summary>
	/// Money granted by SelectMoney. OnBtnBuyItem sets it together with _reservateBuyGold.
	/// </summary>
	int _reservateBuyMoney = 0; // /예약된 머니 액수
	
	/// <summary>
	/// Set by SelectMoney and SelectGold so that RefreshMyMoneyAndGold enlarges the balance labels
	/// and Update shrinks them back. OpenPopup clears both.
	/// </summary>
	bool bChangedMoney = false;
	bool bChangedGold = false;
	
	public UISystemPopup.ExcuteAfterClose OnClosePopup;
	
	public UILabel lblTitle;         // Ruby를 얻었습니다
    public UILabel lblContent;       // 140 Ruby
    public UILabel lblMyGold;
    public UILabel lblMyMoney;
	
	public UILabel lblLevelUpUseGold;
	
	public UIButton btnOk;
    public UIButton btnCancel;
    public UIButton btnShopOk;
    public UIButton btnCoupon;
	public UIButton btnReceive;
    public UIButton btnReceiveAndSend;
    public UIButton btnGoDetail;
	public UIButton btnGoInputCode;
	
	public UIButton btnLevelUpUseGold;
	
    public UICheckbox btnGoShoesShop;
    public UICheckbox btnGoGoldShop;
    public UICheckbox btnGoMoneyShop;
    public UIButton btnGoGiftShop;
	public UISprite pnlRewardTitleText;
	public UISprite pnlTitleIcon;
    public GameObject pnlNormal;
	public GameObject pnlEventReview;
	public GameObject defaultPanel; 
    public GameObject shopPanel;
    public GameObject loadingProgressPanel;
	public GameObject coverPanel;
	public GameObject starterPackPanel;
    public UIButton starterPackCloseBtn;
	
	public GameObject shopPanel_giftTitle;
    public GameObject shopPanel_hadMoneyGold;
	
	public UISystemPopupReward rewardPanel;
	
    public UISystemPopupShopBtn[] btns;
    public GameObject pnlNormalPanelBack;
    public GameObject pnlNormalPanelMain;
    
	public GameObject pnlNoticeImage;
	public GameObject pnlSelectPayment;
    public UIPanel noticeImgGrid;
    public UISprite pnlBack1;
    public UISprite pnlBack2;
    public NoticeDownloader imgNotice;
    
	public GameObject pnlTitlePanel;   //타이틀 패널
	public UISprite pnlTitleText;      //타이틀 텍스처
	
	/// <summary>
	/// Queue of pending message popups. Index 0 is the one on screen, and IsClosed reports true
	/// only when the queue is empty.
	/// </summary>
	private List<PopupData> popupDatas;
	private int _shopType = 0; //0. 신발 1. 머니 2. 루비
	
	private string _openedPopupType = null;
	
	private string _targetGiftUserId = null;
    private string _targetGiftUserName = null;

    public GameObject pnlCategory;
   	
	/// <summary>
	/// Entry currently displayed. It stays set after the queue empties, so Close and OnBtnCancel
	/// can still read the last popup's type and content.
	/// </summary>
	private PopupData _nowPopupData;
	private bool _isCouponResume = false;
	
    public UISprite coverEndApp;
    /// <summary>
    /// Alpha of the exit cover, raised by 0.1 per EndAppSequence step.
    /// </summary>
    float _endAppAlpha;
	
    /// <summary>
    /// Set in Awake. OpenPopup and OpenPopupShop check it for null; the other static methods
    /// dereference it directly.
    /// </summary>
    private static UISystemPopup _instance = null;
    
    public static UISystemPopup GetInstance()
    {
        return _instance;
    }
	
	/// <summary>
	/// Counts only queued message popups, so an open shop, starter pack or loading panel still
	/// reports closed.
	/// </summary>
	public static bool IsClosed()
	{
		if(_instance.popupDatas.Count > 0) {
			return false;
		} else {
			return true;
		}
	}
	
	/// <summary>
	/// These overloads fill in defaults (no callback, queue kept, icon 0, no delay, size 0, no
	/// title type) and forward to the full version.
	/// </summary>
	public static void OpenPopup(string title_p, string content_p,string type_p)
	{
		OpenPopup(title_p, content_p, type_p, null);
	}
	public static void OpenPopup(string title_p, string content_p,string type_p, int sizeType_p)
	{
		OpenPopup(title_p, content_p, type_p, null, false, 0, 0, sizeType_p, null);
	}
	public static void OpenPopup(string title_p, string content_p,string type_p,float delayTime_p)
	{
		OpenPopup(title_p, content_p, type_p, null, false, 0, delayTime_p, 0,null);
	}
	public static void OpenPopup(string title_p, string content_p,string type_p,float delayTime_p,string titleType_p)
	{
		OpenPopup(title_p, content_p, type_p, null, false, 0, delayTime_p,0,titleType_p);
	}
	public static void OpenPopup(string title_p, string content_p,string type_p,float delayTime_p, int sizeType_p)
	{
		OpenPopup(title_p, content_p, type_p, null, false, 0, delayTime_p,sizeType_p,null);
	}
	public static void OpenPopup(string title_p, string content_p,string type_p, ExcuteAfterClose method_p)
	{
		OpenPopup(title_p, content_p, type_p, method_p, false, 0, 0, 0, null);
	}
	public static void OpenPopup(string title_p, string content_p,string type_p, ExcuteAfterClose method_p,int sizeType_p)
	{
		OpenPopup(title_p, content_p, type_p, method_p, false, 0, 0, sizeType_p,null);
	}
	public static void OpenPopup(string title_p, string content_p,string type_p, ExcuteAfterClose method_p, bool isOpenOnlyOne_p, int titleIconType_p, float delayTime_p = 0 ,int sizeType_p = 0)
	{
		OpenPopup(title_p, content_p, type_p, method_p, isOpenOnlyOne_p, titleIconType_p, delayTime_p, sizeType_p, null);
	}
	/// <summary>
	/// Builds a PopupData and appends it to the queue. The popup opens at once only if it becomes
	/// the sole entry; otherwise it waits until Close reaches it. With isOpenOnlyOne_p the queue is
	/// cleared first, so the new entry replaces whatever is showing and the dropped entries'
	/// callbacks never run. Does nothing while the instance is unset.
	/// </summary>
	public static void OpenPopup(string title_p, string content_p,string type_p, ExcuteAfterClose method_p, bool isOpenOnlyOne_p, int titleIconType_p, float delayTime_p ,int sizeType_p , string  titleType_p)
	{
		if(_instance!=null){
			_instance.bChangedMoney = false;
			_instance.bChangedGold = false;
			PopupData popupData = new PopupData();
			popupData.title = title_p;
			popupData.content = content_p;
			popupData.type = type_p;
			popupData.OnClosePopup = method_p;
			popupData.iconType = titleIconType_p;
			popupData.isClosed = false;
			popupData.delayTime = delayTime_p;
			popupData.sizeType = sizeType_p;
			popupData.titleType=titleType_p;
            if (!string.IsNullOrEmpty(UISystemPopup.inputCodeURL))
            {
                popupData.inputCodeURL = UISystemPopup.inputCodeURL;
                UISystemPopup.inputCodeURL = null;
            }
            if (UISystemPopup.levelUpUseGold > 0)
            {
                popupData.levelUpUseGold = UISystemPopup.levelUpUseGold;
                UISystemPopup.levelUpUseGold = 0;
            }
			
			if(isOpenOnlyOne_p) {
				_instance.popupDatas.Clear();
			}
				
			_instance.popupDatas.Add(popupData);
			
			// A count of 1 means nothing was showing, or the queue was just cleared, so this entry
			// is displayed now.
			if(_instance.popupDatas.Count == 1){
				_instance.Open();
			}
		}
	}
	
	/// <summary>
	/// Each shop entry point shows the shop panel, then fills the buttons for one tab.
	/// OpenPopupShop must run first because it activates the layer.
	/// </summary>
	public static void OpenPopupShopShoes()
	{
		OpenPopupShop();
		_instance.RefreshShop(SHOP_TYPE_SHOES);
	}
	
    public static void OpenPopupShopMoney()
    {
        OpenPopupShop();
        _instance.RefreshShop(SHOP_TYPE_MONEY);
    }

    public static void OpenPopupShopGold()
    {
        OpenPopupShop();
        _instance.RefreshShop(SHOP_TYPE_GOLD);
    }

    /// <summary>
    /// Fills the gold tab first, which sets _shopType to gold. ChangeToGiftShop then rearranges the
    /// buttons for gifting.
    /// </summary>
    public static void OpenPopupShopGiftGold(string userId_p, string userName_p)
    {
        OpenPopupShop();
        _instance.RefreshShop(SHOP_TYPE_GOLD);
        _instance.ChangeToGiftShop(userId_p, userName_p);
    }

    /// <summary>
    /// Hides the shoe and gift tabs and shows the shop. If the camera was off, it also enables the
    /// layer and resets the other panels. The cover goes on whenever message popups are queued.
    /// </summary>
    private static void OpenPopupShop()
    {
        if (_instance != null)
        {
            _instance.btnGoShoesShop.gameObject.SetActive(false);
            _instance.btnGoMoneyShop.gameObject.SetActive(true);
            _instance.btnGoGoldShop.gameObject.SetActive(true);
            
			_instance.btnGoGiftShop.gameObject.SetActive(false);
			
			_instance._isCouponResume = false;
			
            if (!_instance.camera.enabled)
            {
                _instance.camera.enabled = true;
                _instance.gameObject.SetActive(true);
                _instance.defaultPanel.SetActive(false);
                _instance.rewardPanel.gameObject.SetActive(false);
                _instance.loadingProgressPanel.SetActive(false);
            }
            _instance.shopPanel.gameObject.SetActive(true);
			
			_instance.shopPanel_giftTitle.gameObject.SetActive(false);
            
			// 앞단에 팝업이 있으면 커버를 킨다
			if(_instance.popupDatas.Count > 0) {
				_instance.coverPanel.SetActive(true);
			} else {
				_instance.coverPanel.SetActive(false);
			}
        }

    }
	
	/// <summary>
	/// Queues a TYPE_REWARD popup whose content names the reward kind; Open hands that kind to
	/// rewardPanel.type.
	/// </summary>
	public static void OpenPopupReward(string type_p)
	{
		OpenPopup(null, type_p ,TYPE_REWARD);
	}
	public static void OpenPopupTutorialReward(string type_p)
	{
		OpenPopup(null, type_p ,TYPE_REWARD);
	}
	
	/** 튜토리얼 보상에서 사용 **/
	public static void OpenPopupRewardTutorial(string type_p)
	{
		// Passes REWARD_TYPE_TUTORIAL as the popup type. No case in Open matches it, so it takes
		// the default message layout with type_p as its text.
		OpenPopup(null, type_p ,REWARD_TYPE_TUTORIAL);
	}

    /// <summary>
    /// Writes the balances to the shop labels. Values at or above 9,999,999 show as "+" followed by
    /// that cap, formatted by UIManager.GetCommaScore; e.g. 12,000,000 money shows as the plus sign
    /// and the capped figure. A changed balance label is set to scale 30 so that Update can shrink
    /// it to 23.
    /// </summary>
    public static void RefreshMyMoneyAndGold()
    {
        PlayerInfo player = PlayerInfo.GetInstance();
		
		if(player.money >= 9999999) {
			_instance.lblMyMoney.text = "+" + UIManager.GetCommaScore(9999999);
		}
		else {
			_instance.lblMyMoney.text = UIManager.GetCommaScore(player.money);
		}
		
		if(player.gold >= 9999999) {
			_instance.lblMyGold.text = "+" + UIManager.GetCommaScore(9999999);
		}
		else {
			_instance.lblMyGold.text = UIManager.GetCommaScore(player.gold);
		}
		
		if(_instance.bChangedMoney) {
			_instance.lblMyMoney.transform.localScale = new Vector3(30f, 30f, 1);
		}
		
		if(_instance.bChangedGold) {
			_instance.lblMyGold.transform.localScale = new Vector3(30f, 30f, 1);
		}
    }
	
	public static bool IsPopupDefault()
	{
		return _instance.defaultPanel.active;
	}
	
	public static bool IsPopupShop()
	{
		return _instance.shopPanel.active;
	}
	
	/// <summary>
	/// Checks activeSelf rather than the camera. If the layer was inactive, it is enabled with the
	/// other panels reset; the loading panel is shown in either case.
	/// </summary>
	public static void ViewLoadingProgress()
	{
		if(!_instance.gameObject.activeSelf) {
			_instance.camera.enabled = true;
			_instance.gameObject.SetActive(true);
			_instance.defaultPanel.SetActive(false);
			_instance.shopPanel.SetActive(false);
			_instance.rewardPanel.gameObject.SetActive(false);
		}
		_instance.loadingProgressPanel.SetActive(true);
	}
	
	/// <summary>
	/// 꼬맹이 보부상 팝업을 연다
	/// </summary>
	public static void OpenStartPackShop()
	{
		// Returns early when no starter pack panel is assigned. Otherwise the panel's component is
		// re-initialised on every open, before the panel is shown.
		if(_instance.starterPackPanel == null) {
			return;
		}
		
		UIStartPackShopPopup startPackShopPopup_l = _instance.starterPackPanel.GetComponent<UIStartPackShopPopup>();
		startPackShopPopup_l.init();
		
		if(!_instance.camera.enabled)
        {
            _instance.camera.enabled = true;
            _instance.gameObject.SetActive(true);
            _instance.defaultPanel.SetActive(false);
            _instance.rewardPanel.gameObject.SetActive(false);
            _instance.loadingProgressPanel.SetActive(false);
        }
        
		_instance.starterPackPanel.gameObject.SetActive(true);
		
		// 앞단에 팝업이 있으면 커버를 킨다
		if(_instance.popupDatas.Count > 0) {
			_instance.coverPanel.SetActive(true);
		} else {
			_instance.coverPanel.SetActive(false);
		}
	}
	
	public static void HideLoadingProgress()
	{
		_instance._HideLoadingProgress();
	}
	
	private void _HideLoadingProgress()
	{
		_HideLoadingProgress2();
	}
	
	/// <summary>
	/// Hides the whole layer when the default, shop and reward panels are all inactive. The starter
	/// pack panel is not part of this check.
	/// </summary>
	private void _HideLoadingProgress2()
	{
		loadingProgressPanel.SetActive(false);
		if(!defaultPanel.gameObject.activeSelf && !shopPanel.gameObject.activeSelf && !rewardPanel.gameObject.activeSelf)
		{
			camera.enabled = false;
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Registers the singleton and creates the queue, so it must run before any static call. The
	/// camera starts disabled while the object stays active; Init deactivates the object. Each
	/// handler is removed before it is added, so no listener gets it twice. The starter pack close
	/// handler is assigned outright, which replaces any others.
	/// </summary>
	void Awake ()
	{
		_instance = this;
		popupDatas = new List<PopupData>();
		// The gold tab starts checked.
		btnGoGoldShop.isChecked = true;
        this.camera.enabled = false;
        this.gameObject.SetActive(true);
		
		_openedPopupType = TYPE_NONE;
		
		UIEventListener.Get(btnOk.gameObject).onClick -= OnBtnOk;
		UIEventListener.Get(btnOk.gameObject).onClick += OnBtnOk;
		
		UIEventListener.Get(btnCancel.gameObject).onClick -= OnBtnCancel;
		UIEventListener.Get(btnCancel.gameObject).onClick += OnBtnCancel;
		
		
		if(starterPackCloseBtn) {
            UIEventListener.Get(starterPackCloseBtn.gameObject).onClick = OnBtnStarterPackClose;
        }
		
		UIEventListener.Get(btnGoDetail.gameObject).onClick -= OnBtnGoDetail;
		UIEventListener.Get(btnGoDetail.gameObject).onClick += OnBtnGoDetail;
		
        if(btnGoInputCode)
        {
            UIEventListener.Get(btnGoInputCode.gameObject).onClick -= OnBtnGoInputCode;
            UIEventListener.Get(btnGoInputCode.gameObject).onClick += OnBtnGoInputCode;
        }
        if (btnLevelUpUseGold)
        {
            UIEventListener.Get(btnLevelUpUseGold.gameObject).onClick -= OnBtnLevelUpUseGold;
            UIEventListener.Get(btnLevelUpUseGold.gameObject).onClick += OnBtnLevelUpUseGold;
        }
		if(btnReceive) {
			UIEventListener.Get(btnReceive.gameObject).onClick -= OnBtnReceive;
        	UIEventListener.Get(btnReceive.gameObject).onClick += OnBtnReceive;
		
			UIEventListener.Get(btnReceiveAndSend.gameObject).onClick -= OnBtnReceiveAndSend;
        	UIEventListener.Get(btnReceiveAndSend.gameObject).onClick += OnBtnReceiveAndSend;		
		}
		
		UIEventListener.Get(btnGoShoesShop.gameObject).onClick -= OnBtnGoShoesShop;
        UIEventListener.Get(btnGoShoesShop.gameObject).onClick += OnBtnGoShoesShop;

        UIEventListener.Get(btnGoGoldShop.gameObject).onClick -= OnBtnGoGoldShop;
        UIEventListener.Get(btnGoGoldShop.gameObject).onClick += OnBtnGoGoldShop;

        UIEventListener.Get(btnGoMoneyShop.gameObject).onClick -= OnBtnGoMoneyShop;
        UIEventListener.Get(btnGoMoneyShop.gameObject).onClick += OnBtnGoMoneyShop;
		
		UIEventListener.Get(btnGoGiftShop.gameObject).onClick -= OnBtnGoGiftShop;
        UIEventListener.Get(btnGoGiftShop.gameObject).onClick += OnBtnGoGiftShop;
		
        UIEventListener.Get(btnShopOk.gameObject).onClick -= OnBtnShopClose;
        UIEventListener.Get(btnShopOk.gameObject).onClick += OnBtnShopClose;
		
		// The reward panel's close button behaves as Cancel.
		UIEventListener.Get(rewardPanel.btnClose.gameObject).onClick -= OnBtnCancel;
		UIEventListener.Get(rewardPanel.btnClose.gameObject).onClick += OnBtnCancel;
		
		coverEndApp.gameObject.SetActive(false);
    }

    public void Init ()
    {
        this.gameObject.SetActive (false);
    }
	
	/// <summary>
	/// Shows the head of the queue. If the layer was inactive, it is enabled and every panel is
	/// reset. Reward popups go to rewardPanel. All other popups use the default panel, with a
	/// layout chosen by content, icon type and size type, followed by the title panel and button
	/// timing.
	/// </summary>
	void Open()
	{
		if(popupDatas.Count > 0) {
			_nowPopupData = popupDatas[0];
			// A head with null content is removed from the queue, and Open returns without showing
			// anything.
			if(_nowPopupData.content == null) {
				popupDatas.RemoveAt(0);
				return;
			}
			
			// OnBtnOk runs this callback, so it must follow the displayed entry.
			OnClosePopup = _nowPopupData.OnClosePopup;
			
			
			
			if(!gameObject.activeSelf)
            {
                camera.enabled = true;
                gameObject.SetActive(true);
                
                loadingProgressPanel.SetActive(false);
                
                defaultPanel.SetActive(false);
                
                shopPanel.SetActive(false);
                
                if(starterPackPanel != null) {
                	starterPackPanel.SetActive(false);
				}
                rewardPanel.gameObject.SetActive(false);
            }
			
			// 상점이 켜져있고 버튼이 2개나 1개면 상점을 끄지 않는다.
			bool shopNotOffFlag_l = false;
			// When the shop is visible under an OK or OK/Cancel popup, the loading, default and
			// reward panels are left as they are. In every other case they are switched off before
			// the new popup is set up.
			if(shopPanel.gameObject.activeSelf) {
				if(_nowPopupData.type == TYPE_OK_CANCEL || _nowPopupData.type == TYPE_OK) {
					shopNotOffFlag_l = true;
				}
			}
			
			if(!shopNotOffFlag_l) {
				loadingProgressPanel.SetActive(false);
                              
                defaultPanel.SetActive(false);
                
                rewardPanel.gameObject.SetActive(false);
			}
			
			coverPanel.SetActive(true);
			
			_openedPopupType = _nowPopupData.type;
			
            switch(_nowPopupData.type)
            {
                case TYPE_REWARD:
					rewardPanel.type = _nowPopupData.content;
					rewardPanel.Open();
					
					// 타입에 맞춰 타이틀 텍스트 표시
					if(rewardPanel.type == REWARD_TYPE_SOCIAL){
						_instance.pnlRewardTitleText.spriteName = "font_friendship";
					} else if(rewardPanel.type == REWARD_TYPE_MISSION){
						_instance.pnlRewardTitleText.spriteName = "font_mission";
					}
					// Other reward kinds keep whichever title sprite was last set.
					// MakePixelPerfect resizes the sprite to its image.
					_instance.pnlRewardTitleText.MakePixelPerfect();
					
					break;
				default:
                    defaultPanel.SetActive(true);
                    defaultPanel.animation.Play("popup_open");
                    
					pnlNormal.SetActive(false);
					pnlEventReview.SetActive(false);
					pnlNoticeImage.gameObject.SetActive(false);
					pnlSelectPayment.gameObject.SetActive(false);
					
					// Event-review and payment-selection popups only switch on their sub-panel.
					// The normal panel's layout, title and content below apply to all other types.
					if(_nowPopupData.type == TYPE_EVENT_REWARD) {
						pnlEventReview.SetActive(true);
					}
					else if(_nowPopupData.type == TYPE_SELECTPAYMENT){
							pnlSelectPayment.SetActive(true);
					}
					else {
						pnlNormal.SetActive(true);
						
						// Baseline layout: a 499x380 frame, OK at x 107, Cancel and the extra
						// buttons at x -103, and content at y 50. The title icons and size types
						// below move items away from these positions.
						pnlNormalPanelBack.transform.localPosition = new Vector3(0, 0, pnlNormalPanelBack.transform.localPosition.z);
						pnlNormalPanelMain.transform.localPosition = new Vector3(0, 0, pnlNormalPanelMain.transform.localPosition.z);
					
						pnlBack1.transform.localScale = new Vector3(499, 380, pnlBack1.transform.localScale.z);
						pnlBack2.transform.localScale = new Vector3(480, 364, pnlBack2.transform.localScale.z);
						
						btnOk.transform.localPosition = new Vector3(107, -119, btnOk.transform.localPosition.z);
						btnCancel.transform.localPosition = new Vector3(-103, -119, btnCancel.transform.localPosition.z);
						btnGoDetail.transform.localPosition = new Vector3(-103, -119, btnGoDetail.transform.localPosition.z);
						
						if(btnGoInputCode)
						{
							btnGoInputCode.transform.localPosition = new Vector3(-103, -119, btnGoInputCode.transform.localPosition.z);
						}
						if (btnLevelUpUseGold)
						{
							btnLevelUpUseGold.transform.localPosition = new Vector3(-103, -119, btnLevelUpUseGold.transform.localPosition.z);
						}
						
						lblContent.transform.localPosition = new Vector3(lblContent.transform.localPosition.x, 50, lblContent.transform.localPosition.z);
						
						// Content that starts with "http" and is longer than four characters is
						// treated as an image notice of the form imageUrl|detailUrl. The first
						// part is downloaded into imgNotice, the content label is cleared and
						// sizeType is forced to 2. The detail button appears only when a second
						// part also starts with "http". That URL is stored in link for
						// OnBtnGoDetail and RestoreBtns.
						if(_nowPopupData.content.Length > 4 && _nowPopupData.content.Substring(0, 4) == "http") {
							pnlNoticeImage.gameObject.SetActive(true);
							
							string[] spl = _nowPopupData.content.Split('|');
							lblContent.text = string.Empty;
							
							imgNotice.gameObject.SetActive(true);
							imgNotice.StartDownLoad(spl[0]);
							_nowPopupData.sizeType = 2;
							
							if(spl.Length > 1 && !string.IsNullOrEmpty(spl[1]) && spl[1].Substring(0, 4) == "http") {
                                btnGoDetail.gameObject.SetActive(true);
                                _nowPopupData.link = spl[1];
                            } else {
                                btnGoDetail.gameObject.SetActive(false);
                            }
						} else {
							// Plain text goes through ParsingMsg, which replaces a user id
							// placeholder.
							lblContent.text = ParsingMsg(_nowPopupData.content);
							imgNotice.gameObject.SetActive(false);
						}
						
						// The input-code and level-up buttons are switched on here. RestoreBtns
						// switches them off again when their data is absent.
						if(!string.IsNullOrEmpty(_nowPopupData.inputCodeURL) && btnGoInputCode != null)
                        {
                            btnGoInputCode.gameObject.SetActive(true);
                        }
						if(_nowPopupData.levelUpUseGold > 0)
						{
							if(btnLevelUpUseGold != null)
							{
								btnLevelUpUseGold.gameObject.SetActive(true);
							}
							if(lblLevelUpUseGold != null)
							{
								lblLevelUpUseGold.text = _nowPopupData.levelUpUseGold.ToString();
							}
						}
						// Icon types 1, 2 and 3 show the title label with a shoes, gold or ruby
						// icon and move the content to y 0. Any other value hides the title and
						// applies sizeType. sizeType takes effect only here, so the 2 forced by an
						// image notice matters only when there is no icon.
						switch(_nowPopupData.iconType)
						{
							case 1:
								if(pnlTitleIcon != null) 
								{
									pnlTitleIcon.gameObject.SetActive(true);
									pnlTitleIcon.spriteName = "shoes";
								}
								lblTitle.gameObject.SetActive(true);
								lblTitle.text = _nowPopupData.title;
								lblContent.transform.localPosition = new Vector3(lblContent.transform.localPosition.x, 0, lblContent.transform.localPosition.z);
								break;
							case 2:
								if(pnlTitleIcon != null) 
								{
									pnlTitleIcon.gameObject.SetActive(true);
									pnlTitleIcon.spriteName = "gold";
								}
								lblTitle.gameObject.SetActive(true);
								lblTitle.text = _nowPopupData.title;
								lblContent.transform.localPosition = new Vector3(lblContent.transform.localPosition.x, 0, lblContent.transform.localPosition.z);
								break;
							case 3:
								if(pnlTitleIcon != null) 
								{
									pnlTitleIcon.gameObject.SetActive(true);
									pnlTitleIcon.spriteName = "ruby";
								}
								lblTitle.gameObject.SetActive(true);
								lblTitle.text = _nowPopupData.title;
								lblContent.transform.localPosition = new Vector3(lblContent.transform.localPosition.x, 0, lblContent.transform.localPosition.z);
								break;
							default:
								if(pnlTitleIcon != null) 
								{
									pnlTitleIcon.gameObject.SetActive(false);
								}
								lblTitle.gameObject.SetActive(false);
								// sizeType 1 is a taller 499x563 frame with OK centred at y -300.
								// sizeType 2 is a wider 727x530 frame: OK sits at x 0, or at x 157
								// with Cancel at -157 for OK/Cancel. Other values keep the
								// baseline.
								if(_nowPopupData.sizeType == 1) {
									pnlNormalPanelBack.transform.localPosition = new Vector3(0, 95, pnlNormalPanelBack.transform.localPosition.z);
									pnlNormalPanelMain.transform.localPosition = new Vector3(0, 95, pnlNormalPanelMain.transform.localPosition.z);
								
									pnlBack1.transform.localScale = new Vector3(499, 563, pnlBack1.transform.localScale.z);
									pnlBack2.transform.localScale = new Vector3(480, 546, pnlBack2.transform.localScale.z);
									
									btnOk.transform.localPosition = new Vector3(0, -300, btnOk.transform.localPosition.z);
									btnGoDetail.transform.localPosition = new Vector3(-103, -300, btnGoDetail.transform.localPosition.z);
									if(btnGoInputCode)
									{
										btnGoInputCode.transform.localPosition = new Vector3(-103, -300, btnGoInputCode.transform.localPosition.z);
									}
									if (btnLevelUpUseGold)
									{
										btnLevelUpUseGold.transform.localPosition = new Vector3(-103, -300, btnLevelUpUseGold.transform.localPosition.z);
									}
									
									lblContent.transform.localPosition = new Vector3(lblContent.transform.localPosition.x, -40, lblContent.transform.localPosition.z);
								} else if(_nowPopupData.sizeType == 2) {
									pnlNormalPanelBack.transform.localPosition = new Vector3(-112, 80, pnlNormalPanelBack.transform.localPosition.z);
									pnlNormalPanelMain.transform.localPosition = new Vector3(0, 80, pnlNormalPanelMain.transform.localPosition.z);
								
									pnlBack1.transform.localScale = new Vector3(727, 530, pnlBack1.transform.localScale.z);
									pnlBack2.transform.localScale = new Vector3(708, 512, pnlBack2.transform.localScale.z);
									if(_nowPopupData.type == TYPE_OK_CANCEL){
										btnOk.transform.localPosition = new Vector3(157, -266, btnOk.transform.localPosition.z);
										btnCancel.transform.localPosition = new Vector3(-157, -266, btnCancel.transform.localPosition.z);
									}
									else{
										btnOk.transform.localPosition = new Vector3(0, -266, btnOk.transform.localPosition.z);
									}
									btnGoDetail.transform.localPosition = new Vector3(-225, -266, btnGoDetail.transform.localPosition.z);
									if(btnGoInputCode)
									{
										btnGoInputCode.transform.localPosition = new Vector3(-225, -266, btnGoInputCode.transform.localPosition.z);
									}
									if (btnLevelUpUseGold)
									{
										btnLevelUpUseGold.transform.localPosition = new Vector3(-225, -266, btnLevelUpUseGold.transform.localPosition.z);
									}
								}
								break;
						}
					}
				
					// A non-empty titleType shows the title panel. The two recognised keys choose
					// its sprite; any other key keeps the previous sprite.
					if(pnlTitlePanel != null) {
						if(string.IsNullOrEmpty(_nowPopupData.titleType)) {
							pnlTitlePanel.gameObject.SetActive(false);
						} else {
							pnlTitlePanel.gameObject.SetActive(true);
							Debug.Log(_nowPopupData.titleType);
							switch(_nowPopupData.titleType) {
								case "REWARD:CHAMPIONSHIP":
									pnlTitleText.spriteName = "font_CSpoint_gift";
									break;
								case "REWARD:WEEKRANKING":
									pnlTitleText.spriteName = "font_week_gift";
									break;
							}
							pnlTitleText.MakePixelPerfect();
						}
					}
				
					// Elapsed Time that Ok, Cancel buttons appear
                    if (_nowPopupData.delayTime > 0f)
                    {
						// With a positive delay, OK and Cancel stay hidden until RestoreBtns runs
						// through Invoke after delayTime seconds. Otherwise the buttons are set at
						// once.
						btnOk.gameObject.SetActive(false);
						btnCancel.gameObject.SetActive(false);
                        Invoke("RestoreBtns", _nowPopupData.delayTime);
                    }
                    else
                    {
                        RestoreBtns();
                    }
					break;
            }
        }
    }
    
    /// <summary>
    /// Replaces the first {id:...} placeholder with the user's nickname from epi.GAME_DATA, or with
    /// "ANY" when getUser returns null. For example, "From {id:42} to you" takes the id "42" and
    /// becomes "From " + nickname + " to you". Text without "{id:", or without a later "}", is
    /// returned unchanged. Only the first placeholder is handled.
    /// </summary>
    public string ParsingMsg(string oriMsg_p)
    {
    	string result_l = oriMsg_p;
    	
        int startIndex_l = oriMsg_p.IndexOf("{id:");
        if(startIndex_l < 0) return result_l; 
        int endIndex_l = oriMsg_p.IndexOf("}", startIndex_l);
        int targetLen_l = endIndex_l - startIndex_l + 1;
        if (endIndex_l > -1)
        {
            string target_l = oriMsg_p.Substring(startIndex_l, targetLen_l);
            string front_l = oriMsg_p.Substring(0, startIndex_l);
            string end_l = oriMsg_p.Substring(endIndex_l + 1, oriMsg_p.Length - endIndex_l - 1);
            // Skips the four characters of "{id:" and the closing brace.
            string userId_l = target_l.Substring(4, target_l.Length - 5);
            epi.GameUser user_player_l = epi.GAME_DATA.getUser(userId_l);
            
            string userName_l = "ANY";
            if(user_player_l != null) userName_l = user_player_l.nickname;
            
            result_l = front_l + userName_l + end_l;
        }
        
        return result_l;
    }


    /// <summary>
    /// Sets which buttons show for the current entry's type: OK alone, OK and Cancel, the receive
    /// pair, or OK and Cancel for every other type. In each case the detail, input-code and
    /// level-up buttons are hidden when their data is missing. It only hides those three buttons;
    /// Open is what shows them.
    /// </summary>
    void RestoreBtns()
    {
        if (_nowPopupData.type == TYPE_OK)
        {
            btnOk.gameObject.SetActive(true);
            btnCancel.gameObject.SetActive(false);
			
            // With a detail link, OK is mirrored to the opposite side of the detail button. Detail
            // at x -103 puts OK at 103; detail at -225 puts it at 225.
            if (string.IsNullOrEmpty(_nowPopupData.link))
            {
                btnGoDetail.gameObject.SetActive(false);
            }
			else {
				// 버튼이 하나일때 위치.
				btnOk.gameObject.transform.localPosition = new Vector3(- btnGoDetail.gameObject.transform.localPosition.x, 
					btnOk.gameObject.transform.localPosition.y, 
					btnOk.gameObject.transform.localPosition.z);
			}
			
			// 어나운스 글에서 출전코드 입력 버튼 표시할지
            if (string.IsNullOrEmpty(_nowPopupData.inputCodeURL) && btnGoInputCode != null)
            {
                btnGoInputCode.gameObject.SetActive(false);
            }
			if (_nowPopupData.levelUpUseGold <= 0 && btnLevelUpUseGold != null)
            {
                btnLevelUpUseGold.gameObject.SetActive(false);
            }
			
			if(btnReceive != null) {
				btnReceive.gameObject.SetActive(false);
				btnReceiveAndSend.gameObject.SetActive(false);
			}
        }
        else if (_nowPopupData.type == TYPE_OK_CANCEL)
        {
            btnOk.gameObject.SetActive(true);
            btnCancel.gameObject.SetActive(true);

            if (string.IsNullOrEmpty(_nowPopupData.link))
            {
                btnGoDetail.gameObject.SetActive(false);
            }
			
            if (string.IsNullOrEmpty(_nowPopupData.inputCodeURL) && btnGoInputCode != null)
            {
                btnGoInputCode.gameObject.SetActive(false);
            }
			if (_nowPopupData.levelUpUseGold <= 0 && btnLevelUpUseGold != null)
            {
                btnLevelUpUseGold.gameObject.SetActive(false);
            }
			
			if(btnReceive != null) {
				btnReceive.gameObject.SetActive(false);
				btnReceiveAndSend.gameObject.SetActive(false);
			}
        }
        else if(_nowPopupData.type == TYPE_RECEIVE_ANDSEND)
        {
            btnOk.gameObject.SetActive(false);
            btnCancel.gameObject.SetActive(false);

            if (string.IsNullOrEmpty(_nowPopupData.link))
            {
                btnGoDetail.gameObject.SetActive(false);
            }
			
            if (string.IsNullOrEmpty(_nowPopupData.inputCodeURL) && btnGoInputCode != null)
            {
                btnGoInputCode.gameObject.SetActive(false);
            }
			if (_nowPopupData.levelUpUseGold <= 0 && btnLevelUpUseGold != null)
            {
                btnLevelUpUseGold.gameObject.SetActive(false);
            }
			
			if(btnReceive != null) {
				btnReceive.gameObject.SetActive(true);
				btnReceiveAndSend.gameObject.SetActive(true);
			}
        }
        else
        {
            btnOk.gameObject.SetActive(true);
            btnCancel.gameObject.SetActive(true);

            if (string.IsNullOrEmpty(_nowPopupData.link))
            {
                btnGoDetail.gameObject.SetActive(false);
            }
			
            if (string.IsNullOrEmpty(_nowPopupData.inputCodeURL) && btnGoInputCode != null)
            {
                btnGoInputCode.gameObject.SetActive(false);
            }
			if (_nowPopupData.levelUpUseGold <= 0 && btnLevelUpUseGold != null)
            {
                btnLevelUpUseGold.gameObject.SetActive(false);
            }
			
			if(btnReceive != null) {
				btnReceive.gameObject.SetActive(false);
				btnReceiveAndSend.gameObject.SetActive(false);
			}
		}
	}

	
	/// <summary>
	/// 앞단 팝업이 있을 경우. 닫기 버튼을 눌러도 이전 팝업이 열린다.
	/// 닫기 버튼은 제일 앞의 팝업 타입 버튼을 닫고 그대로 Ok버튼의 액션을 취하도록 함.
	/// </summary>
	public void CloseWithCloseEventMethod()
	{
		// Only an OK-type head has its callback run; other types are closed without it. Nothing
		// happens when the queue is empty.
		if(!IsClosed()) {
			if(popupDatas != null && popupDatas.Count > 0) {
				if(popupDatas[0].type == TYPE_OK) {
					if(popupDatas[0].OnClosePopup != null) {
						popupDatas[0].OnClosePopup();
					}
				}
				
				Close();
			}
			
		}
	}
	
	/// <summary>
	/// Removes the head of the queue. If another entry waits, it is opened at once. Otherwise the
	/// panel for the last type is hidden (a tutorial reward hides nothing), allClosedTime is set,
	/// and CheckAllClose may hide the layer. With an empty queue RemoveAt throws
	/// ArgumentOutOfRangeException, so callers check IsClosed first, as CloseWithCloseEventMethod
	/// does.
	/// </summary>
	public void Close()
	{
		popupDatas.RemoveAt(0);
		if(popupDatas.Count > 0){
			Open();
		}
		else {
			allClosedTime = Time.time + 0.2f;
			switch(_nowPopupData.type)
            {
                case TYPE_TUTOIRIAL_REWARD:

                    break;
                case TYPE_REWARD:
                    coverPanel.SetActive(false);
                    rewardPanel.gameObject.SetActive(false);
                    break;
                default:
                    coverPanel.SetActive(false);
                    defaultPanel.gameObject.SetActive(false);
                    break;
            }
			
			CheckAllClose();
			_nowPopupData.isClosed = true;
		}
	}
	
	/// <summary>
	/// Hides the layer and disables its camera only when isCloseLock is false, the reward, shop,
	/// default and loading panels are all inactive, and a starter pack panel is assigned and
	/// inactive.
	/// </summary>
	void CheckAllClose()
	{
		if(!isCloseLock && 
			!rewardPanel.gameObject.activeSelf && 
			!shopPanel.gameObject.activeSelf && 
			!defaultPanel.gameObject.activeSelf && 
			!loadingProgressPanel.active && 
			starterPackPanel != null && 
			!starterPackPanel.activeSelf) {
				
			camera.enabled = false;
        	this.gameObject.SetActive(false);
		}
	}
	
    void OnBtnShopClose(GameObject go)
    {
		CloseShop();
    }
	
	/// <summary>
	/// Hides the shop, and hides the whole layer only when no message popups are queued. Other
	/// panels are not checked.
	/// </summary>
	public void CloseShop()
	{
		shopPanel.gameObject.SetActive(false);
		
		if(popupDatas.Count == 0) {
			camera.enabled = false;
			this.gameObject.SetActive(false);
		}
	}
	
	public void OnBtnStarterPackClose(GameObject go)
	{
		if(starterPackPanel != null) {
			starterPackPanel.gameObject.SetActive(false);
		}
		
		if(popupDatas.Count == 0) {
			camera.enabled = false;
			this.gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Closes first, then reads _nowPopupData: the next queued entry if Close opened one, otherwise
    /// the entry just closed. At tutorial step 0, if that content is the tutorial reward kind, the
    /// tutorial is completed, time scale is restored and the game ends with the ranking screen.
    /// </summary>
    public void OnBtnCancel(GameObject go)
    {
		Close();
		
		if(PlayerInfo.GetInstance().tutorialStep == 0)
		{
			// 보상 팝업의 타입이 튜토리얼 보상이다 (타입명 중복됨)
			if(_nowPopupData.content == REWARD_TYPE_TUTORIAL)
			{
				// 튜토리얼을 끝냄
				PlayerInfo.GetInstance().CompleteTutorial2();
			
				// 시간 흐름을 다시 돌림
				Time.timeScale = 1;
			
				// 플레이 시간 초과전 플레이 끝날 경우 씬을 로드하지 않도록 설정한 것을 푼다.	
				Main.GetInstance().isRunLock = true;
			
				// 게임 오버
				Main.GetInstance().SetEndGame("ranking");
			}
		}

    }
	
	/// <summary>
	/// Opens the URL stored on the displayed entry; an empty value does nothing.
	/// </summary>
	void OnBtnGoDetail(GameObject go)
    {
        if (!string.IsNullOrEmpty(_nowPopupData.link))
        {
            Application.OpenURL(_nowPopupData.link);
        }
    }
	
	void OnBtnGoInputCode(GameObject go)
    {
        if (!string.IsNullOrEmpty(_nowPopupData.inputCodeURL))
        {
            Application.OpenURL(_nowPopupData.inputCodeURL);
        }
    }
	/// <summary>
	/// Sends the level-up request. The popup stays open.
	/// </summary>
	void OnBtnLevelUpUseGold(GameObject go)
    {
        NetworkManager.GetInstance().DoLevelUpUseGold();
    }

    void OnBtnOk(GameObject go)
    {
        if(OnClosePopup != null)
        {
            OnClosePopup();
        }

        Close();
    }
	
	// - - - - - 선물보기 확인 팝업
	void OnBtnReceive(GameObject go)
    {
   		// Accepts the pending gift without sending one back. The message id comes from
   		// MessagePanel.receiveReadyUserData, not from the popup.
   		Close();
   		
   		NetworkManager.GetInstance().SendReceiveShoes(MessagePanel.receiveReadyUserData.msgId, false, null);
    }
	
	// - - - - - 선물보낼 확인 팝업
	void OnBtnReceiveAndSend(GameObject go)
    {
		// Same request, but with the send flag and the sender's name, so a gift goes back in
		// return.
		NetworkManager.GetInstance().SendReceiveShoes(MessagePanel.receiveReadyUserData.msgId, true, MessagePanel.receiveReadyUserData.name);
		
   		Close();
    }
	
	
    void OnBtnGoShoesShop(GameObject go)
    {
        RefreshShop(SHOP_TYPE_SHOES);
    }
	
    void OnBtnGoMoneyShop(GameObject go)
    {
        RefreshShop(SHOP_TYPE_MONEY);
    }

    void OnBtnGoGoldShop(GameObject go)
    {
        RefreshShop(SHOP_TYPE_GOLD);
    }
	
	void OnBtnGoGiftShop(GameObject go)
	{
		// Closes the shop first. In gameplay the gift shop is flagged to open after returning to
		// the menu. Elsewhere all UI popups close and the gift list opens directly.
		OnBtnShopClose(go);
		
		if(SceneManager.GetInstance().status == "gameplay") {
			SceneManager.GetInstance().isReadyGiftShopOpen = true;
			SceneManager.GetInstance().GoMenuWithLoading();
		} else {
			UIManager.GetInstance().CloseAllPopups();
			UIManager.GetInstance().popupGiftList.Open();
		}
	}

    /// <summary>
    /// Buys the item on the clicked button. The index is the last character of the button's name,
    /// so names must end in a single digit 0-9 that matches the menu index; e.g. "btn3" buys item
    /// 3. Shoe purchases do nothing here.
    /// </summary>
    void OnBtnBuyItem(GameObject go)
    {
        int index = int.Parse(go.name.Substring(go.name.Length-1));
        ShopDatas shopDatas = ShopDatas.GetInstance();

        switch(_shopType)
        {
            case SHOP_TYPE_SHOES:
                break;

            case SHOP_TYPE_MONEY:
                PlayerInfo player = PlayerInfo.GetInstance();
                int playerGold = (int)player.gold;
                int needGold = shopDatas.moneyPriceMenu[index].cost_gold;
                int getMoney = shopDatas.moneyPriceMenu[index].quentity;

                // With enough gold, the exchange is applied locally through SelectMoney. Otherwise
                // the amounts are kept and an OK/Cancel popup with the ruby icon opens; its OK
                // runs sendBuyMoney to buy gold first.
                if(playerGold >= needGold)
                {
                    _reservateBuyMoney = getMoney;
                    _reservateBuyGold = needGold;

                    SelectMoney();
                }
                else
                {
					_reservateBuyMoney = getMoney;
					_reservateBuyGold = needGold;
					
                    UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, UISystemPopup.TYPE_OK_CANCEL, sendBuyMoney, false, 3, 0, 0);
                }
                break;
            case SHOP_TYPE_GOLD:
				// Gold purchases record the item's quantity, id and parsed cash price, clear the
				// gift target and send the purchase request at once.
				_isOtherPaymentReturn = false;
				
				int needBuyGold = shopDatas.goldPriceMenu[index].quentity; 
				
				_reservateBuyGold = needBuyGold;
				_reservateBuyGoldId = shopDatas.goldPriceMenu[index].id;
				
				_reservateBuyGoldAmount = 0;
				int.TryParse(shopDatas.goldPriceMenu[index].cash.Replace(",", string.Empty), out _reservateBuyGoldAmount);
				
				_reservateGiftTargetId = string.Empty;
				
				SendBuyGold();
                break;
        }
    }

    /// <summary>
    /// Adds the reserved money and subtracts the reserved gold, clamping gold at 0. It then clears
    /// both reservations, saves, flags both labels for the pulse and refreshes the other UI. E.g.
    /// with gold 500, cost 300 and money 2000 reserved, gold becomes 200 and money rises by 2000.
    /// </summary>
    public void SelectMoney()
    {
        PlayerInfo player = PlayerInfo.GetInstance();
        player.money += _reservateBuyMoney;
        
        player = PlayerInfo.GetInstance();
        player.gold -= _reservateBuyGold;
        
        if(PlayerInfo.GetInstance().gold <= 0)
        {
            PlayerInfo.GetInstance().gold = 0;
        }

        _reservateBuyGold = 0;
        _reservateBuyMoney = 0;

        PlayerInfo.GetInstance().SaveLocalDatas();
        bChangedMoney = true;
        bChangedGold = true;

        UIManager.GetInstance().popupChangeChartacter.RefreshMyMoneyAndGold();
        UIManager.GetInstance().RefreshAllInformations(true);
    }
	
	/// <summary>
	/// Reserves the gold shortfall: needing 300 while holding 120 reserves 180. With 0 or less
	/// held, the full 300 is reserved.
	/// </summary>
	public void sendBuyNotEnoughGold(int needGold)
	{
		PlayerInfo playerInfo_l = PlayerInfo.GetInstance();
		if(playerInfo_l.gold <= 0){
			_reservateBuyGold = needGold;
		}
		else{
			_reservateBuyGold = needGold - (int)playerInfo_l.gold;
		}
	}
	/// <summary>
	/// Rounds the reservation up to the first of the first five gold menu tiers whose quantity
	/// exceeds it, then sends the purchase. E.g. with tiers 10, 50 and 100, a reservation of 30
	/// becomes 50. If no tier is larger, the amount is sent unchanged. A menu with fewer than five
	/// entries throws when the loop reads past its end before a match.
	/// </summary>
	public void sendBuyMoney()
	{
		ShopDatas shopDatas_l = ShopDatas.GetInstance();
		for(int i=0; i<5; i++) {
			if(shopDatas_l.goldPriceMenu[i].quentity > _reservateBuyGold) {
				_reservateBuyGold = shopDatas_l.goldPriceMenu[i].quentity;
				break;
			}
		}
		
		SendBuyGold();
	}

    /// <summary>
    /// Sends nothing for zero or negative amounts. Otherwise it passes the purchase id and the
    /// amount, joined by AndroidManager.ANDROID_SPLIT, to the Android side.
    /// </summary>
    public void SendBuyGold()
    {
		if(_reservateBuyGold <= 0) {
			return;
		}
		
		string msgStr_l = AndroidManager.PURCHASE_BUY_RUBY + AndroidManager.ANDROID_SPLIT + _reservateBuyGold.ToString();
	    AndroidManager.Instance.sendToAndroid(msgStr_l);
    }
		
	/// <summary>
	/// Adds the reserved gold to the player's gold and clamps the result at 0. It then clears the
	/// reservation, saves and pulses only the gold label.
	/// </summary>
	public void SelectGold()
    {
		int gold_l = (int)PlayerInfo.GetInstance().gold;
        gold_l += _reservateBuyGold;

        _reservateBuyGold = 0;
        
        if(gold_l <= 0) {
        	gold_l = 0;
        }
        
        PlayerInfo.GetInstance().gold = gold_l;

        PlayerInfo.GetInstance().SaveLocalDatas();
        bChangedMoney = false;
        bChangedGold = true;

        UIManager.GetInstance().popupChangeChartacter.RefreshMyMoneyAndGold();
        UIManager.GetInstance().RefreshAllInformations(true);
    }

    /// <summary>
    /// Fills the shop buttons for one tab. Visible buttons are spaced 145 apart, starting at pos =
    /// -297 + (slots - count) * 59, with 6 slots for shoes and 5 for the others. So 5 gold items
    /// run from -297 to 283, and 3 items start at -179. Buttons beyond the item count are hidden.
    /// Any type other than money or gold shows the shoe menu.
    /// </summary>
    private void RefreshShop(int type_p)
    {
		_targetGiftUserId = string.Empty;
        _targetGiftUserName = string.Empty;
		
		btnCoupon.isEnabled = false;
        btnCoupon.gameObject.SetActive(false);
		
        ShopDatas shopDatas = ShopDatas.GetInstance(); 
        
        RefreshMyMoneyAndGold();

        int pos = 0;
        string spriteName_l = string.Empty;
        ShopItemData[] _ShopItemDatas;
        
        _shopType = type_p;
        switch(_shopType)
        {
            default:
                spriteName_l = "itemCard_shoes01";
                _ShopItemDatas = shopDatas.shoesPriceMenu;
                pos = -297 + (6 - _ShopItemDatas.Length) * 59;
                break;
            case SHOP_TYPE_MONEY:
                btnGoMoneyShop.isChecked = true;
                spriteName_l = "itemCard_gold01";
                _ShopItemDatas = shopDatas.moneyPriceMenu;
                pos = -297 + (5 - _ShopItemDatas.Length) * 59;
                break;

            case SHOP_TYPE_GOLD:
				btnGoGoldShop.isChecked = true;
                spriteName_l = "itemCard_ruby03";
                _ShopItemDatas = shopDatas.goldPriceMenu;
                pos = -297 + (5 - _ShopItemDatas.Length) * 59;
                break;
        }

        
        for(int i=0; i<btns.Length; i++)
        {
            if(i < _ShopItemDatas.Length)
            {
                btns[i].gameObject.SetActive(true);
                btns[i].transform.localPosition = new Vector3(pos + i * 145, btns[i].transform.localPosition.y, btns[i].transform.localPosition.z);
                btns[i].panel.spriteName = spriteName_l;
				
				// Price label precedence: cash text first, then money cost, then gold cost, else
				// empty.
				if(_ShopItemDatas[i].cash != null && _ShopItemDatas[i].cash != string.Empty) {
					btns[i].lblPrice.text = _ShopItemDatas[i].cash;
				} else if(_ShopItemDatas[i].cost_money > 0) {
					btns[i].lblPrice.text = UIManager.GetCommaScore(_ShopItemDatas[i].cost_money);
				} else if(_ShopItemDatas[i].cost_gold > 0) {
					btns[i].lblPrice.text = UIManager.GetCommaScore(_ShopItemDatas[i].cost_gold);
				} else {
					btns[i].lblPrice.text = string.Empty;
				}
				
                btns[i].lblNum.text = UIManager.GetCommaScore(_ShopItemDatas[i].quentity);
				
				// Gold and ruby cards use per-slot icons named by position, so slot 0 gets suffix
				// 1. Shoe cards keep their icon.
				if(spriteName_l == "itemCard_ruby03") {
					btns[i].rm.spriteName = string.Format("ruby_{0}", i+1);
					btns[i].lblNum.transform.localScale = new Vector3(45f, 45f, 1f);
					btns[i].lblNum.transform.eulerAngles = new Vector3(0, 0, 0);
				} else if(spriteName_l == "itemCard_gold01") {
					btns[i].rm.spriteName = string.Format("gold_{0}", i+1);
					btns[i].lblNum.transform.localScale = new Vector3(35f, 35f, 4f);
					btns[i].lblNum.transform.eulerAngles = new Vector3(0, 0, 15f);
				}
                
				btns[i].lblInfo.text = string.Format(TextDatas.SHOP_DISCOUNT_CHN_TEXT, _ShopItemDatas[i].info);

                btns[i].index = i;
                btns[i].type = type_p;
				
                // Removing before adding keeps one OnBtnBuyItem handler per button across
                // refreshes.
                UIEventListener.Get(btns[i].gameObject).onClick -= OnBtnBuyItem;
                UIEventListener.Get(btns[i].gameObject).onClick += OnBtnBuyItem;
				
				// The discount panel and info label show only when info is non-empty.
				if(_ShopItemDatas[i].info == string.Empty) {
					btns[i].discountPanel.gameObject.SetActive(false);
					btns[i].lblInfo.gameObject.SetActive(false);
					Debug.Log("false = " + i);
				}else {
					btns[i].discountPanel.gameObject.SetActive(true);
					btns[i].lblInfo.gameObject.SetActive(true);
					Debug.Log("true = " + i);
				}
						
            }
            else
            {
                btns[i].gameObject.SetActive(false);
            }
        }
    }
	
	/// <summary>
	/// Shows only gold items marked gift "Y", spaced 118 apart and centred for 6. Each stays on the
	/// button of its goldPriceMenu index, which OnBtnBuyItem buys.
	/// </summary>
	private void ChangeToGiftShop(string targetId_p, string targetName_p)
    {
		// Stores the recipient, shows the gift title, and hides the balance area, all tabs and the
		// coupon button.
		_targetGiftUserId = targetId_p;
		_targetGiftUserName = targetName_p;
		
		shopPanel_giftTitle.gameObject.SetActive(true);
        shopPanel_hadMoneyGold.gameObject.SetActive(false);
		
        btnGoShoesShop.gameObject.SetActive(false);
        btnGoMoneyShop.gameObject.SetActive(false);
        btnGoGoldShop.gameObject.SetActive(false);
        btnGoGiftShop.gameObject.SetActive(false);
		
		btnCoupon.isEnabled = false;
        btnCoupon.gameObject.SetActive(false);
        
        int pos = 0;
        string spriteName_l = string.Empty;
		
		ShopDatas shopDatas_l = ShopDatas.GetInstance();
		List<ShopItemData> ShopItemGiftDatas_l = new List<ShopItemData>();
		
		for(int i=0; i<shopDatas_l.goldPriceMenu.Length; i++) {
			if(shopDatas_l.goldPriceMenu[i].gift == "Y") {
				ShopItemGiftDatas_l.Add(shopDatas_l.goldPriceMenu[i]);
			}
		}
		
        spriteName_l = "itemCard_ruby01";
        
        pos = -297 + (6 - ShopItemGiftDatas_l.Count) * 59;

        int giftPos_l = 0;
        for(int i=0; i<btns.Length; i++)
        {
            // The button index matches the gold menu index, so only the first btns.Length menu
            // items can appear. giftPos_l counts the buttons already shown and is used to space
            // them.
            if(i < shopDatas_l.goldPriceMenu.Length && shopDatas_l.goldPriceMenu[i].gift == "Y")
            {
                btns[i].gameObject.SetActive(true);
                btns[i].transform.localPosition = new Vector3(pos + giftPos_l++ * 118, btns[i].transform.localPosition.y, btns[i].transform.localPosition.z);
                btns[i].panel.spriteName = spriteName_l;
                
                if(shopDatas_l.goldPriceMenu[i].cash != null && shopDatas_l.goldPriceMenu[i].cash != string.Empty) {
					btns[i].lblPrice.text = shopDatas_l.goldPriceMenu[i].cash;
				} else if(shopDatas_l.goldPriceMenu[i].cost_money > 0) {
					btns[i].lblPrice.text = UIManager.GetCommaScore(shopDatas_l.goldPriceMenu[i].cost_money);
				} else if(shopDatas_l.goldPriceMenu[i].cost_gold > 0) {
					btns[i].lblPrice.text = UIManager.GetCommaScore(shopDatas_l.goldPriceMenu[i].cost_gold);
				} else {
					btns[i].lblPrice.text = string.Empty;
				}
				
                btns[i].lblNum.text = "x" + UIManager.GetCommaScore(shopDatas_l.goldPriceMenu[i].quentity);
                btns[i].lblInfo.text = shopDatas_l.goldPriceMenu[i].info;

                btns[i].index = i;
                btns[i].type = SHOP_TYPE_GOLD;
				
                UIEventListener.Get(btns[i].gameObject).onClick -= OnBtnBuyItem;
                UIEventListener.Get(btns[i].gameObject).onClick += OnBtnBuyItem;
				
				// _shopType is gold when this is reached through OpenPopupShopGiftGold, which
				// gives a price scale of 22.
				if(_shopType == SHOP_TYPE_GOLD) {
					btns[i].lblPrice.transform.localScale = new Vector3(22f, 22f, 1);
				}else {
					btns[i].lblPrice.transform.localScale = new Vector3(28f, 28f, 1);
				}
            }
            else
            {
                btns[i].gameObject.SetActive(false);
            }
        }
    }
		
	void OnClickCoupon(GameObject go)
	{
		// Only sets the coupon flag; OpenPopupShop clears it again.
		_isCouponResume = true;
	}
	
	/// <summary>
	/// Instance wrappers around the static shop openers.
	/// </summary>
	public void OnGoShoesShop()
	{
		OpenPopupShopShoes();
	}
	
	public void OnGoGoldShop()
	{
		OpenPopupShopGold();
	}
	
	public void OnGoMoneyShop()
	{
		OpenPopupShopMoney();
	}
	
	private void OnApplicationPause(bool flag)
	{
	}
	
	/// <summary>
	/// Locks the layer open, shows the exit cover at alpha 0 and starts the fade.
	/// </summary>
	public void StartEndApp()
	{
		isCloseLock = true;
        coverEndApp.transform.localPosition = new Vector3(0, 0, 0);
        _endAppAlpha = 0;
        coverEndApp.gameObject.SetActive(true);
        coverEndApp.color = new Color(1f, 1f, 1f, _endAppAlpha);
        EndAppSequence();
	}
    /// <summary>
    /// Each step sets the cover to black at the current alpha, schedules itself 0.02 s later and
    /// adds 0.1. Once alpha exceeds 1, after about eleven steps, the analytics session is ended and
    /// the application quits.
    /// </summary>
    private void EndAppSequence()
    {
        if (_endAppAlpha > 1f)
        {
			TalkingDataGA.OnEnd();
            Application.Quit();
        }
        else
        {
			coverEndApp.color = new Color(0, 0, 0, _endAppAlpha);
		    Invoke("EndAppSequence", 0.02f);
		    _endAppAlpha += 0.1f;
        }
    }
    
    /// <summary>
    /// Pulses the balance labels. While a changed flag is set, the label shrinks by 1 per frame
    /// from the 30 set in RefreshMyMoneyAndGold down to 23, which takes about eight frames, and
    /// then the flag clears.
    /// </summary>
    void Update ()
    {
    	if(_instance.bChangedMoney) {
    		Vector3 nowScale = lblMyMoney.transform.localScale;
    		if(nowScale.x > 23f) {
    			lblMyMoney.transform.localScale = new Vector3(nowScale.x - 1f, nowScale.y - 1f, 1f);
    		} else {
    			lblMyMoney.transform.localScale = new Vector3(23f, 23f, 1f);
    			_instance.bChangedMoney = false;
    		}
    	}
    	
    	if(_instance.bChangedGold) {
    		Vector3 nowScale = lblMyGold.transform.localScale;
    		if(nowScale.x > 23f) {
    			lblMyGold.transform.localScale = new Vector3(nowScale.x - 1f, nowScale.y - 1f, 1f);
    		} else {
    			lblMyGold.transform.localScale = new Vector3(23f, 23f, 1f);
    			_instance.bChangedGold = false;
    		}
    	}
    }
}
