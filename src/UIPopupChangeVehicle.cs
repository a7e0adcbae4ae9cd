/*
 * Lists vehicles three per page and keeps each slot's trial-time label ticking. Vehicles are taken
 * from the shop catalogue in catalogue order when they have a price or are already unlocked. Open
 * starts a once-a-second TimeL repeat, closes other popups, resets to page one and fills the
 * slots; TimeL cancels its own repeat once the object is inactive. A purchase through OnBuyVehicle
 * sets unlockingCode, so the next parameterless RefreshMyVehicle plays the unlock animation on
 * that vehicle's slot and then clears the code. Paging moves _startIndex by _slotNum and then
 * refreshes slots and timers together.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopupChangeVehicle : UIPopupBase
{
    public UIMoneyViewer viewerMoney;
    public UIMoneyViewer viewerGold;
    public UIButton btnGetOff;
    public UIButton btnGoHybrid;
    public UISprite pnlSelect;
    public UILabel lblIntroduce;
    public VehicleSlot[] vehicleSlots;
    public UIButton btnPrev;
    public UIButton btnNext;
    private string _selectVehicleType;
    private List<string> _list;
    /// <summary>
    /// Codes shown in the current page's slots; an empty string marks a slot past the end of the
    /// list.
    /// </summary>
    private string[] vehicleCodes = new string[3] { string.Empty, string.Empty, string.Empty };
    private int _startIndex;
    /// <summary>
    /// Page size; it must not exceed vehicleCodes' length, since the fill loop writes indexes 0 to
    /// _slotNum-1 into that array.
    /// </summary>
    private int _slotNum = 3;
    /// <summary>
    /// Code of a vehicle just bought; the parameterless RefreshMyVehicle consumes it and then
    /// clears it.
    /// </summary>
    public string unlockingCode;

    #region 逻辑

    void Start()
    {
        btnGetOff.gameObject.SetActive(false);
        UIEventListener.Get(btnPrev.gameObject).onClick -= OnBtnPrevPage;
        UIEventListener.Get(btnPrev.gameObject).onClick += OnBtnPrevPage;
        UIEventListener.Get(btnNext.gameObject).onClick -= OnBtnNextPage;
        UIEventListener.Get(btnNext.gameObject).onClick += OnBtnNextPage;
        UIEventListener.Get(btnGoHybrid.gameObject).onClick -= OnGoHybrid;
        UIEventListener.Get(btnGoHybrid.gameObject).onClick += OnGoHybrid;
    }
    
    void TimeL()
    {
        for (int i = 0; i < vehicleSlots.Length; i++)
        {
            // TimeLeft_vehicle returns either a time text or one of the two markers tested below;
            // either marker hides the slot's trial timer.
            string time_l = TryOut.GetInstance().TimeLeft_vehicle(vehicleSlots[i].code);

            if(time_l == "Error:None" || time_l == "TimeOut")
            {
                vehicleSlots[i].lab_Time.text = string.Empty;
                vehicleSlots[i].time_s.SetActive(false);
            }
            else
            {
                vehicleSlots[i].time_s.SetActive(true);
                vehicleSlots[i].lab_Time.text = "试用时间" + time_l;
            }
        }

        // This is checked after the labels are updated, so a tick that runs while the popup is
        // hidden still updates the labels once before the repeat is cancelled.
        if (!gameObject.activeSelf)
        {
            CancelInvoke("TimeL");
        }
    }

    public void Open()
    {
        InvokeRepeating("TimeL", 0, 1);
        UIManager.GetInstance().CloseAllPopups();
        base.Open();
        gameObject.SetActive(true);
        // Cleared here; RefreshMyVehicle then refills them for page one.
        vehicleCodes[0] = null;
        vehicleCodes[1] = null;
        vehicleCodes[2] = null;
        _startIndex = 0;
        lblIntroduce.text = TextDatas.POPUP_EVOLUTION_INTRODUCE;
        RefreshMyMoneyAndGold();
        RefreshMyVehicle();
        _selectVehicleType = PlayerInfo.GetInstance().vehicle;
    }
    
    public override void CloseEvent()
    {
        ResourceManager.RemoveUnusedResouces();
    }

    public void RefreshMyVehicle()
    {
        RefreshMyVehicle(unlockingCode);
        unlockingCode = null;
    }

    public void RefreshMyVehicle(string unlockAnimationCode_p)
    {
        // Returns without changes while hidden, so a list changed elsewhere is rebuilt only on the
        // next Open.
        if (!gameObject.activeSelf) { return; }
        ShopDatas shopDatas = ShopDatas.GetInstance();
        // Rebuilt on every refresh so newly unlocked vehicles appear; a vehicle with no shop price
        // is listed only once the player owns it.
        _list = new List<string>();
        for (int i = 0; i < shopDatas.vehicleList.Length; i++)
        {
            string vehiclecode = shopDatas.vehicleList[i];
            bool isInShop = shopDatas.vehiclePrices.ContainsKey(vehiclecode);
            bool isUnlocked = PlayerInfo.GetInstance().unlockVehicleDic.ContainsKey(vehiclecode);
            if (isInShop || isUnlocked)
            {
                _list.Add(vehiclecode);
            }
        }
        if (_startIndex == 0)
        {
            btnPrev.isEnabled = false;
            btnPrev.gameObject.SetActive(false);
        }
        else
        {
            btnPrev.isEnabled = true;
            btnPrev.gameObject.SetActive(true);
        }
        // Example: with 7 listed vehicles, pages start at 0, 3 and 6; at 6, 6+3 >= 7 hides Next,
        // and the page shows one vehicle and two empty slots.
        if (_startIndex + _slotNum >= _list.Count)
        {
            btnNext.isEnabled = false;
            btnNext.gameObject.SetActive(false);
        }
        else
        {
            btnNext.isEnabled = true;
            btnNext.gameObject.SetActive(true);
        }
        for (int i = _startIndex, j = 0; i < _startIndex + _slotNum; i++, j++)
        {
            if (i >= _list.Count)
            {
                vehicleCodes[j] = string.Empty;
            }
            else
            {
                vehicleCodes[j] = _list[i];
            }
        }
        for (int i = 0; i < vehicleSlots.Length; i++)
        {
            // Slot i shows vehicleCodes[i]; only the slot whose code equals the given animation
            // code gets true, and a null or empty code never matches.
            if (!string.IsNullOrEmpty(unlockAnimationCode_p) && unlockAnimationCode_p == vehicleCodes[i])
            {
                vehicleSlots[i].SetData(vehicleCodes[i], true);
            }
            
            else
            {
                vehicleSlots[i].SetData(vehicleCodes[i], false);
            }
        }
    }

    public void RefreshMyMoneyAndGold()
    {
        viewerMoney.RefreshValues();
        viewerGold.RefreshValues();
    }

    private void OnBtnBuyGold(GameObject go)
    {
        UISystemPopup.OpenPopupShopGold();
    }

    /// <summary>
    /// 买载具
    /// </summary>
    /// <param name="code_p">购买载具的code</param>
    public bool OnBuyVehicle(string code_p)
    {
        // Set before the price check so a following refresh can animate the new vehicle; the
        // failure path clears it again.
        unlockingCode = code_p;
        // The gold balance is truncated to int before it is compared with the price.
        int gold = (int)PlayerInfo.GetInstance().gold;
        int buyItemPrice = ShopDatas.GetInstance().GetVehiclePrice(code_p).gold;
        string code = code_p;
        if (gold >= buyItemPrice)
        {
            TDGAItem.OnPurchase(unlockingCode, 1, buyItemPrice);
            PlayerInfo.GetInstance().UnlockVehicle(code);
            PlayerInfo.GetInstance().SelectVehicle(code);
            // Called through UIManager's instance rather than this, so it refreshes the popup the
            // manager holds.
            UIManager.GetInstance().popupChangeVehicle.RefreshSelect();

            PlayerInfo.GetInstance().SaveLocalDatas();
            UIManager.GetInstance().RefreshMainMenu(true);
            UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
            // Hybridization views are refreshed only while they are active in the hierarchy, and
            // the detail view only inside an active hybridization popup.
            if (UIManager.GetInstance().popupHybridization.gameObject.activeInHierarchy)
            {
                UIManager.GetInstance().popupHybridization.Refresh();
                if (UIManager.GetInstance().popupHybridization.popupDetailInfo.gameObject.activeInHierarchy)
                {
                    UIManager.GetInstance().popupHybridization.popupDetailInfo.Refresh();
                }
            }
			UIManager.GetInstance().uiMainShopPanel.RefreshMyLevel();
            // Buying this code also sets the isFirstBuyBigGift flag and hides a main-menu button
            // through ShowShouchonglibaoBtn(false).
            if (code == "RIDE3")
            {
                PlayerPrefs.SetInt("isFirstBuyBigGift", 1);
                UIManager.GetInstance().ShowShouchonglibaoBtn(false);
            }
            return true;
        }
        // Not enough gold: nothing is unlocked or saved; an OK/cancel popup opens whose close
        // callback is sendBuyMoney.
        UIManager.GetInstance().popupChangeVehicle.unlockingCode = null;
        UISystemPopup.GetInstance().sendBuyNotEnoughGold(buyItemPrice);
        UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.GetInstance().sendBuyMoney), false, 3, 0f, 0);
        return false;
    }

    public void RefreshSelect()
    {
        for (int i = 0; i < vehicleSlots.Length; i++)
        {
            vehicleSlots[i].RefreshSelect();
        }
    }

    private void OnBtnPrevPage(GameObject go)
    {
        // Refuses to go below zero, so Prev on page one does nothing.
        if (_startIndex - _slotNum >= 0)
        {
            _startIndex -= _slotNum;
            RefreshMyVehicle();
            TimeL();
        }
    }

    private void OnBtnNextPage(GameObject go)
    {
        // There is no upper bound here; RefreshMyVehicle hides Next on the last page, and slots
        // past the list's end get empty codes.
        _startIndex += _slotNum;
        RefreshMyVehicle();
        TimeL();
    }

    private void OnGoHybrid(GameObject go)
    {
        UIManager.GetInstance().popupHybridizationPlace.Open();
    }

    private void OnBtnGetOff(GameObject go)
    {
        // Clears the local selection as well as PlayerInfo's, then saves and refreshes the same
        // views a purchase does.
        _selectVehicleType = string.Empty;
        PlayerInfo.GetInstance().SelectVehicleNone();
        RefreshSelect();
        PlayerInfo.GetInstance().SaveLocalDatas();
        UIManager.GetInstance().RefreshMainMenu(true);
        UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
    }

    #endregion
}
