/*
 * Drives the end-of-run result screen. Open resets its counters and computes the target distance,
 * score, map bonus and coins. It also fills the rival and mission panels and may start a
 * background stats post. Update then counts the displayed numbers toward those targets through the
 * _step state machine, and FaceStep invokes reveal passed-friend faces along the way. Once _step
 * reaches 8, CheckPopupStart queues follow-up popups such as rank-up, best score, map unlock or
 * gift offers. Tabs are applied by OnActivate, Is360Login and refreshFriendList turn a success
 * flag and JSON text into the friend grid, and buttons or Escape lead to retry, the next map, or
 * back to ranking.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// UI 결과창
/// </summary>
public class UIPopupResult : MonoBehaviour {
    // 네트워크 통신중 대기 패널
    public GameObject	netLoadingPanel;
	/// <summary>
	/// 최고 점수 라벨
	/// </summary>
	public UILabel lblBestScore;
	/// <summary>
	/// 거리 라벨
	/// </summary>
	public UILabel lblDistance;
    /// <summary>
    /// Second distance label, written only in relay runs with the post-relay distance and an X500
    /// or X100 suffix.
    /// </summary>
    public UILabel lblDistance2;
	/// <summary>
	/// 점수 라벨
	/// </summary>
	public UILabel lblScore;
	/// <summary>
	/// Shows _nowPoint2 formatted with RESULT_SCORE on every Update frame while open.
	/// </summary>
	public UILabel lblScore2;
	/// <summary>
	/// 점수 에서 +x% 라벨
	/// </summary>
	public UILabel lblScoreBonusPercent;
	/// <summary>
	/// Shows the animated map bonus share, _nowMapPoint.
	/// </summary>
	public UILabel lblMapScore;
	/// <summary>
	/// Filled in Update from the mapSelect pref: empty for map 1, and +20% up to +200% for maps 2
	/// to 5.
	/// </summary>
	public UILabel lblMapBonusPercent;
	/// <summary>
	/// 최근 기록 표시 마커
	/// </summary>
	public GameObject recordDistancePos;
	/// <summary>
	/// 캐릭터
	/// </summary>
	public Player displayChar;
	/// <summary>
	/// 거리 슬라이더
	/// </summary>
	public UISlider distanceSlider;
	/// <summary>
	/// 다이별 탑티 에니메이션
	/// </summary>
	public Animation resultTipAni;
	/// <summary>
	/// 다이별 탑티 메세지
	/// </summary>
	public UILabel resultDieTip;
	/// <summary>
	/// 탑티 버튼
	/// </summary>
	public UIButton btnDieTip;
	/// <summary>
	/// 토탈 스코어
	/// </summary>
	public UILabel lblTotalScore;
	/// <summary>
	/// 루니스톤 보너스 스코어
	/// </summary>
	public UILabel lblRuneStoneBonus;
    /// <summary>
    /// Rune stone score after the relay; lblRuneStoneBonus holds the score from before the relay.
    /// </summary>
    public UILabel lblRuneStoneBonus2;
	/// <summary>
	/// 코인
	/// </summary>
	public UILabel lblGetCoin;
	/// <summary>
	/// Open sets this to x2 when GameData.isBlueWolfBonus() is true and empties it otherwise.
	/// </summary>
	public UILabel lblGetCoinBonusPercent;
	/// <summary>
	/// Reset to 0 in Open and replaced with each passed friend's bonus money during step 7.
	/// </summary>
	public UILabel lblBonusCoin;
	
	/// <summary>
	/// Receives the part of the class-bonus total left after distance, non-distance and rune stone
	/// scores are subtracted.
	/// </summary>
	public UILabel lblGetRankPointBonusRercent;
    
    /// <summary>
    /// Percent labels built from nowPlayingRuneStoneBonus0 and nowPlayingRuneStoneBonus1 times 100,
    /// rounded. They are cleared every frame and filled only when the bonus is above zero.
    /// </summary>
    public UILabel lblRuneStoneCharBonus;
    public UILabel lblRuneStoneCharBonus2;
	/// <summary>
	/// 지나간 친구들 프로필사진 다운로드
	/// </summary>
	public PhotoDownLoader[] faces;
	/// <summary>
	/// 지나간 친구들 프로필사진 오브젝트 묶음
	/// </summary>
	public GameObject[] faceObjects;
	/// <summary>
	/// 지나간 친구들 심연에서 떠오르는 효과
	/// </summary>
	public ParticleSystem[] faceOpenEffects;
	
	/// <summary>
	/// Activated together with this object in Open.
	/// </summary>
	public GameObject popupRoot;
	
	/// <summary>
	/// 랭킹의 근적자 위, 이름, 점수 라벨
	/// </summary>
	public UILabel lblRivalUpRank;
	public UILabel lblRivalUpName;
	public UILabel lblRivalUpScore;
	/// <summary>
	/// 랭킹의 근적자 아래, 이름, 점수 라벨
	/// </summary>
	public UILabel lblRivalDownRank;
	public UILabel lblRivalDownName;
	public UILabel lblRivalDownScore;
	/// <summary>
	/// 최고 기록 팝업창
	/// </summary>
	public UIPopupBestScore popupBestScore;
	/// <summary>
	/// 승급 팝업창
	/// </summary>
	public UIPopupRankup popupRankup;
	/// <summary>
	/// 시장 할인 팝업창
	/// </summary>
	public UIPopupSaleMarket popupSaleMarket;
	/// <summary>
	/// Shows the last-spurt score (after minus before) or 0 unless both display values are
	/// positive.
	/// </summary>
	public UILabel lblLastSpurtInfo;
	/// <summary>
	/// 리턴 버튼
	/// </summary>
	public UIButton returnBtn;
	/// <summary>
	/// 레벨업 버튼 (ok버튼으로 대체됨)
	/// </summary>
	public UIButton btnLevelUp;
	/// <summary>
	/// 미션 슬롯
	/// </summary>
	public MissionSlot[] missionSlots;
	/// <summary>
	/// 왼쪽 고정 슬롯의 순위 패널 (랭킹 자동으로 갑자기 붙어서.. 결과화면에 따로 판정)
	/// </summary>
	public GameObject pnlRival;
	/// <summary>
	/// 친구들을 앞지른 패널
	/// </summary>
	public GameObject pnlPassingFriends;
	/// <summary>
	/// 랭킹 패널
	/// </summary>
	public GameObject pnlJoinWorldRanking;

	/// <summary>
	/// 우측 하단 최고 점수 챔프 선언 버튼
	/// </summary>
	public UIButton btnChampSetting;

	/// <summary>
	/// 하단 버튼 랭킹 텍스트 라벨
	/// </summary>
	public UICheckbox cb_wr;
	
	/// <summary>
	/// 하단 버튼 미션 텍스트 라벨
	/// </summary>
	public UICheckbox cb_mission;
	
	/// <summary>
	/// 하단 버튼 소셜 연동 텍스트 라벨
	/// </summary>
	public UICheckbox cb_fr;
	
	/// <summary>
	/// 하단 버튼 느낌표 이미지
	/// </summary>
	public UISprite comIcon_Mission;
	
	/// <summary>
	/// wr 패널
	/// </summary>
	public GameObject wrPnl;
	
	/// <summary>
	/// 내 미션 패널
	/// </summary>
	public GameObject missionPnl;
	
	/// <summary>
	/// 360연동 pnl
	/// </summary>
	public GameObject frPnl;
	
	/// <summary>
	/// 360 연동 연결 패널
	/// </summary>
	public GameObject connect360Pnl;
	
	/// <summary>
	/// 360 무리 목록 패널
	/// </summary>
	public GameObject frListPnl;
	
	/// <summary>
	/// 친구들 스코어 목록 그리드
	/// </summary>
	public FriendListGrid myListGrid;
	
	/// <summary>
	/// 360연동 버튼
	/// </summary>
	public UIButton btn360Login;
	
	// random vehicle and character
	public UIPopup_character_vehicle[] Pop_vehicle;
	
	// 大礼包
	public UIPopupBigGift popup_biggift;
	
	// 第一次的大礼包
	public UIPopupFirstBigGift popup_firstBigGift;
	
	/// <summary>
	/// Set in Open and cleared by the first CheckPopupStart call, so the gift popup is scheduled at
	/// most once per opening.
	/// </summary>
	private bool IsOpenBiggift_FirstBigGift = false;
	
	public UIPopup_unlock_next popup_next;
	
	public UIButton btn_next;
	
	public UIPopup_challenge popupChallenge;
	
	/// <summary>
	/// Event tab; OnActivate shows popupEvent only while this is checked.
	/// </summary>
	public UICheckbox cb_Event;
	public GameObject popupEvent;
	/// <summary>
	/// Open hides this hint, and EventPromptIsOpen shows it again when an event or version flag is
	/// set.
	/// </summary>
	public GameObject EventPrompt;		//活动提示
	
	/// <summary>
	/// 大礼包和第一次大礼包的概率弹出框
	/// </summary>
	public void Open_Biggift_FirstBigGift()
	{
		// Logs the count before AddGameOver increments it, so the modulo test below sees the new
		// value.
		Debug.Log("GameOver Number == ......................" + PlayerInfo.GetInstance().GetGameOverNumber() );
		
		PlayerInfo.GetInstance().AddGameOver();
		
		// True on every fourth game over, at counts 4, 8, 12 and so on.
		if(PlayerInfo.GetInstance().GetGameOverNumber()%4 == 0)
		{
			
			// A stored 1 opens the regular gift popup. Any other value, including 0 from an unset
			// key, offers the first-purchase gift.
			int isFistBigGift = PlayerPrefs.GetInt("isFirstBuyBigGift");
			
			if (isFistBigGift == 1)
			{
				// The regular gift popup is activated before Open, while the first-gift popup is
				// opened directly.
				popup_biggift.gameObject.SetActive(true);
				popup_biggift.Open();
			}
			else
			{
				popup_firstBigGift.Open();
			}
			
		}
	}

	/// <summary>
	/// _nowDistance is a float so the slider math keeps fractions. The int fields pair displayed
	/// _now values with the _target values they count toward.
	/// </summary>
	private float
		_nowDistance;

	/// <summary>
	/// _bonusMoney holds the latest passed friend's bonus, and _nowMapPoint with _targetMapPoint
	/// animate the map bonus share during step -1.
	/// </summary>
	private int
		_nowPoint,
		_nowPoint2,
		_nowTotalScore,
		_nowCoin,
		
		_targetDistance,
		_targetPoint,
		_targetPoint2,
		_targetTotalScore,
		_targetCoin,
		_bonusMoney,
		_nowMapPoint,
		_targetMapPoint;

	/// <summary>
	/// Open resets this to 0, and Update starts animating once it reaches 0.8 seconds.
	/// </summary>
	private float timeDelay = 0;				// 결과창 뜨는 연출에서 쓰이는 delay
	/// <summary>
	/// Slider-scaled distance, sqrt(distance*30000), used to place the record marker.
	/// </summary>
	private float lastRecordDistance;

	/// <summary>
	/// Set by Open and cleared by Close; Update animates only while this is true, and UpdateLevelUp
	/// checks it.
	/// </summary>
	private bool _isOpen;
	/// <summary>
	/// Phase of the Update animation: 0 distance, 1 score, -1 map bonus, 2 total, 3 coins, 4 and 5
	/// face setup, 6 waiting, 7 face reveal, 8 popup checks.
	/// </summary>
	private int _step;
	/// <summary>
	/// Index of the last revealed face; it starts at -1 so the increment in step 7 reaches 0 first.
	/// </summary>
	private int _faceIndex;
	private int _selectedItemSlot;
	/// <summary>
	/// Lets the best-score popup open only once. After it has shown, the next-unlock and challenge
	/// branches stay blocked.
	/// </summary>
	private bool _isCheckedBest;
	
	/// <summary>
	/// Open resets this to false, and CheckPopupStart opens the best-score popup while it is true.
	/// </summary>
	public bool isBest;
	

	
	/// <summary>
	/// 열림 여부
	/// </summary>
	/// <returns><c>true</c> if this instance is open; otherwise, <c>false</c>.</returns>
	public bool IsOpen()
	{
		return _isOpen;
	}
	
	/// <summary>
	/// On success, swaps the connect panel for the list and hands webdata to refreshFriendList,
	/// which calls back here with false if the JSON lacks a required key. On failure, shows the
	/// connect panel and hides the loading panel, since no list follows.
	/// </summary>
	public void Is360Login(bool success, string webdata)
	{
		if(success)
		{
			//LINE
			connect360Pnl.SetActive(false);
			
			//LIST
			frListPnl.SetActive(true);
			
			refreshFriendList(webdata);
		}
		else
		{
			// LINE
			connect360Pnl.SetActive(true);
			
			// LIST
			frListPnl.SetActive(false);
			
			netLoadingPanel.SetActive(false);
		}
			
	}
	
	private void refreshFriendList(string _jsonData)
	{
		// Each check below re-serializes a node with ToJson and searches for the quoted key
		// followed by a colon. Any missing key routes to Is360Login(false) and stops.
		JsonData jsObject = JsonMapper.ToObject(_jsonData);
		
		//step1
		//all the qh360GameUsers who play game
		if(!jsObject.ToJson().Contains("\"data\":")){
			
			Is360Login(false, _jsonData);
			
			return;
		}
		
		if(!jsObject["data"].ToJson().Contains("\"all\":")){

			Is360Login(false, _jsonData);
			
			return;
		}
		
		if(!jsObject["data"].ToJson().Contains("\"self\":")){

			Is360Login(false, _jsonData);
			
			return;
		}
		
		// self must carry rank, which is used later to tag the player's own entry when an entry
		// has no src.
		JsonData jsObject_myInfo = jsObject["data"]["self"];
		
		//step2
		if(!jsObject_myInfo.ToJson().Contains("\"rank\":")){

			Is360Login(false, _jsonData);
			
			return;
		}
		
		//step3
		JsonData jsObject_players = jsObject["data"]["all"];

		// Every entry is validated before any is built, so a single bad entry rejects the whole
		// list.
		for(int i=0;i < jsObject_players.Count; i++){
		
			if(!jsObject_players[i].ToJson().Contains("\"qid\":")){

				Is360Login(false, _jsonData);
			
				return;
			}
			
			if(!jsObject_players[i].ToJson().Contains("\"nick\":")){

				Is360Login(false, _jsonData);
			
				return;
			}
			
			if(!jsObject_players[i].ToJson().Contains("\"score\":")){

				Is360Login(false, _jsonData);
			
				return;
			}
			
			
			if(!jsObject_players[i].ToJson().Contains("\"phone\":")){

				Is360Login(false, _jsonData);
			
				return;
			}
			
			
			if(!jsObject_players[i].ToJson().Contains("\"rank\":")){

				Is360Login(false, _jsonData);
			
				return;
			}
			
			
			if(!jsObject_players[i].ToJson().Contains("\"avatar\":")){

				Is360Login(false, _jsonData);
			
				return;
			}
			
			
		}
		
		List<qh360GameUser> userList = new List<qh360GameUser>();
		
		for(int i=0; i < jsObject_players.Count;i++){
			
			qh360GameUser user = new qh360GameUser();
			
			user.qid = jsObject_players[i]["qid"].ToString();
			
			user.nickname = jsObject_players[i]["nick"].ToString();
			
			int temp_score = 0;
			// A non-numeric score leaves temp_score at 0, because TryParse fails.
			int.TryParse(jsObject_players[i]["score"].ToString(),out temp_score);
			user.score = temp_score;
			
			user.phone = jsObject_players[i]["phone"].ToString();
			
			// rank is read through LitJson's int cast rather than parsed from text like score.
			user.rank = (int)jsObject_players[i]["rank"];
			
			user.image_url = jsObject_players[i]["avatar"].ToString();
			
			// Without src, an entry is tagged self when its 1-based position equals self.rank.
			// With self rank 3, index 2 becomes self and every other entry becomes others.
			if(!jsObject_players[i].ToJson().Contains("\"src\":")){
			
				int selfRank = (int)jsObject_myInfo["rank"];
				
				if((i+1) == selfRank){
					
					user.src = "self";
				}
				else{
					
					user.src = "others";
				}
				
			}
			else{
				
				user.src = jsObject_players[i]["src"].ToString();
			}
			
			// Every entry built here is marked as having played this game.
			user.isPlayedThisGame = true;

			userList.Add(user);
			
		}
		
		// sorting by rank.
		userList.Sort(
			(x,y)=>{ return x.rank.CompareTo(y.rank); }
		);
		
		//push  the qh360UsersListOfPlayedUsers to the proto-list.
		List<object> thelist = new List<object>();
		
		// userList is now in ascending rank order, rank 1 first. The grid takes a List<object>, so
		// each user is copied over.
		foreach(qh360GameUser user in userList){
		
			thelist.Add(user);
			
			Debug.Log(user.nickname);
		}
		
		// The coroutine fills the grid and hides the loading panel half a second later.
		StartCoroutine( FriendListGridSetData(thelist));
		
	}
	
	/// <summary>
	/// Shows the event hint when either static flag on UIPopup_EventPanel is set; nothing here
	/// hides it.
	/// </summary>
	private void EventPromptIsOpen()
	{
		if (UIPopup_EventPanel.IsEvent || UIPopup_EventPanel.IsVersion)
		{
			EventPrompt.SetActive(true);
		}
	}
	
	/// <summary>
	/// 결과창 열기
	/// </summary>
	public void Open(int rewardNum_p) {

		// Per-opening state is reset first: the event hint is hidden, the screen is marked open,
		// isBest and the friend tab are cleared, and the one-time gift check is armed.
		EventPrompt.SetActive(false);
        _isOpen = true;
        this.isBest = false;
        
        this.cb_fr.isChecked = false;
        
        IsOpenBiggift_FirstBigGift = true;

		// Starting on the resultTip clip puts the tip in its closed state, which OnClickPopupTip
		// treats like closeResultTip.
		resultTipAni.animation.clip = resultTipAni.GetClip("resultTip");
		//방해물에 떳을경우 아래 팁 내용 변경
		string resultTip = string.Empty;
		// The tip list follows the cause of death: falling first, then fireball, otherwise the
		// general list. Random.Range with int bounds excludes the upper bound, so each list must
		// be non-empty.
		if (Main.GetInstance().player.isDieDownFall) {
			resultTip = TextDatas.strResultDieTipList2[UnityEngine.Random.Range(0, TextDatas.strResultDieTipList2.Length)];
		} else if(Main.GetInstance().player.isFireballDie) {
			resultTip = TextDatas.strResultDieTipList3[UnityEngine.Random.Range(0, TextDatas.strResultDieTipList3.Length)];
		} else {
			resultTip = TextDatas.strResultDieTipList1[UnityEngine.Random.Range(0, TextDatas.strResultDieTipList1.Length)];
		}
		resultDieTip.text = resultTip;

        this.gameObject.SetActive(true); this.popupRoot.gameObject.SetActive(true);
		missionPnl.SetActive(true);
		
		// Removing before adding keeps one handler per button when Open runs repeatedly. The champ
		// button is assigned with =, which replaces any handlers.
		UIEventListener.Get(btn360Login.gameObject).onClick -= OnSelect360Login;
		UIEventListener.Get(btn360Login.gameObject).onClick += OnSelect360Login;

		UIEventListener.Get (btn_next.gameObject).onClick -= OnSelectNext;
		UIEventListener.Get (btn_next.gameObject).onClick += OnSelectNext;

		UIEventListener.Get(returnBtn.gameObject).onClick -= OnSelectReturn;
		UIEventListener.Get(returnBtn.gameObject).onClick += OnSelectReturn;
		UIEventListener.Get(this.btnLevelUp.gameObject).onClick -= OnClickGoShop;
		UIEventListener.Get(this.btnLevelUp.gameObject).onClick += OnClickGoShop;
		UIEventListener.Get(this.btnDieTip.gameObject).onClick -= OnClickPopupTip;
		UIEventListener.Get(this.btnDieTip.gameObject).onClick += OnClickPopupTip;
		UIEventListener.Get(this.btnChampSetting.gameObject).onClick = OnClockGoChampSetting;
		
        // These targets are what the Update count-up runs toward.
        this._targetDistance = GameData.GetDistance();
        this._targetPoint = GameData.GetScoreExceptedDistance();
        this._targetPoint2 = GameData.GetScoreExceptedDistance_afterRelay();
		
		this._targetTotalScore = GameData.GetTotalScoreWithClassBonus();
		
		//设置最好的记录
		if(this._targetTotalScore > PlayerPrefs.GetInt("bestScore")){
			
			// The bestScore pref only ever rises; it is the value sent with friend-list requests.
			PlayerPrefs.SetInt("bestScore", this._targetTotalScore);
		}
		
		// 맵의 보너스 점성술을 확인
		float tempNum = 1f;
		// Map multiplier: maps 1 to 5 give 1, 1.2, 1.5, 2 and 3, and any other value keeps 1.
		switch(PlayerPrefs.GetInt("mapSelect"))
		{
				case 1:
					tempNum = 1f;
					break;
				case 2:
					tempNum = 1.2f;
					break;
				case 3:
					tempNum = 1.5f;
					break;
				case 4:
					tempNum = 2f;
					break;
				case 5:
					tempNum = 3f;
					break;
				default: 
					break;
		}
		// The map bonus share of the total is total*(m-1)/m. For example, a total of 12000 on map
		// 3 (m=1.5) gives 12000*0.5/1.5 = 4000, and map 1 gives 0.
		_targetMapPoint = (int)(_targetTotalScore * (tempNum - 1) / tempNum);
		

		this._targetCoin = GameData.GetGotMoney();

		// Coins are capped by nowPlayingMaxMoney only when that cap is positive; 0 means no cap.
		if(PlayerInfo.GetInstance().nowPlayingMaxMoney>0 && this._targetCoin > PlayerInfo.GetInstance().nowPlayingMaxMoney){
		
			this._targetCoin = PlayerInfo.GetInstance().nowPlayingMaxMoney;
		
		}
		
		// The displayed counters restart from zero so Update replays the count-up.
		this._nowCoin = 0;
		this._nowDistance = 0;
		this._nowPoint = 0;
        this._nowPoint2 = 0;
		this._nowTotalScore = 0;
		this._step = 0;
		this._bonusMoney = 0;
		this._rankUpStep = 0;
		this._isCheckedBest = false;
		
		_isCheckedRankup = false;
		_isRankup = false;
		// A positive rank-up step makes CheckPopupStart open popupRankup.
		_rankUpStep = RankingManager.GetInstance().GetRankUpStep();
		if(_rankUpStep>0)
		{
			_isRankup = true;
		}
		else
		{
			_isRankup = false;
		}

		// Rival labels are shown only on the WORLD map; a null neighbour clears its three labels.
		if(PlayerInfo.GetInstance().mapType == "WORLD") {
			this.pnlRival.gameObject.SetActive(true);
			this.pnlJoinWorldRanking.SetActive(false);
			RankerData upRival = RankingManager.GetInstance().GetMyWorldUp();
			RankerData downRival = RankingManager.GetInstance().GetMyWorldDown();
			if(upRival == null) {
				this.lblRivalUpRank.text = string.Empty;
				this.lblRivalUpName.text = string.Empty;
				this.lblRivalUpScore.text = string.Empty;
			} else {
				this.lblRivalUpRank.text = string.Format(TextDatas.INFO_RANK, upRival.rank.ToString());
				// The upper rival falls back to userId when name is empty, while the lower rival
				// always uses name.
				if(!string.IsNullOrEmpty(upRival.name)){
					
					this.lblRivalUpName.text = UIManager.GetShortID(upRival.name);
				}
				else{
					
					this.lblRivalUpName.text = UIManager.GetShortID(upRival.userId);
				}
				
				
				this.lblRivalUpScore.text = UIManager.GetCommaScore(upRival.score);
			}
			if(downRival == null) {
				this.lblRivalDownRank.text = string.Empty;
				this.lblRivalDownName.text = string.Empty;
				this.lblRivalDownScore.text = string.Empty;
			} else {
				this.lblRivalDownRank.text = string.Format(TextDatas.INFO_RANK, downRival.rank.ToString());
				this.lblRivalDownName.text = UIManager.GetShortID(downRival.name);
				this.lblRivalDownScore.text = UIManager.GetCommaScore(downRival.score);
			}
		} else {
			this.pnlRival.gameObject.SetActive(false);
		}

		SoundManager.GetInstance().gameover.PlaySound();

		// Plays this object's default animation.
		gameObject.animation.Play();
		
		this.lblScoreBonusPercent.text = string.Empty;
		this.lblMapBonusPercent.text = string.Empty;
		if(GameData.isBlueWolfBonus()) {
			this.lblGetCoinBonusPercent.text = "x2";
		} else {
			this.lblGetCoinBonusPercent.text = string.Empty;
		}
		this.lblBonusCoin.text = "0";
		// Faces start hidden, and steps 5 to 7 in Update reveal them.
		for (int i = 0; i < this.faceObjects.Length; i++) {
			this.faceObjects[i].SetActive(false);
		}
		
		// 열기전 다른 팝업이 열려 있는지 체크하고 봉인
		this.CloseAllPopup();

		// The slider and the delay are reset so the 0.8 second pause and the count-up restart.
		this.distanceSlider.sliderValue = 0;
		this.timeDelay = 0;
		//
		this.lblDistance.text = string.Empty;
		this.lblTotalScore.text = string.Empty;
		this.lblGetCoin.text = string.Empty;
		//
		// 최근기록 표시
		this.lastRecordDistance = GameData.GetDistance();
		// Uses the same square-root scaling as the slider in Update: a distance of 7500 gives
		// sqrt(7500*30000) = 15000, half of 30000.
		this.lastRecordDistance = Mathf.Sqrt(this.lastRecordDistance*30000);

		// Maps the scaled value onto the bar: -15 + 15000/30000*305 = 137.5. The 290 cap applies
		// once the distance exceeds 30000.
		float pos = -15 + this.lastRecordDistance / 30000 * 305;
		if(pos > 290) {
			pos = 290;
		}
		this.recordDistancePos.transform.localPosition = new Vector3(pos, this.recordDistancePos.transform.localPosition.y, this.recordDistancePos.transform.localPosition.z);
		// 기존의 최고 기록
		PlayerInfo.GetInstance().AddHistoryData(this._targetTotalScore, this._targetDistance, this._targetCoin);
		// bestScore is read after AddHistoryData has received this run's total, distance and
		// coins.
		this.lblBestScore.text = UIManager.GetCommaScore(PlayerInfo.GetInstance().bestScore);

		//
		// 미션창 열기
		// 默认结束后选择为：missionPanel
		this.cb_wr.isChecked = false;
		this.cb_Event.isChecked = false;
		// The mission tab is the default selection, and OnActivate below applies it.
		this.cb_mission.isChecked = true;
		this.cb_fr.isChecked = false;
		RefreshMissions();
		
		//
		// 미션완료 여부 감시 ( 여기서 검사는 다른 기능에 부하가 생기기에, 쿨타임 갱신시점이나 팝업체크 발생시점에 처리하도록 한다. )//
		comIcon_Mission.gameObject.SetActive(false);
		
		// Shows the panels that match the checkbox states set above.
		OnActivate(true);

        PlayerInfo info = PlayerInfo.GetInstance();
        // The result character uses the current runner's run animation. A deco layer is shown when
        // the decoration level is above zero, using sprite index level minus 1, and its fps is
        // copied so both layers play in step.
        ResourceManager.GetInstance().GetRunnerSprite(info.type, this.displayChar.ani, "run");
        if (info.GetDecoCharacterLevel() > 0)
        {
            this.displayChar.deco0.gameObject.SetActive(true);
            ResourceManager.GetInstance().GetRunnerDecoSprite(info.type, info.GetDecoCharacterLevel() - 1, this.displayChar.deco0.ani);
            this.displayChar.deco0.ani.Play("run");
            if (this.displayChar.deco0.ani.CurrentClip != null)
            {
                this.displayChar.deco0.ani.CurrentClip.fps = this.displayChar.ani.CurrentClip.fps;
            }
        }
        else
        {
            this.displayChar.deco0.gameObject.SetActive(false);
        }
		
		// Stats are posted only on local-network reachability while the scene status is gameplay.
		// WaitForResultDataSetOK then hides the loading panel on timeout or error.
		if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork && SceneManager.GetInstance().status == "gameplay") {
			setResultData();
			
			StartCoroutine(WaitForResultDataSetOK());
		}
	}
	
	/// <summary>
	/// Polls every 0.3 seconds until mySetResultData stores a non-zero status. A successful post
	/// (1) leaves the loading panel as it is.
	/// </summary>
	private System.Collections.IEnumerator WaitForResultDataSetOK(){
		
		while(setResultPostOK == 0){
			
			yield return new WaitForSeconds(0.3f);
		}
		
		// 0 : 딜레이 계산 끝나도 포스트 안넘어감
		// 1 : 포스트 끝남
		// 2 : 포스트 중에 딜레이가 다 지나감
		// 3 : 포스트가 오류로 중지됨.
		
		if(setResultPostOK == 2){
			
			netLoadingPanel.SetActive(false);
		}
		else if(setResultPostOK == 3){
			
			netLoadingPanel.SetActive(false);
		}
			
		
	}

	/**
	  async send SetResultData
	 **/
	public void setResultData(){
		
		// Reset to 0 before the coroutine starts, so WaitForResultDataSetOK waits for this post's
		// status.
		setResultPostOK = 0;
		
		float xx = 0;
		
		// The timer starts at 0 and is passed into the coroutine by value.
		StartCoroutine(mySetResultData(xx));
		
	}
	
	
	/// <summary>
	/// Sends the same Android friend-list request as opening the friend tab: the command, the
	/// separator and the stored best score.
	/// </summary>
	private void OnSelect360Login(GameObject go){

		netLoadingPanel.SetActive(true);


		int bestScore = PlayerPrefs.GetInt("bestScore");
		
		string androidCall = AndroidManager.ANDROID_SEND_FRIENDLIST + AndroidManager.ANDROID_SPLIT + 	bestScore.ToString();			
		
		AndroidManager.Instance.sendToAndroid(androidCall);
	}

	/// <summary>
	/// Post status: 0 pending, 1 done, 2 timed out, 3 error. mySetResultData writes it and
	/// WaitForResultDataSetOK polls it.
	/// </summary>
	public int setResultPostOK = 0;
	
	private IEnumerator mySetResultData(float temTimer) {
		
		WWWForm form = new WWWForm();

		// The form carries this run's result: device id, nick (Player when the pref is empty),
		// total score, distance divided by 10, character, vehicle, pets, evolution, map, capped
		// coins, eight item checkbox flags and the revive count.
		form.AddField("duid", SystemInfo.deviceUniqueIdentifier);
		
		//get your nick.
		string mynick = string.Empty;
		if(PlayerPrefs.GetString("UsingPlayerNick") != string.Empty){
			mynick = PlayerPrefs.GetString("UsingPlayerNick");
		}
		if(mynick == string.Empty){
			mynick = "Player";
		}
		
		form.AddField("nick", mynick);
		
		
		// 총 스코어
		form.AddField("score", GameData.GetTotalScoreWithClassBonus());	//총점
		// 총 거리
		form.AddField("dist", (GameData.GetDistance()/10));	//달린 거리 (명)
		// 캐릭터 고유번호
		form.AddField("chrid", PlayerInfo.GetInstance().nowPlayingChar);	//캐릭터 고유번호
		// 캐릭터 레벨
		form.AddField("chrlv", PlayerInfo.GetInstance().GetCharacterLevel(PlayerInfo.GetInstance().nowPlayingChar));	//캐릭터 레벨
		// 탑승 고유번호
		form.AddField("ridid", PlayerInfo.GetInstance().nowPlayingVehicle);	//탑승 고유번호
		//탑승 레벨
		form.AddField("ridlv", PlayerInfo.GetInstance().GetVehicleLevel(PlayerInfo.GetInstance().nowPlayingVehicle));	//탑승레벨
		//펫1	
		form.AddField("pt1id", PlayerInfo.GetInstance().pet);	//사용중인 펫
		//펫2
		form.AddField("pt2id", PlayerInfo.GetInstance().pet2);	//사용중인 펫
		//탑승  진화상태(승급여부)
		form.AddField("ridev", PlayerInfo.GetInstance().GetEvolutionVehicleLevel(PlayerInfo.GetInstance().nowPlayingVehicle));	//탑승진화상태
		//사용 이펙트, 루니스톤
		form.AddField("rune", string.Empty);

		// 플레이맵
		form.AddField("map", PlayerPrefs.GetInt("mapSelect"));
		// 획득 코인
		form.AddField("gold", this._targetCoin);	//획득금화
		
		//아이템1 사용 여부
		form.AddField("item1", UINewShopItemSlot.GetInstance().checkBox[0].isChecked ? 1 : 0);	
		//아이템2 사용 여부
		form.AddField("item2", UINewShopItemSlot.GetInstance().checkBox[1].isChecked ? 1 : 0);	
		//아이템3 사용 여부
		form.AddField("item3", UINewShopItemSlot.GetInstance().checkBox[2].isChecked ? 1 : 0);	
		//아이템4 사용 여부
		form.AddField("item4", UINewShopItemSlot.GetInstance().checkBox[3].isChecked ? 1 : 0);	
		//아이템5 사용 여부	
		form.AddField("item5", UINewShopItemSlot.GetInstance().checkBox[4].isChecked ? 1 : 0);
		//아이템6 사용 여부
		form.AddField("item6", UINewShopItemSlot.GetInstance().checkBox[5].isChecked ? 1 : 0);		
		//아이템7 사용 여부
		form.AddField("item7", UINewShopItemSlot.GetInstance().checkBox[6].isChecked ? 1 : 0);
		//아이템8 사용 여부
		form.AddField("item8", UINewShopItemSlot.GetInstance().checkBox[7].isChecked ? 1 : 0);

		//부활 사용 여부
		form.AddField("revive", (int)Main.GetInstance().player.getRivieCount());	
		

		
		// The request path ends with the device id, which is also sent as a form field.
		WWW post = new WWW("http://203.0.113.10:3080/stats/" + SystemInfo.deviceUniqueIdentifier, form);
		
		// 총 포스트를 보내고 0.5초가 지나도 답이 없으면 타이머를 중지함.
		while(!post.isDone && post.error == null && temTimer<0.5f){
			
			// Each pass adds one frame's deltaTime but waits 0.3 seconds, so at 60 fps about 30
			// passes (roughly 9 seconds) go by before temTimer reaches 0.5.
			temTimer += Time.deltaTime;
		
			yield return new WaitForSeconds(0.3f);
		
		}
		
		// The checks run in order: an unfinished request counts as a timeout (2) even without an
		// error, then an error gives 3, and anything else is success (1).
		if(!post.isDone){
			
			setResultPostOK = 2;
		}
		else if(post.error != null){
			
			Debug.Log(post.error);
			
			setResultPostOK = 3;
		}
		else{
			
			Debug.Log(post.text + "(if error,this score is not the best)");
			
			setResultPostOK = 1;
		}
		
	}

	/// <summary>
	/// Hides the rank-up, sale and best-score popups so none remain open from a previous opening.
	/// </summary>
	public void CloseAllPopup() {
		this.popupRankup.gameObject.SetActive(false);
		this.popupSaleMarket.gameObject.SetActive(false);
		this.popupBestScore.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Opens the sale popup only when a special product exists.
	/// </summary>
	private void PopupTryProductMarket() {
		if(epi.GAME_DATA.specialProduct != null) {
			this.popupSaleMarket.promotionPopupData = epi.GAME_DATA.specialProduct;
			this.popupSaleMarket.Open();
		}
	}
	
	/// <summary>
	/// 결과창에 나올 팝업들 체크을 체크해서 한번에 열어주기
	/// </summary>
	public void CheckPopupStart() {
		// Called on every frame while _step is 8. The checked flags and the cleared PlayerInfo
		// flags stop each popup from reopening.
		if(_isRankup && !_isCheckedRankup) {
			_isCheckedRankup = true;
			popupRankup.Open(_rankUpStep);
		}
		
		// Each call opens at most one of best score, next-map unlock, challenge and gift, in that
		// priority. The rank-up popup above can open alongside.
		if(!_isCheckedBest && isBest) {
			_isCheckedBest = true;
			popupBestScore.Open();
		} 
		else if(PlayerInfo.GetInstance().IsNextUnlock && !_isCheckedBest)
		{
			popup_next.Open();
		
			// Clearing the flag makes this a one-shot popup.
			PlayerInfo.GetInstance().IsNextUnlock = false;
		}
		// 打开新载具引导提示
		else if(PlayerInfo.GetInstance().Rewards_Unlocked && !_isCheckedBest)
		{
			popupChallenge.Open();
			
			PlayerInfo.GetInstance().Rewards_Unlocked = false;
		}
		// 打开大礼包和第一次大礼包的概率弹出框
		else if (IsOpenBiggift_FirstBigGift)
		{
			// Invoke looks the method up by name after 1 second, so renaming
			// Open_Biggift_FirstBigGift would stop it being called.
			Invoke("Open_Biggift_FirstBigGift", 1f);
		}
		
		
		// Cleared after the first call, so later frames never reschedule the gift check.
		IsOpenBiggift_FirstBigGift = false;
	
	
	}
	private void OpenReward()
	{
	}
	
	
	/// <summary>
	/// 결과창 닫기
	/// </summary>
	public void Close() {
		// Clears _isOpen and deactivates the object, which also stops Update.
		_isOpen = false;
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// 미션 결과값 슬롯에 적용하기
	/// </summary>
	public void RefreshMissions() {
		// Today's mission data is set before the three slots read the H, M and L missions.
		AdvancedMissionManager mgr = AdvancedMissionManager.GetInstance();
		mgr.SetTodayMissionData();
		missionSlots[0].SetData(mgr.GetMissionData("H"), "H");
		missionSlots[1].SetData(mgr.GetMissionData("M"), "M");
		missionSlots[2].SetData(mgr.GetMissionData("L"), "L");

		refreshMissionInfo();
	}

	/// <summary>
	/// 칩 갯수 갱신
	/// </summary>
	public void RefreshShoesNum() {
		
	}

	/// <summary>
	/// 레벨업 버튼 표시 연출
	/// </summary>
	public void UpdateLevelUp() {
		if(this._isOpen) {
			// Shown only while the result screen is open.
			UISystemPopup.OpenPopup(string.Empty, "LEVEL UP!! : " + PlayerInfo.GetInstance().GetLevel(), "ok");
		}
	}

	/// <summary>
	/// 아이템 구매 팝업 열기
	/// </summary>
	/// <param name='go'>
	/// Go.
	/// </param>
	private void OnClickBuyItem(GameObject go) {
	}


	
	// 是否开启引导解锁座驾弹出框
	public bool OpenVehiclePlan()
	{
		
			// Returns true, after counting a started game, when the next game may start. Returns
			// false when a character or vehicle offer is shown instead. An offer is possible only
			// when the start count is a multiple of 4, at least one of the four Pop_vehicle
			// entries is locked, and at least 3 minutes have passed since BeginGameTime.
			int gameNum1 = PlayerInfo.GetInstance().GetStartGameNumber();
			
			Debug.Log("number == " + gameNum1);
			
			if (gameNum1 % 4 == 0)
			{
			
				// character_vehicle 1 marks a character code and 2 a vehicle code; any entry still
				// locked clears isUnlockAll. Pop_vehicle needs at least four entries.
				bool isUnlockAll = true;
				
				int randomNumber = UnityEngine.Random.Range(0,4);
			
				for (int i = 0; i < 4; i++)
				{
				
					if (Pop_vehicle[i].character_vehicle == "1")
					{
						if (!PlayerInfo.GetInstance().IsUnlockedCharacter(Pop_vehicle[i].code))
						{
							isUnlockAll = false;
						}
					}
					else if (Pop_vehicle[i].character_vehicle == "2")
					{
						if (!PlayerInfo.GetInstance().IsUnlockedVehicle(Pop_vehicle[i].code))
						{
							isUnlockAll = false;
						}
					}
				}
				
				// Minutes since the stored BeginGameTime. A missing key parses the current time,
				// which gives about 0 minutes and so no offer.
				double selectNumber = (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("BeginGameTime",System.DateTime.Now.ToString()))).TotalMinutes ;
				
				if (!isUnlockAll && selectNumber >= 3)
				{
					
					if (Pop_vehicle[randomNumber].character_vehicle == "1")
					{
						// An already-unlocked pick rerolls by calling this method again with the
						// same start count, since AddStarGame has not run. This call still returns
						// false so the caller does not start the game.
						if (PlayerInfo.GetInstance().IsUnlockedCharacter(Pop_vehicle[randomNumber].code))
						{
							OpenVehiclePlan();
							return false;
						}
						else if (Pop_vehicle[randomNumber] != null)
						{
							Pop_vehicle[randomNumber].Open();
							return false;
						}
					}
					else{
						if (PlayerInfo.GetInstance().IsUnlockedVehicle(Pop_vehicle[randomNumber].code))
						{
							OpenVehiclePlan();
							return false;
						}
						else if (Pop_vehicle[randomNumber] != null)
						{
							Pop_vehicle[randomNumber].Open();
							return false;
						}
					}
					
				}else
				{
					// No offer is shown, so the start is counted and the caller may proceed.
					PlayerInfo.GetInstance().AddStarGame();
					
					return true;
				}
			}
		else
		{
			PlayerInfo.GetInstance().AddStarGame();
			
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// 상점으로 이동 버튼 클릭 이벤트
	/// </summary>
	/// <param name='go'>
	/// Go.
	/// </param>
	private void OnClickGoShop(GameObject go) {
		//선택된 체크 박스를 초기화
		if(OpenVehiclePlan())
		{
			// Reached only when no offer popup was shown: the item slots are reset, the game loads
			// and the result screen closes.
			UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(false);
			
			SceneManager.GetInstance().GoGameWithLoading();
			this.Close();
		}
	}

	/// <summary>
	/// 탑티 팝업 열고 닫기
	/// </summary>
	/// <param name='go'>
	/// Go.
	/// </param>
	private void OnClickPopupTip(GameObject go) {
		// Toggles the tip: from resultTip or closeResultTip it plays openResultTip, and from
		// openResultTip it plays closeResultTip.
		if(resultTipAni.animation.clip == resultTipAni.GetClip("resultTip") || resultTipAni.animation.clip == resultTipAni.GetClip("closeResultTip")) {
			resultTipAni.animation.clip = resultTipAni.GetClip("openResultTip");
			resultTipAni.Play();
		} else if(resultTipAni.animation.clip == resultTipAni.GetClip("openResultTip")) {
			resultTipAni.animation.clip = resultTipAni.GetClip("closeResultTip");
			resultTipAni.Play();
		}
	}

	/// <summary>
	/// 챔프 등록 버튼 클릭 이벤트
	/// </summary>
	/// <param name='go'>
	/// Go.
	/// </param>
	private void OnClockGoChampSetting(GameObject go) {
		UIManager.GetInstance().popupChampSetting.Open();
	}
	
	void Update() {
		// timeDelay stops growing after reaching 0.8 seconds, and the count-up waits until then.
		if(this.timeDelay < 0.8f) {
			this.timeDelay += Time.deltaTime;
		}
		
		// Runs outside the open check, on every frame the state machine sits at 8, including the
		// gaps between face reveals.
		if(this._step == 8) {
			this.CheckPopupStart();
		}
		
		if(this._isOpen && timeDelay >= 0.8f) {
			switch(this._step) {
			case 0:
				// The slider uses square-root scaling clamped to 1: a distance of 7500 fills half
				// the bar, and 30000 or more fills it.
				float tempDistance = Mathf.Sqrt(this._nowDistance * 30000);
				if(tempDistance / 30000 > 1) {
					tempDistance = 30000;
				}
				this.distanceSlider.sliderValue = tempDistance / 30000;
				
				// The count-up eases in: a quarter of the gap while more than 50 short, then +5
				// while more than 20 short, then +1 to finish. A target of 1000 runs 0, 250, 437,
				// 577 and onward.
				if(this._targetDistance > this._nowDistance + 50) {
					this._nowDistance += (this._targetDistance - (int)this._nowDistance) / 4;
				} else if(this._targetDistance > this._nowDistance + 20) {
					this._nowDistance += 5;
				} else if(this._targetDistance > this._nowDistance) {
					this._nowDistance += 1;
				} else {
					this._nowDistance = this._targetDistance;
					this._step = 1;
				}
			break;
			case 1:
				// Same easing with a threshold of 10. A target of 100 runs 0, 25, 43, 57, 67, 75,
				// 81, 85, 88, 91, then +1 steps up to 100.
				if(this._targetPoint > this._nowPoint + 10) {
					this._nowPoint += (this._targetPoint - this._nowPoint) / 4;
				} else if(this._targetPoint > this._nowPoint) {
					this._nowPoint += 1;
				} else {
					this._nowPoint = this._targetPoint;
					// Step -1 animates the map bonus before the total.
					this._step = -1;
				}
                // During steps 1 and -1 the total is the sum of the three displayed parts. Step 2
                // then eases it to the real total, which can include further bonuses.
                this._nowTotalScore = (int)this._nowDistance + this._nowPoint + this._nowMapPoint;
			break;
			case -1:
				if(this._targetMapPoint > this._nowMapPoint + 10) {
					this._nowMapPoint += (this._targetMapPoint - this._nowMapPoint) / 4;
				} else if(this._targetMapPoint > this._nowMapPoint) {
					this._nowMapPoint += 1;
				} else {
					this._nowMapPoint = this._targetMapPoint;
					this._step = 2;
				}
				this._nowTotalScore = (int)this._nowDistance + this._nowPoint + this._nowMapPoint;
			break;
		
			case 2:
				if(this._targetTotalScore > this._nowTotalScore + 10) {
					this._nowTotalScore += (this._targetTotalScore - this._nowTotalScore) / 4;
				} else if(this._targetTotalScore > this._nowTotalScore) {
					this._nowTotalScore += 1;
				} else {
					this._nowTotalScore = this._targetTotalScore;
					this._step = 3;
				}
				break;
			case 3:
				if(this._targetCoin > this._nowCoin + 10) {
					this._nowCoin += (this._targetCoin - this._nowCoin) / 4;
				} else if(this._targetCoin > this._nowCoin) {
					// The +1 steps land exactly on the target, so step 3 ends with _nowCoin equal
					// to _targetCoin.
					this._nowCoin += 1;
				} else {
					this._step = 4;
				}
				break;
			case 4:
				this._step = 5;
				break;
			case 5:
				// Starts each passed friend's photo download; faces needs an entry for every URL.
				// FaceStep moves to step 7 after 0.1 seconds, and step 6 waits in the meantime.
				List<string> faceUrls = Main.GetInstance().passingFriendFaceUrls;
				for (int i = 0; i < faceUrls.Count; i++) {
					this.faces[i].init(faceUrls[i]);
				}
				Invoke("FaceStep", 0.1f);
				this._step = 6;
				// Starting at -1 makes the first reveal show face 0.
				this._faceIndex = -1;
				break;
			case 6:
				// Nothing
				break;
			case 7:
				// Reveals one face per pass while faces remain and pnlPassingFriends is active,
				// showing that friend's bonus money and effect, then schedules the next FaceStep.
				// Step 8 runs popup checks in between. When no face remains, nothing is scheduled
				// and the machine stays at 8.
				this._faceIndex ++;
				if(this._faceIndex < Main.GetInstance().passingFriendFaceUrls.Count && pnlPassingFriends.active) {
					this._bonusMoney = (int)GameData.friendPassingBonusMoney[this._faceIndex];
					lblBonusCoin.text = "+" + UIManager.GetCommaScore(this._bonusMoney);
					this.faceObjects[this._faceIndex].gameObject.SetActive(true);
					this.faceOpenEffects[this._faceIndex].Play();
					SoundManager.GetInstance().passingFriend.PlaySound();
					Invoke("FaceStep", 0.1f);
				}
				this._step = 8;
				break;
			}
			
			// Relay runs show both distances, and lblDistance uses GameData.GetDistance() rather
			// than the animated value.
			if(GameData.isRelay == true) {
				float tempBeforeDistance = GameData.GetDistance_beforeRelay();
				float tempAfterDistance = GameData.GetDistance_afterRelay();
				tempBeforeDistance = GameData.GetDistance();
				lblDistance.text = string.Format(TextDatas.RESULT_DISTANCE, UIManager.GetCommaScore((int)(tempBeforeDistance / 10)) + TextDatas.INFO_MITER);
                // Distances are stored in tenths: 1230 shows as 123 followed by .0, while 1234
                // shows 123.4 from float division.
                if (tempAfterDistance % 10 == 0)
                {
                    lblDistance2.text = string.Format(TextDatas.RESULT_DISTANCE, (tempAfterDistance / 10).ToString() + ".0" + TextDatas.INFO_MITER);
                }
                else
                {
                    lblDistance2.text = string.Format(TextDatas.RESULT_DISTANCE, (tempAfterDistance / 10).ToString() + TextDatas.INFO_MITER);
                }

                // The suffix is X500 when a post-relay distance bonus exists, otherwise X100.
                if (GameData.GetDistanceBonus_afterRelay() > 0)
                {
                    lblDistance2.text += "X500";
                }
                else
                {
                    lblDistance2.text += "X100";
                }
            }
			else {
				// Non-relay runs show the animated distance in tenths; an int cast turns 12345
				// into 1234 before GetCommaScore.
				lblDistance.text = string.Format(TextDatas.RESULT_DISTANCE, UIManager.GetCommaScore((int)(this._nowDistance / 10)) + TextDatas.INFO_MITER);
			}
			
			lblScore.text = string.Format(TextDatas.RESULT_SCORE, UIManager.GetCommaScore(this._nowPoint));
            lblScore2.text = string.Format(TextDatas.RESULT_SCORE, UIManager.GetCommaScore(this._nowPoint2));
			lblTotalScore.text = UIManager.GetCommaScore(this._nowTotalScore);
			lblGetCoin.text = "+" + UIManager.GetCommaScore(this._nowCoin);
			lblRuneStoneBonus.text = string.Format(TextDatas.SCORE, UIManager.GetCommaScore(GameData.GetTotalRuneStoneScore_beforeRelay()));
            lblRuneStoneCharBonus.text = string.Empty;
            lblRuneStoneCharBonus2.text = string.Empty;
            // A bonus of 0.25 shows as +25%.
            if (PlayerInfo.GetInstance().nowPlayingRuneStoneBonus0>0) lblRuneStoneCharBonus.text = "+"+(Mathf.Round(PlayerInfo.GetInstance().nowPlayingRuneStoneBonus0*100))+"%";
			lblRuneStoneBonus2.text = string.Format(TextDatas.SCORE, UIManager.GetCommaScore(GameData.GetTotalRuneStoneScore_afterRelay()));
            if (PlayerInfo.GetInstance().nowPlayingRuneStoneBonus1 > 0) lblRuneStoneCharBonus2.text = "+" + (Mathf.Round(PlayerInfo.GetInstance().nowPlayingRuneStoneBonus1 * 100)) + "%";
			// The last-spurt score is after minus before, shown only when both values are
			// positive.
			if (GameData.display_score_lastspurt_before > 0 && GameData.display_score_lastspurt_after > 0) {
				int lastspurtScore = (int)GameData.display_score_lastspurt_after - (int)GameData.display_score_lastspurt_before;
				lblLastSpurtInfo.text = string.Format(TextDatas.SCORE, UIManager.GetCommaScore(lastspurtScore));
			}
			else {
				lblLastSpurtInfo.text = string.Format(TextDatas.SCORE, "0");
			}
			if(PlayerInfo.GetInstance().nowPlayingRankPointBonusPercent > 0) {
				// 스코어 수치 + 퍼센트 표시
				lblScoreBonusPercent.text = "+" + PlayerInfo.GetInstance().nowPlayingRankPointBonusPercent + "%";
			} else {
				lblScoreBonusPercent.text = string.Empty;
			}

			// What remains of the class-bonus total after distance, non-distance and rune stone
			// scores; for example 15000-8000-5000-1000 = 1000.
			lblGetRankPointBonusRercent.text = string.Format(TextDatas.SCORE, UIManager.GetCommaScore(GameData.GetTotalScoreWithClassBonus() - GameData.GetScoreDistanceTotal() - GameData.GetScoreExceptedDistance() - GameData.GetTotalRuneStoneScore()));
			// The percent text matches the multipliers in Open, from 1.2 shown as +20% up to 3
			// shown as +200%.
			if(PlayerPrefs.GetInt("mapSelect") == 1) {
				lblMapBonusPercent.text = string.Empty;
			}else if(PlayerPrefs.GetInt("mapSelect") == 2) {
				lblMapBonusPercent.text = "+20%";
			}else if(PlayerPrefs.GetInt("mapSelect") == 3) {
				lblMapBonusPercent.text = "+50%";
			}else if(PlayerPrefs.GetInt("mapSelect") == 4) {
				lblMapBonusPercent.text = "+100%";
			}else if(PlayerPrefs.GetInt("mapSelect") == 5) {
				lblMapBonusPercent.text = "+200%";
			}
			lblMapScore.text = string.Format(TextDatas.RESULT_SCORE, UIManager.GetCommaScore(_nowMapPoint));
		
		}
		
		// 결과창에서 esc로 그전 화면으로 (오픈 팝업을 고려한 순차적 뒤로가기(닫기))
		
		//tutorial 이 돌아가는 중이라면, 동작정지
		int xinshouyindao_view= PlayerPrefs.GetInt("xinshouyindao_view");
		
		// A positive tutorial pref suppresses Escape handling entirely.
		if(xinshouyindao_view>0){
			
			return;
		}
			
		
		// Escape is ignored while the ranking panel's loading panel is visible or while playStatus
		// is not 30.
		if( Input.GetKeyDown(KeyCode.Escape)
			&& wrPnl.GetComponent<wrPanelConnectManager>().wrPnl.netLoadingPanel.activeSelf == false
			&& Main.GetInstance().playStatus == 30
			){
			
			// Each press closes only the first open item in this order: system popup, shop, reward
			// panel, this screen's own popups, then the ranking sub-panels. With nothing open, the
			// result screen returns to ranking.
			if(!UISystemPopup.IsClosed()){
			
				UISystemPopup.GetInstance().CloseWithCloseEventMethod();
			}
			
			// mainbanner, enhance, shop, rune, rank
			else if(UISystemPopup.IsPopupShop())
			{
				UISystemPopup.GetInstance().CloseShop();
			}
			else if(UISystemPopup.GetInstance().rewardPanel.gameObject.activeSelf){
				
				UISystemPopup.GetInstance().Close();
			}
			else if(this.popupBestScore.gameObject.activeSelf){
				
				this.popupBestScore.OnClickOk(this.popupBestScore.gameObject);
			}			
			// 奖励挑战的返回
			else if(this.popupChallenge.gameObject.activeSelf){
				
				this.popupChallenge.OnOKButton(this.popupChallenge.gameObject);
			}
			// 下一个地图解锁的对话框
			else if(this.popup_next.gameObject.activeSelf){
				
				this.popup_next.OnClickNextButton(this.popup_next.gameObject);
			}
			// 随机载具返回
			else if(this.Pop_vehicle[0].gameObject.activeSelf){
				
				// Pop_vehicle entries 0 to 3 are checked one at a time, the same four that
				// OpenVehiclePlan uses.
				this.Pop_vehicle[0].Close();
			}
			else if(this.Pop_vehicle[1].gameObject.activeSelf){
				
				this.Pop_vehicle[1].Close();
			}
			else if(this.Pop_vehicle[2].gameObject.activeSelf){
				
				this.Pop_vehicle[2].Close();
			}
			else if(this.Pop_vehicle[3].gameObject.activeSelf){
				
				this.Pop_vehicle[3].Close();
			}
			// 大礼包的返回
			else if(this.popup_biggift.gameObject.activeSelf){
				
				this.popup_biggift.gameObject.SetActive(false);	
			}
			// 第一次大礼包的返回
			else if(this.popup_firstBigGift.gameObject.activeSelf){
				
				this.popup_firstBigGift.gameObject.SetActive(false);	
			}				
			else if(this.popupRankup.gameObject.activeSelf){
				
				this.popupRankup.OnClickOk(this.popupRankup.gameObject);
					
				
			}
			else if(this.popupSaleMarket.gameObject.activeSelf){

				this.popupSaleMarket.Close();
			}
			//wrpreview
			else if(this.wrPnl.GetComponent<wrPanelConnectManager>().wrPnl.wrPreviewPanel.gameObject.activeSelf){
				
				this.wrPnl.GetComponent<wrPanelConnectManager>().wrPnl.wrPreviewPanel.gameObject.SetActive(false);
			}
			else if(this.wrPnl.GetComponent<wrPanelConnectManager>().wrPnl.inputNick.gameObject.activeSelf){	// 닉네임 수정창 =inputNick
			
				this.wrPnl.GetComponent<wrPanelConnectManager>().wrPnl.inputNick.gameObject.SetActive(false);
			}
			
			//팝업나오는 중이 아닐 경우 일반 창에 대한 ESC 반응 처리.
			else{
			
				// Same steps as OnSelectReturn: close, end the game to ranking, and re-enable the
				// item slots.
				this.Close();
				
				Main.GetInstance().SetEndGame("ranking");
				
				// 인게임에서 선택됐던 체크박스 초기화
				UINewShopItemSlot uINewShopItemSlot = UINewShopItemSlot.GetInstance();
				if(uINewShopItemSlot.lblItemNum[0].text != string.Empty&& PlayerPrefs.GetInt("item0Selected")!= 1&& PlayerPrefs.GetInt("item4Selected") != 1)
				{
					uINewShopItemSlot.OnActivate1(true);
				}
				if(uINewShopItemSlot.lblItemNum[1].text != string.Empty&& PlayerPrefs.GetInt("item1Selected")!= 1&& PlayerPrefs.GetInt("item5Selected") != 1)
				{
					uINewShopItemSlot.OnActivate2(true);
				}
				if(uINewShopItemSlot.lblItemNum[2].text != string.Empty&& PlayerPrefs.GetInt("item2Selected")!= 1&& PlayerPrefs.GetInt("item6Selected") != 1)
				{
					int unlockCharTypesCount = 0;
					foreach (string type in PlayerInfo.GetInstance().unlockCharsDic.Keys)
					{
						if (type != "CHAR1")
						{
							unlockCharTypesCount++;
						}
					}
					
					if (unlockCharTypesCount != 0)
					{
						uINewShopItemSlot.OnActivate3(true);
					}
				}
				if(uINewShopItemSlot.lblItemNum[3].text != string.Empty&& PlayerPrefs.GetInt("item3Selected")!= 1)
				{
					uINewShopItemSlot.OnActivate4(true);
				}
			}
		}
	}

	/// <summary>
	/// Rank-up step from RankingManager; a positive value means a rank-up popup is due.
	/// </summary>
	private int _rankUpStep;
	
	private bool _isRankup;
	/// <summary>
	/// Set once popupRankup has opened for this result, so it is not reopened.
	/// </summary>
	private bool _isCheckedRankup;
	private int _rewardNum;
	
	/// <summary>
	/// Called by name through Invoke; moves Update to step 7 to reveal the next face.
	/// </summary>
	private void FaceStep() {
		this._step = 7;
	}

	/// <summary>
	/// 하단 main 버튼 밑에 처리
	/// </summary>
	private void refreshMissionInfo() {
		// new 체크 이미지 온오프 처리
		bool isMission = checkCompletedMission();
		
		comIcon_Mission.gameObject.SetActive(false);
	}
	/// <summary>
	/// 미션중에 완료된 미션이 있는가 체크
	/// 참이면 true 아니면 false값 반환
	/// </summary>
	private bool checkCompletedMission() {
		// Returns true at the first completed mission among H, M and L, and false when none is
		// complete.
		AdvancedMissionManager mgr = AdvancedMissionManager.GetInstance();
		if(mgr.GetMissionData("H").IsMissionComplete()) {
			return true;
		}
		if(mgr.GetMissionData("M").IsMissionComplete()) {
			return true;
		}
		if(mgr.GetMissionData("L").IsMissionComplete()) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Raises the next button event. This button is in the result 
	/// </summary>
	/// <param name='go'>
	/// Go.
	/// </param>
	private void OnSelectNext(GameObject go)
	{
		// A map at or above the unlocked level and below 5 must be bought; otherwise the next map
		// is selected, wrapping from 5 back to 1. With mapSelect 2 and isUnlockedMap 3 it moves to
		// 3, while mapSelect 3 with isUnlockedMap 3 buys map 4.
		int mapType = PlayerPrefs.GetInt("mapSelect");
		if(mapType >= PlayerPrefs.GetInt("isUnlockedMap") && mapType < 5)
		{
			this.OnBuyMap();
		}
		else 
		{
			// GameType is reset to 0 before the next map is chosen.
			Player.GameType = 0;
			if(mapType >= 5) {
				PlayerPrefs.SetInt("mapSelect", 1);
			}
			else
			{
				PlayerPrefs.SetInt("mapSelect", mapType + 1);
			}
			
			// The game starts only when OpenVehiclePlan returns true; the mapSelect change stays
			// either way.
			if(OpenVehiclePlan())
			{
				UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(false);
				
				SceneManager.GetInstance().GoGameWithLoading();
				this.Close();
			}
		}
	}
	
	private void OnBuyMap()
	{
		// The price is 20 gold, compared through the Xint type that PlayerInfo.gold uses.
		int price = 20;
		Xint _priceXint = (Xint)price;
		
		if(PlayerInfo.GetInstance().gold < _priceXint)
		{
			// Not enough gold: the shortfall is reported and the system popup offers to buy more.
			UISystemPopup.GetInstance().sendBuyNotEnoughGold((int)_priceXint);
			
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.GetInstance().sendBuyMoney) ,  false,  3 , 0 ,0  );
		}
		else 
		{
			// Deducts the gold, saves, refreshes the UI, then unlocks and selects the next map, so
			// mapSelect 3 becomes 4 in both prefs.
			PlayerInfo.GetInstance().gold = (Xint)((int)PlayerInfo.GetInstance().gold - (int)_priceXint);
			
			PlayerInfo.GetInstance().SaveLocalDatas();
			UIManager.GetInstance().RefreshAllInformations();
			
			int mapType = PlayerPrefs.GetInt("mapSelect") + 1;
			
			PlayerPrefs.SetInt("isUnlockedMap", mapType);
			PlayerPrefs.SetInt("mapSelect", mapType);
			UIMapManager.GetInstance().SetDrawRanking(false);
			
			MainUIEffectManager.GetInstance().InitSnowRenderer();
			

			
			// Analytics purchase record named after the new map level, with count 1 and price 20.
			TDGAItem.OnPurchase("Unlock_lv_" + mapType, 1, 20);
			
			popup_next.Open();
		}
	}
	
	
	/// <summary>
	/// Result  panel 's returnButton onClickEvent
	/// </summary>
	public void OnSelectReturn(GameObject go)
	{
		// Closes and ends the game to ranking, then re-enables item slots 0 to 3 whose labels are
		// non-empty and whose selected prefs are not 1. Slot 2 also needs an unlocked character
		// type other than CHAR1.
		this.Close();

		Main.GetInstance().SetEndGame("ranking");
		// 인게임에서 선택됐던 체크박스 초기화
		UINewShopItemSlot uINewShopItemSlot = UINewShopItemSlot.GetInstance();
		if(uINewShopItemSlot.lblItemNum[0].text != string.Empty && PlayerPrefs.GetInt("item0Selected") != 1&& PlayerPrefs.GetInt("item4Selected") != 1)
		{
			uINewShopItemSlot.OnActivate1(true);
		}
		if(uINewShopItemSlot.lblItemNum[1].text != string.Empty && PlayerPrefs.GetInt("item1Selected") != 1&& PlayerPrefs.GetInt("item5Selected") != 1)
		{
			uINewShopItemSlot.OnActivate2(true);
		}
		if(uINewShopItemSlot.lblItemNum[2].text != string.Empty && PlayerPrefs.GetInt("item2Selected") != 1&& PlayerPrefs.GetInt("item6Selected") != 1)
		{
			int unlockCharTypesCount = 0;
			foreach (string type in PlayerInfo.GetInstance().unlockCharsDic.Keys)
			{
				if (type != "CHAR1")
				{
					unlockCharTypesCount++;
				}
			}
			
			if (unlockCharTypesCount != 0)
			{
				uINewShopItemSlot.OnActivate3(true);
			}
		}
		if(uINewShopItemSlot.lblItemNum[3].text != string.Empty && PlayerPrefs.GetInt("item3Selected") != 1)
		{
			uINewShopItemSlot.OnActivate4(true);
		}
	}

	/// <summary>
	/// 하단 버튼들 연동
	/// </summary>
	/// <param name='check'>
	/// Check.
	/// </param>
	private void OnActivate(bool check) {
		if(check) {
			
			// With the ranking tab checked and the whoareyou pref matching that string, the
			// ranking request goes to Android with recordScore (0 when not positive) and the tabs
			// snap back to missions.
			if(cb_wr.isChecked && PlayerPrefs.GetString("whoareyou") == "Rennetix_wdj"){
				
					PlayerInfo info = PlayerInfo.GetInstance();
					string androidCall = "";
					if (info.recordScore <= 0)
					{
						androidCall = AndroidManager.ANDROID_SEND_SHOW_WDJ_RANKING + AndroidManager.ANDROID_SPLIT + "0";			
					}
					else{
						
						androidCall = AndroidManager.ANDROID_SEND_SHOW_WDJ_RANKING + AndroidManager.ANDROID_SPLIT + 	info.recordScore.ToString();			
					}
					AndroidManager.Instance.sendToAndroid(androidCall);
					this.cb_wr.isChecked = false;
					this.cb_mission.isChecked = true;
					this.cb_Event.isChecked = false;
					this.cb_fr.isChecked = false;
				
				
				
			}else{
			
				// Otherwise each panel follows its checkbox. Showing the ranking panel starts its
				// connection, and showing the friend panel turns on loading and requests the
				// friend list with the stored best score.
				this.wrPnl.SetActive(cb_wr.isChecked);
				this.popupEvent.SetActive(cb_Event.isChecked);
				this.missionPnl.SetActive(cb_mission.isChecked);
				this.frPnl.SetActive(cb_fr.isChecked);
				
				if(this.wrPnl.activeSelf){
				
					wrPnl.GetComponent<wrPanelConnectManager>().StartConnect();
				}
			
				//single
				//connect & start list
				if(this.frPnl.activeSelf){
					
					netLoadingPanel.SetActive(true);
					// 				
					int bestScore = PlayerPrefs.GetInt("bestScore");
					
					string androidCall = AndroidManager.ANDROID_SEND_FRIENDLIST + AndroidManager.ANDROID_SPLIT + 	bestScore.ToString();			
					
					AndroidManager.Instance.sendToAndroid(androidCall);
				}
			
						
			}
		
		}
	}
	
	
	private IEnumerator FriendListGridSetData(List<object> _listData){
		
		// Fills the grid at once and hides the loading panel 0.5 seconds later.
		myListGrid.setData(_listData);
		
		yield return new WaitForSeconds(0.5f);
		
		netLoadingPanel.SetActive(false);
	}
	
}
