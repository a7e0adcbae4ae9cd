/*
 * Runs a character-change popup that lists character codes three per page in slots and handles
 * paging, buying and choosing a relay character. Open clears unlockingCode and resets paging, then
 * refreshes the slots, balances and relay and selection marks. It also starts a once-a-second
 * trial-time update, which cancels itself once the popup's object is inactive. OnBuyCharacter
 * stores the bought code in unlockingCode so the parameterless RefreshMyCharacters can flag that
 * slot before clearing it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopupChangeCharcater : UIPopupBase {

	public UIPopupChangeRelayCharacter popupChangeRelayCharacter;

	public UIMoneyViewer viewerMoney;
	public UIMoneyViewer viewerGold;

    public UISprite pnlSelect;

	public UIButton btnSetRelay;
	public UISprite pnlRelayPointer;

	public UnityEngine.GameObject[] pnlPrices;//价钱

	private string _selectCharType = null;

    public bool isRelaySetMode = false;

	public CharacterSlot[] characterSlots;

	public UIButton btnPrev;
	public UIButton btnNext;


	
	private string _selectCharacterType;

	private List<string> _list;

	private int _startIndex;

	/// <summary>
	/// Page size; characterCodes holds one entry per slot on the current page, so both sizes must
	/// match.
	/// </summary>
	private int _slotNum = 3;

	public string unlockingCode = null;

	private string[] characterCodes = new string[] { string.Empty, string.Empty, string.Empty };

	public UIPopupChangeCharcater() {
	}

	void Start() {
		
		UIEventListener.Get(btnSetRelay.gameObject).onClick -= this.OnStartRelay;
		UIEventListener.Get(btnSetRelay.gameObject).onClick += this.OnStartRelay;

		UIEventListener.Get(btnPrev.gameObject).onClick -= this.OnBtnPrevPage;
		UIEventListener.Get(btnPrev.gameObject).onClick += this.OnBtnPrevPage;

		UIEventListener.Get(btnNext.gameObject).onClick -= this.OnBtnNextPage;
		UIEventListener.Get(btnNext.gameObject).onClick += this.OnBtnNextPage;

    }
	
	/// <summary>
	/// Called repeatedly by InvokeRepeating, and directly after each page change so newly shown
	/// codes update at once.
	/// </summary>
	void TimeLeft()
	{
		for( int i = 0; i < characterSlots.Length; i++ )
		{
			string str = TryOut.GetInstance().TimeLeft_char( characterSlots[i].code );
			// The sentinel string means the code has no trial time, so the timer label is emptied
			// and hidden.
			if( str == "Error:None" )
			{
				characterSlots[i].time_left.text = string.Empty;
				characterSlots[i].time_.SetActive(false);
			}
			else
			{
				characterSlots[i].time_.SetActive(true);
				characterSlots[i].time_left.text = "试用时间" + str;
			}
		}
		
		// Stops the repeating call once the popup has been hidden; otherwise it would keep polling
		// every second.
		if(!this.gameObject.activeSelf)
		{
			this.CancelInvoke("TimeLeft");
		}
	}

	/// <summary>
	/// Builds the list before resetting _startIndex, and RefreshMyCharacters builds it again from
	/// the reset index.
	/// </summary>
	public void Open() {
        InvokeRepeating("TimeLeft", 0f, 1f);

		UIManager.GetInstance().CloseAllPopups();


		refreshCharList();

		base.Open();
		
		this.gameObject.SetActive(true);
		
		unlockingCode = null;
		_startIndex = 0;

		
		RefreshMyCharacters();
		RefreshMyMoneyAndGold();
		
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		
		// Passing null exits relay-set mode and refreshes relay marks without saving any relay
		// choice.
		EndSetRelay(null);
		
		_selectCharType = playerInfo.type;
		RefreshSelectChar();

		
		// The relay button is disabled while the player has at most one unlocked character.
		if (PlayerInfo.GetInstance().unlockCharsDic.Count <= 1){
			btnSetRelay.isEnabled = false;
		}else{
			btnSetRelay.isEnabled = true;
		}

	}

	public override void CloseEvent() {
		ResourceManager.RemoveUnusedResouces();
	}

	public void RefreshMyCharacters() {
		RefreshMyCharacters(unlockingCode);
		//解锁播动画后 置空
		unlockingCode = null;
	}

	/// <summary>
	/// Lists each shop code that has a price entry or is unlocked. A code whose price record names
	/// a different realcode is listed only while that realcode is not unlocked. For example, if
	/// code A has realcode B, A drops out once B is unlocked.
	/// </summary>
	private void refreshCharList(){
		ShopDatas shopDatas = ShopDatas.GetInstance();

		_list = new List<string>();

		for( int i = 0; i < shopDatas.charList.Length; i++ )
		{
			string str = shopDatas.charList[i];
			bool isInPrice = shopDatas.characterPrices.ContainsKey(str);
			bool isInUnlocks = PlayerInfo.GetInstance().unlockCharsDic.ContainsKey(str);
			bool isVipChar = false;

			if( isInPrice && shopDatas.characterPrices[str].realcode != str )
			{
				isVipChar = true;
				isInUnlocks = PlayerInfo.GetInstance().unlockCharsDic.ContainsKey( shopDatas.characterPrices[str].realcode );
			}

			if(isInPrice || isInUnlocks)
			{
				if(isVipChar && isInUnlocks)
					continue;
				
				_list.Add(str);
			}
		}
	}

	/// <summary>
	/// Paging example with 7 listed codes: at _startIndex 0 the slots get entries 0 to 2, Prev is
	/// hidden and Next is shown since 3 &lt; 7. At _startIndex 6 the slots get entry 6, empty,
	/// empty, and Next is hidden since 9 &gt;= 7.
	/// </summary>
	public void RefreshMyCharacters(string unlockAnimationCode_p) {
		refreshCharList();

		if (_startIndex == 0){
			btnPrev.isEnabled = false;
			btnPrev.gameObject.SetActive(false);
		}else{
			btnPrev.isEnabled = true;
			btnPrev.gameObject.SetActive(true);
		}
		
		if (_startIndex + _slotNum >= _list.Count){
			btnNext.isEnabled = false;
			btnNext.gameObject.SetActive(false);
		}else{
			btnNext.isEnabled = true;
			btnNext.gameObject.SetActive(true);
		}
		
		int j = 0;
		// Slots past the end of the list get an empty code.
		for (int i = _startIndex; i < _startIndex + _slotNum; i++) {
			if(i >= _list.Count){
				characterCodes[j] = string.Empty;
			}else{
				characterCodes[j] = _list[i];
			}

			Debug.Log("  " + i + "   " + j + "   " + characterCodes[j]);
			j ++;
		}
		
		
		for (int i = 0;i<characterSlots.Length;i++){
			
			// Only the text before the first ':' is compared; SetData gets true just for the slot
			// whose code matches it.
			if (!string.IsNullOrEmpty(unlockAnimationCode_p)){
				string[] strs = unlockAnimationCode_p.Split(':');
				if (strs[0] == characterCodes[i]){
					characterSlots[i].SetData(characterCodes[i], true);
				}else{
					characterSlots[i].SetData(characterCodes[i], false);
				}
			}else{
				characterSlots[i].SetData(characterCodes[i], false);
			}
		}
	}
	
	private void RefreshSelectChar() {
		for (int i = 0;i<characterSlots.Length;i++){
			characterSlots[i].RefreshSelect();
		}
	}
	
	public void RefreshRelayChar() {
		for (int i = 0;i<characterSlots.Length;i++){
			characterSlots[i].RefreshRelay();
		}
	}
	
	public void RefreshMyMoneyAndGold() {
		viewerMoney.RefreshValues();
		viewerGold.RefreshValues();
	}
	
	private void StartSetRelay() {
		isRelaySetMode = true;
		btnSetRelay.isEnabled = false;
	}


	//改变 relay
	public void EndSetRelay(string targetCode_p) {
		
		// An empty or null target ends relay-set mode without changing or saving the relay
		// character.
		if (!string.IsNullOrEmpty(targetCode_p)) {
			PlayerInfo.GetInstance().SelectRelayChar(targetCode_p);
			PlayerInfo.GetInstance().SaveLocalDatas();
		}
		
		isRelaySetMode = false;
		btnSetRelay.isEnabled = true;
		
		RefreshRelayChar();
	}
	
	public void AutoSelectRelay() {
		//自动添加辅助，使手里有2个人
		for (int i = characterSlots.Length - 1;i>=0;i--){
			// Scans from the last slot back and picks the first active slot whose character is
			// unlocked and is not the current one.
			if (characterSlots[i].gameObject.activeSelf && PlayerInfo.GetInstance().type != characterSlots[i].code
			    && PlayerInfo.GetInstance().IsUnlockedCharacter(characterSlots[i].code)){
				
				PlayerInfo.GetInstance().relayReadyCharacter = characterSlots[i].code;
				RefreshRelayChar();
				break;
			}
		}
	}
	
	private void OnBtnBuyMoney(GameObject go) {
		UISystemPopup.OpenPopupShopMoney();
	}
	
	private void OnBtnBuyGold(GameObject go) {
		UISystemPopup.OpenPopupShopGold();
	}

	private void OnStartRelay(GameObject go) {
		popupChangeRelayCharacter.Open();
	}
	
	
	public void RefreshSelect(){

		for (int i=0; i < characterSlots.Length; i++) {
			characterSlots[i].RefreshSelect();
		}
	}

	/// <summary>
	/// Affordability needs both balances to cover both prices. When they fall short, coin price
	/// takes precedence: with a nonzero coin price the coin-shop prompt opens, otherwise a nonzero
	/// gold price opens the gold prompt. The balances are cast to int before comparing.
	/// </summary>
	public void OnBuyCharacter(string code_p)
	{
		unlockingCode = code_p;

		int holdCoins = (int)PlayerInfo.GetInstance().money;
		int holdGold = (int)PlayerInfo.GetInstance().gold;
		int priceCoins = ShopDatas.GetInstance().GetCharacterPrice(code_p).money;
		int priceGold = ShopDatas.GetInstance().GetCharacterPrice(code_p).gold;
		string code = unlockingCode;
		
		// On success, unlock, auto relay, selecting the new character, saving and the main-menu
		// and shop refreshes run in this order.
		if (holdCoins >= priceCoins && holdGold >= priceGold) {
			//游戏内购TD
			TDGAItem.OnPurchase(unlockingCode,1,priceCoins);
			
			PlayerInfo.GetInstance().UnlockCharacter(code);
			AutoSelectRelay();
			
			//重新选择此角色
			PlayerInfo.GetInstance().SelectCharacter(code);
			UIManager.GetInstance().popupChangeChartacter.RefreshSelect();
			
			PlayerInfo.GetInstance().SaveLocalDatas();
			UIManager.GetInstance().RefreshMainMenu(true);
        	UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
			UIManager.GetInstance().popupChangeChartacter.RefreshRelayChar();

		} else if (priceCoins > 0) {
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.GetInstance().OnGoMoneyShop, false, 2, 0f, 0 );
		} else if (priceGold > 0) {
			UISystemPopup.GetInstance().sendBuyNotEnoughGold( ( priceGold) );
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().sendBuyMoney, false, 3, 0f, 0 );
		}

		// Rechecked after a purchase because the unlock count may have changed.
		if (PlayerInfo.GetInstance().unlockCharsDic.Count <= 1){
			btnSetRelay.isEnabled = false;
		}else{
			btnSetRelay.isEnabled = true;
		}
	}

	private void OnBtnPrevPage(GameObject go)
	{
		// Moves back a page only if a full page fits before the current start.
		if (_startIndex - _slotNum >= 0){
			_startIndex -= _slotNum;
            RefreshMyCharacters();

			TimeLeft();
		}
	}
	
	public void OnBtnNextPage(GameObject go)
	{
		// Has no upper bound of its own; RefreshMyCharacters hides Next once the last page is
		// shown.
		_startIndex += _slotNum;
		RefreshMyCharacters();

		TimeLeft();
	}
}
