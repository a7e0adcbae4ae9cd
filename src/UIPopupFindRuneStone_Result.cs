/*
 * Shows the rune stone gained from an exploration, using the ids left in GAME_DATA. Open shows
 * nothing when no id is set; otherwise it plays a sound and fills the slot, name and ability text
 * under the explorer title. ChangeTitle_buy swaps to the buy title.
 */
using UnityEngine;

public class UIPopupFindRuneStone_Result : MonoBehaviour 
{
	public UIButton btnClose;
	public UILabel lblInfo;
	public UILabel lblName;

	public RuneStoneSlot runeSlot;

	public GameObject pnlTitle_explorer;
	public GameObject pnlTitle_buy;
	
	private string _gainedRuneStoneId;
	private string _gainedPowerStone;

	void Start()
	{
		// Start runs once per component, so this single add leaves one handler.
		UIEventListener.Get(btnClose.gameObject).onClick += OnClose;
	}

	public void Open()
	{
		_gainedRuneStoneId = epi.GAME_DATA.runeStoneGetId;
		_gainedPowerStone = epi.GAME_DATA.runeStoneGetId_powerStone;
		
		// Opens nothing when no rune stone was gained.
		if (string.IsNullOrEmpty(_gainedRuneStoneId))
		{
			return;
		}

		SoundManager.GetInstance().missionSuccess.PlaySound();

		gameObject.SetActive(true);

		// The ability text is read at level - 1: a stone at level 3 gets the text for index 2.
		int level = PlayerInfo.GetInstance().GetRuneStoneLevel(_gainedRuneStoneId);
		runeSlot.SetData( _gainedRuneStoneId);
		runeSlot.isClickLock = true;
		// The name is looked up by the stone's type, so the id must exist in runeStoneDatas.
		lblName.text = string.Format(TextDatas.POPUP_RUNESTONEZONE_COMPLETE, TextDatas.GetInstance().RUNESTONE_NAMES[epi.GAME_DATA.runeStoneDatas[_gainedRuneStoneId].type]);
		lblInfo.text = PlayerInfo.GetInstance().GetRuneStoneAbillityText(_gainedRuneStoneId, level - 1);

		pnlTitle_explorer.SetActive(true);
		pnlTitle_buy.SetActive(false);
	}



	/// <summary>
	/// Call after Open, since Open always switches back to the explorer title.
	/// </summary>
	public void ChangeTitle_buy()
	{
		pnlTitle_explorer.SetActive(false);
		pnlTitle_buy.SetActive(true);
	}

	void OnClose( GameObject go )
	{
		gameObject.SetActive( false );
	}


}
