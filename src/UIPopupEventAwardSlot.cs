/*
 * Fills one award row of an event popup and lets the player claim it. SetData parses the row text,
 * stores the formatted gold rewards and then shows either the claim button or the claimed reward
 * text. The button, hooked in Start, sends this slot's number to the server.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPopupEventAwardSlot : MonoBehaviour 
{
	public UILabel[] lblAwardInfo;
	public UILabel[] lblAwardReward;
	public UILabel lblReceivedRewardInBtn;
	public UIButton btnGetReward;
	
	public int slotNum;
	
	string[] _rewards = new string[3];
	
	static Dictionary<string, int> gl;

	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(btnGetReward.gameObject).onClick -= OnClickReveiveReward;
		UIEventListener.Get(btnGetReward.gameObject).onClick += OnClickReveiveReward;
	}
	
	public void SetData(string data_p, int slotNum_p, int receiveRewardIndex_p)
	{
		// The input is '&'-separated key=value pairs. For example, "TXT1=First&RWD1=GOLD:500" puts
		// "First" in the first info label and 500, formatted with TextDatas.NUM, in the first
		// reward label. Unknown keys are ignored, and rewards of any type other than GOLD leave
		// both the label and the _rewards entry untouched.
		string[] datas = data_p.Split('&');
		for(int i=0; i<datas.Length; i++)
		{
			string[] data = datas[i].Split('=');
			switch(data[0])
			{
				case "TXT1":
					lblAwardInfo[0].text = data[1];
					break;
				case "TXT2":
					lblAwardInfo[1].text = data[1];
					break;
				case "TXT3":
					lblAwardInfo[2].text = data[1];
					break;
				case "RWD1":
					string[] rewards = data[1].Split(':');
					if(rewards[0] == "GOLD")
					{
						_rewards[0] = string.Format(TextDatas.NUM, rewards[1]);
						lblAwardReward[0].text = _rewards[0];
					}
					break;
				case "RWD2":
					rewards = data[1].Split(':');
					if(rewards[0] == "GOLD")
					{
						_rewards[1] = string.Format(TextDatas.NUM, rewards[1]);
						lblAwardReward[1].text = _rewards[1];
					}
					break;
				case "RWD3":
					rewards = data[1].Split(':');
					if(rewards[0] == "GOLD")
					{
						_rewards[2] = string.Format(TextDatas.NUM, rewards[1]);
						lblAwardReward[2].text = _rewards[2];
					}
					break;
			}
		}
		
		slotNum = slotNum_p;
		
		// The claimed index is 1-based, and 0 or less means unclaimed, so the button is shown. For
		// example, a value of 2 hides the button and builds the text from _rewards[1].
		if(receiveRewardIndex_p > 0)
		{
			btnGetReward.gameObject.SetActive(false);
			lblReceivedRewardInBtn.text = string.Format(TextDatas.NUM_REWARD, _rewards[receiveRewardIndex_p - 1]);
		}
		else
		{
			btnGetReward.gameObject.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Sends a fixed event code together with the slotNum most recently stored by SetData.
	/// </summary>
	void OnClickReveiveReward(GameObject go)
	{
		NetworkManager.GetInstance().SendEvent("EVT_WR_AWARD", slotNum);
	}
}
