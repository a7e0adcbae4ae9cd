/*
 * Shows Shop's two starter packs in a popup, with a countdown to the offer's end. init shows each
 * pack whose code is non-empty, then places two packs side by side or centers a single one. It
 * also records the start time that Update's countdown measures from.
 */
using UnityEngine;

using epi;
using System;

public class UIStartPackShopPopup : MonoBehaviour
{
    private int itemN = 0;

    public UIStartPackItem[] items = new UIStartPackItem[2];
    public UILabel lblLimTime;

    private DateTime initedDate;
	
    public void init(){
    	itemN = 0;
        initedDate = DateTime.Now;

        if (!string.IsNullOrEmpty(Shop.startPackA.code))
        {
            Shop.startPackA.itemName = TextDatas.STARTPACK_A_NAME;

            items[0].gameObject.SetActive(true);
            items[0].setInfo(Shop.startPackA);
            
            itemN++;
        }else
            items[0].gameObject.SetActive(false);

        if (!string.IsNullOrEmpty(Shop.startPackB.code))
        {
            Shop.startPackB.itemName = TextDatas.STARTPACK_B_NAME;

            items[1].gameObject.SetActive(true);
            items[1].setInfo(Shop.startPackB);
            
            itemN++;
        }
        else
            items[1].gameObject.SetActive(false);

        if (itemN == 2)
        {
            items[0].transform.localPosition = new Vector3(-180f, -135f, 0f);
            items[1].transform.localPosition = new Vector3(180f, -135f, 0f);
        }
        else
        {
            Transform t;
            // If neither pack has a code, item 1 is moved even though it is hidden.
            if (!string.IsNullOrEmpty(Shop.startPackA.code))
                t = items[0].transform;
            else
                t = items[1].transform;

            t.localPosition = new Vector3(0f, -135f, 0f);
        }
    }

    private void Update()
    {
        TimeSpan ts = new TimeSpan(0, 0, getLifeTick());

        string time;
        // Only the largest nonzero unit is shown. For example, 6600 seconds is 1 h 50 m, so it
        // shows 01 with the hour unit.
        if (ts.Days > 0)
            time = string.Format("{0} " + TextDatas.DAY_UNIT, ts.Days);
        else if (ts.Hours > 0)
            time = string.Format("{0:D2}" + TextDatas.HOUR_UNIT, ts.Hours);
        else
            time = string.Format("{0:D2}" + TextDatas.MIN_UNIT, ts.Minutes);
        
        lblLimTime.text = string.Format(TextDatas.STARTPACK_TIME_LABEL, time);
    }

    private int getLifeTick()
    {
        TimeSpan ts = (DateTime.Now - initedDate);

        // Remaining seconds: a limit of 7200 with 600 seconds elapsed gives 6600.
        return Shop.startPackLimTime - (int)ts.TotalSeconds;
    }
}
