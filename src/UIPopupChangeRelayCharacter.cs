/*
 * Shows a popup of character slots for choosing the relay character. Open fills the slots first
 * with unlocked characters read from PlayerPrefs, skipping the one currently played, and then with
 * catalogue characters the player does not own. Every frame, Update re-marks which slot shows its
 * relay panel by comparing each slot's code with PlayerInfo.relayReadyCharacter, so a change made
 * elsewhere appears without reopening. The close button only hides the object.
 */
using UnityEngine;

/// <summary>
/// 变更成前台显示角色
/// </summary>
public class UIPopupChangeRelayCharacter : MonoBehaviour
{
	public UIButton btnPrev;
	public UIButton btnNext;
	public UIButton btnClose;
	private int startIndex;
	
	public CharacterSelectRelaySlot[] characterSlots;
	
	void Start()
	{
		// 事件绑定
		UIEventListener.Get(btnPrev.gameObject).onClick -= OnBtnPrevPage;
		UIEventListener.Get(btnPrev.gameObject).onClick += OnBtnPrevPage;
		UIEventListener.Get(btnNext.gameObject).onClick -= OnBtnNextPage;
		UIEventListener.Get(btnNext.gameObject).onClick += OnBtnNextPage;
		UIEventListener.Get(btnClose.gameObject).onClick -= OnBtnClose;
		UIEventListener.Get(btnClose.gameObject).onClick += OnBtnClose;
		startIndex = 0;
	}
	
	void Update() 
	{
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		for (int i = 0; i < characterSlots.Length; i++) {
			if (playerInfo.relayReadyCharacter == characterSlots[i].getCode()) {
				characterSlots[i].pnlRelay.gameObject.SetActive(true);
			} else {
				characterSlots[i].pnlRelay.gameObject.SetActive(false);
			}
		}
	}
	
	public void Open()
	{
		gameObject.SetActive(true);
		// 显示表示的角色情报
		this.refreshCharList();
	}
	
	/// <summary>
	/// 刷新角色列表
	/// </summary>
	private void refreshCharList() {
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		// 已解锁的角色
		int unlockCharsCount = PlayerPrefs.GetInt("unlockCharsCount");
		// 列表位置清除
		this.startIndex = 0;
		// 前头
		this.btnPrev.gameObject.SetActive(false);
		// 后头
		this.btnNext.gameObject.SetActive(false);
		// 列表当前位置
		int i = 0;
		// i counts filled slots and j counts stored entries; they differ because the current
		// character is skipped, and the loop also stops once every slot is filled.
		for (int j = 0; j < unlockCharsCount && i < this.characterSlots.Length; j++) {
			
			string charCode = PlayerPrefs.GetString("unlockChars" + j);
			
			if (charCode == playerInfo.type) {
				continue;
			}
			
			this.characterSlots[i].gameObject.SetActive(true);
			// 设置角色情报
			this.characterSlots[i].SetData(charCode, true);
			
			if (playerInfo.relayReadyCharacter == charCode) {
				this.characterSlots[i].pnlRelay.gameObject.SetActive(true);
			} else {
				this.characterSlots[i].pnlRelay.gameObject.SetActive(false);
			}
			i++;
		}
		
		// 如果不满六个,看一下角色表和玩家拥有的角色
		if (i < 6) {
			ShopDatas shopDatas = ShopDatas.GetInstance();
			for (int k = 0; k < shopDatas.charList.Length; k ++) {
				string charCode = shopDatas.charList[k];
				bool isExits = PlayerInfo.GetInstance().unlockCharsDic.ContainsKey(charCode);
				// 角色表有,玩家没有
				if (!isExits) {
					this.characterSlots[i].gameObject.SetActive(true);
					// 设置角色情报
					this.characterSlots[i].SetData(charCode, false);
					this.characterSlots[i].pnlRelay.gameObject.SetActive(false);
					i++;
				}
				if (i >= 6) {
					break;
				}
			}
		} 
	}
	
	private void OnBtnPrevPage(GameObject go)
	{
	}
	
	private void OnBtnNextPage(GameObject go)
	{
	}
	
	private void OnBtnClose(GameObject go)
	{
		gameObject.SetActive(false);
	}
}
