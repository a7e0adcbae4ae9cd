/*
 * Runs the hybrid screen, where two owned rides are chosen for a hybrid room and the hybrid is
 * started, and it also shows a read-only ride book. Open stores the room code and prices, clears
 * any earlier picks and calls Refresh. Refresh hides every panel and then shows the one for the
 * current page type. The list and book pages start the StartDrawSlots coroutine, which builds a
 * data list and fills a page of slots from _startIndex. SetHybridTarget stores a pick in the slot
 * chosen by _targetSlotNum and returns to the menu. Starting a hybrid runs OnGoHybridization, then
 * HybridizationStart, then HybridizationNow two seconds later, which sends the request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using epinamou;

public class UIPopupHybridization : UIPopupBase
{
    /// <summary>
    /// Page size of the slot list: StartDrawSlots fills this many slots in a 3x3 grid, and the page
    /// buttons move _startIndex by this step.
    /// </summary>
    private const int MAX_NUM = 9;

    public const string TYPE_MENU = "TYPE_MENU";
    public const string TYPE_BOOK = "TYPE_BOOK";
    public const string TYPE_LIST = "TYPE_LIST";
    /// <summary>
    /// Holds one of the TYPE_ constants, and Refresh switches on it; any other value leaves every
    /// panel hidden.
    /// </summary>
    private string _pageType;
    /// <summary>
    /// Room code from Open, sent with both ride codes in HybridizationNow; the book opens with null
    /// here.
    /// </summary>
    private string _targetRoomCode;
    /// <summary>
    /// Each character is one grade matched on its own, so "AC" accepts grade A or grade C; "ALL"
    /// selects the unfiltered book listing.
    /// </summary>
    private string _listGrade;

    /// <summary>
    /// Index into the built list of the entry shown in the first slot; always a multiple of
    /// MAX_NUM.
    /// </summary>
    private int _startIndex = 0;

    /// <summary>
    /// Ride codes picked for the two targets; null means no pick yet.
    /// </summary>
    private string _targetCode0;
    private string _targetCode1;

    /// <summary>
    /// Grade of each pick, read from gradeDic; the first pick's grade sets which grade the second
    /// list offers.
    /// </summary>
    private string _targetGrade0;
    private string _targetGrade1;

    /// <summary>
    /// Which target (0 or 1) the next SetHybridTarget call fills and which grade filter
    /// StartDrawSlots uses; set by the two select buttons.
    /// </summary>
    private int _targetSlotNum = 0;

    /// <summary>
    /// Gold price is checked before money price everywhere; when both are 0 the hybrid is free and
    /// uses the plain start button.
    /// </summary>
    private int _hybridPriceMoney = 0;
    private int _hybridPriceGold = 0;

    /// <summary>
    /// Pool of list slots: entry 0 must be assigned, because empty entries are cloned from it on
    /// first draw.
    /// </summary>
    public HybridizationSlot[] slots = new HybridizationSlot[MAX_NUM];

    public GameObject pnlMenu;
    public GameObject pnlList;
    public GameObject pnlBook;
    public GameObject pnlClickMask;
    public GameObject pnlSelectRide;
    public GameObject pnlGoldPerHybrid;
    public GameObject pnlMoneyPerHybrid;

    public UIButton btnGoSelectTarget0;
    public UIButton btnGoSelectTarget1;
    public UIButton btnCloseSub;
    public UIButton btnGoHybridization;
    public UIButton btnGoHybridizationPrimium;
    public UIButton btnGoHybridizationPlace;
    public UIButton btnPagePrev;
    public UIButton btnPageNext;

    public UISprite pnlSelectButtonBack0;
    public UISprite pnlSelectButtonBack1;

    public UILabel lblGoldPerHybrid;
    public UILabel lblMoneyPerHybrid;

    public HybridizationSlot targetHybridSlot0;
    public HybridizationSlot targetHybridSlot1;

    public ParticleSystem effHeart0;
    public ParticleSystem effHeart1;

    public UIPopupHybridization_DetailInfo popupDetailInfo;

    /// <summary>
    /// Each handler is removed before it is added, so running this again cannot register a click
    /// twice. The premium button shares OnGoHybridization, which picks its path from the prices.
    /// </summary>
    private void Start()
    {
        UIEventListener.Get(btnGoSelectTarget0.gameObject).onClick -= OnGoSelectTarget0;
        UIEventListener.Get(btnGoSelectTarget0.gameObject).onClick += OnGoSelectTarget0;

        UIEventListener.Get(btnGoSelectTarget1.gameObject).onClick -= OnGoSelectTarget1;
        UIEventListener.Get(btnGoSelectTarget1.gameObject).onClick += OnGoSelectTarget1;

        UIEventListener.Get(btnCloseSub.gameObject).onClick -= OnCloseSub;
        UIEventListener.Get(btnCloseSub.gameObject).onClick += OnCloseSub;

        UIEventListener.Get(btnGoHybridization.gameObject).onClick -= OnGoHybridization;
        UIEventListener.Get(btnGoHybridization.gameObject).onClick += OnGoHybridization;

        UIEventListener.Get(btnGoHybridizationPrimium.gameObject).onClick -= OnGoHybridization;
        UIEventListener.Get(btnGoHybridizationPrimium.gameObject).onClick += OnGoHybridization;

        UIEventListener.Get(btnGoHybridizationPlace.gameObject).onClick -= OnGoHybridizationPlace;
        UIEventListener.Get(btnGoHybridizationPlace.gameObject).onClick += OnGoHybridizationPlace;

        UIEventListener.Get(btnPagePrev.gameObject).onClick -= OnPagePrev;
        UIEventListener.Get(btnPagePrev.gameObject).onClick += OnPagePrev;

        UIEventListener.Get(btnPageNext.gameObject).onClick -= OnPageNext;
        UIEventListener.Get(btnPageNext.gameObject).onClick += OnPageNext;
    }

    /// <summary>
    /// Entry point: for example the place popup calls Open(null, TYPE_BOOK, 0, 0) for the book.
    /// State is reset after the popup is shown so a reopened screen starts on the first page with
    /// no picks.
    /// </summary>
    public void Open(string targetCode_p, string pageType_p, int hybridPriceGold_p, int hybridPriceMoney_p)
    {
        _targetRoomCode = targetCode_p;
        _pageType = pageType_p;
        _hybridPriceGold = hybridPriceGold_p;
        _hybridPriceMoney = hybridPriceMoney_p;

        UIManager.GetInstance().CloseAllPopups();
        Open();

        gameObject.SetActive(true);

        _startIndex = 0;
        _targetCode0 = null;
        _targetCode1 = null;
        _targetGrade0 = null;
        _targetGrade1 = null;

        popupDetailInfo.gameObject.SetActive(false);

        Refresh(_pageType);
    }

    /// <summary>
    /// code_p must be a key of gradeDic, since it is read with the indexer; the method always ends
    /// on the menu page.
    /// </summary>
    public void SetHybridTarget(string code_p)
    {
        if(_targetSlotNum == 0)
        {
            _targetCode0 = code_p;

            // A new first pick of a different grade clears the second pick, because the second
            // list's grade depends on the first. Example: first pick A with a B partner, then a C
            // ride is picked first: the partner is cleared; a new A ride keeps it.
            if(_targetGrade0 != PlayerInfo.GetInstance().gradeDic[code_p])
            {
                _targetCode1 = null;
                _targetGrade1 = null;
            }

            _targetGrade0 = PlayerInfo.GetInstance().gradeDic[code_p];
        }
        else if(_targetSlotNum == 1)
        {
            _targetCode1 = code_p;

            _targetGrade1 = PlayerInfo.GetInstance().gradeDic[code_p];
        }

        Refresh(TYPE_MENU);
    }

    public void Refresh()
    {
        Refresh(_pageType);
    }

    /// <summary>
    /// Frees unused resources, hides every panel, then enables only those of the requested page.
    /// </summary>
    public void Refresh(string type_p)
    {
        ResourceManager.RemoveUnusedResouces();

        _pageType = type_p;

        pnlMenu.gameObject.SetActive(false);
        pnlList.gameObject.SetActive(false);
        pnlBook.gameObject.SetActive(false);
        btnCloseSub.gameObject.SetActive(false);
        btnCloseCancel.gameObject.SetActive(false);

        targetHybridSlot0.gameObject.SetActive(false);
        targetHybridSlot1.gameObject.SetActive(false);

        pnlClickMask.gameObject.SetActive(false);

        pnlSelectRide.gameObject.SetActive(false);

        pnlGoldPerHybrid.gameObject.SetActive(false);
        pnlMoneyPerHybrid.gameObject.SetActive(false);

        switch(_pageType)
        {
            case UIPopupHybridization.TYPE_MENU:
                {
                    pnlMenu.gameObject.SetActive(true);
                    btnCloseSub.gameObject.SetActive(true);

                    btnGoHybridization.gameObject.SetActive(false);
                    btnGoHybridizationPrimium.gameObject.SetActive(false);

                    // Each target shows the picked ride with its current evolution and level, or
                    // the empty select background when nothing is picked.
                    if(!string.IsNullOrEmpty(_targetCode0))
                    {
                        targetHybridSlot0.gameObject.SetActive(true);
                        targetHybridSlot0.SetData(_targetCode0, PlayerInfo.GetInstance().GetEvolutionVehicleLevel(_targetCode0), PlayerInfo.GetInstance().GetVehicleLevel(_targetCode0));
                        pnlSelectButtonBack0.gameObject.SetActive(false);
                    }
                    else
                    {
                        pnlSelectButtonBack0.gameObject.SetActive(true);
                    }

                    if(!string.IsNullOrEmpty(_targetCode1))
                    {
                        targetHybridSlot1.gameObject.SetActive(true);
                        targetHybridSlot1.SetData(_targetCode1, PlayerInfo.GetInstance().GetEvolutionVehicleLevel(_targetCode1), PlayerInfo.GetInstance().GetVehicleLevel(_targetCode1));
                        pnlSelectButtonBack1.gameObject.SetActive(false);
                    }
                    else
                    {
                        pnlSelectButtonBack1.gameObject.SetActive(true);

                        // The second select button works only once a first ride is picked, because
                        // the second list's grade comes from _targetGrade0.
                        if(!string.IsNullOrEmpty(_targetCode0))
                        {
                            btnGoSelectTarget1.isEnabled = true;
                        }
                        else
                        {
                            btnGoSelectTarget1.isEnabled = false;
                        }
                    }

                    // Only one start button is shown: the premium one with the gold or the money
                    // price label, or the plain one when both prices are 0.
                    if(_hybridPriceGold > 0)
                    {
                        btnGoHybridizationPrimium.gameObject.SetActive(true);
                        pnlGoldPerHybrid.gameObject.SetActive(true);
                        lblGoldPerHybrid.text = _hybridPriceGold.ToString();
                    }
                    else if(_hybridPriceMoney > 0)
                    {
                        btnGoHybridizationPrimium.gameObject.SetActive(true);
                        pnlMoneyPerHybrid.gameObject.SetActive(true);
                        lblMoneyPerHybrid.text = _hybridPriceMoney.ToString();
                    }
                    else
                    {
                        btnGoHybridization.gameObject.SetActive(true);
                    }

                    // Starting needs both picks; both buttons are set, though only the visible one
                    // matters.
                    if(!string.IsNullOrEmpty(_targetCode0) && !string.IsNullOrEmpty(_targetCode1))
                    {
                        btnGoHybridization.isEnabled = true;
                        btnGoHybridizationPrimium.isEnabled = true;
                    }
                    else
                    {
                        btnGoHybridization.isEnabled = false;
                        btnGoHybridizationPrimium.isEnabled = false;
                    }
                }
                break;
            // The book shows the list under the book panel and uses the cancel button instead of
            // the sub close button.
            case UIPopupHybridization.TYPE_BOOK:
                {
                    pnlBook.gameObject.SetActive(true);
                    pnlList.gameObject.SetActive(true);
                    btnCloseCancel.gameObject.SetActive(true);
                    btnCloseSub.gameObject.SetActive(false);

                    // Slots are drawn in a coroutine because missing slots are cloned with a short
                    // wait between clones.
                    StartCoroutine(StartDrawSlots());
                }
                break;
            case UIPopupHybridization.TYPE_LIST:
                {
                    pnlList.gameObject.SetActive(true);
                    btnCloseSub.gameObject.SetActive(true);

                    StartCoroutine(StartDrawSlots());
                }
                break;
        }
    }

    /// <summary>
    /// Builds the entries for the current mode, then fills the page of slots from _startIndex; the
    /// page buttons stay hidden until the end of the draw.
    /// </summary>
    private IEnumerator StartDrawSlots()
    {
        PlayerInfo pi = PlayerInfo.GetInstance();
        ShopDatas sd = ShopDatas.GetInstance();

        List<HybridizationSlotListData> list = new List<HybridizationSlotListData>();

        btnPagePrev.gameObject.SetActive(false);
        btnPageNext.gameObject.SetActive(false);

        // Choice of filter: book gives "ALL"; the list for target 0 gives "AC"; for target 1 it
        // gives "B" after an A first pick or "D" after a C first pick. For any other first grade
        // _listGrade keeps its previous value.
        if(_pageType == UIPopupHybridization.TYPE_BOOK)
        {
            _listGrade = "ALL";
        }
        else
        {
            pnlSelectRide.gameObject.SetActive(true);

            if(_targetSlotNum == 0)
            {
                _listGrade = "AC";
            }
            else if(_targetSlotNum == 1)
            {
                if(_targetGrade0 == "A")
                {
                    _listGrade = "B";
                }
                else if(_targetGrade0 == "C")
                {
                    _listGrade = "D";
                }
            }
        }

        // Book mode lists every vehicle of the shop data, locked ones with all levels set to -1,
        // then the fixed item codes.
        if(_listGrade == "ALL")
        {
            for(int i = 0; i < sd.vehicleList.Length; i++)
            {
                string key = sd.vehicleList[i];

                HybridizationSlotListData hsld = new HybridizationSlotListData();
                hsld.code = key;

                if(pi.unlockVehicleDic.ContainsKey(key))
                {
                    hsld.level = pi.GetVehicleLevel(key);
                    hsld.decolevel = pi.GetDecoVehicleLevel(key);
                    hsld.evollevel = pi.GetEvolutionVehicleLevel(key);
                }
                else
                {
                    hsld.level = -1;
                    hsld.decolevel = -1;
                    hsld.evollevel = -1;
                }

                list.Add(hsld);
            }

            // Item entries come after all vehicles; itemNum stays 0 when the local user has no
            // such item.
            string[] tmpList = { "RE01", "RE02", "RE03", "RE05", "RE06", "RE07", "RE08", "RE09", "RE10", "RE11", "RE12", "RE13", "RE14", "RE15", "RE16", "RE17", "RE18", "RE19" };

            for(int i = 0; i < tmpList.Length; i++)
            {
                HybridizationSlotListData hsld = new HybridizationSlotListData();
                hsld.itemCode = tmpList[i];

                if(epi.GAME_DATA.localUser.items.ContainsKey(tmpList[i]))
                {
                    hsld.itemNum = epi.GAME_DATA.localUser.items[tmpList[i]];
                }

                list.Add(hsld);
            }
        }
        else
        {
            // Filtered lists take only unlocked vehicles whose grade equals any character of
            // _listGrade, and never "RIDE4". Example: _listGrade "AC" and a grade "C" vehicle
            // matches at j = 1 and is added.
            for(int i = 0; i < sd.vehicleList.Length; i++)
            {
                string key = sd.vehicleList[i];

                if(pi.unlockVehicleDic.ContainsKey(key))
                {
                    bool isAdd = false;

                    if(key != "RIDE4")
                    {
                        for(int j = 0; j < _listGrade.Length; j++)
                        {
                            string grade = _listGrade.Substring(j, 1);

                            if(pi.gradeDic[key] == grade)
                            {
                                isAdd = true;
                            }
                        }
                    }

                    if(isAdd)
                    {
                        HybridizationSlotListData hsld = new HybridizationSlotListData();
                        hsld.code = key;
                        hsld.level = pi.GetVehicleLevel(key);
                        hsld.decolevel = pi.GetDecoVehicleLevel(key);
                        hsld.evollevel = pi.GetEvolutionVehicleLevel(key);
                        list.Add(hsld);
                    }
                }
            }
        }

        // Missing slots are cloned from slots[0] under the same parent, waiting 0.02 seconds
        // before each clone, so the first draw spreads over several frames.
        for(int i = 0; i < slots.Length; i++)
        {
            if(slots[i] == null)
            {
                yield return new WaitForSeconds(0.02f);
                slots[i] = Instantiate(slots[0]) as HybridizationSlot;
                slots[i].gameObject.transform.parent = slots[0].gameObject.transform.parent;
            }

            // Three columns: x = -231 + 180*(i%3), y = 275 - 120*(i/3); for example slot 4 goes to
            // (-51, 155) and slot 8 to (129, 35).
            slots[i].gameObject.transform.localPosition = new Vector3(-231 + (180 * (i % 3)), 275 - (120 * (i / 3)), 0);
            slots[i].gameObject.SetActive(false);
            slots[i].SetFPS(17);

            // Example: on the second page _startIndex is 9, so slot 0 shows list[9]; slots past
            // the end of the list stay hidden.
            int data_i = i + _startIndex;

            if(data_i < list.Count)
            {
                slots[i].gameObject.SetActive(true);
                slots[i].SetPreLoadRide();

                // Item entries carry an itemCode; vehicle entries leave it empty and use code with
                // their levels.
                if(!string.IsNullOrEmpty(list[data_i].itemCode))
                {
                    slots[i].SetItem(list[data_i].itemCode, list[data_i].itemNum);
                }
                else
                {
                    slots[i].SetData(list[data_i].code, list[data_i].evollevel, list[data_i].level);
                }

                // The click behaviour of a slot depends on whether it is shown in the book or in a
                // room's pick list.
                if(_pageType == UIPopupHybridization.TYPE_BOOK)
                {
                    slots[i].SetButtonClickable_Book();
                }
                else
                {
                    slots[i].SetButtonClickable_Room();
                }
            }
            else
            {
                slots[i].gameObject.SetActive(false);
            }
        }

        // An empty list opens a notice naming the wanted grades, joined by commas. Book mode
        // always has the item entries, so only the filtered lists reach this.
        if(list.Count == 0)
        {
            string tmpTargetNames = string.Empty;

            for(int i = 0; i < _listGrade.Length; i++)
            {
                if(i > 0)
                {
                    tmpTargetNames += ",";
                }

                tmpTargetNames += TextDatas.GetInstance().GRADES[_listGrade.Substring(i, 1)];
            }

            UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.HYBRID_NOT_ENOUGH_RIDE, tmpTargetNames), "ok");
        }

        // Prev shows past the first page; Next shows while entries remain past this page. Example:
        // 20 entries with _startIndex 9 gives 18 < 20, so Next shows; with 18, 27 >= 20 hides it.
        if(_startIndex == 0)
        {
            btnPagePrev.gameObject.SetActive(false);
        }
        else
        {
            btnPagePrev.gameObject.SetActive(true);
        }

        if(_startIndex + MAX_NUM >= list.Count)
        {
            btnPageNext.gameObject.SetActive(false);
        }
        else
        {
            btnPageNext.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Closing frees unused resources, as each Refresh does.
    /// </summary>
    public override void CloseEvent()
    {
        ResourceManager.RemoveUnusedResouces();
    }

    /// <summary>
    /// Picking a target always restarts the list at its first page.
    /// </summary>
    private void OnGoSelectTarget0(GameObject go)
    {
        _targetSlotNum = 0;
        _startIndex = 0;
        Refresh(TYPE_LIST);
    }

    private void OnGoSelectTarget1(GameObject go)
    {
        _targetSlotNum = 1;
        _startIndex = 0;
        Refresh(TYPE_LIST);
    }

    /// <summary>
    /// From the list it goes back to the menu; from the book or the menu it closes and reopens the
    /// place popup.
    /// </summary>
    private void OnCloseSub(GameObject go)
    {
        if(_pageType == TYPE_LIST)
        {
            Refresh(TYPE_MENU);
        }
        else if(_pageType == TYPE_BOOK)
        {
            Close();
            UIManager.GetInstance().popupHybridizationPlace.Open();
        }
        else
        {
            Close();
            UIManager.GetInstance().popupHybridizationPlace.Open();
        }
    }

    /// <summary>
    /// Gold price wins over money price. Without enough gold a buy-gold prompt opens instead of the
    /// hybrid; with enough, a confirm popup calls HybridizationStart on ok. Money works the same
    /// way with the money shop prompt. Gold and money are cast to int before the comparison.
    /// </summary>
    private void OnGoHybridization(GameObject go)
    {
        if(_hybridPriceGold > 0)
        {
            int hasCash = (int)PlayerInfo.GetInstance().gold;
            int needCash = _hybridPriceGold;

            if(hasCash < needCash)
            {
                UISystemPopup.GetInstance().sendBuyNotEnoughGold(needCash);
                UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().sendBuyMoney, false, 3, 0f, 0);
            }
            else
            {
                UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_HYBRID_USE_PRIMIUM_GOLD, needCash), "ok_cancel", HybridizationStart);
            }
        }
        else if(_hybridPriceMoney > 0)
        {
            int hasCash = (int)PlayerInfo.GetInstance().money;
            int needCash = _hybridPriceMoney;

            if(hasCash < needCash)
            {
                UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE,
                                        string.Format(TextDatas.POPUP_BUY_MONEY_CONFORM_CONTENT, needCash), "ok_cancel",
                                        UISystemPopup.OpenPopupShopMoney, false, 3, 0f, 0);
            }
            else
            {
                UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_HYBRID_USE_PRIMIUM_MONEY, needCash), "ok_cancel", HybridizationStart);
            }
        }
        else
        {
            // A free hybrid starts at once, with no confirm popup.
            HybridizationStart();
        }
    }

    /// <summary>
    /// Blocks input with the click mask, plays both heart effects and a sound, hides the start
    /// buttons and price labels, then calls HybridizationNow after 2 seconds. Invoke finds the
    /// method by its name string, so renaming HybridizationNow breaks the call.
    /// </summary>
    private void HybridizationStart()
    {
        pnlClickMask.gameObject.SetActive(true);
        effHeart0.Play();
        effHeart1.Play();
        SoundManager.GetInstance().summon2.PlaySound();

        btnGoHybridization.gameObject.SetActive(false);
        btnGoHybridizationPrimium.gameObject.SetActive(false);

        pnlGoldPerHybrid.gameObject.SetActive(false);
        pnlMoneyPerHybrid.gameObject.SetActive(false);
        Invoke("HybridizationNow", 2);
    }

    /// <summary>
    /// The mask is removed first so input comes back even when no request is sent. If the popup
    /// stopped being active during the delay, nothing is sent.
    /// </summary>
    private void HybridizationNow()
    {
        pnlClickMask.gameObject.SetActive(false);

        if(this.gameObject.activeInHierarchy == false)
        {
            return;
        }

        NetworkManager.GetInstance().SendStartHybridRoom(_targetRoomCode, _targetCode0, _targetCode1);
    }

    private void OnGoHybridizationPlace(GameObject go)
    {
        UIManager.GetInstance().popupHybridizationPlace.Open();
    }

    /// <summary>
    /// Moves one page back and redraws the current page type; the button only shows while
    /// _startIndex &gt; 0.
    /// </summary>
    private void OnPagePrev(GameObject GoogleOrder)
    {
        _startIndex -= MAX_NUM;

        Refresh(_pageType);
    }
    /// <summary>
    /// Moves one page forward; the button only shows while entries remain past the current page.
    /// </summary>
    private void OnPageNext(GameObject GoogleOrder)
    {
        _startIndex += MAX_NUM;

        Refresh(_pageType);
    }
}

/// <summary>
/// One list entry: either a vehicle (code and levels, all -1 when locked) or an item (itemCode and
/// itemNum); grade is never set in this code.
/// </summary>
class HybridizationSlotListData
{
    public string grade;
    public string code;

    public int level;
    public int decolevel;
    public int evollevel;

    public string itemCode;
    public int itemNum;
}
