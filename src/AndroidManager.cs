/*
 * Bridges the game and the hosting Android activity through delimited strings. Outgoing text goes
 * to the activity's sendToEclipse method, found through UnityPlayer.currentActivity. Incoming text
 * arrives in FromAndroidMsg, is split on ":::", and is dispatched on its first field to
 * PlayerPrefs writes, popup callbacks, UI purchase handlers and TDGAVirtualCurrency charge
 * reports. The havedSend flag is shared by both directions: it lets only one outgoing message
 * through until some incoming message arrives. Callers reach the component through the lazily
 * created Instance singleton.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class AndroidManager : MonoBehaviour
{
    /// <summary>
    /// Cached by Instance and null until the first access.
    /// </summary>
    private static AndroidManager _instance;

    /// <summary>
    /// Holds 1 or 0 as last set by a "baiduadopen" message, and the int default 0 before any such
    /// message.
    /// </summary>
    private int baiduAdOpen;

    /// <summary>
    /// Set to 1 after a completed send, which blocks later sends. FromAndroidMsg sets it back to 0.
    /// </summary>
    private int havedSend = 0;

    /// <summary>
    /// Receives friend-list results whenever popupWorldRank's GameObject is inactive.
    /// </summary>
    public UIPopupResult popupResult;

    /// <summary>
    /// Receives friend-list results first, but only while its GameObject is active.
    /// </summary>
    public UIPopupWorldRank_360 popupWorldRank;

    /// <summary>
    /// Regex.Split takes this as a regex pattern, and colons are not special there, so it splits on
    /// the literal three colons; for example "9:::buyruby:::120" gives ["9", "buyruby", "120"].
    /// </summary>
    public static string ANDROID_SPLIT = ":::";

    /// <summary>
    /// The purchase tags are compared against the second field of messages whose first field is
    /// "9".
    /// </summary>
    public static string PURCHASE_BUY_RUBY = "buyruby";
    public static string PURCHASE_BUY_CHAR = "buychar";
    public static string PURCHASE_BUY_RIDE = "buyride";
    public static string PURCHASE_BUY_CHAR_FULLLEVELUP = "charfulllevelup";
    public static string PURCHASE_BUY_RIDE_FULLLEVELUP = "ridefulllevelup";
    public static string PURCHASE_BUY_DALIBAO = "buydalibao";
    public static string PURCHASE_BUY_JINHUA = "jinhua";
    public static string PURCHASE_BUY_RIVIVE = "buyrivive";
    public static string PURCHASE_BUY_SHOUCHONGLIBAO = "shouchonglibao";

    public static string PURCHASE_OPEN_MOREGAME = "moregame";

    public static string ANDROID_WHO_ARE_YOU = "whoareyou";
    public static string ANDROID_YIDONG_GD_EXIT = "gameexit";

    public static string ANDROID_SEND_SCREENSHOT = "screenshot";
    public static string ANDROID_SEND_SHOW_WDJ_AD = "showad";
    public static string ANDROID_SEND_SHOW_WDJ_RANKING = "showranking";
    public static string ANDROID_SEND_SHOW_BAIDU_AD = "showbaiduad";

    public static string ANDROID_RECEIVED_BAIDU_AD_OPEN = "baiduadopen";

    public static string ANDROID_SEND_FRIENDLIST = "friendlist";
    public static string ANDROID_SEND_LOGIN360 = "login360";
    public static string ANDROID_SEND_NOTCHECKBOX = "notcheckbox";

    public static string ANDROID_RECEIVED_BAIDU_SCREENSHOT = "BaiduScreenShot";

    public int isBaiduADOpen()
    {
        return baiduAdOpen;
    }

    /// <summary>
    /// Drops the data without any notice while havedSend is 1. The using blocks release the Java
    /// class and activity references after each call.
    /// </summary>
    public void sendToAndroid(string data)
    {
        if (havedSend == 1)
        {
            return;
        }
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call("sendToEclipse", new object[] { data });
            }
            // Reached only after Call returns, so a call that throws leaves sending open.
            havedSend = 1;
        }
    }

    /// <summary>
    /// Clears havedSend before parsing, so any incoming message, even one with an unknown tag,
    /// reopens sending. Each branch indexes fields directly, so a message must carry at least as
    /// many fields as its branch reads.
    /// </summary>
    public void FromAndroidMsg(string msg)
    {
        havedSend = 0;


        string[] splitMsg = Regex.Split(msg, ANDROID_SPLIT);
        #region 360
        if (splitMsg[0] == ANDROID_SEND_LOGIN360)
        {
            // Only "1" and "2" are stored; any other value leaves the existing "360LoginSuccess"
            // key unchanged.
            if (splitMsg[1] == "1")
            {
                PlayerPrefs.SetInt("360LoginSuccess", 1);
            }
            else if (splitMsg[1] == "2")
            {
                PlayerPrefs.SetInt("360LoginSuccess", 2);
            }
            return;
        }

        if (splitMsg[0] == AndroidManager.ANDROID_SEND_FRIENDLIST)
        {
            // The result is true only when the status is "0" and the payload contains a "data":
            // key; any other status reports false but still passes the payload. Both outcomes read
            // the third field.
            if (splitMsg[1] == "0")
            {
                if (!splitMsg[2].ToString().Contains("\"data\":"))
                {
                    // The world-rank popup takes the result when it is showing; otherwise the
                    // result popup gets it.
                    if (popupWorldRank.gameObject.activeSelf)
                    {
                        popupWorldRank.Is360Login(false, splitMsg[2]);
                    }
                    else
                    {
                        popupResult.Is360Login(false, splitMsg[2]);
                    }
                }
                else
                {
                    if (popupWorldRank.gameObject.activeSelf)
                    {
                        popupWorldRank.Is360Login(true, splitMsg[2]);
                    }
                    else
                    {
                        popupResult.Is360Login(true, splitMsg[2]);
                    }
                }
            }
            else
            {
                if (popupWorldRank.gameObject.activeSelf)
                {
                    popupWorldRank.Is360Login(false, splitMsg[2]);
                }
                else
                {
                    popupResult.Is360Login(false, splitMsg[2]);
                }
            }
            return;
        }
        ///////////////////////////////////////////////////////////////////////
        /// Screen Shot
        if (splitMsg[0] == AndroidManager.ANDROID_SEND_SCREENSHOT)
        {
            return;
        }

        ///////////////////////////////////////////////////////////////////////
        /// BAIDU ScreenShot
        if (splitMsg[0] == AndroidManager.ANDROID_RECEIVED_BAIDU_SCREENSHOT)
        {
            // Asks MakeScreenShot to capture on request from the activity.
            MakeScreenShot.Instance.GetScreenShotBaidu();
            return;
        }
        #endregion

        // This branch has no return, so control falls through to the remaining comparisons, and
        // none of them match the same tag.
        if (splitMsg[0] == AndroidManager.ANDROID_RECEIVED_BAIDU_AD_OPEN)
        {
            if (splitMsg[1] == "1")
            {
                this.baiduAdOpen = 1;
            }
            else
            {
                this.baiduAdOpen = 0;
            }
        }

        if (splitMsg[0] == AndroidManager.ANDROID_SEND_SHOW_WDJ_AD)
        {
            // A "showad" message starts UISystemPopup's end-app flow.
            UISystemPopup.GetInstance().StartEndApp();
            return;
        }

        // Reads four fields. Field 1 is stored under "whoareyou", and the purchase branches below
        // read it back as the payment type for analytics.
        if (splitMsg[0] == ANDROID_WHO_ARE_YOU)
        {
            PlayerPrefs.SetString(ANDROID_WHO_ARE_YOU, splitMsg[1]);
            if (splitMsg[1] == "YidongGD" || splitMsg[1] == "360GWB")
            {
                // GetInt returns 0 for a missing key, so the first such message sets both volumes
                // from field 2: "1" gives 1, and any other value gives 0. The key is written back
                // as 0 afterwards.
                if (PlayerPrefs.GetInt("GDSOUND") == 0)
                {
                    Debug.Log("GDSOUND == 0 ");
                    if (splitMsg[2] == "1")
                    {
                        PlayerPrefs.SetFloat("opt_bgm_vol", 1f);
                        PlayerPrefs.SetFloat("opt_snd_vol", 1f);
                    }
                    else
                    {
                        PlayerPrefs.SetFloat("opt_bgm_vol", 0f);
                        PlayerPrefs.SetFloat("opt_snd_vol", 0f);
                    }
                }
                PlayerPrefs.SetInt("GDSOUND", 0);
                // Both of these sender values record "YidongGD" as whoTelelcom; any other sender
                // supplies its own value in field 2.
                PlayerPrefs.SetString("whoTelelcom", "YidongGD");
            }
            else
            {
                PlayerPrefs.SetString("whoTelelcom", splitMsg[2]);
            }
            // Field 3 is stored in both branches, so a whoareyou message needs four fields.
            PlayerPrefs.SetString("PhoneSerial", splitMsg[3]);
        }

        // A "9" message reports a completed purchase, and field 1 names the item. Each branch
        // first applies the purchase through the UI and then reports a matching charge.
        if (splitMsg[0] == "9")
        {
            if (splitMsg[1] == PURCHASE_BUY_RUBY)
            {
                UISystemPopup.GetInstance().SelectGold();

                int gold;
                // If TryParse fails, gold stays 0, no case matches, and the charge is reported
                // with price 0. For example, "195" gives price 15 under id "Gold3".
                int.TryParse(splitMsg[2], out gold);
                int priceTD = 0;
                string goldIDTD = string.Empty;
                switch (gold)
                {
                    case 50: priceTD = 5; goldIDTD = "Gold1"; break;
                    case 120: priceTD = 10; goldIDTD = "Gold2"; break;
                    case 195: priceTD = 15; goldIDTD = "Gold3"; break;
                    case 280: priceTD = 20; goldIDTD = "Gold4"; break;
                    case 450: priceTD = 30; goldIDTD = "Gold5"; break;
                }

                // The order id joins "order_", the current time from DateTime.Now.ToBinary() and
                // the analytics device id, so orders made at different times get different ids.
                string orderTD = "order_" + DateTime.Now.ToBinary() + "_" + TalkingDataGA.GetDeviceId();
                string shoptypeTD = PlayerPrefs.GetString("whoareyou");
                // GetString returns an empty string for a missing key, so a missing key and an
                // empty value both end up as "unknown".
                if (!PlayerPrefs.HasKey("whoareyou"))
                {
                    shoptypeTD = "unknown";
                }
                else if (shoptypeTD == string.Empty)
                {
                    shoptypeTD = "unknown";
                }

                // The request and its success are reported back to back with the same order id, so
                // each charge is recorded as completed at once. The gold count is passed as the
                // virtual amount.
                TDGAVirtualCurrency.OnChargeRequest(orderTD, "Gold", priceTD, "CNY", gold, shoptypeTD);
                TDGAVirtualCurrency.OnChargeSuccess(orderTD);
            }
            else if (splitMsg[1] == PURCHASE_BUY_CHAR)
            {
                UIManager.GetInstance().popupChangeChartacter.OnBuyCharacter(splitMsg[2]);

                string orderTD = "order_" + DateTime.Now.ToBinary() + "_" + TalkingDataGA.GetDeviceId();
                string shoptypeTD = PlayerPrefs.GetString("whoareyou");
                if (!PlayerPrefs.HasKey("whoareyou"))
                {
                    shoptypeTD = "unknown";
                }
                else if (shoptypeTD == string.Empty)
                {
                    shoptypeTD = "unknown";
                }

                // Characters use a fixed price of 12 and an amount of 1. The character id from
                // field 2 serves as the item id.
                TDGAVirtualCurrency.OnChargeRequest(orderTD, splitMsg[2], 12, "CNY", 1, shoptypeTD);
                TDGAVirtualCurrency.OnChargeSuccess(orderTD);
            }
            else if (splitMsg[1] == PURCHASE_BUY_RIDE)
            {
                UIManager.GetInstance().popupChangeVehicle.OnBuyVehicle(splitMsg[2]);

                #region TalkingData VCS CUSTOM
                int priceTD = 0;
                // "RIDE4" is priced at 6 and "RIDE7" at 12; any other ride id is reported with
                // price 0.
                switch (splitMsg[2])
                {
                    case "RIDE4":
                        priceTD = 6;
                        break;
                    case "RIDE7":
                        priceTD = 12;
                        break;
                }

                string orderTD = "order_" + DateTime.Now.ToBinary() + "_" + TalkingDataGA.GetDeviceId();
                string shoptypeTD = PlayerPrefs.GetString("whoareyou");
                if (!PlayerPrefs.HasKey("whoareyou"))
                {
                    shoptypeTD = "unknown";
                }
                else if (shoptypeTD == string.Empty)
                {
                    shoptypeTD = "unknown";
                }

                TDGAVirtualCurrency.OnChargeRequest(orderTD, splitMsg[2], priceTD, "CNY", 1, shoptypeTD);
                TDGAVirtualCurrency.OnChargeSuccess(orderTD);
                #endregion TalkingData VCS CUSTOM
            }
            else if (splitMsg[1] == PURCHASE_BUY_CHAR_FULLLEVELUP || splitMsg[1] == PURCHASE_BUY_RIDE_FULLLEVELUP)
            {
                // The two tags share the analytics below and differ only in which UIManager
                // level-up runs on field 2.
                if (splitMsg[1] == PURCHASE_BUY_CHAR_FULLLEVELUP)
                {
                    UIManager.GetInstance().CharAllLevlUp(splitMsg[2]);
                }
                else if (splitMsg[1] == PURCHASE_BUY_RIDE_FULLLEVELUP)
                {
                    UIManager.GetInstance().RideAllLevlUp(splitMsg[2]);
                }

                #region TalkingData VCS CUSTOM
                int priceTD = 0;
                string itemTD = string.Empty;
                // Field 3 selects the tier: "1" gives 5 with "Full_LV", and "2" gives 10 with
                // "A_Full_LV". Any other value reports price 0 with an empty item, and these tags
                // need four fields.
                switch (splitMsg[3])
                {
                    case "1":
                        priceTD = 5;
                        itemTD = "Full_LV";
                        break;
                    case "2":
                        priceTD = 10;
                        itemTD = "A_Full_LV";
                        break;
                }

                string orderTD = "order_" + DateTime.Now.ToBinary() + "_" + TalkingDataGA.GetDeviceId();
                string shoptypeTD = PlayerPrefs.GetString("whoareyou");
                if (!PlayerPrefs.HasKey("whoareyou"))
                {
                    shoptypeTD = "unknown";
                }
                else if (shoptypeTD == string.Empty)
                {
                    shoptypeTD = "unknown";
                }

                TDGAVirtualCurrency.OnChargeRequest(orderTD, itemTD, priceTD, "CNY", 1, shoptypeTD);
                TDGAVirtualCurrency.OnChargeSuccess(orderTD);
                #endregion TalkingData VCS CUSTOM
            }
            else if (splitMsg[1] == PURCHASE_BUY_RIVIVE)
            {
                UIManager.GetInstance().popupRivie.RiviveProcess();

                #region TalkingData VCS CUSTOM
                int priceTD = 0;
                // Field 2 sets the revive price to 1 or 2; any other value reports 0.
                switch (splitMsg[2])
                {
                    case "1":
                        priceTD = 1;
                        break;
                    case "2":
                        priceTD = 2;
                        break;
                }

                string orderTD = "order_" + DateTime.Now.ToBinary() + "_" + TalkingDataGA.GetDeviceId();
                string shoptypeTD = PlayerPrefs.GetString("whoareyou");
                if (!PlayerPrefs.HasKey("whoareyou"))
                {
                    shoptypeTD = "unknown";
                }
                else if (shoptypeTD == string.Empty)
                {
                    shoptypeTD = "unknown";
                }

                string itemTD = "Rivive";

                TDGAVirtualCurrency.OnChargeRequest(orderTD, itemTD, priceTD, "CNY", 1, shoptypeTD);
                TDGAVirtualCurrency.OnChargeSuccess(orderTD);
                #endregion TalkingData VCS CUSTOM
            }
            else if (splitMsg[1] == PURCHASE_BUY_JINHUA)
            {
                UIManager.GetInstance().popupEvolution.EvolutionNowVehicle();

                #region TalkingData VCS CUSTOM
                int priceTD = 0;
                string itemTD = string.Empty;
                // Evolution has a fixed price of 6 under item "Evol", with no field read past the
                // tag.
                priceTD = 6;
                itemTD = "Evol";

                string orderTD = "order_" + DateTime.Now.ToBinary() + "_" + TalkingDataGA.GetDeviceId();
                string shoptypeTD = PlayerPrefs.GetString("whoareyou");
                if (!PlayerPrefs.HasKey("whoareyou"))
                {
                    shoptypeTD = "unknown";
                }
                else if (shoptypeTD == string.Empty)
                {
                    shoptypeTD = "unknown";
                }

                TDGAVirtualCurrency.OnChargeRequest(orderTD, itemTD, priceTD, "CNY", 1, shoptypeTD);
                TDGAVirtualCurrency.OnChargeSuccess(orderTD);
                #endregion TalkingData VCS CUSTOM
            }
            else if (splitMsg[1] == PURCHASE_BUY_DALIBAO)
            {
                UIManager.GetInstance().popupBigGift.BuyProcess();

                #region TalkingData VCS CUSTOM
                int priceTD = 0;
                string itemTD = string.Empty;
                // The big gift has a fixed price of 10 under item "BigGift".
                priceTD = 10;
                itemTD = "BigGift";

                string orderTD = "order_" + DateTime.Now.ToBinary() + "_" + TalkingDataGA.GetDeviceId();
                string shoptypeTD = PlayerPrefs.GetString("whoareyou");
                if (!PlayerPrefs.HasKey("whoareyou"))
                {
                    shoptypeTD = "unknown";
                }
                else if (shoptypeTD == string.Empty)
                {
                    shoptypeTD = "unknown";
                }

                TDGAVirtualCurrency.OnChargeRequest(orderTD, itemTD, priceTD, "CNY", 1, shoptypeTD);
                TDGAVirtualCurrency.OnChargeSuccess(orderTD);
                #endregion TalkingData VCS CUSTOM
            }
            else if (splitMsg[1] == PURCHASE_BUY_SHOUCHONGLIBAO)
            {
                UIManager.GetInstance().popupFirstBigGift.BuyProcess();

                #region TalkingData VCS CUSTOM
                int priceTD = 0;
                string itemTD = string.Empty;
                // The first-purchase gift has a fixed price of 3 under item "FirstBigGift".
                priceTD = 3;
                itemTD = "FirstBigGift";

                string orderTD = "order_" + DateTime.Now.ToBinary() + "_" + TalkingDataGA.GetDeviceId();
                string shoptypeTD = PlayerPrefs.GetString("whoareyou");
                if (!PlayerPrefs.HasKey("whoareyou"))
                {
                    shoptypeTD = "unknown";
                }
                else if (shoptypeTD == string.Empty)
                {
                    shoptypeTD = "unknown";
                }

                TDGAVirtualCurrency.OnChargeRequest(orderTD, itemTD, priceTD, "CNY", 1, shoptypeTD);
                TDGAVirtualCurrency.OnChargeSuccess(orderTD);
                #endregion TalkingData VCS CUSTOM
            }
        }
    }

    void OnOk()
    {

    }

    /// <summary>
    /// Forwards to Instance instead of this component, so a message that reaches a second
    /// AndroidManager still updates the one Instance returns.
    /// </summary>
    void AndroidLog(string newAndroidLog)
    {
        Instance.FromAndroidMsg(newAndroidLog);
    }

    /// <summary>
    /// Returns the cached component first. If none is cached, it searches the scene for an existing
    /// one, and only if none exists does it create a new GameObject named "AndroidManager". Unity's
    /// null check is true for a destroyed component, so a destroyed instance gets replaced.
    /// </summary>
    public static AndroidManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(AndroidManager)) as AndroidManager;
                if (_instance == null)
                {
                    _instance = new GameObject("AndroidManager").AddComponent<AndroidManager>();
                }
            }
            return _instance;
        }
    }

}
