/*
 * Rank-up popup comparing the player with the ranker just passed. Open shows both ranks as they
 * were before the change, and SwitchRank swaps the labels to the new ranks. Closing also closes
 * the result popups. The player can instead confirm a boast, which closes the popup and sends a
 * request for the passed ranker.
 */
using System;
using UnityEngine;

public class UIPopupRankup : MonoBehaviour
{
	public RankupPanel targetPanel;
	public RankupPanel myPanel;
	public UIButton btnOk;
	public UIButton btnSendShoes;
	public UILabel lblInfo;
	
	private int beforeMyRank;
	private int afterMyRank;
	private int beforeTargetRank;
	private int afterTargetRank;
	
	public void Open(int step_p)
	{
		gameObject.SetActive(true);
		UIEventListener.Get(btnOk.gameObject).onClick -= OnClickOk;
		UIEventListener.Get(btnOk.gameObject).onClick += OnClickOk;
		UIEventListener.Get(btnSendShoes.gameObject).onClick -= OnClickSendShoes;
		UIEventListener.Get(btnSendShoes.gameObject).onClick += OnClickSendShoes;
		
		btnSendShoes.isEnabled = true;
		btnSendShoes.gameObject.SetActive(true);
		
		lblInfo.text = string.Format(TextDatas.POPUP_RANKUP, step_p.ToString());
		
		animation.Play("rankup");
		SoundManager.GetInstance().newRecord.PlaySound();

		RankerData myRankerData = RankingManager.GetInstance().GetMyRankerData();
		RankerData loserRankerData = RankingManager.GetInstance().GetMyLoserRankerData();
		
		beforeTargetRank = myRankerData.rank;
		// Before and after ranks come from the current rank and step_p. With rank 3 and step 2,
		// the player first shows 5 and the target 3; after SwitchRank the player shows 3 and the
		// target 4.
		beforeMyRank = beforeTargetRank + step_p;
		afterMyRank = myRankerData.rank;
		afterTargetRank = afterMyRank + 1;
		
		myPanel.SetRankerData(myRankerData);
		targetPanel.SetRankerData(loserRankerData);
		
		myPanel.lblRank.text = beforeMyRank.ToString();
		targetPanel.lblRank.text = beforeTargetRank.ToString();
		myPanel.rankerData = myRankerData;
		targetPanel.rankerData = loserRankerData;
	}
	
	public void OnClickOk(GameObject go)
	{
		gameObject.SetActive(false);
		UIManager.GetInstance().popupResult.CloseAllPopup();
	}
	
	private void OnClickSendShoes(GameObject go)
	{
		string msg = TextDatas.GetInstance().GetTextFromServer("SENDMSGPOPUP_WIN", null, targetPanel.rankerData.name);
		// The {leftfspoint} placeholder in the server text is filled with the friend points left
		// today.
		msg = msg.Replace("{leftfspoint}", PlayerInfo.GetInstance().friendLeftTodayPoint.ToString());
		UISystemPopup.OpenPopup(string.Empty, msg, "ok_cancel", new UISystemPopup.ExcuteAfterClose(SendShoes));
	}

	void SendShoes()
	{
		OnClickOk(null);
		
		NetworkManager.GetInstance().SendRankBoast(targetPanel.rankerData.userId);
	}
	
	public void SwitchRank()
	{
		myPanel.lblRank.text = afterMyRank.ToString();
		targetPanel.lblRank.text = afterTargetRank.ToString();
	}
}
