/*
 * Closes the other popups, then shows the missions for keys H, M and L in the first three slots.
 * Refresh calls SetTodayMissionData before reading them, so missionSlots needs at least three
 * entries.
 */
using UnityEngine;

public class UIPopupMission : UIPopupBase
{
	public MissionSlot[] missionSlots;
	public void Open()
	{
		UIManager.GetInstance().CloseAllPopups();
		gameObject.SetActive(true);
		Refresh();
	}
	public void Refresh()
	{
		AdvancedMissionManager instance = AdvancedMissionManager.GetInstance();
		instance.SetTodayMissionData();
		missionSlots[0].SetData(instance.GetMissionData("H"), "H");
		missionSlots[1].SetData(instance.GetMissionData("M"), "M");
		missionSlots[2].SetData(instance.GetMissionData("L"), "L");
	}
}
