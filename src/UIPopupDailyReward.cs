/*
 * Runs a seven-day sign-in reward. Open shows the popup only when today's date, as a yyyyMMdd
 * number, is later than the last signed date, and it marks the earlier days of the current streak
 * as signed. Clicking close is the sign-in itself: it saves today's date and the advanced streak,
 * grants the day's reward from either the first-cycle table or the later table, saves player data,
 * and calls Close after 1.5 seconds. Close refreshes shop and menu views and opens one follow-up:
 * the new-feature popup on first play, the won pet on day 4 of the first cycle, or otherwise the
 * task list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 每日签到
/// </summary>

public class UIPopupDailyReward : MonoBehaviour
 {
     public UIMainShopManager uiMainShopManager;

     public UIPopupChangePet popupChangePet;

    public UIPanel blackCover;
    
    public UIButton btnClose;

    /// <summary>
    /// Indexed 0 to 6 by day; day entries show unsigned days and daySign entries show signed ones,
    /// so both lists need seven panels.
    /// </summary>
    public List<UIPanel> day;

    public List<UIPanel> daySign;

    /// <summary>
    /// Set by Open and cleared by the first close click, so further clicks before Close runs grant
    /// nothing.
    /// </summary>
    bool todayCanSign;

    /// <summary>
    /// Day of the cycle being signed, 1 to 7.
    /// </summary>
    int signNowDay;

    /// <summary>
    /// Pet granted on day 4, or null; Close uses it to choose between the pet view and the task
    /// list.
    /// </summary>
    string _petCode;



     /// <summary>
     /// 当天是否可以签到
     /// </summary>
     /// <returns></returns>
     bool CanTodaySign()
     {
         string todayDate = GetTodayStr();
         int todayDateInt = 0;
         // A failed parse leaves todayDateInt at 0, which is not greater than any non-negative
         // stored date, so signing is refused.
         Int32.TryParse(todayDate, out todayDateInt );

         // yyyyMMdd numbers grow with the date, across month and year ends too, so a plain integer
         // comparison works; an unset key reads as 0 and allows the first sign-in.
         if (PlayerPrefs.GetInt("LoadSignedDay") < todayDateInt)
         {
             return true;
         }
         return false;
     }


    #region 逻辑

        

    /// <summary>
    /// 打开
    /// </summary>
    /// 
    public void Open()
    {
        // Reset so that a pet from an earlier sign-in is not shown again.
        _petCode = null;
        todayCanSign = CanTodaySign();
        // If today is already signed, nothing is shown and no handler is bound.
        if (todayCanSign == true)
        {
            gameObject.SetActive(true);
            blackCover.gameObject.SetActive(true);
            // The stored streak counts completed days, 0 to 6, so adding 1 gives the day about to
            // be signed, 1 to 7.
            signNowDay = PlayerPrefs.GetInt("ContinuousSignedDays") + 1;

            // Example: a stored streak of 2 gives signNowDay 3; indexes 0 and 1 show as signed and
            // 2 to 6 as still open.
            for(int i =0;i < 7;i ++)
            {
                if (i < signNowDay - 1)
                {
                    day[i].gameObject.SetActive(false);
                    daySign[i].gameObject.SetActive(true);
                }
                else
                {
                    day[i].gameObject.SetActive(true);
                    daySign[i].gameObject.SetActive(false);
                }
            }

            // 事件绑定
            UIEventListener.Get(btnClose.gameObject).onClick -= OnClickClose;
            UIEventListener.Get(btnClose.gameObject).onClick += OnClickClose;
        }
    }

    /// <summary>
    /// 按下关闭
    /// </summary>
    /// <param name="go"></param>
    public void OnClickClose(GameObject go)
    {
        if (todayCanSign == true)
        {

            //频率限制
            todayCanSign = false;
            // The date and streak are stored before the reward is granted.
            SaveDate();
            // signNowDay-1 is today's panel index.
            day[signNowDay-1].gameObject.SetActive(false);
            daySign[signNowDay-1].gameObject.SetActive(true);

            // The first cycle uses a richer table, with a pet on day 4 and a vehicle on day 7; day
            // 7 sets NotFirst7Days, so later cycles use the plain table below.
            if (PlayerPrefs.GetInt("NotFirst7Days") == 0 || !PlayerPrefs.HasKey("NotFirst7Days"))
            {
                switch(signNowDay)
                {
                    case 1:
                        PlayerInfo.GetInstance().money += 1288;
                        break;
                    case 2:
                        PlayerInfo.GetInstance().gold += 20;
                        break;
                    case 3:
                        PlayerInfo.GetInstance().money += 3888;
                        break;
                    case 4:
                        bool success = false;
                        List<string> unlockPetList = new List<string>();
                        // Collects pets not yet unlocked from the third group of the shop's pet
                        // list, whose codes are separated by '|'.
                        string[] strPetCodeArr = ShopDatas.GetInstance().strPetList[2].Split('|');
                        for (int i = 0; i < strPetCodeArr.Length; i++)
                        {
                            if (!PlayerInfo.GetInstance().IsPetUnlock(strPetCodeArr[i]))
                            {
                                unlockPetList.Add(strPetCodeArr[i]);
                            }
                        }
                        int rand = UnityEngine.Random.Range(0, unlockPetList.Count - 1);
                        string petCode = unlockPetList.Count > 0 ? unlockPetList[rand] : null;
                        petCode = "PET_S_004";
                        // When BuySuperRarePet returns false, the player gets 2500 money instead
                        // and _petCode stays null.
                        success = PlayerInfo.GetInstance().BuySuperRarePet(petCode, 0);


                        if (success)
                        {
                            PlayerInfo.GetInstance().SelectPet(petCode);
                            UIManager.GetInstance().RefreshAllInformations(true);
                            
                            
                            _petCode = petCode;
                        }
                        else
                        {
                            PlayerInfo.GetInstance().money += 2500;
                        }
                        
                        break;
                    case 5:
                        PlayerInfo.GetInstance().money += 5888;
                        break;
                    case 6:
                        PlayerInfo.GetInstance().gold += 30;
                        break;
                    case 7:
                        string value;
                        string rideType = "RIDE5";
                        // If RIDE5 is not unlocked yet, it is added, its level entry is set to 0
                        // and it becomes the selected vehicle; a player who already owns it gets
                        // 50000 money instead.
                        if (!PlayerInfo.GetInstance().unlockVehicleDic.TryGetValue(rideType, out value))
                        {
                            PlayerInfo.GetInstance().unlockVehicleDic.Add(rideType, "Y");

                            // GetRideNum's result is used as a 1-based number, hence the -1 for
                            // the array index.
                            PlayerInfo.GetInstance().vehicleLevels[PlayerInfo.GetInstance().GetRideNum(rideType) - 1] = 0;
                            PlayerInfo.GetInstance().vehicle = rideType;
                            PlayerInfo.GetInstance().SelectVehicle(PlayerInfo.GetInstance().vehicle);
                        }
                        else
                        {
                            PlayerInfo.GetInstance().money += 50000;
                        }
                        PlayerPrefs.SetInt("NotFirst7Days", 1);
                        break;
                }
            }
            else
            {
                // Later cycles grant only money or gold, depending on the day.
                switch (signNowDay)
                {
                    case 1:
                        PlayerInfo.GetInstance().money += 1288;
                        break;
                    case 2:
                        PlayerInfo.GetInstance().gold += 10;
                        break;
                    case 3:
                        PlayerInfo.GetInstance().money += 2588;
                        break;

                    case 4:
                        PlayerInfo.GetInstance().gold += 20;
                        break;

                    case 5:
                        PlayerInfo.GetInstance().money += 3888;
                        break;

                    case 6:
                        PlayerInfo.GetInstance().money += 5888;
                        break;

                    case 7:
                        PlayerInfo.GetInstance().gold += 30;
                        break;

                    default:
                        break;
                }
            }
            
            // Rewards stay only in memory until this save; Close is invoked by name after 1.5
            // seconds, which leaves the signed panel visible in the meantime, so renaming Close
            // would break this call.
            PlayerInfo.GetInstance().SaveLocalDatas();
            base.Invoke("Close",1.5f);
        }
        
        
    }

     

     //保存签到时间和连续签到天数
     private void SaveDate()
     {
         string todayDate = GetTodayStr();
         int todayDateInt = 0;
         Int32.TryParse(todayDate, out todayDateInt);
        
         // 取得前一天
         string yesterdayDate = GetTodayBeforeStr();
         int yesterdayDateInt = 0;
         Int32.TryParse(yesterdayDate, out yesterdayDateInt);
        
         // Example: a stored 6, meaning day 7 is being signed, gives 7 % 7 = 0, so the next Open
         // starts a new cycle at day 1.
         int continuousSignedDays = PlayerPrefs.GetInt("ContinuousSignedDays") + 1;
         continuousSignedDays %= 7;
         PlayerPrefs.SetInt("ContinuousSignedDays", continuousSignedDays);
         // Stores today as a yyyyMMdd integer, which CanTodaySign compares against.
         PlayerPrefs.SetInt("LoadSignedDay", todayDateInt);

         Debug.Log("Last signed date:" + PlayerPrefs.GetInt("LoadSignedDay") + ",continous signed days:" + PlayerPrefs.GetInt("ContinuousSignedDays"));
     }


    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
        this.blackCover.gameObject.SetActive(false);
        uiMainShopManager.RefreshMyMoneyAndGold();
        uiMainShopManager.RefreshMyItems();
        UIManager.GetInstance().RefreshMainMenu();
        // An unset key counts as first play; this branch loads today's missions and sets the flag,
        // so it runs only once.
        if (!PlayerPrefs.HasKey("isFirstPlayGame") || PlayerPrefs.GetInt("isFirstPlayGame") == 0)
        {
            UIManager.GetInstance().popupnewfeature.Open();
            AdvancedMissionManager.GetInstance().SetTodayMissionData();
            PlayerPrefs.SetInt("isFirstPlayGame", 1);
        }
        else if (PlayerPrefs.GetInt("NotFirst7Days") == 0 || !PlayerPrefs.HasKey("NotFirst7Days"))
        {
            // On day 4 of the first cycle the new pet is shown instead of the task list; a player who
            // already had it got money instead and sees the task list.
            if (signNowDay != 4 || _petCode == null)
            {
                AdvancedMissionManager.GetInstance().SetTodayMissionData();
                UIManager.GetInstance().popup_task.Open();
            }
            else
            {
                ShowPet(_petCode);
            }
		}
        else
        {
            AdvancedMissionManager.GetInstance().SetTodayMissionData();
            UIManager.GetInstance().popup_task.Open();
        }
        
    }


    /// <summary>
    /// 返回代表今日时间的字符串
    /// </summary>
    private string GetTodayStr()
    {
        int nowYear = DateTime.Now.Year;
        int nowMonth = DateTime.Now.Month;
        int nowDay = DateTime.Now.Day;
        // Zero padding keeps the result at eight digits, so numeric order matches date order.
        string keyDate = String.Format("{0:D4}{1:D2}{2:D2}", nowYear, nowMonth, nowDay);

        return keyDate;
    }

    /// <summary>
    /// 返回代表今日时间的前一天的字符串
    /// </summary>
    private string GetTodayBeforeStr()
    {
        // AddDays(-1) handles month and year boundaries before the parts are taken.
        int nowYear = DateTime.Now.AddDays(-1).Year;
        int nowMonth = DateTime.Now.AddDays(-1).Month;
        int nowDay = DateTime.Now.AddDays(-1).Day;
        string keyDate = String.Format("{0:D4}{1:D2}{2:D2}", nowYear, nowMonth, nowDay);

        return keyDate;
    }
    /// <summary>
    /// 显示宠物
    /// </summary>
    /// <param name="petCode"></param>
    private void ShowPet(string petCode)
    {
        // The flag is set on this component's popupChangePet field, while OpenDetail is called on
        // UIManager's instance.
        popupChangePet.isBestPetSummon = true;
        string[] code = { petCode };
        UIManager.GetInstance().popupChangePet.OpenDetail(code, true);
        PrivilegeGiftManager.GetInstance().logicPopupMission();

    }

    #endregion
}
