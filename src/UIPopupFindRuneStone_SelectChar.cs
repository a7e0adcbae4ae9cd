/*
 * Lets the player pick a character to send exploring a rune stone zone. On the first Open it
 * caches candidate codes from the shop's character list, and on each Open it filters them to
 * unlocked characters not yet tied to a zone. The StartCreateIcons coroutine lays the icons out in
 * a grid, cloning slot templates when more are needed. Clicking an icon records its code and moves
 * the highlight; accept sends the explore request with the zone code from
 * RuneStoneFieldSlot.lastClickedCode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using epi;

public class UIPopupFindRuneStone_SelectChar : MonoBehaviour {

	public List<CharacterSlot> charSlots = new List<CharacterSlot>() {};
	public List<UIButton> charSlotBtns = new List<UIButton>() {};

	/// <summary>
	/// Rebuilt on each Open from the _list cache below.
	/// </summary>
	List<string> list = new List<string>() {};
	
	public UIButton			btnClose;
	public UIButton			btnAccept;

	public UISprite pnlSelect;
	
	string				selectCharCode;
	private List<string> _list;
	private string lastClickedCharCode;

	void Start()
	{
		UIEventListener.Get(btnClose.gameObject).onClick -= OnClose;
		UIEventListener.Get(btnClose.gameObject).onClick += OnClose;
		
		UIEventListener.Get(btnAccept.gameObject).onClick -= OnAccept;
		UIEventListener.Get(btnAccept.gameObject).onClick += OnAccept;
	}

	public void Open()
	{
		gameObject.SetActive( true);
		lastClickedCharCode = null;
		
		list.Clear();
		
		PlayerInfo pInfo = PlayerInfo.GetInstance();
		ShopDatas sData = ShopDatas.GetInstance();

		// Built only on the first Open; later changes to shop data or unlocks do not reach this
		// cache.
		if (_list == null)
		{
			string prevCode = string.Empty;
			_list = new List<string>();
			
			for(int i=0; i<sData.charList.Length; i++)
			{
				// The code is the text before the first ':'. prevCode skips only adjacent repeats:
				// "X:1", "X:2", "Y" give X, Y, but a code that appears again later is added again.
				string smallCode = sData.charList[i].Split(':')[0];
				bool hasprice = sData.characterPrices.ContainsKey(smallCode) ;
				bool unlockcahr = PlayerInfo.GetInstance().unlockCharsDic.ContainsKey(smallCode);
				if( prevCode != smallCode)
				{
					if(hasprice || unlockcahr)
					{
						_list.Add(smallCode);
						prevCode = smallCode;
					}
				}
			}
			
		}
		
		for (int i=0; i<_list.Count; i++)
		{
			string charCode = _list[i];
			// A code is kept only if no zone uses it and it is unlocked. With no zones the loop
			// never runs, so every cached code is kept, unlocked or not.
			bool isExistRuneStoneZone = true;
			foreach (string key in epi.GAME_DATA.runeStoneZones.Keys)
			{
				if (epi.GAME_DATA.runeStoneZones[key].charCode == charCode || !pInfo.IsUnlockedCharacter(charCode))
				{
					isExistRuneStoneZone = false;
					break;
				}
			}
			
			if (isExistRuneStoneZone)
			{
				list.Add(charCode);
			}
		}

		StartCoroutine (StartCreateIcons ());
	}
	
	IEnumerator StartCreateIcons()
	{
		for( int i= 0; i<charSlots.Count; i++)
		{
			charSlots[i].gameObject.SetActive(false);
			charSlotBtns[i].gameObject.SetActive(false);
		}
		
		pnlSelect.gameObject.SetActive(false);

		
		for( int i=0; i<list.Count; i++ )
		{

			// The short wait before each icon makes them appear one at a time.
			yield return new WaitForSeconds(0.01f);
			
			// With more entries than slots, the first slot and button are cloned under the same
			// parents, so at least one of each must exist.
			if( charSlots.Count <= i)
			{
				CharacterSlot cs = Instantiate(charSlots[0]) as CharacterSlot;
				cs.transform.parent = charSlots[0].transform.parent;
				charSlots.Add(cs);
			
				UIButton btn = Instantiate(charSlotBtns[0]) as UIButton;
				btn.transform.parent = charSlotBtns[0].transform.parent;
				charSlotBtns.Add(btn);
				
			}
			// Six columns 81 units apart: i = 7 gives col 1, row 1, placed at (-30, 16).
			int col = i % 6;
			int row = i / 6;
			charSlots[i].transform.localPosition = new Vector3( -111 + 81 * col, 97 - 81 * row );
			charSlots[i].RefreshIconSmall( list[i], 0 );
			
			charSlotBtns[i].gameObject.SetActive( true );
			charSlotBtns[i].transform.localPosition = charSlots[ i ].transform.localPosition;
			// The index is stored as the button name and parsed back in OnClickSlot.
			charSlotBtns[i].name = i.ToString();
			UIEventListener.Get( charSlotBtns[i].gameObject ).onClick -= OnClickSlot;
			UIEventListener.Get( charSlotBtns[i].gameObject ).onClick += OnClickSlot;
		}
	}
	
	void OnClickSlot( GameObject go )
	{
		int index = 0;
		// On a failed parse the index is 0.
		int.TryParse(go.name, out index);

		pnlSelect.gameObject.SetActive(true);
		pnlSelect.gameObject.transform.localPosition = new Vector3(charSlots[index].gameObject.transform.localPosition.x - 3f, charSlots[index].gameObject.transform.localPosition.y, pnlSelect.gameObject.transform.localPosition.z);

		lastClickedCharCode = charSlots[index].codeSmallIcon;
	}
	
	/// <summary>
	/// With no selected character, accept only closes the popup.
	/// </summary>
	void OnAccept( GameObject go )
	{
		if (!string.IsNullOrEmpty(lastClickedCharCode))
		{
			NetworkManager.GetInstance().SendStartExploreRuneStoneZone(RuneStoneFieldSlot.lastClickedCode, lastClickedCharCode);
		}
		
		Close();
	}

	void OnClose( GameObject go )
	{
		Close();
	}
	
	public void Close()
	{
		gameObject.SetActive( false );
	}
}
