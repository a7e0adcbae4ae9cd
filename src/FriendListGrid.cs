using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The 360 friend ranking list of the result screen and the ranking popup (rows MyFriendRankPanel).
/// Works like listGrid; it can also drop the rows it cloned for an earlier, longer list.
/// </summary>
public class FriendListGrid : listGrid
{
	public void setData(List<object> list_p)
	{
		setData(list_p, true, true);
	}

	/// <summary>
	/// With isRebuild_p the rows cloned for an earlier list are destroyed first, so the grid keeps
	/// only its own rows and the ones this list needs.
	/// </summary>
	public void setData(List<object> list_p, bool isResetPos_p, bool isRebuild_p)
	{
		CollectRows();
		if (isRebuild_p)
		{
			for (int i = panels.Count - 1; i >= ownRowCount && i >= list_p.Count; i--)
			{
				Destroy(panels[i]);
				panels.RemoveAt(i);
			}
		}
		setData(list_p, isResetPos_p);
	}
}
