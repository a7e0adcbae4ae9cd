using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Vertical list view: one row per item, rows beyond the item count hidden. The rows are the grid's
/// child objects; when there are more items than rows, more rows are cloned from the first one and
/// placed cellHeight below the last. A row takes its item through the messages setIndex(int),
/// setData(object) and setLoad() of its components (MessagePanel, RankingPanel, InvitePanel,
/// MyFriendRankPanel); a row without them (UIMapSlotScript, filled by UIMapManager itself) is only
/// shown or hidden.
/// </summary>
public class listGrid : MonoBehaviour
{
	public List<GameObject> panels = new List<GameObject>();
	public float cellHeight = 100f;
	/// <summary>
	/// Added to each row's position in the list to give the index passed to setIndex; -1 lets a
	/// list whose first item is not a ranked entry number the rest from 0.
	/// </summary>
	public int listItemSubIndex = 0;
	/// <summary>
	/// How many rows the grid had before any was cloned.
	/// </summary>
	protected int ownRowCount;

	void Awake()
	{
		CollectRows();
	}

	/// <summary>
	/// The grid's children are its rows, in order, the first time rows are needed.
	/// </summary>
	protected void CollectRows()
	{
		if (panels.Count > 0)
		{
			if (ownRowCount == 0)
				ownRowCount = panels.Count;
			return;
		}

		foreach (Transform child in transform)
		{
			panels.Add(child.gameObject);
		}
		ownRowCount = panels.Count;
	}

	public void setData(List<object> list_p, bool isResetPos_p)
	{
		CollectRows();
		if (panels.Count == 0)
		{
			Debug.LogError(name + " has no row to clone");
			return;
		}

		while (panels.Count < list_p.Count)
		{
			AddRow();
		}

		for (int i = 0; i < panels.Count; i++)
		{
			if (i < list_p.Count)
			{
				// Shown first, so a newly cloned row has woken before it takes its item.
				panels[i].SetActive(true);
				panels[i].SendMessage("setIndex", i + listItemSubIndex, SendMessageOptions.DontRequireReceiver);
				panels[i].SendMessage("setData", list_p[i], SendMessageOptions.DontRequireReceiver);
				panels[i].SendMessage("setLoad", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				panels[i].SetActive(false);
			}
		}

		if (isResetPos_p)
		{
			Reposition();
		}
	}

	void AddRow()
	{
		GameObject template = panels[0];
		GameObject row = (GameObject)Instantiate(template);
		row.name = template.name + panels.Count;
		row.transform.parent = transform;
		row.transform.localScale = template.transform.localScale;
		row.transform.localPosition = RowPosition(panels.Count);
		panels.Add(row);
	}

	/// <summary>
	/// Lays every row out again from the first one down, cellHeight apart.
	/// </summary>
	void Reposition()
	{
		for (int i = 1; i < panels.Count; i++)
		{
			panels[i].transform.localPosition = RowPosition(i);
		}
	}

	Vector3 RowPosition(int index_p)
	{
		Vector3 pos = panels[0].transform.localPosition;
		pos.y -= cellHeight * index_p;
		return pos;
	}
}
