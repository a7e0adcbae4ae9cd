/*
 * Shows a two-tab popup, options and personal records, and keeps its checkboxes in step with the
 * stored settings. Open closes other popups, hooks every checkbox and button handler, and then
 * calls RefreshStatus. RefreshStatus picks the visible panel from the tab checkboxes, sets the
 * sound, music and performance checkboxes from Options, and fills the record labels from
 * PlayerInfo. The option handlers write back to Options on each click, so the checkboxes only
 * match the settings because RefreshStatus reads them on every open. The credit button hands off
 * to a separate credit popup.
 */
using UnityEngine;

public class UIPopupEtc : UIPopupBase
{
	public UICheckbox cbxCateOptions;
	public UICheckbox cbxCateRecords;
	public UIButton btnEvent;
	public UIButton btnOpenCredit;
	public UIPopupCredit popupCredit;
	public UILabel lblScore;
	public UILabel lblScoreSub;
	public UILabel lblDistance;
	public UILabel lblPlayCount;
	public UILabel lblGetMoney;
	
	public UICheckbox cbxOptionSound;
	public UICheckbox cbxOptionMusic;
	public UICheckbox cbxOptionPerformanceLevel;
	
	public UILabel lblSystemInfo;
	
	public GameObject pnlCateOptions;
	public GameObject pnlCateRecords;

	private string _systemInfo;
	
	public void Open()
	{
		// Other popups are closed first so this one is the only popup showing.
		UIManager.GetInstance().CloseAllPopups();
		base.Open();
		gameObject.SetActive(true);
		
		// Open runs every time the popup is shown, so each handler is removed before it is added;
		// this keeps exactly one subscription per handler instead of one more call per click on
		// each open.
		UIEventListener.Get(cbxCateOptions.gameObject).onClick -= OnClickCateOptions;
		UIEventListener.Get(cbxCateOptions.gameObject).onClick += OnClickCateOptions;
		UIEventListener.Get(cbxCateRecords.gameObject).onClick -= OnClickCateRecords;
		UIEventListener.Get(cbxCateRecords.gameObject).onClick += OnClickCateRecords;

		UIEventListener.Get(cbxOptionSound.gameObject).onClick -= OnClickSound;
		UIEventListener.Get(cbxOptionSound.gameObject).onClick += OnClickSound;
		
		UIEventListener.Get(cbxOptionMusic.gameObject).onClick -= OnClickMusic;
		UIEventListener.Get(cbxOptionMusic.gameObject).onClick += OnClickMusic;
		
		UIEventListener.Get(cbxOptionPerformanceLevel.gameObject).onClick -= OnClickPerformanceLevel;
		UIEventListener.Get(cbxOptionPerformanceLevel.gameObject).onClick += OnClickPerformanceLevel;
				
		UIEventListener.Get(btnEvent.gameObject).onClick -= OnClickEvent;
		UIEventListener.Get(btnEvent.gameObject).onClick += OnClickEvent;
		
		UIEventListener.Get(btnOpenCredit.gameObject).onClick -= OnClickOpenCredit;
		UIEventListener.Get(btnOpenCredit.gameObject).onClick += OnClickOpenCredit;
		// Runs last so the checkboxes show the stored settings before the user can click them.
		RefreshStatus();
	}
	
	void OnClickOpenCredit(GameObject go)
	{
		popupCredit.Open();
	}
	
	void OnClickLogout(GameObject go)
	{		
	}
	
	public void OnClickCyronexApp(GameObject go)
	{		
	}
	
	void OnClickDropout(GameObject go)
	{		
	}
	
	void OnClickMailTo(GameObject go)
	{	
	}
	
	void OnClickCyronexPolicy(GameObject go)
	{		
	}
	
	void OnClickEvent(GameObject go)
	{
		NetworkManager.GetInstance().GoEventButton();
	}
	
	void OnLogout()
	{
		NetworkManager.GetInstance().SendLogout();
	}
	
	void OnDropout()
	{
		NetworkManager.GetInstance().SendDropout();
	}
	
