/*
 * Runs the rune stone zone screen. Open closes every other popup, hides the three sub-popups, and
 * closes again if the zone data is null; otherwise it wires the buttons, resets the paging start
 * and fills the slots. RefreshZones walks the zone keys in the dictionary's enumeration order,
 * gives each field slot one key from startIndex on, and hides the slots left over.
 */
using UnityEngine;
using epi;

public class UIPopupFindRuneStone : UIPopupBase
{
	public UIPopupFindRuneStone_SelectChar	popupSelectChar;
	public UIPopupFindRuneStone_Result		popupResult;
	public UIPopupFindRuneStone_Book		popupRuneStoneBook;
	
	public RuneStoneFieldSlot[]	runeStoneFieldSlots;
	
	public UIMoneyViewer	viewerMoney;
	public UIMoneyViewer	viewerGold;

	public UIButton btnRuneStoneBack;
	public UIButton btnPrev;
	public UIButton btnNext;
	public UIButton btnRuneStoneBook;
	public UILabel lblEventTitle;

	/// <summary>
	/// totalCount is set to the zone count in Open; startIndex is the first key shown and is reset
	/// to 0 there.
	/// </summary>
	int totalCount;
	int startIndex;
	

	public void Open()
	{
		UIManager.GetInstance().CloseAllPopups();
		base.Open();
		gameObject.SetActive(true);
		
		popupSelectChar.gameObject.SetActive(false);
		popupResult.gameObject.SetActive(false);
		popupRuneStoneBook.gameObject.SetActive(false);
		
		// Returning before the handlers and RefreshAll leaves the screen closed and the slots
		// untouched when there is no zone data.
		if (GAME_DATA.runeStoneZones == null)
		{
			Close();
			return;
		}
		
		UIEventListener.Get( btnRuneStoneBack.gameObject ).onClick -= OpenRuneStoneBack;
		UIEventListener.Get( btnRuneStoneBack.gameObject ).onClick += OpenRuneStoneBack;

		UIEventListener.Get( btnRuneStoneBook.gameObject ).onClick -= OpenRuneStoneBook;
		UIEventListener.Get( btnRuneStoneBook.gameObject ).onClick += OpenRuneStoneBook;


		startIndex = 0;
		totalCount = epi.GAME_DATA.runeStoneZones.Count;

		lblEventTitle.text = epi.GAME_DATA.titleTextRuneStone;
		
		RefreshAll();
	}
	
	public void RefreshAll()
	{
		RefreshZones();
		RefreshMyMoneyAndGold();
	}
	
	public void RefreshZones()
	{
		if (epi.GAME_DATA.runeStoneZones == null)
		{
			return;
		}
		
		// Trace: 5 slots, startIndex 0 and 3 keys give j = 0, 1, 2, so slots 0 to 2 get data and
		// the loop below hides slots 3 and 4. With no keys, or startIndex past every key, j keeps
		// its start value Length - 1 and no slot is hidden.
		int i = -1;
		int j = runeStoneFieldSlots.Length - 1;

		foreach( string key in epi.GAME_DATA.runeStoneZones.Keys)
		{
			i++;
			if (i < startIndex)
			{
				continue;
			}
			
			j = i - startIndex;
			
			if (j >= runeStoneFieldSlots.Length)
			{
				break;
			}
			runeStoneFieldSlots[j].SetData( key );
		}
		
		for (int k = j + 1; k < runeStoneFieldSlots.Length; k++)
		{
			runeStoneFieldSlots[k].gameObject.SetActive(false);
		}
		
		// Both paging buttons are always hidden here.
		btnPrev.gameObject.SetActive(false);
		btnNext.gameObject.SetActive(false);
	}
	
	public void RefreshMyMoneyAndGold()
	{
		viewerMoney.RefreshValues();
		viewerGold.RefreshValues();
	}
	
	private void OpenRuneStoneBack(GameObject go)
	{
		UIManager.GetInstance().popupRuneStoneBack.Open();
	}

	void OpenRuneStoneBook( GameObject go )
	{
		popupRuneStoneBook.Open();
	}
}
