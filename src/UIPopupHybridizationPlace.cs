/*
 * Shows the hybrid rooms from game data in a row of place slots, along with the player's money and
 * gold, and opens the ride book or the result popup. Open closes other popups and closes itself
 * again when there is no room data; otherwise it registers the book button, resets paging and
 * calls RefreshAll. RefreshZones gives each room key, in dictionary order, to one slot and places
 * the row from the room count.
 */
using UnityEngine;
using epinamou;

public class UIPopupHybridizationPlace : UIPopupBase
{
    public UIPopupFindRuneStone_SelectChar popupSelectChar;
    public UIPopupHybridizationPlace_Result popupResult;
    public HybridizationPlaceSlot[] hybridizationPlaceSlots;

    public UIMoneyViewer viewerMoney;
    public UIMoneyViewer viewerGold;

    public UIButton btnPrev;
    public UIButton btnNext;
    public UIButton btnRideBook;

    public UILabel lblEventTitle;

    private int totalCount = 0;
    private int startIndex = 0;

    public void Open()
    {
        UIManager.GetInstance().CloseAllPopups();

        base.Open();

        gameObject.SetActive(true);

        popupSelectChar.gameObject.SetActive(false);
        popupResult.gameObject.SetActive(false);

        // Without room data the popup closes straight away.
        if(epi.GAME_DATA.hybridRooms == null)
        {
            Close();
            return;
        }

        UIEventListener.Get(btnRideBook.gameObject).onClick -= OpenRideBook;
        UIEventListener.Get(btnRideBook.gameObject).onClick += OpenRideBook;

        lblEventTitle.text = epi.GAME_DATA.titleTextHybridization;

        startIndex = 0;
        totalCount = epi.GAME_DATA.hybridRooms.Count;

        RefreshAll();
    }

    public void RefreshAll()
    {
        RefreshZones();
        RefreshMyMoneyAndGold();
    }

    public void RefreshZones()
    {
        if(epi.GAME_DATA.hybridRooms == null)
        {
            return;
        }    

        for(int i = 0; i < hybridizationPlaceSlots.Length; i++)
        {
            hybridizationPlaceSlots[i].gameObject.SetActive(false);
        }

        // data_i counts rooms in key order, and rooms before startIndex are skipped. zone_i is the
        // room's slot, and the loop stops once the slots run out.
        int data_i = -1;
        int zone_i = hybridizationPlaceSlots.Length - 1;

        foreach(string key in epi.GAME_DATA.hybridRooms.Keys)
        {
            data_i++;

            if(data_i < startIndex)
            {
                continue;
            }

            zone_i = data_i - startIndex;

            if(zone_i >= hybridizationPlaceSlots.Length)
            {
                break;
            }
            hybridizationPlaceSlots[zone_i].SetData(key);
        }

        int emptyCount = 0;
        // Slots after the last filled one are hidden again; with no rooms zone_i stays at the last
        // index and none are touched.
        for(int i = zone_i + 1; i < hybridizationPlaceSlots.Length; i++)
        {
            emptyCount++;
            hybridizationPlaceSlots[i].gameObject.SetActive(false);
        }

        float startX = -420;

        // The row's left edge depends on the room count, and slots sit 281 apart. Example: 2 rooms
        // gives x = 28 and 309; 4 or more use -420.
        switch(epi.GAME_DATA.hybridRooms.Keys.Count)
        {
            default: startX = -420; break;
            case 1: startX = -114; break;
            case 2: startX = 28; break;
            case 3: startX = -273; break;
        }

        for(int i = 0; i < hybridizationPlaceSlots.Length; i++)
        {
            hybridizationPlaceSlots[i].gameObject.transform.localPosition = new Vector3(startX + (i * 281), hybridizationPlaceSlots[i].gameObject.transform.localPosition.y, hybridizationPlaceSlots[i].gameObject.transform.localPosition.z);
        }

        // Paging buttons are always hidden here, so startIndex stays 0.
        btnPrev.gameObject.SetActive(false);
        btnNext.gameObject.SetActive(false);
    }

    public void RefreshMyMoneyAndGold()
    {
        viewerMoney.RefreshValues();
        viewerGold.RefreshValues();
    }

    private void OpenRideBook(GameObject go)
    {
        UIManager.GetInstance().popupHybridization.Open(null, UIPopupHybridization.TYPE_BOOK, 0, 0);
    }

    public void OpenResult()
    {
        popupResult.Open();
    }
}
