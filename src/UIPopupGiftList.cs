/*
 * Lists the friend ranking without the player in a scrollable grid. Open hides every panel and
 * fills the grid 0.1 seconds later; closing through the base close event redraws the ranking and
 * refreshes adverts.
 */
using UnityEngine;
using System.Collections.Generic;
using epi;

public class UIPopupGiftList : UIPopupBase
{
	public listGrid giftFriendListGrid;
	public UIDraggablePanel panel;

	public void Open()
	{
		base.Open();
		gameObject.SetActive( true );
		
		for (int i = 0; i < giftFriendListGrid.panels.Count; i++)
		{
			giftFriendListGrid.panels[i].gameObject.SetActive(false);
		}
		
		
		// Invoke cannot pass arguments, so it calls the parameterless overload, which resets the
		// position.
		Invoke( "SetDrawList", 0.1f );

		// Removing before adding keeps one close handler however often Open runs.
		OnCloseEvent -= OnClose;
		OnCloseEvent += OnClose;
	}

	void SetDrawList()
	{
		SetDrawList(true);
	}
	
	public void SetDrawList(bool isResetPos_p)
	{
		List<epi.GameUser> friendRanking = epi.GAME_DATA.getFriendRankingWithoutMe();
		List<System.Object> datas = new List<System.Object>();
		
		for (int i = 0; i < friendRanking.Count; i++)
		{
			datas.Add(friendRanking[i]);
		}
		
		// Panels up to the friend count are shown and the rest hidden: 3 friends and 5 panels show
		// panels 0 to 2.
		for (int i = 0; i < giftFriendListGrid.panels.Count; i++)
		{
			if (i < datas.Count)
			{
				giftFriendListGrid.panels[i].gameObject.SetActive(true);
			}
			else
			{
				giftFriendListGrid.panels[i].gameObject.SetActive(false);
			}
		}
		
		giftFriendListGrid.setData(datas, isResetPos_p);
		
		if (isResetPos_p)
		{
			panel.ResetPosition();
		}
	}
	
	/// <summary>
	/// Redraws without resetting the scroll position.
	/// </summary>
	public void refresh()
	{
		SetDrawList(false);
	}

	void OnClose()
	{
		RankingManager.GetInstance().SetDrawRanking(true);
		UIManager.GetInstance().RefreshAdvertises();
	}
}
