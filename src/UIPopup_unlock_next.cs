/*
 * Shows a map-unlocked popup, credits that map's money, plays a sound half a second after opening,
 * and starts the next map from its button. Open takes the map from isUnlockedMap and stores it in
 * NextUnlock_ID, which OnClickNextButton later writes to mapSelect. RewardOpen instead uses the
 * map that follows mapSelect and leaves NextUnlock_ID untouched.
 */
using UnityEngine;

public class UIPopup_unlock_next : MonoBehaviour 
{
	//跳转到地图
	public UIButton NextButton;
	public UILabel Next_Prompt;
	public UILabel Next_Money;
	public UISprite MapID;
	
	public string[] prompt;
	public string[] Money;
	public AudioSource audioSource;

	
	void Start () 
	{
		UIEventListener.Get(NextButton.gameObject).onClick -= OnClickNextButton;
		UIEventListener.Get(NextButton.gameObject).onClick += OnClickNextButton;
	}
	//跳到下一关，解锁直接进入游戏，隐藏面板
	public void OnClickNextButton(GameObject go)
	{
		// This relies on an earlier Open having set NextUnlock_ID; otherwise the ID written is
		// whatever PlayerInfo held before.
		PlayerPrefs.SetInt("mapSelect", PlayerInfo.GetInstance().NextUnlock_ID);
		UIManager.GetInstance().NextStartGame();
		Close();
	}

	/// <summary>
	/// 地图解锁提示
	/// </summary>
	public void Open()
	{
		gameObject.SetActive(true);

		Invoke ("PopupUnlockNextSound", 0.5f);
		
		// Map IDs start at 2 here, so map 2 uses index 0 of prompt and Money.
		PlayerInfo.GetInstance().NextUnlock_ID = PlayerPrefs.GetInt("isUnlockedMap");
		MapID.spriteName = "map_" + PlayerInfo.GetInstance().NextUnlock_ID;
		Next_Prompt.text = prompt[PlayerInfo.GetInstance().NextUnlock_ID - 2];
		Next_Money.text = "+" + Money[PlayerInfo.GetInstance().NextUnlock_ID - 2];
		int num = 0;
		// The plus sign parses, so "+300" credits 300; an unparsable label credits 0.
		int.TryParse(this.Next_Money.text, out num);
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		playerInfo.money += num;
		PlayerInfo.GetInstance().SaveLocalDatas();
	}
	
	private void PopupUnlockNextSound()
	{
		// Looks up the AudioSource again on every call, replacing any assigned one, and plays
		// nothing if the object has none.
		audioSource = this.gameObject.GetComponent<AudioSource>();
		if (audioSource != null)
		{
			audioSource.loop = false;
			audioSource.Play();
		}
	}

	public void RewardOpen()
	{
		gameObject.SetActive(true);

		// Rewards the map after the selected one; selecting map 3 shows map_4 and reads index 2.
		int m_Select = PlayerPrefs.GetInt("mapSelect") + 1;

		MapID.spriteName = "map_" + m_Select;
		Next_Prompt.text = prompt[m_Select - 2];
		Next_Money.text = "+" + Money[m_Select - 2];
		int num = 0;
		int.TryParse(this.Next_Money.text, out num);
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		// As in Open, every call credits the money and saves it.
		playerInfo.money += num;
		PlayerInfo.GetInstance().SaveLocalDatas();
	}

	public void Close()
	{
		this.gameObject.SetActive(false);
	}

	void Update () 
	{
		
	}
}
