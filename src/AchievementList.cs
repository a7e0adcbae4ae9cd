/*
 * Handles one achievement row: its reward button marks the row claimed in PlayerPrefs, adds Money
 * to gold, saves, refreshes the shared currency display, task badge and mission info, and then
 * opens the reward popup with this row's title, number and info text.
 */
using UnityEngine;

public class AchievementList : MonoBehaviour {
	public UILabel lblInfo;
	public UILabel lblTitle;
	public UILabel lblProgressValue;
	public UISprite pnlBack;
	public UISprite pnlIcon;
	public UIButton btnReward;
	public UISlider progressbar;
	public UILabel lbNumber;
	public UILabel lbShowrewardNumber;
	public GameObject Showreward;
	public int ListID = 0;
	public int Money = 0;

	// Use this for initialization
	void Start () {
		UIEventListener.Get(btnReward.gameObject).onClick -= OnClickReward;
		UIEventListener.Get(btnReward.gameObject).onClick += OnClickReward;
	}

	public void OnClickReward(GameObject go){
		// The claim key is the prefix plus ListID, so ListID 3 gives "ISAchievementList3"; each
		// row therefore needs its own ListID or rows would share one claimed flag.
		PlayerPrefs.SetInt("ISAchievementList"+ListID,1);
		btnReward.gameObject.SetActive(false);
		pnlBack.spriteName = "bg_mission_list04";
		PlayerInfo.GetInstance().gold += Money;
		PlayerInfo.GetInstance().SaveLocalDatas();
		UIManager.GetInstance().RefreshMyMoneyAndGold();
		pnlIcon.gameObject.SetActive(true);
		UIManager.GetInstance().popup_task.Icon_issue.gameObject.SetActive(UIManager.GetInstance().AchievementComplete());
		UIManager.GetInstance().refreshMissionInfo();
		UIManager.GetInstance().popup_task.SetAchievemenNumber();
		UIManager.GetInstance().achReward.Open(lblTitle.text,lbNumber.text, lblInfo.text);
	}
}
