/*
 * Shows a distance-race event: milestone slots laid along a track, a marker at the player's
 * current distance, and the friend who has gone furthest. Open stores the event code and calls
 * RefreshAll, which loads the event and option data, copies the player's distance into the local
 * user's extData and starts RefreshCoroutine. The coroutine places and configures the slots, marks
 * which milestones are reached or claimable, and computes totalDistance. Only then does it call
 * RefreshTopPlayer and RefreshDistance, which rely on that extData entry and on totalDistance.
 * Slot milestone values are multiplied by 10000 before they are compared with the raw DIST value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPopupEventDistance : UIPopupBase
{	
	/// <summary>
	/// UI_DISTANCE is the horizontal span for the slots and the position marker; UI_DISTANCE2 is
	/// the span the info panel travels across.
	/// </summary>
	const float UI_DISTANCE = 610.0f;
	const float UI_DISTANCE2 = 450.0f;
	
	public List<EventDistanceSlot> distanceSlots;
	public UILabel lblEventInfo;
	public UILabel lblEventName;
	public UIButton btnGoURL;
	
	string eventCode;
	Dictionary<string, string> eventData;
	string distanceDatas;
	string infoText;
	string eventUrl;
	
	public GameObject pnlNowPosition;
	public GameObject pnlNowPoaitionInfo;
	public CharacterSlot charSlot;
	public VehicleSlot vehicleSlot;
	public UILabel lblNowDistance;
	public PhotoDownLoader topPlayerFace;
	public UILabel lblTopPlayerName;
	public UILabel lblTopPlayerDistance;
	
	int totalDistance;
	int rewardedIndex;
	int rewardedIndex_clickable;
	int distance;
	
	private void Start()
	{
		UIEventListener.Get(btnGoURL.gameObject).onClick -= OnClickGoUrl;
		UIEventListener.Get(btnGoURL.gameObject).onClick += OnClickGoUrl;
	}
	
	void OnClickGoUrl(GameObject go)
	{
		if(!string.IsNullOrEmpty(eventUrl) && eventUrl.StartsWith("http://"))
		{
			Application.OpenURL(eventUrl);
		}
	}
	
	public void Open(string eventCode_p)
	{
		eventCode = eventCode_p;
		RefreshAll();
	}
	
	public void RefreshAll()
	{
		// If the event code is unknown, eventData is cleared and the method returns before the
		// popup is opened or refreshed.
		if(epi.GAME_DATA.eventDatas.ContainsKey(eventCode) == true)
		{
			eventData = epi.GAME_DATA.eventDatas[eventCode];
		}
		else
		{
			eventData = null;
			return;
		}
		
		infoText = string.Empty;
		distanceDatas = string.Empty;
		eventUrl = string.Empty;
		// The option keys are the event code plus "_DATAS" or "_TEXTS", and a missing key leaves
		// the matching string empty.
		if(epi.GAME_DATA.initOptions != null)
		{
			if(epi.GAME_DATA.initOptions.ContainsKey(eventCode+"_DATAS"))
			{
				distanceDatas = epi.GAME_DATA.initOptions[eventCode+"_DATAS"];
			}
			if(epi.GAME_DATA.initOptions.ContainsKey(eventCode+"_TEXTS"))
			{
				infoText = epi.GAME_DATA.initOptions[eventCode+"_TEXTS"];
			}
		}
		
		UIManager.GetInstance().CloseAllPopups();
		this.Open();
		gameObject.SetActive(true);
		
		for(int i = 0; i < distanceSlots.Count; i++)
		{
			distanceSlots[i].gameObject.SetActive(false);
		}
		
		if(eventData.ContainsKey("TITLE"))
		{
			lblEventName.text = eventData["TITLE"];
		}
		lblEventInfo.text = infoText;
		
		// RCVRWD is the number of milestones already claimed. If parsing fails, TryParse leaves
		// the out value at 0.
		int.TryParse(eventData["RCVRWD"], out rewardedIndex);
		int.TryParse(eventData["DIST"], out distance);
		
		rewardedIndex_clickable = 0;
		totalDistance = 0;
		
		// The local user's own distance is stored in extData under the event code, so
		// RefreshTopPlayer can compare it the same way as each friend's entry.
		if(epi.GAME_DATA.localUser.extData == null)
		{
			epi.GAME_DATA.localUser.extData = new Dictionary<string,string>();
		}
		if(epi.GAME_DATA.localUser.extData.ContainsKey(eventCode) == false)
		{
			epi.GAME_DATA.localUser.extData.Add(eventCode, string.Empty);
		}
		epi.GAME_DATA.localUser.extData[eventCode] = distance.ToString();

		StartCoroutine(RefreshCoroutine());
	}
	
	IEnumerator RefreshCoroutine()
	{
		pnlNowPosition.gameObject.SetActive(false);
		pnlNowPoaitionInfo.gameObject.SetActive(false);
		
		string[] distanceDatas0 = distanceDatas.Split('|');
		// Sets the spacing between slots. With 5 entries, dx = 610/4 = 152.5, so the slots sit at
		// x = -160, -7.5, 145, 297.5 and 450.
		float dx = UI_DISTANCE / (distanceDatas0.Length-1);
		
		// 카드 배치.
		for(int i = 0; i < distanceDatas0.Length; i++)
		{
			// If there are more entries than slots, the first slot is cloned under the same
			// parent, with a 0.01 s wait before each clone.
			if(distanceSlots.Count <= i)
			{
				yield return new WaitForSeconds(0.01f);
				
				EventDistanceSlot eds = Instantiate(distanceSlots[0]) as EventDistanceSlot;
				eds.gameObject.transform.parent = distanceSlots[0].gameObject.transform.parent;
				
				distanceSlots.Add(eds);
			}
			distanceSlots[i].gameObject.SetActive(true);
			
			distanceSlots[i].transform.localPosition = new Vector3((-5.0f * 32.0f) + (i * dx),
				distanceSlots[0].transform.localPosition.y, distanceSlots[0].transform.localPosition.z);
			
			distanceSlots[i].SetData(distanceDatas0[i], "BUTTON_TYPE_NORMAL");
			
			// 첫번째 슬롯은 무시
			if(i > 0 && distance >= distanceSlots[i].distance * 10000)
			{
				// Reached milestones (slot 0 is skipped) fall into three groups. Indexes up to
				// RCVRWD are shown complete, the first one beyond that gets a clickable claim
				// button, and later ones show a claim button that cannot be clicked. For example,
				// with DIST 35000, slot distances 0 to 4 and RCVRWD 1: slot 1 is complete, slot 2
				// is clickable, slot 3 is disabled, and slot 4 keeps its normal button.
				if(i <= rewardedIndex)
				{
					distanceSlots[i].RefreshBtn("BUTTON_TYPE_COMPLETE", false);
				}
				else if(rewardedIndex_clickable == 0)
				{
					rewardedIndex_clickable = i;
					distanceSlots[i].RefreshBtn("BUTTON_TYPE_GETREWARD", true);
				}
				else
				{
					distanceSlots[i].RefreshBtn("BUTTON_TYPE_GETREWARD", false);
				}
			}
			
			// Keeps the largest slot distance. After the loop it is scaled by 10000 so the
			// marker's position can be measured against it.
			if(totalDistance < distanceSlots[i].distance)
			{
				totalDistance = distanceSlots[i].distance;
			}
		}
		
		totalDistance *= 10000;
		
		if(eventData.ContainsKey("WEBPAGE"))
		{
			eventUrl = eventData["WEBPAGE"];
		}
		
		pnlNowPosition.gameObject.SetActive(true);
		pnlNowPoaitionInfo.gameObject.SetActive(true);
		
		RefreshTopPlayer();
		RefreshDistance();
	}
	
	public void RefreshDistance()
	{
		int.TryParse(eventData["DIST"], out distance);
		
		// Shows tenths of the scaled distance, using a comma as the decimal mark. For example,
		// 12345 becomes round(12.345) = 12, then 1.2, shown as "1,2".
		string distanceStr = (Mathf.Round(distance / 1000.0f) / 10.0f).ToString();
		distanceStr = distanceStr.Replace('.',',');
		
		lblNowDistance.text = distanceStr;
		
		// The marker x is -160 plus distance/total × 610, capped at 610. For example, 35000/40000
		// × 610 = 533.75. The info panel uses the same ratio over 450, starting from -207.
		float uiDistance = (float)distance / (float)totalDistance * UI_DISTANCE;
		if(uiDistance > UI_DISTANCE)
		{
			uiDistance = UI_DISTANCE;
		}
		
		pnlNowPosition.transform.localPosition = new Vector3((-5.0f * 32.0f) + uiDistance,
			pnlNowPosition.transform.localPosition.y, pnlNowPosition.transform.localPosition.z);
		
		uiDistance = (float)distance / (float)totalDistance * UI_DISTANCE2;
		if(uiDistance > UI_DISTANCE2)
		{
			uiDistance = UI_DISTANCE2;
		}
		
		pnlNowPoaitionInfo.transform.localPosition = new Vector3(-207.0f + uiDistance,
			pnlNowPoaitionInfo.transform.localPosition.y, pnlNowPoaitionInfo.transform.localPosition.z);
		
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		
		// 말인지 탈것인지
		if(playerInfo.vehicle == string.Empty)
		{
			// An empty vehicle string shows the character icon; otherwise the vehicle icon is
			// shown with its evolution level.
			charSlot.gameObject.SetActive(true);
			vehicleSlot.gameObject.SetActive(false);
			charSlot.RefreshIconSmall(playerInfo.type, 0);
		}
		else
		{
			charSlot.gameObject.SetActive(false);
			vehicleSlot.gameObject.SetActive(true);
			vehicleSlot.RefreshIconSmall(playerInfo.vehicle, playerInfo.GetEvolutionVehicleLevel());
		}
	}
	
	public void SendEventReward()
	{
		// Claims the next milestone by sending the claimed count plus one, so an RCVRWD of 1 sends
		// 2.
		NetworkManager.GetInstance().SendEvent(eventCode, rewardedIndex+1);
	}
	
	public void RefreshTopPlayer()
	{
		// Starts with the local user's stored distance and switches to any friend whose extData
		// value parses and is strictly greater. On a tie the earlier candidate stays, and friends
		// without an entry are skipped.
		List<epi.GameUser> friends = epi.GAME_DATA.getFriendRanking();
		epi.GameUser gUser = epi.GAME_DATA.localUser;
		int n = 0;
		int n1 = 0;
		
		int.TryParse(gUser.extData[eventCode], out n);
		for(int i = 0; i < friends.Count; i++)
		{
			if(friends[i].extData != null && friends[i].extData.ContainsKey(eventCode) == true)
			{
				if(int.TryParse(friends[i].extData[eventCode], out n1)
					&& n < n1)
				{
					n = n1;
					gUser = friends[i];
				}
			}
		}
		
		Debug.Log("TOP PLAYER : " + gUser.nickname);
		Debug.Log("TOP DISTANCE : " + n);
		
		topPlayerFace.init(gUser.image_url);
		topPlayerFace.down(gUser.image_url);
		lblTopPlayerName.text = gUser.nickname;
		// Integer division drops the remainder, so 35000 is shown as "3km".
		lblTopPlayerDistance.text = (n/10000) + "km";
	}
	
}