	public void RefreshStatus()
	{
		// Both panels are hidden first and at most one is shown again: the options tab wins if
		// both are checked, and if neither is checked both stay hidden.
		pnlCateOptions.SetActive(false);
		pnlCateRecords.SetActive(false);
		if(cbxCateOptions.isChecked)
		{
			pnlCateOptions.SetActive(true);
		}
		else if(cbxCateRecords.isChecked)
		{
			pnlCateRecords.SetActive(true);
		}
		
		// Any nonzero volume shows as checked and exactly 0.0 shows as unchecked, which matches
		// OnClickSound writing only 1.0 or 0.0.
		if(Options.GetInstance().GetSoundVol() == 0.0f)
		{
			cbxOptionSound.isChecked = false;
		}
		else
		{
			cbxOptionSound.isChecked = true;
		}
		if(Options.GetInstance().GetBGMVol() == 0.0f)
		{
			cbxOptionMusic.isChecked = false;
		}
		else
		{
			cbxOptionMusic.isChecked = true;
		}
		
		// Level 3 shows as unchecked and every other level as checked, which matches
		// OnClickPerformanceLevel writing only 1 or 3.
		if(Options.staticPerformanceLevel == 3)
		{
			cbxOptionPerformanceLevel.isChecked = false;
		}
		else
		{
			cbxOptionPerformanceLevel.isChecked = true;
		}
		
		lblSystemInfo.text = TextDatas.VER_INFO;
		
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		lblScore.text = UIManager.GetCommaScore(playerInfo.recordScore);
		lblScoreSub.text = string.Format(TextDatas.SCORE, UIManager.GetCommaScore(playerInfo.recordScoreSub)); 
		lblPlayCount.text = string.Format(TextDatas.STAGE_NUM, UIManager.GetCommaScore(playerInfo.recordPlayCount));
		lblGetMoney.text = UIManager.GetCommaScore(playerInfo.recordGetMoney);
		// The stored record distance is divided by 10 before comma formatting, and the unit text
		// is appended inside the format argument.
		lblDistance.text = string.Format(TextDatas.RESULT_DISTANCE, UIManager.GetCommaScore(playerInfo.recordDistance / 10) + TextDatas.INFO_MITER);
	}
	
	/// <summary>
	/// The tab handlers switch the panels directly and do not call RefreshStatus.
	/// </summary>
	void OnClickCateOptions(GameObject go)
	{
		pnlCateOptions.SetActive(true);
		pnlCateRecords.SetActive(false);
	}
	
	void OnClickCateRecords(GameObject go)
	{
		pnlCateOptions.SetActive(false);
		pnlCateRecords.SetActive(true);
	}
	
	void OnClickSound(GameObject go)
	{
		// The checkbox state seen when the click reaches this handler maps to full volume or zero
		// volume, with no in-between value.
		if(cbxOptionSound.isChecked == true)
		{
			Options.GetInstance().SetSoundVol(1.0f);
		}
		else
		{
			Options.GetInstance().SetSoundVol(0.0f);
		}
	}
	
	void OnClickMusic(GameObject go)
	{
		if(cbxOptionMusic.isChecked == true)
		{			
			Options.GetInstance().SetBGMVol(1.0f);
		}
		else
		{
			Options.GetInstance().SetBGMVol(0.0f);
		}
	}
	
	void OnClickPerformanceLevel(GameObject go)
	{	
		// Checked maps to level 1 and unchecked to level 3. Both branches then re-initialise the
		// snow renderer so the effect picks up the new level.
		if(cbxOptionPerformanceLevel.isChecked == true)
		{
			Options.GetInstance().SetPerformanceLevel(1);
			MainUIEffectManager.GetInstance().InitSnowRenderer();
		}
		else
		{
			Options.GetInstance().SetPerformanceLevel(3);
			MainUIEffectManager.GetInstance().InitSnowRenderer();
		}
	}
	
	void OnClickPushEnable(GameObject go)
	{		
	}
	
	void OnClickResolution4x3(GameObject go)
	{
	}
	
	void OnClickJoinChamp(GameObject go)
	{
	}
	
	/// <summary>
	/// Closing only hides the popup object; the handlers stay subscribed until the next Open.
	/// </summary>
	public override void CloseEvent()
	{
		gameObject.SetActive(false);
	}
}
