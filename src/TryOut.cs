/*
 * Manages timed trials of vehicles and characters and their conversion to permanent unlocks,
 * keeping an in-memory dictionary of trial expiry times in step with PlayerPrefs and PlayerInfo.
 * Starting a trial stores an expiry about 30 minutes ahead under the item's own key, raises a
 * trial counter, appends the item to the persisted unlock list and marks it unlocked at level 25.
 * The TimeLeft methods compute the remaining time and end a trial that has run out, which removes
 * it from every store and refreshes the UI. The Temp and Forever entry points either start a trial
 * or unlock permanently, paying money instead when the item is already held.
 */
using UnityEngine;
using System.Collections.Generic;

public class TryOut : MonoBehaviour
{
    System.TimeSpan tL_v;
    System.TimeSpan tL_c;
    public UIButton btn_close;
    public GameObject popup_get_cv;

    /// <summary>
    /// Set in Awake, so GetInstance returns null until this component has awakened.
    /// </summary>
    static TryOut instance;
    public Dictionary<string, string> tryVehicleDic = new Dictionary<string, string>();
    public Dictionary<string, string> tryVehicleDicNow = new Dictionary<string, string>();

    public Dictionary<string, string> tryCharDic = new Dictionary<string, string>();

    public static TryOut GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        LoadTryVehicleData();
        LoadTryCharData();

    }

    void Start()
    {
        // Removing before adding keeps OnClose registered at most once on the button's listener.
        UIEventListener.Get(btn_close.gameObject).onClick -= OnClose;
        UIEventListener.Get(btn_close.gameObject).onClick += OnClose;
    }

    void OnClose(GameObject go)
    {
        popup_get_cv.SetActive(false);
    }

    void LoadTryVehicleData()
    {
        // Trials are reloaded only while the persisted trial count is positive. Each RIDE1 to
        // RIDE22 key found holds the expiry string written by TryVehicleStart.
        if (PlayerPrefs.HasKey("tryVehicleCount") && PlayerPrefs.GetInt("tryVehicleCount") > 0)
        {
            for (int k = 1; k <= 22; k++)
            {
                if (PlayerPrefs.HasKey("RIDE" + k))
                {
                    tryVehicleDic.Add("RIDE" + k, PlayerPrefs.GetString("RIDE" + k));
                }
            }

        }
    }

    void LoadTryCharData()
    {
        // Same reload for characters, scanning the keys CHAR0 to CHAR13.
        if (PlayerPrefs.HasKey("tryCharsCount") && PlayerPrefs.GetInt("tryCharsCount") > 0)
        {
            for (int k = 0; k <= 13; k++)
            {
                if (PlayerPrefs.HasKey("CHAR" + k))
                {
                    tryCharDic.Add("CHAR" + k, PlayerPrefs.GetString("CHAR" + k));
                }
            }

        }
    }

    public void TimeLeft_Char_Check()
    {
        // Each charList id goes to TimeLeft_char only so that expired trials get ended. The
        // returned strings are discarded, and ids without a trial return early.
        int count = tryCharDic.Count;

        if (count > 0)
        {
            ShopDatas datas = ShopDatas.GetInstance();

            for (int k = 0; k < datas.charList.Length; k++)
            {
                string charId = datas.charList[k];
                TimeLeft_char(charId);
            }
        }
    }

    public void TimeLeft_vehicle_Check()
    {
        int count = tryVehicleDic.Count;

        if (count > 0)
        {
            ShopDatas datas = ShopDatas.GetInstance();

            for (int k = 0; k < datas.vehicleList.Length; k++)
            {
                string vehicleId = datas.vehicleList[k];
                TimeLeft_vehicle(vehicleId);
            }
        }
    }

    public string TimeLeft_vehicle(string vName)
    {
        if (!tryVehicleDic.ContainsKey(vName))
            return ("Error:None");

        // The stored value is DateTime.ToString output read back with DateTime.Parse, so both
        // depend on the same culture settings.
        tL_v = System.DateTime.Parse(tryVehicleDic[vName]) - System.DateTime.Now;

        // A trial ends when its time has run out and also when more than 30 minutes remain. A
        // stored expiry of about 29.95 minutes never exceeds 30 unless the clock moves back.
        if (tL_v.TotalMinutes <= 0 || tL_v.TotalMinutes > 30)
        {
            TryVehicleEnd(vName);
            return ("TimeOut");
        }

        // Seconds are not zero-padded: 5 minutes 7 seconds gives "5:7".
        return ((int)(tL_v.TotalSeconds / 60) + ":" + tL_v.Seconds);
    }

    public string TimeLeft_char(string cName)
    {
        if (!tryCharDic.ContainsKey(cName))
            return ("Error:None");

        tL_c = System.DateTime.Parse(tryCharDic[cName]) - System.DateTime.Now;

        if (tL_c.TotalMinutes <= 0 || tL_c.TotalMinutes > 30)
        {
            TryCharEnd(cName);
            return ("TimeOut");
        }

        // Same as the vehicle text but with a leading colon, so the same example gives ":5:7".
        return (":" + (int)(tL_c.TotalSeconds / 60) + ":" + tL_c.Seconds);
    }

    public void TryVehicleStart(string vName)
    {
        // Nothing happens for a vehicle already on trial or already unlocked, so this method adds
        // no duplicate to the counter or lists.
        if (tryVehicleDic.ContainsKey(vName) || PlayerInfo.GetInstance().unlockVehicleDic.ContainsKey(vName))
        {
            return;
        }

        if (!PlayerPrefs.HasKey("tryVehicleCount"))
        {
            PlayerPrefs.SetInt("tryVehicleCount", 0);
        }

        int tryVehicleCount = PlayerPrefs.GetInt("tryVehicleCount");
        tryVehicleCount++;
        PlayerPrefs.SetInt("tryVehicleCount", tryVehicleCount);
        // AddDays(0.0208) is 0.0208 × 1440 = 29.952 minutes. The expiry is saved under the vehicle
        // name itself, which is the key LoadTryVehicleData later looks up.
        PlayerPrefs.SetString(vName, System.DateTime.Now.AddDays(0.0208).ToString());
        tryVehicleDic.Add(vName, System.DateTime.Now.AddDays(0.0208).ToString());

        // 處理unlock
        int unlockCount = 0;
        if (PlayerPrefs.HasKey("unlockVehicleCount"))
        {
            unlockCount = PlayerPrefs.GetInt("unlockVehicleCount");
        }

        // The vehicle is appended to the persisted list unlockVehicle0, unlockVehicle1 and so on,
        // at the current count; TryVehicleEnd later compacts this list.
        PlayerPrefs.SetString("unlockVehicle" + unlockCount, vName);
        unlockCount++;
        PlayerPrefs.SetInt("unlockVehicleCount", unlockCount);
        //寫入load data中
        int vNum = 1;
        // Finds k such that vName equals RIDE k and turns it into the zero-based index k - 1.
        // RIDE3 gives 2, and a name that matches none leaves the loop at 23, which gives 22.
        for (vNum = 1; vNum <= 22; vNum++)
        {
            if (vName == "RIDE" + vNum)
            {
                break;
            }
        }

        vNum -= 1;
        // The trial values, level 25 and evolution 1, go to PlayerPrefs and to PlayerInfo's
        // arrays; TryVehicleEnd and VehicleIsCheckedForever set both to 0.
        PlayerPrefs.SetInt("vehicleLevels" + vNum, 25);
        PlayerPrefs.SetInt("vehicleEvolutionLevels" + vNum, 1);

        PlayerInfo.GetInstance().vehicleLevels[vNum] = 25; //優先init

        PlayerInfo.GetInstance().vehicleEvolutionLevels[vNum] = 1; //優先init

        string v;
        if (!PlayerInfo.GetInstance().unlockVehicleDic.TryGetValue(vName, out v))
        {
            PlayerInfo.GetInstance().unlockVehicleDic.Add(vName, "Y");
        }
        else
        {
            PlayerInfo.GetInstance().unlockVehicleDic[vName] = "Y";
        }
    }

    public void TryVehicleEnd(string vName)
    {
        if (!tryVehicleDic.ContainsKey(vName))
        {
            return;
        }

        tryVehicleDic.Remove(vName);

        int tryVehicleCount = PlayerPrefs.GetInt("tryVehicleCount");
        tryVehicleCount--;

        PlayerPrefs.SetInt("tryVehicleCount", tryVehicleCount);

        PlayerPrefs.DeleteKey(vName);

        //處理unlock
        int unlockCount = PlayerPrefs.GetInt("unlockVehicleCount");

        // Removing from the persisted list shifts each entry after the match down one slot: [A, B,
        // C] with B removed becomes [A, C, C], and the count decrement below drops the trailing
        // copy. A match in the last slot needs no shift.
        for (int k = 0; k < unlockCount; k++)
        {
            string uVName = PlayerPrefs.GetString("unlockVehicle" + k);

            if (uVName == vName && (k + 1) < unlockCount)
            {
                for (int l = k; (l + 1) < unlockCount; l++)
                {
                    PlayerPrefs.SetString("unlockVehicle" + l, PlayerPrefs.GetString("unlockVehicle" + (l + 1)));
                }
            }
        }

        PlayerPrefs.DeleteKey("unlockVehicle" + unlockCount);

        unlockCount--;
        PlayerPrefs.SetInt("unlockVehicleCount", unlockCount);

        int vNum = 1;
        for (vNum = 1; vNum <= 22; vNum++)
        {
            if (vName == "RIDE" + vNum)
            {
                break;
            }
        }
        vNum -= 1;
        PlayerPrefs.SetInt("vehicleLevels" + vNum, 0);
        PlayerPrefs.SetInt("vehicleEvolutionLevels" + vNum, 0);

        PlayerInfo.GetInstance().vehicleLevels[vNum] = 0;

        PlayerInfo.GetInstance().vehicleEvolutionLevels[vNum] = 0;

        PlayerInfo.GetInstance().unlockVehicleDic.Remove(vName);

        // If the ended vehicle is the selected one, the selection falls back to none before the
        // data is saved.
        if (PlayerInfo.GetInstance().vehicle == vName)
        {
            PlayerInfo.GetInstance().SelectVehicleNone();
        }

        // The save and UI refreshes follow the data changes, so the screens are rebuilt from the
        // updated state. The hybridization popup and its detail view refresh only while they are
        // active.
        UIManager.GetInstance().popupChangeVehicle.RefreshSelect();
        PlayerInfo.GetInstance().SaveLocalDatas();
        UIManager.GetInstance().RefreshMainMenu(true);
        UIManager.GetInstance().uiShopPanel.RefreshMyLevel();



        if (UIManager.GetInstance().popupHybridization.gameObject.activeInHierarchy)
        {
            UIManager.GetInstance().popupHybridization.Refresh();
            if (UIManager.GetInstance().popupHybridization.popupDetailInfo.gameObject.activeInHierarchy)
            {
                UIManager.GetInstance().popupHybridization.popupDetailInfo.Refresh();
            }
        }

        UIManager.GetInstance().uiMainShopPanel.RefreshMyLevel();

    }

    public void TryCharStart(string cName)
    {
        // Character trials mirror vehicle trials, but their levels are stored in
        // PlayerInfo.characterLevels, keyed by name, and in an unlockCharsLv key rather than in
        // indexed arrays.
        if (PlayerInfo.GetInstance().unlockCharsDic.ContainsKey(cName) || tryCharDic.ContainsKey(cName))
        {
            return;
        }

        if (!PlayerPrefs.HasKey("tryCharsCount"))
        {
            PlayerPrefs.SetInt("tryCharsCount", 0);
        }

        int tryVehicleCount = PlayerPrefs.GetInt("tryCharsCount");
        tryVehicleCount++;
        PlayerPrefs.SetInt("tryCharsCount", tryVehicleCount);
        // Same expiry of about 29.95 minutes, saved under the character name.
        PlayerPrefs.SetString(cName, System.DateTime.Now.AddDays(0.0208).ToString());
        tryCharDic.Add(cName, System.DateTime.Now.AddDays(0.0208).ToString());

        string v;
        if (!PlayerInfo.GetInstance().unlockCharsDic.TryGetValue(cName, out v))
        {
            PlayerInfo.GetInstance().unlockCharsDic.Add(cName, "Y");
            PlayerInfo.GetInstance().characterLevels.Add(cName, 25);
        }
        else
        {
            PlayerInfo.GetInstance().unlockCharsDic[cName] = "Y";
            PlayerInfo.GetInstance().characterLevels[cName] = 25;
        }


        // Without a count key GetInt returns 0, so the first character is written to unlockChars0.
        int charCount = PlayerPrefs.GetInt("unlockCharsCount");
        PlayerPrefs.SetString("unlockChars" + charCount, cName);
        PlayerPrefs.SetInt("unlockCharsLv" + cName, 25);
        charCount++;
        PlayerPrefs.SetInt("unlockCharsCount", charCount);
    }

    public void TryCharEnd(string cName)
    {
        if (!tryCharDic.ContainsKey(cName))
        {
            return;
        }

        tryCharDic.Remove(cName);

        int tryVehicleCount = PlayerPrefs.GetInt("tryCharsCount");
        tryVehicleCount--;
        PlayerPrefs.SetInt("tryCharsCount", tryVehicleCount);
        PlayerPrefs.DeleteKey(cName);

        PlayerInfo.GetInstance().unlockCharsDic.Remove(cName);
        PlayerInfo.GetInstance().characterLevels.Remove(cName);
        PlayerPrefs.DeleteKey("unlockCharsLv" + cName);
         
        //處理unlock
        int charCount = PlayerPrefs.GetInt("unlockCharsCount");

        // Same compaction as for vehicles: later entries move down one slot, and the decrement
        // below drops the duplicate left at the end.
        if (charCount > 0)
        {
            for (int k = 0; k < charCount; k++)
            {
                string uCName = PlayerPrefs.GetString("unlockChars" + k);

                if (cName == uCName && (k + 1) < charCount)
                {
                    for (int l = k; (l + 1) < charCount; l++)
                    {
                        PlayerPrefs.SetString("unlockChars" + l, PlayerPrefs.GetString("unlockChars" + (l + 1)));
                    }
                }
            }
        }

        PlayerPrefs.DeleteKey("unlockChars" + charCount);

        charCount--;
        PlayerPrefs.SetInt("unlockCharsCount", charCount);
        // An ended character that is currently selected is replaced by CHAR1.
        if (PlayerInfo.GetInstance().type == cName)
            PlayerInfo.GetInstance().SelectCharacter("CHAR1");

        UIManager.GetInstance().popupChangeChartacter.RefreshSelect();
        PlayerInfo.GetInstance().SaveLocalDatas();
        UIManager.GetInstance().RefreshMainMenu(true);
        UIManager.GetInstance().uiShopPanel.RefreshMyLevel();



        UIManager.GetInstance().popupChangeChartacter.RefreshSelect();
        PlayerInfo.GetInstance().SaveLocalDatas();
        UIManager.GetInstance().RefreshMainMenu(true);
        UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
        UIManager.GetInstance().popupChangeChartacter.RefreshRelayChar();
        UIManager.GetInstance().uiMainShopPanel.RefreshMyLevel();


    }

    /// <summary>
    /// Temp reward: a vehicle already on trial or owned is paid out as 8000 money and the method
    /// returns false; otherwise a trial starts and it returns true.
    /// </summary>
    public bool VehicleIsCheckedTemp(string vName)
    {

        if (tryVehicleDic.ContainsKey(vName) || PlayerInfo.GetInstance().unlockVehicleDic.ContainsKey(vName))
        {
            PlayerInfo.GetInstance().money += 8000;
            UIPopupDrawLottery.GetInstance().viewerMoney.RefreshValues();
            UIManager.GetInstance().RefreshMyMoneyAndGold();
            PlayerInfo.GetInstance().SaveLocalDatas();
            return false;
        }
        else
        {

            TryVehicleStart(vName);
            return true;
        }

    }

    /// <summary>
    /// Forever reward: a vehicle owned outright pays 10000 money and the method returns false. A
    /// vehicle on trial first goes through TryVehicleEnd, which removes it from every store, and is
    /// then unlocked permanently like a new one.
    /// </summary>
    public bool VehicleIsCheckedForever(string vName)
    {
        bool isChecked = false;

        if (tryVehicleDic.ContainsKey(vName))
            isChecked = true;


        if (!isChecked && PlayerInfo.GetInstance().unlockVehicleDic.ContainsKey(vName))
        {
            PlayerInfo.GetInstance().money += 10000;
            UIPopupDrawLottery.GetInstance().viewerMoney.RefreshValues();
            UIManager.GetInstance().RefreshMyMoneyAndGold();
            PlayerInfo.GetInstance().SaveLocalDatas();
            return false;
        }


        if (isChecked)
        {
            TryVehicleEnd(vName);
        }

        //處理unlock
        int unlockCount = 0;
        if (PlayerPrefs.HasKey("unlockVehicleCount"))
        {
            unlockCount = PlayerPrefs.GetInt("unlockVehicleCount");
        }

        // Appends to the same persisted unlock list as TryVehicleStart, using the count left after
        // any trial was removed.
        PlayerPrefs.SetString("unlockVehicle" + unlockCount, vName);
        unlockCount++;
        PlayerPrefs.SetInt("unlockVehicleCount", unlockCount);

        int vNum = 1;
        for (vNum = 1; vNum <= 22; vNum++)
        {
            if (vName == "RIDE" + vNum)
            {
                break;
            }
        }

        vNum -= 1;
        // A permanent unlock is recorded at level 0 and evolution 0, unlike the trial's 25 and 1.
        PlayerPrefs.SetInt("vehicleLevels" + vNum, 0);
        PlayerPrefs.SetInt("vehicleEvolutionLevels" + vNum, 0);

        PlayerInfo.GetInstance().vehicleLevels[vNum] = 0; //優先init

        PlayerInfo.GetInstance().vehicleEvolutionLevels[vNum] = 0; //優先init

        string v;
        if (!PlayerInfo.GetInstance().unlockVehicleDic.TryGetValue(vName, out v))
        {
            PlayerInfo.GetInstance().unlockVehicleDic.Add(vName, "Y");
        }
        else
        {
            PlayerInfo.GetInstance().unlockVehicleDic[vName] = "Y";
        }
        return true;
    }

    /// <summary>
    /// Same 8000 payout or trial start as VehicleIsCheckedTemp, for characters.
    /// </summary>
    public bool CharIsCheckedTemp(string cName)
    {
        if (tryCharDic.ContainsKey(cName) || PlayerInfo.GetInstance().unlockCharsDic.ContainsKey(cName))
        {
            PlayerInfo.GetInstance().money += 8000;
            UIPopupDrawLottery.GetInstance().viewerMoney.RefreshValues();
            UIManager.GetInstance().RefreshMyMoneyAndGold();
            PlayerInfo.GetInstance().SaveLocalDatas();
            return false;
        }
        else
        {
            TryCharStart(cName);
            return true;
        }
    }

    /// <summary>
    /// Same rules as VehicleIsCheckedForever: a character on trial is ended through TryCharEnd and
    /// then unlocked permanently at level 0, and an owned one pays 10000.
    /// </summary>
    public bool CharIsCheckedForever(string cName)
    {
        bool isChecked = false;

        if (tryCharDic.ContainsKey(cName))
            isChecked = true;

        if (!isChecked && PlayerInfo.GetInstance().unlockCharsDic.ContainsKey(cName))
        {
            PlayerInfo.GetInstance().money += 10000;
            UIPopupDrawLottery.GetInstance().viewerMoney.RefreshValues();
            UIManager.GetInstance().RefreshMyMoneyAndGold();
            PlayerInfo.GetInstance().SaveLocalDatas();
            return false;
        }

        if (isChecked)
        {
            TryCharEnd(cName);
        }

        string v;
        if (!PlayerInfo.GetInstance().unlockCharsDic.TryGetValue(cName, out v))
        {
            PlayerInfo.GetInstance().unlockCharsDic.Add(cName, "Y");
            PlayerInfo.GetInstance().characterLevels.Add(cName, 0);
        }
        else
        {
            PlayerInfo.GetInstance().unlockCharsDic[cName] = "Y";
            PlayerInfo.GetInstance().characterLevels[cName] = 0;
        }
        int charCount = PlayerPrefs.GetInt("unlockCharsCount");

        PlayerPrefs.SetString("unlockChars" + charCount, cName);
        PlayerPrefs.SetInt("unlockCharsLv" + cName, 0);
        charCount++;
        PlayerPrefs.SetInt("unlockCharsCount", charCount);
        return true;
    }

}
