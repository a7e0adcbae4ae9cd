/*
 * Shows a two-page book of rune stones. Each page compares three entries of runeStoneUnlockDatas
 * with a fixed letter and shows a slot with the matching code, or hides it. Refresh reads entries
 * 0 to 5 and slots 0 to 2, so it needs at least six entries and three slots. OnPrev and OnNext
 * only switch between pages 1 and 2.
 */
using UnityEngine;

public class UIPopupFindRuneStone_Book : MonoBehaviour {

	public UIButton btnGoRuneStoneField;
	public UIButton btnRunStoneBack;
	public UIButton btnClose;
	public UIButton btnPrevPage;
	public UIButton btnNextPage;

	public RuneStoneBookSlot[] slots;

	/// <summary>
	/// Either 1 or 2; Open resets it to 1.
	/// </summary>
	int _page;
	
	public void Open()
	{
		gameObject.SetActive(true);

		UIEventListener.Get(btnGoRuneStoneField.gameObject).onClick -= OnGoReneStoneField;
		UIEventListener.Get(btnGoRuneStoneField.gameObject).onClick += OnGoReneStoneField;

		UIEventListener.Get(btnRunStoneBack.gameObject).onClick -= OnGoRunStoneBack;
		UIEventListener.Get(btnRunStoneBack.gameObject).onClick += OnGoRunStoneBack;

		UIEventListener.Get( btnClose.gameObject ).onClick -= OnClose;
		UIEventListener.Get( btnClose.gameObject ).onClick += OnClose;

		UIEventListener.Get( btnPrevPage.gameObject ).onClick -= OnPrev;
		UIEventListener.Get( btnPrevPage.gameObject ).onClick += OnPrev;

		UIEventListener.Get( btnNextPage.gameObject ).onClick -= OnNext;
		UIEventListener.Get( btnNextPage.gameObject ).onClick += OnNext;


		_page = 1;

		Refresh();
	}

	void Refresh()
	{
		// Page 1 reads entries 0 to 2 and page 2 reads entries 3 to 5, both into the same three
		// slots. Only next is shown on page 1 and only prev on page 2.
		if (_page == 1)
		{
			btnPrevPage.gameObject.SetActive(false);
			btnNextPage.gameObject.SetActive(true);

			// A slot shows only when its entry equals exactly its letter; any other value,
			// including empty, hides it.
			if (epi.GAME_DATA.runeStoneUnlockDatas[0] == "A")
			{
				slots[0].gameObject.SetActive(true);
				slots[0].SetData("RSTA");
			}
			else
			{
				slots[0].gameObject.SetActive(false);
			}
			
			if (epi.GAME_DATA.runeStoneUnlockDatas[1] == "B")
			{
				slots[1].gameObject.SetActive(true);
				slots[1].SetData("RSTB");
			}
			else
			{
				slots[1].gameObject.SetActive(false);
			}
			
			if (epi.GAME_DATA.runeStoneUnlockDatas[2] == "C")
			{
				slots[2].gameObject.SetActive(true);
				slots[2].SetData("RSTC");
			}
			else
			{
				slots[2].gameObject.SetActive(false);
			}
		}
		else if (_page == 2)
		{
			btnPrevPage.gameObject.SetActive(true);
			btnNextPage.gameObject.SetActive(false);

			if (epi.GAME_DATA.runeStoneUnlockDatas[3] == "D")
			{
				slots[0].gameObject.SetActive(true);
				slots[0].SetData("RSTD");
			}
			else
			{
				slots[0].gameObject.SetActive(false);
			}
			
			if (epi.GAME_DATA.runeStoneUnlockDatas[4] == "E")
			{
				slots[1].gameObject.SetActive(true);
				slots[1].SetData("RSTE");
			}
			else
			{
				slots[1].gameObject.SetActive(false);
			}
			
			if (epi.GAME_DATA.runeStoneUnlockDatas[5] == "F")
			{
				slots[2].gameObject.SetActive(true);
				slots[2].SetData("RSTF");
			}
			else
			{
				slots[2].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Only closes the book, leaving the rune stone screen that opened it.
	/// </summary>
	void OnGoReneStoneField( GameObject go )
	{
		OnClose(go);
	}

	void OnGoRunStoneBack( GameObject go )
	{
		UIManager.GetInstance().popupRuneStoneBack.Open();
	}

	void OnClose( GameObject go )
	{
		gameObject.SetActive( false );
	}

	/// <summary>
	/// Acts only on page 2; on page 1 the click does nothing.
	/// </summary>
	void OnPrev( GameObject go )
	{
		if (_page == 2)
		{
			_page = 1;
			Refresh();
		}
	}

	void OnNext( GameObject go )
	{
		if (_page == 1)
		{
			_page = 2;
			Refresh();
		}
	}
}
