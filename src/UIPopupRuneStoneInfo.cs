/*
 * Shows one rune stone's name, experience and ability, and lays out the player's unlocked
 * characters in a grid so one can be picked to equip it. Open loads the stone's data and resets
 * the selection, then Refresh fills the labels and starts RefreshCoroutine, which reuses or clones
 * the slot, button and equip marker objects for each character. Character clicks only mark a
 * pending choice in _readySelectChar, and Close sends the equip request for it. OnTakeOff instead
 * sends a request with a null stone code for the character currently wearing it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPopupRuneStoneInfo : MonoBehaviour
{
	const int MAX_NUM = 12;

	public UIButton btnClose;
	public UIButton btnTakeOff;
	public UISprite	pnlSelect;
	public RuneStoneSlot	runeStone;

	public UISlider	barRuneStoneExp;
	public UILabel	lblRuneStoneInfo;
	public UILabel	lblRuneStoneName;
	public UILabel	lblRuneStoneExp;

	/// <summary>
	/// These three lists are kept index-aligned: entry i of each belongs to the same grid cell, and
	/// element 0 of each is the template that extra cells are cloned from.
	/// </summary>
	public List<CharacterSlot>	charSlots	= new List<CharacterSlot>();
	public List<UIButton>		charBtns	= new List<UIButton>();
	public List<GameObject>		equips		= new List<GameObject>();

	private int startIndex = 0;
	private string _targetRuneStoneCode;
	private P_RuneStoneData _targetRuneStoneData;
	/// <summary>
	/// Character code chosen but not yet sent; null or empty means nothing is pending when the
	/// popup closes.
	/// </summary>
	private string _readySelectChar;

	void Start ()
	{
		UIEventListener.Get(this.btnClose.gameObject).onClick += this.OnClose;
		UIEventListener.Get(this.btnTakeOff.gameObject).onClick += this.OnTakeOff;

		// Only the template button is hooked here; RefreshCoroutine hooks each clone as it creates
		// it.
		UIEventListener.Get(this.charBtns[0].gameObject).onClick += this.OnClickChar;
	}
	
	public void Open(string runeStoneCode_p)
	{
		_targetRuneStoneCode = runeStoneCode_p;
		_targetRuneStoneData = epi.GAME_DATA.runeStoneDatas[_targetRuneStoneCode];
		_readySelectChar = null;

		this.gameObject.SetActive(true);

		this.startIndex = 0;
		this.Refresh();

		runeStone.SetData(_targetRuneStoneCode);
	
		// Runs after SetData so the take-off button follows the slot's character icon as SetData
		// leaves it.
		this.btnTakeOff.gameObject.SetActive(this.runeStone.charSlot.gameObject.activeSelf);
	}
	
	public void Close()
	{
		this.gameObject.SetActive(false);

		// The equip request is deferred to closing, so toggling between characters sends at most
		// one request per close.
		if(!string.IsNullOrEmpty(_readySelectChar))
		{
			NetworkManager.GetInstance().SendEquipRuneStone(_readySelectChar, _targetRuneStoneCode);
		}
	}
	
	void Refresh()
	{
		this.pnlSelect.gameObject.SetActive(false);

		PlayerInfo pif = PlayerInfo.GetInstance();

		lblRuneStoneExp.text	= pif.GetRuneStoneExpPercent(_targetRuneStoneCode) + "%";
		// The percent is scaled to the slider's 0–1 range, e.g. 45 becomes 0.45.
		barRuneStoneExp.sliderValue		= pif.GetRuneStoneExpPercent(_targetRuneStoneCode) * 0.01f;

		lblRuneStoneName.text		= TextDatas.GetInstance().RUNESTONE_NAMES[_targetRuneStoneData.type];
		// The ability text is looked up with the level minus one, so level 1 reads entry 0.
		lblRuneStoneInfo.text		= PlayerInfo.GetInstance().GetRuneStoneAbillityText(_targetRuneStoneCode, PlayerInfo.GetInstance().GetRuneStoneLevel(_targetRuneStoneCode) - 1);

		StartCoroutine(this.RefreshCoroutine());
	}

	IEnumerator RefreshCoroutine()
	{
		// Every existing cell is hidden first, so cells left over from a longer earlier list stay
		// hidden.
		for(int i = 0; i < charSlots.Count; i++)
		{
			charSlots[i].gameObject.SetActive(false);
			charBtns[i].gameObject.SetActive(false);
			equips[i].gameObject.SetActive(false);
		}

		PlayerInfo pi = PlayerInfo.GetInstance();
		ShopDatas sd = ShopDatas.GetInstance();

		List<string> list = new List<string>();
		for(int i = 0; i < sd.charList.Length; i++)
		{
			// Only unlocked characters whose code contains no ':' are listed.
			if(pi.IsUnlockedCharacter(sd.charList[i]) && sd.charList[i].IndexOf(':') == -1)
			{
				list.Add(sd.charList[i]);
			}
		}

		for(int i = 0; i < list.Count; i++)
		{
			// When the list outgrows the existing cells, a new slot, button and equip marker are
			// cloned from element 0 under the same parents, after a 0.01 s wait per clone.
			if(i >= charSlots.Count)
			{
				yield return new WaitForSeconds(0.01f);

				CharacterSlot tmpSlot = (CharacterSlot)Instantiate(charSlots[0]);
				tmpSlot.gameObject.transform.parent = charSlots[0].gameObject.transform.parent;
				charSlots.Add(tmpSlot);

				UIButton tmpBtn = (UIButton)Instantiate(charBtns[0]);
				tmpBtn.gameObject.transform.parent = charBtns[0].gameObject.transform.parent;
				UIEventListener.Get(tmpBtn.gameObject).onClick += this.OnClickChar;
				charBtns.Add(tmpBtn);

				GameObject tmpObj = (GameObject)Instantiate(equips[0]);
				tmpObj.gameObject.transform.parent = equips[0].gameObject.transform.parent;
				// The clone is hidden because the marker is only shown below when that character
				// already has a rune stone.
				tmpObj.gameObject.SetActive(false);
				equips.Add(tmpObj);
			}

			charSlots[i].gameObject.SetActive(true);
			charBtns[i].gameObject.SetActive(true);

			// Cells fill six per row at 85 units across and 80 down; e.g. i = 7 gives col 1, row 1
			// and position (85, -80).
			int col = i % 6;
			int row = i / 6;

			charSlots[i].gameObject.transform.localPosition = new Vector3(col * 85, -row * 80, 0);
			charSlots[i].RefreshIconSmall(list[i]);

			charBtns[i].gameObject.transform.localPosition = new Vector3(charSlots[i].transform.localPosition.x, charSlots[i].transform.localPosition.y, 0);
			// The button's name carries its cell index, which OnClickChar parses back to find the
			// matching slot.
			charBtns[i].name = i.ToString();

			// The marker sits at z -10 on the same cell as the slot.
			equips[i].gameObject.transform.localPosition = new Vector3(charSlots[i].transform.localPosition.x, charSlots[i].transform.localPosition.y, -10.0f);
			if(!string.IsNullOrEmpty(epi.GAME_DATA.localUser.characterData[list[i]].runeStone))
			{
				equips[i].gameObject.SetActive(true);
			}
		}

		yield break;
	}

	void OnClickChar(GameObject go)
	{
		// POWER and SUPER stones are rejected with a message before any selection is made.
		if(_targetRuneStoneData.type == "POWER") // 파워스턴일경우 캐릭터 장착 불가능
		{
			UISystemPopup.OpenPopup(string.Empty, TextDatas.DONT_EQUIP_POWERSTONE, "ok");
			return;
		}

		if(_targetRuneStoneData.type == "SUPER") // 슈퍼스턴일경우 캐릭터 장착 불가능
		{
			UISystemPopup.OpenPopup(string.Empty, TextDatas.DONT_EQUIP_SUPERSTONE, "ok");
			return;
		}

		// A stone whose slot already shows a character cannot be given another one here.
		if(this.runeStone.charSlot.gameObject.activeSelf)
		{
			// alert
			UISystemPopup.OpenPopup(string.Empty, TextDatas.DONT_EQUIP_ALREADYEQUIPPED, "ok");
			return;
		}

		int charIndex	= int.Parse(go.name);

		// Clicking the already-chosen character clears the choice; any other click moves the
		// highlight to that cell, 3 units left of the slot, and makes it the pending choice.
		if(this._readySelectChar == this.charSlots[charIndex].codeSmallIcon)
		{
			this.pnlSelect.gameObject.SetActive(false);
			this._readySelectChar = null;
		}
		else
		{
			this.pnlSelect.gameObject.SetActive(true);
			this.pnlSelect.gameObject.transform.localPosition = new Vector3(this.charSlots[charIndex].transform.localPosition.x - 3.0f, this.charSlots[charIndex].transform.localPosition.y, -1);

			_readySelectChar = this.charSlots[charIndex].codeSmallIcon;
		}
	}

	void OnTakeOff(GameObject go)
	{
		// code 보낼때 null
		_targetRuneStoneCode = null;
		// The wearer's code comes from the slot's character icon, and the request is sent right
		// away with the null stone code.
		_readySelectChar = this.runeStone.charSlot.codeSmallIcon;

		NetworkManager.GetInstance().SendEquipRuneStone(_readySelectChar, _targetRuneStoneCode);
		this.Close();
	}

	void OnClose(GameObject go)
	{
		this.Close();
	}
}
