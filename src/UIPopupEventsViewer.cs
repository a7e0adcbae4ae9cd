/*
 * Shows a tabbed popup of game events, with one tab and one panel for each event code the popup
 * handles that is present in epi.GAME_DATA.eventDatas. Open shows and places the tabs, stores a
 * category number and event code, and calls RefreshAll; tab clicks set the same two fields and
 * call RefreshAll again. RefreshAll loads that event's string dictionary into eventData, hides
 * every panel and calls the matching OpenCateN, which fills labels, images and buttons from the
 * dictionary's keys. Slot lists grow by cloning their first element inside coroutines that yield
 * briefly after each clone. Reward buttons call NetworkManager.SendEvent with an event code and a
 * 1-based reward step.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIPopupEventsViewer : UIPopupBase
{
	/// <summary>
	/// Width of the distance track in local units: slots and the current-position marker both run
	/// from x = -160 to -160 + 610.
	/// </summary>
	private const float UI_DISTANCE = 610.0f;
	/// <summary>
	/// Track width for the position info panel, which starts at x = -207 instead of -160.
	/// </summary>
	private const float UI_DISTANCE2 = 450.0f;

	
	public List<EventDistanceSlot> distanceSlots;
	public UILabel lblEventInfo;
	public UILabel lblCate0Info0;
	public UILabel lblCate0Info1;
	public UILabel lblCate2Info0;
	public UILabel lblCate2Info1;
	public UILabel lblCate4Info0;
	public UILabel lblCate4Info1;
	public UILabel lblCate5Info0;
	public UILabel lblCate5Info1;
	public UILabel[] lblCate4needStarNum;
	public UISprite[] pnlCate4Ok;
	public UIButton btnGoURL;
	public UIButton btnCate2Link;
	public UIButton btnCate3Link;
	public UIButton btnCate4Link;
	public UIButton btnCate5Link;
	public UIButton[] btnCate4Reward;
	public UICheckbox[] cbxCate;
	public GameObject[] pnlCate;

	/// <summary>
	/// Set together with _categoryNum by Open or a tab click, then read by RefreshAll to pick the
	/// data and the panel.
	/// </summary>
	private string eventCode;
	private Dictionary<string, string> eventData;
	/// <summary>
	/// The '|' separated "LIST" value, with one entry per distance slot.
	/// </summary>
	private string distanceDatas;
	private string infoText;
	private string eventUrl;
	
	public GameObject			pnlNowPosition;
	public GameObject			pnlNowPoaitionInfo;
	public CharacterSlot		charSlot;
	public VehicleSlot			vehicleSlot;
	public UILabel				lblNowDistance;
	public PhotoDownLoader		topPlayerFace;
	public UILabel				lblTopPlayerName;
	public UILabel				lblTopPlayerDistance;
	
	/// <summary>
	/// Largest slot distance times 10000. RefreshCoroutine sets it and RefreshDistance divides by
	/// it, so RefreshDistance gives meaningful positions only after the coroutine has finished.
	/// </summary>
	private int 				totalDistance;
	/// <summary>
	/// Parsed from "RCVRWD": slots up to this index show as complete, and SendEventReward asks for
	/// step rewardedIndex + 1.
	/// </summary>
	private int 				rewardedIndex;
	/// <summary>
	/// Index of the first reached slot past rewardedIndex, which alone gets a clickable reward
	/// button; 0 means none has been found yet.
	/// </summary>
	private int 				rewardedIndex_clickable;
	private int 				distance;
	private int					_categoryNum;
	
	private UnityEngine.Vector3[] categoryCbxPos = new UnityEngine.Vector3[]{
		new UnityEngine.Vector3(   -161.0f, 228.0f, 0.0f),
		new UnityEngine.Vector3(     39.0f, 228.0f, 0.0f),
		new UnityEngine.Vector3(    242.0f, 228.0f, 0.0f),
		new UnityEngine.Vector3(    446.0f, 228.0f, 0.0f),
	};
	
	/// <summary>
	/// Beyond the four stored places, positions continue at the step between the last two places:
	/// for index 5, step = (446 - 242) = 204, so x = 446 + 204 * 2 = 854; index 4 gives 650.
	/// </summary>
	private UnityEngine.Vector3 GetCategoryCbxPos(int index) {
		if(index < categoryCbxPos.Length)
			return categoryCbxPos[index];
		int last = categoryCbxPos.Length - 1;
		UnityEngine.Vector3 step = categoryCbxPos[last] - categoryCbxPos[last - 1];
		return categoryCbxPos[last] + step * (index - last);
	}
	
	#region Attendance
	public AdvertisementImageDownLoader imageCate3Button;
	public AdvertisementImageDownLoader imageCate3Content;
	/// <summary>
	/// One entry per day of a 28-day grid with 7 columns, filled from "REWARDS" by
	/// RefreshAttendance.
	/// </summary>
	private string[] dailyAttendanceDatas = new string[28];
	public List<EventSlot_Attendance> attendanceSlots;
	#endregion Attendance
	
	#region Cate 4
	public AdvertisementImageDownLoader image4reward0;
	public AdvertisementImageDownLoader image4reward1;
	public AdvertisementImageDownLoader image4reward2;
	public AdvertisementImageDownLoader image4reward3;
	#endregion Cate 4
	
	#region Cate 5
	public GameObject[] pnlCate5Covers;
	public UIPopupEventAwardSlot[] cate5AwardSlots;
	#endregion Cate 5
	
	#region Moonlight run
	public List<MoonlightrunEventSlot> moonlightrunSlots = new List<MoonlightrunEventSlot>();
	public List<MoonlightrunEventSlot> moonlightrunSlots2 = new List<MoonlightrunEventSlot>();
	#endregion Moonlight run

	private void Start() {
		// Each handler is removed before it is added, so a listener that already holds it ends up
		// with one subscription and each click makes one call.
		UIEventListener.Get(btnGoURL.gameObject).onClick -= OnClickGoUrl;
		UIEventListener.Get(btnGoURL.gameObject).onClick += OnClickGoUrl;
		
		UIEventListener.Get(btnCate2Link.gameObject).onClick -= OnClickGoUrl_Cate2;
		UIEventListener.Get(btnCate2Link.gameObject).onClick += OnClickGoUrl_Cate2;
		
		UIEventListener.Get(btnCate3Link.gameObject).onClick -= OnClickGoUrl_Cate3;
		UIEventListener.Get(btnCate3Link.gameObject).onClick += OnClickGoUrl_Cate3;
		
		UIEventListener.Get(btnCate4Link.gameObject).onClick -= OnClickGoUrl_Cate4;
		UIEventListener.Get(btnCate4Link.gameObject).onClick += OnClickGoUrl_Cate4;
		
		UIEventListener.Get(btnCate5Link.gameObject).onClick -= OnClickGoUrl_Cate5;
		UIEventListener.Get(btnCate5Link.gameObject).onClick += OnClickGoUrl_Cate5;

		// Checkbox indices 0 to 5 must match the category numbers that RefreshAll switches on and
		// the event codes set in OnClickCate0 to OnClickCate5.
		UIEventListener.Get(cbxCate[0].gameObject).onClick -= OnClickCate0;
		UIEventListener.Get(cbxCate[0].gameObject).onClick += OnClickCate0;
		UIEventListener.Get(cbxCate[1].gameObject).onClick -= OnClickCate1;
		UIEventListener.Get(cbxCate[1].gameObject).onClick += OnClickCate1;
		UIEventListener.Get(cbxCate[2].gameObject).onClick -= OnClickCate2;
		UIEventListener.Get(cbxCate[2].gameObject).onClick += OnClickCate2;
		UIEventListener.Get(cbxCate[3].gameObject).onClick -= OnClickCate3;
		UIEventListener.Get(cbxCate[3].gameObject).onClick += OnClickCate3;
		UIEventListener.Get(cbxCate[4].gameObject).onClick -= OnClickCate4;
		UIEventListener.Get(cbxCate[4].gameObject).onClick += OnClickCate4;
		UIEventListener.Get(cbxCate[5].gameObject).onClick -= OnClickCate5;
		UIEventListener.Get(cbxCate[5].gameObject).onClick += OnClickCate5;
		
		// Buttons 0 to 3 send reward steps 1 to 4 for EVT_BIGSTAR.
		UIEventListener.Get(btnCate4Reward[0].gameObject).onClick -= OnClickReward0_Cate4; 
		UIEventListener.Get(btnCate4Reward[0].gameObject).onClick += OnClickReward0_Cate4; 
		UIEventListener.Get(btnCate4Reward[1].gameObject).onClick -= OnClickReward1_Cate4; 
		UIEventListener.Get(btnCate4Reward[1].gameObject).onClick += OnClickReward1_Cate4; 
		UIEventListener.Get(btnCate4Reward[2].gameObject).onClick -= OnClickReward2_Cate4; 
		UIEventListener.Get(btnCate4Reward[2].gameObject).onClick += OnClickReward2_Cate4; 
		UIEventListener.Get(btnCate4Reward[3].gameObject).onClick -= OnClickReward3_Cate4; 
		UIEventListener.Get(btnCate4Reward[3].gameObject).onClick += OnClickReward3_Cate4; 
	}
	
	private void OnClickGoUrl(GameObject go) {
		if(!string.IsNullOrEmpty(eventUrl) && eventUrl.StartsWith("http://", StringComparison.Ordinal))
			Application.OpenURL(eventUrl);
	}
	
	/// <summary>
	/// The moonlight-run link reads "PAGEURL". The link buttons of categories 3 to 5 read
	/// "WEBPAGE".
	/// </summary>
	private void OnClickGoUrl_Cate2(GameObject go) {
		if (eventData != null && eventData.ContainsKey("PAGEURL")) {
			Application.OpenURL(eventData["PAGEURL"]);
		}
	}
	
	private void OnClickGoUrl_Cate3(GameObject go) {
		if (eventData != null && eventData.ContainsKey("WEBPAGE")) {
			Application.OpenURL(eventData["WEBPAGE"]);
		}
	}
	
	private void OnClickGoUrl_Cate4(GameObject go) {
		if (eventData != null && eventData.ContainsKey("WEBPAGE")) {
			Application.OpenURL(eventData["WEBPAGE"]);
		}
	}
	
	private void OnClickGoUrl_Cate5(GameObject go) {
		if (eventData != null && eventData.ContainsKey("WEBPAGE")) {
			Application.OpenURL(eventData["WEBPAGE"]);
		}
	}
	
	private void OnClickCate0(GameObject go) {
		_categoryNum = 0;
		eventCode = "EVT_ATTENDANCE";
		RefreshAll();
	}
	
	private void OnClickCate1(GameObject go) {
		_categoryNum = 1;
		eventCode = "EVT_DAY300";
		RefreshAll();
	}
	
	private void OnClickCate2(GameObject go) {
		_categoryNum = 2;
		eventCode = "EVT_MOONLIGHTRUN";
		RefreshAll();
	}

	private void OnClickCate3(GameObject go) {
		_categoryNum = 3;
		eventCode = "EVT_NORMAL";
		RefreshAll();
	}
	
	private void OnClickCate4(GameObject go) {
		_categoryNum = 4;
		eventCode = "EVT_BIGSTAR";
		RefreshAll();
	}
	
	private void OnClickCate5(GameObject go) {
		_categoryNum = 5;
		eventCode = "EVT_WR_AWARD";
		RefreshAll();
	}
	
	private void OnClickReward0_Cate4(GameObject go) {
		NetworkManager.GetInstance().SendEvent("EVT_BIGSTAR", 1);
	}
	
	private void OnClickReward1_Cate4(GameObject go) {
		NetworkManager.GetInstance().SendEvent("EVT_BIGSTAR", 2);
	}
	
	private void OnClickReward2_Cate4(GameObject go) {
		NetworkManager.GetInstance().SendEvent("EVT_BIGSTAR", 3);
	}
	
	private void OnClickReward3_Cate4(GameObject go) {
		NetworkManager.GetInstance().SendEvent("EVT_BIGSTAR", 4);
	}

	/// <summary>
	/// Maps an event code to its category. Codes not listed here, including EVT_NORMAL, return
	/// false without showing the popup.
	/// </summary>
	public bool Open(string eventCode_p) {
		bool isOpen = false;
		switch(eventCode_p) { 
		case "EVT_ATTENDANCE":
			isOpen = Open(eventCode_p, 0);
			break;
		case "EVT_DAY300":
			isOpen = Open(eventCode_p, 1);
			break;
		case "EVT_MOONLIGHTRUN":
			isOpen = Open(eventCode_p, 2);
			break;
		case "EVT_BIGSTAR":
			isOpen = Open(eventCode_p, 4);
			break;
		case "EVT_WR_AWARD":
			isOpen = Open(eventCode_p, 5);
			break;
		}

		return isOpen;
	}
	
	/// <summary>
	/// Waits one second and then downloads the normal event's title image again. It needs
	/// EVT_NORMAL with a "TITLEIMG" key, or the dictionary indexer throws.
	/// </summary>
	IEnumerator LoadImageNormalEventButton() {
		yield return new WaitForSeconds(1);
		string imgUrl = epi.GAME_DATA.eventDatas["EVT_NORMAL"]["TITLEIMG"];
		imageCate3Button.down(imgUrl, 184.0f);
		imageCate3Button.SetSize(184.0f, 60.0f);
	}
		
	/// <summary>
	/// isSoloPopup is set before the base Open call. The result is true if any of the six events
	/// exists, whether or not the requested event does.
	/// </summary>
	public bool Open(string eventCode_p, int categoryNum_p) {
		bool isOpen = false;
		isSoloPopup = true;
		Open();
		this.gameObject.SetActive(true);

		// The normal-event tab image is loaded on every open when a non-empty "TITLEIMG" exists.
		if(epi.GAME_DATA.eventDatas.ContainsKey("EVT_NORMAL") && epi.GAME_DATA.eventDatas["EVT_NORMAL"].ContainsKey("TITLEIMG")) {
			string imgUrl = epi.GAME_DATA.eventDatas["EVT_NORMAL"]["TITLEIMG"];
			if(!string.IsNullOrEmpty(imgUrl)) {
				imageCate3Button.init(imgUrl);
				imageCate3Button.down(imgUrl, 184.0f);
				imageCate3Button.SetSize(184.0f, 60.0f);
			}
		}

		// Tabs are packed left to right in the fixed order below, and only for events present in
		// eventDatas. categoryCbxPos holds four places; further tabs continue at the same
		// spacing.
		int cateIndex = 0;

		if(epi.GAME_DATA.eventDatas.ContainsKey("EVT_ATTENDANCE")) {
			isOpen = true;
			cbxCate[0].gameObject.SetActive(true);
			cbxCate[0].gameObject.transform.localPosition = GetCategoryCbxPos(cateIndex);
			cateIndex++;
		} else {
			cbxCate[0].gameObject.SetActive(false);
		}
		
		if(epi.GAME_DATA.eventDatas.ContainsKey("EVT_DAY300")) {
			isOpen = true;
			cbxCate[1].gameObject.SetActive(true);
			cbxCate[1].gameObject.transform.localPosition = GetCategoryCbxPos(cateIndex);
			cateIndex++;
		} else {
			cbxCate[1].gameObject.SetActive(false);
		}
		
		if(epi.GAME_DATA.eventDatas.ContainsKey("EVT_MOONLIGHTRUN")) {
			isOpen = true;
			cbxCate[2].gameObject.SetActive(true);
			cbxCate[2].gameObject.transform.localPosition = GetCategoryCbxPos(cateIndex);
			cateIndex++;
		} else {
			cbxCate[2].gameObject.SetActive(false);
		}

		if(epi.GAME_DATA.eventDatas.ContainsKey("EVT_NORMAL")) {
			isOpen = true;
			cbxCate[3].gameObject.SetActive(true);
			cbxCate[3].gameObject.transform.localPosition = GetCategoryCbxPos(cateIndex);
			cateIndex++;
		} else {
			cbxCate[3].gameObject.SetActive(false);
		}
		
		if(epi.GAME_DATA.eventDatas.ContainsKey("EVT_BIGSTAR")) {
			isOpen = true;
			cbxCate[4].gameObject.SetActive(true);
			cbxCate[4].gameObject.transform.localPosition = GetCategoryCbxPos(cateIndex);
			cateIndex++;
		} else {
			cbxCate[4].gameObject.SetActive(false);
		}
		
		if(epi.GAME_DATA.eventDatas.ContainsKey("EVT_WR_AWARD")) {
			isOpen = true;
			cbxCate[5].gameObject.SetActive(true);
			cbxCate[5].gameObject.transform.localPosition = GetCategoryCbxPos(cateIndex);
			cateIndex++;
		} else {
			cbxCate[5].gameObject.SetActive(false);
		}
		
		// These are stored only after the tabs are laid out, because RefreshAll reads them.
		_categoryNum = categoryNum_p;
		eventCode = eventCode_p;

		RefreshAll();
		return isOpen;
	}
	
	public void RefreshAll() 
	{
		// If the selected event is missing, eventData becomes null and the panels and checkboxes
		// keep their previous state.
		if(epi.GAME_DATA.eventDatas.ContainsKey(eventCode))
			eventData = epi.GAME_DATA.eventDatas[eventCode];
		else
		{
			eventData = null;
			return;
		}
		
		// Every panel is hidden first, so only the panel chosen below is visible.
		for(int i = 0; i < pnlCate.Length; i++)
		{
			pnlCate[i].gameObject.SetActive(false);
		}
		
		
		// A category number outside 0 to 5 leaves all panels hidden.
		switch(_categoryNum)
		{
		case 0:
			OpenCate0();
			cbxCate[0].isChecked = true;
			break;
		case 1:
			OpenCate1();
			cbxCate[1].isChecked = true;
			break;
		case 2:
			OpenCate2();
			cbxCate[2].isChecked = true;
			break;
		case 3:
			OpenCate3();
			cbxCate[3].isChecked = true;
			break;
		case 4:
			OpenCate4();
			cbxCate[4].isChecked = true;
			break;
		case 5:
			OpenCate5();
			cbxCate[5].isChecked = true;
			break;
		}
	}
	
	private void OpenCate0() {
		pnlCate[0].gameObject.SetActive(true);
		// The moonlight-run link is hidden here. OpenCate2 shows it again only when "PAGEURL"
		// exists.
		btnCate2Link.isEnabled = false;
		btnCate2Link.gameObject.SetActive(false);
		
		lblCate0Info0.text = string.Empty;
		lblCate0Info1.text = string.Empty;
		
		if(eventData != null) {
			if(eventData.ContainsKey("TITLE")) {
				lblCate0Info0.text = eventData["TITLE"];
			}

			if(eventData.ContainsKey("TEXT")) {
				lblCate0Info1.text = eventData["TEXT"];
			}
		}
		
		// The grid is filled in a coroutine because missing slots are cloned with a short wait
		// after each one.
		StartCoroutine(RefreshAttendance());
	}

	IEnumerator RefreshAttendance() {
		for(int i = 0; i < dailyAttendanceDatas.Length; i++) {
			dailyAttendanceDatas[i] = null;
		}
		
		// "REWARDS" has the form "day=reward;day=reward". For example "3=A;7=B" sets entry 2 to
		// "A" and entry 6 to "B", and all other days stay null.
		string[] rewardStrs = eventData["REWARDS"].Split(';');

		for(int i = 0; i < rewardStrs.Length; i++) {
			rewardStrs[i].Trim();
			string[] rewardInfo0 = rewardStrs[i].Split('=');
			int targetDay = -1;
			// A failed TryParse leaves targetDay at 0, so the check below skips that entry.
			int.TryParse(rewardInfo0[0], out targetDay);
			if(targetDay > 0)
				dailyAttendanceDatas[targetDay - 1] = rewardInfo0[1];
		}

		for(int i = 0; i < 28; i++) {
			
			// New slots go on a 7-column grid: for i = 9, x = -186 + 2 * 110 = 34 and y = 107 - 1
			// * 64 = 43. A new slot starts hidden.
			if(attendanceSlots.Count <= i) {
				EventSlot_Attendance tmpSlot = UnityEngine.Object.Instantiate(attendanceSlots[0]) as EventSlot_Attendance;
				tmpSlot.transform.parent = attendanceSlots[0].transform.parent;
				tmpSlot.transform.localPosition = new UnityEngine.Vector3(-186 + i % 7 * 110, 107 - i / 7 * 64, 0.0f);
				tmpSlot.gameObject.SetActive(false);
				attendanceSlots.Add(tmpSlot);
				yield return new WaitForSeconds(0.05f);
			}
			
			// Each slot is hidden first and shown only if that day is already attended or has a
			// reward. Without "ATTCNT" every slot stays hidden.
			attendanceSlots[i].gameObject.SetActive(false);

			
			if(eventData.ContainsKey("ATTCNT")) {
				
				// With ATTCNT = 5, slots 0 to 4 show as checked, and later slots show their reward
				// if the day has one.
				if(Util.GetInt(eventData["ATTCNT"]) > i) {
					attendanceSlots[i].gameObject.SetActive(true);
					attendanceSlots[i].SetChecked();
				}
				else if(!string.IsNullOrEmpty(dailyAttendanceDatas[i])) {
					attendanceSlots[i].gameObject.SetActive(true);
					attendanceSlots[i].SetReward(dailyAttendanceDatas[i]);
				}
			}
		}
	}
	
	private void OpenCate1() {
		pnlCate[1].gameObject.SetActive(true);
		
		// This category reads "LIST", "DESC", "RCVRWD" and "DIST" through the indexer, so each key
		// must exist.
		infoText = string.Empty;
		distanceDatas = string.Empty;
		eventUrl = string.Empty;
		
		distanceDatas = eventData["LIST"];
		infoText = eventData["DESC"];
		
		for(int i = 0; i < distanceSlots.Count; i++)
			distanceSlots[i].gameObject.SetActive(false);
		
		lblEventInfo.text = infoText;
		int.TryParse(eventData["RCVRWD"], out rewardedIndex);
		int.TryParse(eventData["DIST"], out distance);
		
		rewardedIndex_clickable = 0;
		totalDistance = 0;
		// The player's distance is stored under the event code in localUser.extData, so
		// RefreshTopPlayer can compare it with friends' values under the same key.
		if(epi.GAME_DATA.localUser.extData == null)
			epi.GAME_DATA.localUser.extData = new Dictionary<string, string>();
		
		if(!epi.GAME_DATA.localUser.extData.ContainsKey(eventCode))
			epi.GAME_DATA.localUser.extData.Add(eventCode, string.Empty);
		
		epi.GAME_DATA.localUser.extData[eventCode] = distance.ToString();
		
		// The coroutine lays out the slots and computes totalDistance, then calls RefreshTopPlayer
		// and RefreshDistance, which depend on it.
		StartCoroutine(RefreshCoroutine());
	}
	
	IEnumerator RefreshCoroutine() {
		
		// The position markers stay hidden while the slots are built and are shown again at the
		// end.
		pnlNowPosition.gameObject.SetActive(false);
		pnlNowPoaitionInfo.gameObject.SetActive(false);

		string[] distanceDatas0 = distanceDatas.Split('|');
		
		// Slots are spread evenly over the track: with 4 entries, dx = 610 / 3 ≈ 203.3, which puts
		// the slots at x = -160, 43.3, 246.7 and 450.
		float dx = UI_DISTANCE / (distanceDatas0.Length - 1);
		
		for(int i = 0; i < distanceDatas0.Length; i++) {
			
			// Missing slots are cloned from slot 0 under the same parent, with a short wait before
			// each clone.
			if(distanceSlots.Count <= i) {
				yield return new WaitForSeconds(0.01f);
				EventDistanceSlot eds = UnityEngine.Object.Instantiate(distanceSlots[0]) as EventDistanceSlot;
				eds.gameObject.transform.parent = distanceSlots[0].gameObject.transform.parent;
				
				distanceSlots.Add(eds);
			}
			
			distanceSlots[i].gameObject.SetActive(true);
			distanceSlots[i].transform.localPosition = new UnityEngine.Vector3(-160.0f + i * dx, distanceSlots[0].transform.localPosition.y, distanceSlots[0].transform.localPosition.z);
			
			distanceSlots[i].SetData(distanceDatas0[i], "BUTTON_TYPE_NORMAL");
			
			// Slot distances are scaled by 10000 to compare with DIST, and slot 0 never gets a
			// button. Example: rewardedIndex 1, DIST 35000, slot distances 0, 1, 3, 5: slot 1
			// shows complete, slot 2 (30000) gets the clickable button, and slot 3 (50000) keeps
			// its normal state.
			if(i > 0 && distance >= distanceSlots[i].distance * 10000) {
				if(i <= rewardedIndex)
					distanceSlots[i].RefreshBtn("BUTTON_TYPE_COMPLETE", false);
				else if(rewardedIndex_clickable == 0) {
					rewardedIndex_clickable = i;
					distanceSlots[i].RefreshBtn("BUTTON_TYPE_GETREWARD", true);
				} else
					distanceSlots[i].RefreshBtn("BUTTON_TYPE_GETREWARD", false);
			}
			
			// Tracks the largest slot distance, which is the far end of the track.
			if(totalDistance < distanceSlots[i].distance)
				totalDistance = distanceSlots[i].distance;
		}
		
		totalDistance *= 10000;
		
		if(eventData.ContainsKey("WEBPAGE")) {
			eventUrl = eventData["WEBPAGE"];
		}
		
		pnlNowPosition.gameObject.SetActive(true);
		pnlNowPoaitionInfo.gameObject.SetActive(true);
		RefreshTopPlayer();
		RefreshDistance();
	}
	
	public void RefreshDistance()
	{
		// DIST is read again, then shown in units of 10000 with one decimal and a comma: 35000
		// gives round(35) / 10 = 3.5, shown as "3,5", and 12345 gives round(12.345) = 12, shown as
		// "1,2".
		int.TryParse(eventData["DIST"], out distance);
		
		string info0 = (Mathf.Round(distance / 1000.00f) / 10.00f).ToString();
		info0 = info0.Replace('.', ',');
		
		lblNowDistance.text = info0;
		
		// The marker is clamped at the track end. For DIST 35000 and totalDistance 50000, 0.7 *
		// 610 = 427 gives x = 267, and the info panel gets 0.7 * 450 = 315, so x = 108.
		float dx = (float)distance / (float)totalDistance * UI_DISTANCE;
		if(dx > UI_DISTANCE)
			dx = UI_DISTANCE;
		
		pnlNowPosition.transform.localPosition = new UnityEngine.Vector3(-160.0f + dx, pnlNowPosition.transform.localPosition.y, pnlNowPosition.transform.localPosition.z);
		
		dx = (float)distance / (float)totalDistance * UI_DISTANCE2;
		if(dx > UI_DISTANCE2)
			dx = UI_DISTANCE2;
		
		pnlNowPoaitionInfo.transform.localPosition = new UnityEngine.Vector3(-207 + dx, pnlNowPoaitionInfo.transform.localPosition.y, pnlNowPoaitionInfo.transform.localPosition.z);
		
		PlayerInfo info2 = PlayerInfo.GetInstance();
		// An empty vehicle shows the character icon. Otherwise the vehicle icon is shown with its
		// evolution level.
		if(info2.vehicle == string.Empty) {
			charSlot.gameObject.SetActive(true);
			vehicleSlot.gameObject.SetActive(false);
			charSlot.RefreshIconSmall(info2.type, 0);
			
		} else {
			charSlot.gameObject.SetActive(false);
			vehicleSlot.gameObject.SetActive(true);
			vehicleSlot.RefreshIconSmall(info2.vehicle, info2.GetEvolutionVehicleLevel ());
		}
	}
	
	/// <summary>
	/// Asks for the step after the last one received.
	/// </summary>
	public void SendEventReward() {
		NetworkManager.GetInstance().SendEvent(eventCode, rewardedIndex + 1);
	}
	
	/// <summary>
	/// Starts from the local user, whose extData must already hold eventCode (OpenCate1 sets it). A
	/// friend takes the top place only with a strictly larger parsed value, so on a tie the earlier
	/// user stays.
	/// </summary>
	public void RefreshTopPlayer() 
	{
		List<epi.GameUser> userList = epi.GAME_DATA.getFriendRanking();
		epi.GameUser top1 = epi.GAME_DATA.localUser;
		
		int myDistance = 0;
		int comDistance = 0;
		
		int.TryParse(top1.extData[eventCode], out myDistance);
		for(int i = 0; i < userList.Count; i++) {
			
			if(userList[i].extData == null || !userList[i].extData.ContainsKey(eventCode))
				continue;
			
			if(int.TryParse(userList[i].extData[eventCode], out comDistance)) {
				if(myDistance < comDistance)
				{
					myDistance = comDistance;
					top1 = userList[i];
				}
			}
		}
		
		topPlayerFace.init(top1.image_url);
		topPlayerFace.down(top1.image_url);
		
		lblTopPlayerName.text = top1.nickname;
		// Integer division drops the remainder: 35000 shows as "3km".
		lblTopPlayerDistance.text = (myDistance / 10000).ToString() + "km";
	}
	
	#region Event Cate 2
	private void OpenCate2() {
		pnlCate[2].gameObject.SetActive(true);
		
		lblCate2Info0.text = string.Empty;
		lblCate2Info1.text = string.Empty;
		
		// The labels are cleared before the null check, so a missing event leaves them empty.
		if(eventData == null)
			return;
		
		if(eventData.ContainsKey("TEXT1")) {
			lblCate2Info0.text = eventData["TEXT1"];
		}
		
		if(eventData.ContainsKey("TEXT2")) {
			lblCate2Info1.text = eventData["TEXT2"];
		}
		
		if(eventData.ContainsKey("PAGEURL")) {
			btnCate2Link.isEnabled = true;
			btnCate2Link.gameObject.SetActive(true);
		}
		
		StartCoroutine(RefreshMoonlightrun());
	}

	IEnumerator RefreshMoonlightrun() {

		if(eventData.ContainsKey("REWARDDATAS")) {
			// Each comma-separated entry fills one slot. New slots go on a 7-column grid: for i =
			// 8, x = -220 + 109 = -111 and y = 134 - 69 = 65.
			string[] strs = eventData["REWARDDATAS"].Split(',');
			for(int i = 0; i < strs.Length; i++) {
				if(moonlightrunSlots.Count <= i) {
					MoonlightrunEventSlot tmpSlot = UnityEngine.Object.Instantiate(moonlightrunSlots[0]) as MoonlightrunEventSlot;
					tmpSlot.transform.parent = moonlightrunSlots[0].transform.parent;
					tmpSlot.transform.localPosition = new UnityEngine.Vector3(-220 + i % 7 * 109, 134 - i / 7 * 69, 0.0f);
					tmpSlot.lblDay.text = string.Empty;
					tmpSlot.lblText.text = string.Empty;
					moonlightrunSlots.Add(tmpSlot);
					yield return new WaitForSeconds(0.05f);
				}
				
				moonlightrunSlots[i].SetData(strs[i]);
			}
		}

		if(eventData.ContainsKey("RANKINNGREWARDS")) {
			// Ranking rewards sit in a single row 127 units apart: for i = 2, x = -212 + 254 = 42.
			string[] strs = eventData["RANKINNGREWARDS"].Split(',');
			for(int i = 0; i < strs.Length; i++) {
				if(moonlightrunSlots2.Count <= i) {
					MoonlightrunEventSlot tmpSlot = UnityEngine.Object.Instantiate(moonlightrunSlots2[0]) as MoonlightrunEventSlot;
					tmpSlot.transform.parent = moonlightrunSlots2[0].transform.parent;
					tmpSlot.transform.localPosition = new UnityEngine.Vector3(-212 + i * 127, -75.0f, 0.0f);
					tmpSlot.lblDay.text = string.Empty;
					tmpSlot.lblText.text = string.Empty;
					moonlightrunSlots2.Add(tmpSlot);
					yield return new WaitForSeconds(0.05f);
				}
				
				moonlightrunSlots2[i].SetData(strs[i]);				
			}
		}
	}
	#endregion Event Cate 2
	
	#region Event Cate 3
	private void OpenCate3() {
		pnlCate[3].gameObject.SetActive(true);
		
		if(eventData == null)
			return;
		
		if(eventData.ContainsKey("DESC")) {
		}
		if(eventData.ContainsKey("TITLE")) {
		}
		
		if(eventData.ContainsKey("TITLEIMG")) {
		}

		// The content image is downloaded at width 770 and sized to 770 by 330.
		if(eventData.ContainsKey("CONTENTIMG")) {
			imageCate3Content.init(eventData["CONTENTIMG"]);
			imageCate3Content.down(eventData["CONTENTIMG"], 770.0f);
			imageCate3Content.SetSize(770.0f, 330.0f);
		}
		
		// The link button is shown only when "WEBPAGE" is present and non-empty.
		if(eventData.ContainsKey("WEBPAGE") && !string.IsNullOrEmpty(eventData["WEBPAGE"])) {
			btnCate3Link.gameObject.SetActive(true);
		}
		else {
			btnCate3Link.gameObject.SetActive(false);
		}
	}
	#endregion Event Cate 3
	
	#region Event Cate 4
	private void OpenCate4() {
		pnlCate[4].gameObject.SetActive(true);
		// The star count comes from PlayerInfo, not from the event data.
		lblCate4Info0.text = PlayerInfo.GetInstance().numTotalBigStarEvent.ToString();
		
		if(eventData.ContainsKey("DESC"))
			lblCate4Info1.text = eventData["DESC"];
		else
			lblCate4Info1.text = string.Empty;
		
		int maxCnt;
		// This category reads "EVT_VAL_MAX", "RCVRWD", "RWD_CNT_1" to "RWD_CNT_" + maxCnt, and
		// "RWD_IMG_1" to "RWD_IMG_4" through the indexer. The label, button and mark arrays need
		// at least maxCnt entries.
		int.TryParse(eventData["EVT_VAL_MAX"], out maxCnt);
		int openedCnt;
		int.TryParse(eventData["RCVRWD"], out openedCnt);
			
		
		for(int i = 1; i <= maxCnt; i++) {
			int tmp;
			int.TryParse(eventData["RWD_CNT_" + i], out tmp);
			
			lblCate4needStarNum[i - 1].text = string.Format(TextDatas.NUM, tmp.ToString());
			
			// With openedCnt 2, 25 stars, RWD_CNT_3 = 20 and RWD_CNT_4 = 40: steps 1 and 2 show
			// the OK mark, step 3 shows its button, and step 4 shows neither.
			if(i <= openedCnt) {
				btnCate4Reward[i - 1].gameObject.SetActive(false);
				pnlCate4Ok[i - 1].gameObject.SetActive(true);
			}
			else {
				pnlCate4Ok[i - 1].gameObject.SetActive(false);
				if(PlayerInfo.GetInstance().numTotalBigStarEvent >= tmp)
					btnCate4Reward[i - 1].gameObject.SetActive(true);
				else
					btnCate4Reward[i - 1].gameObject.SetActive(false);
			}
		}
		
		image4reward0.init(eventData["RWD_IMG_1"]);
		image4reward0.down(eventData["RWD_IMG_1"], 138.0f);
		image4reward0.SetSize(138.0f, 119.0f);
		image4reward1.init(eventData["RWD_IMG_2"]);
		image4reward1.down(eventData["RWD_IMG_2"], 138.0f);
		image4reward1.SetSize(138.0f, 119.0f);
		image4reward2.init(eventData["RWD_IMG_3"]);
		image4reward2.down(eventData["RWD_IMG_3"], 138.0f);
		image4reward2.SetSize(138.0f, 119.0f);
		image4reward3.init(eventData["RWD_IMG_4"]);
		image4reward3.down(eventData["RWD_IMG_4"], 138.0f);
		image4reward3.SetSize(138.0f, 119.0f);
		
		if(eventData.ContainsKey("WEBPAGE") && !string.IsNullOrEmpty(eventData["WEBPAGE"])) {
			btnCate4Link.gameObject.SetActive(true);
		}
		else {
			btnCate4Link.gameObject.SetActive(false);
		}
	}
	#endregion Event Cate 4
	
	#region Event Cate 5
	private void OpenCate5() {
		pnlCate[5].gameObject.SetActive(true);
		lblCate5Info0.text = string.Empty;
		// "DESC", "EVT_VAL_MAX", "OPENED" and "RCVRWD" are read through the indexer, so each must
		// exist.
		lblCate5Info1.text = eventData["DESC"];
		
		int maxCnt;
		int.TryParse(eventData["EVT_VAL_MAX"], out maxCnt);
		
		int openedCnt;
		int.TryParse(eventData["OPENED"], out openedCnt);
		
		string rcvString = eventData["RCVRWD"];
		
		// RCVRWD is left-padded with zeros to four characters, and each character is the reward
		// type for one slot: "12" becomes "0012", giving types 0, 0, 1 and 2 when maxCnt is 4.
		while(rcvString.Length < 4) 
			rcvString = "0" + rcvString;
		
		int[] rewardTypes = new int[maxCnt];
		
		if(!string.IsNullOrEmpty(rcvString) && rcvString.Length >= maxCnt) {
			for(int i = 0; i < maxCnt; i++) {
				int.TryParse(rcvString.Substring(i, 1), out rewardTypes[i]);
			}
		}

		// The first OPENED slots lose their cover and get their "RWD_SLOT_n" data, with n starting
		// at 1. The remaining slots stay covered.
		for(int i = 0; i < pnlCate5Covers.Length; i++) {
			if(i < openedCnt) {
				pnlCate5Covers[i].gameObject.SetActive(false);
				cate5AwardSlots[i].gameObject.SetActive(true);
				cate5AwardSlots[i].SetData(eventData["RWD_SLOT_" + (i + 1)], i + 1, rewardTypes[i]);
			}
			else {
				pnlCate5Covers[i].gameObject.SetActive(true);
				cate5AwardSlots[i].gameObject.SetActive(false);
			}
		}
		
		if(eventData.ContainsKey("WEBPAGE") && !string.IsNullOrEmpty(eventData["WEBPAGE"])) {
			btnCate5Link.gameObject.SetActive(true);
		}
		else {
			btnCate5Link.gameObject.SetActive(false);
		}
	}
	#endregion Event Cate 5
}
