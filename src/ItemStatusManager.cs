/*
 * Runs the timed power-ups of a run: magnet, booster, bridge, bomb, fever, hurdle lock, shield,
 * ghost and big star. Each item has a Start method that sets an on flag and an end time from
 * Time.time, and a Check or isXAndUpdate method that is polled each frame to follow the player
 * with effects and to call the matching Stop once the end time passes. Items trigger each other:
 * booster starts a magnet, fever starts a short booster and all-kill, ending fever starts a ghost,
 * and losing a shield starts a ghost. Init_GameStart must run before the playerSpeed properties
 * are used, because it allocates their backing arrays. Init resets the per-run flags and moves
 * effect objects to -1000,-1000.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemStatusManager : MonoBehaviour {
	/// <summary>
	/// Slot in playerSpeeds and playerBaseSpeeds that the speed properties read and write; -1 means
	/// the arrays are not yet allocated.
	/// </summary>
	Xint index = -1;
	Xint index_max = -1;
	/// <summary>
	/// Slot that Init_SelectIndex must move away from; Init_GameStart sets it to the current index.
	/// </summary>
	Xint index_except = 0;
	
	Xbool isFirstGotItem = false; //アチーブメント処理用
	private const float ALERT_DEFAULT_SEC = 3.0f;
	public const float TIME_BIGITEM = 7.0f;

	private Main _main;
	/// <summary>
	/// Scratch sum reused by every Get*ItemTime method for the pet bonus; it holds no value between
	/// calls.
	/// </summary>
	private Xfloat _tmpTimeBonus;


	bool isFirstFever = false; //プレイ時間をログに書く用
	private PlayerInfo _pi;
	private LevelInfo _li;
	private Xfloat[] playerSpeeds;
	private Xfloat[] playerBaseSpeeds;
	private float itemEndTime = 0.0f;
	/// <summary>
	/// Candidate end time computed by SetUsingItemTime before it is compared with itemEndTime.
	/// </summary>
	private float _itemEndTime = 0.0f;
	
	//MagnetItem
	public Xbool2 isMagnetOn = new Xbool2(false);
	/// <summary>
	/// Only ever pushed later while the magnet runs; StopMagnet resets it to 0.
	/// </summary>
	public Xfloat magnetEndTime = 0.0f;
	public float magnetPercent;
	public bool isMagnetEffect = false;
	public FieldObject effMagnet;
	
	//BoosterItem
	public Xbool2 isBoosterOn = new Xbool2(false);	
	public Xfloat boosterStartTime = 0.0f;
	public Xfloat boosterEndTime = 0.0f;
	/// <summary>
	/// One second past boosterEndTime; if the player is still dashing after this,
	/// isBoosterAndUpdate calls SetCheater.
	/// </summary>
	public Xfloat boosterEndTimeLimit = 0.0f;
	/// <summary>
	/// Keeps the booster particles tracking the player; it stays true for one second after
	/// StopBooster so the fading effect keeps following, then StopBoosterEff clears it.
	/// </summary>
	private bool _isBoosterEffFallow = false;
	public FieldObject effBooster;
	public FieldObject effBooster_pet;
	public FieldObject effBooster_pet2;
	public FieldObject effBooster_last;
	public Xbool isStartBooster = false;
	
	
	//BridgeItem
	public Xbool2 isBridgeOn = new Xbool2(false);
	public Xfloat bridgeEndTime = 0.0f;
	public Xfloat bridgeEndTimeLimit = 0.0f;
	
	//BombItem
	public Xbool2 isBombOn = new Xbool2(false);
	public Xfloat bombEndTime = 0.0f;
	public Xfloat bombEndTimeLimit = 0.0f;
	/// <summary>
	/// Set once the near-end flash has fired, or earlier by SetUnexcuteAlertBomb, so the flash
	/// plays at most once per bomb.
	/// </summary>
	private bool _wasAlertBomb = false;
	public FieldObject effBomb;

	//FeverItem
	public Xbool2 isFever = new Xbool2(false);
	public Xbool2 isSuperFever = new Xbool2(false);
	public Xbool2 isMagicFever = new Xbool2(false);
	public ParticleSystem[] effFevers;
	private int feverMagnetPercent;
	/// <summary>
	/// Map index where the inserted fever section ends; CheckFever ends the fever once
	/// mapStartIndex passes it.
	/// </summary>
	private Xint feverEndIndex = 0;
	
	private int magicFeverPercent;
	
	//HurdleLock
	public Xbool2 isHurdleLockOn = new Xbool2(false);
	private float _hurdleLockEndTime = 0.0f;
	
	//ShieldItem
	public Xint readyShieldNum = 0;
	public Xbool2 isShieldOn = new Xbool2(false);
	public float shieldEndTime = 0.0f;
	public FieldObject effShield;
	public ParticleSystem[] eff_shields;
	
	//GhostItem
	public Xbool2 isGhostOn = new Xbool2(false);
	public float ghostEndTime = 0.0f;
	private float _ghostNextChangedTime = 0.0f;
	/// <summary>
	/// Alpha last applied by the ghost blink; starting at 1.0 makes the first toggle choose 0.7.
	/// </summary>
	private float _ghostLastAlpha = 0.0f;
	
	//BigItem
	public Xbool2 isBigStarOn = new Xbool2(false);
	public Xfloat bigStarEndTime = 0.0f;
	public Dictionary<float, int > bigStarList = new Dictionary<float, int>();

	/// <summary>
	/// Passed to StartRemoveUsingItems when the booster stops; no code here writes to it, so it
	/// stays all false.
	/// </summary>
	private bool[] shieldCheckArr = new bool[4];
	private int _tmpShieldIndex;
	
	void Start()
	{
		// Allocation must come first, since Init and later speed access depend on the arrays and
		// the index.
		Init_GameStart();
		Init();
	}
	
	//初期化(ゲームスタート時のみ)
	public void Init_GameStart()
	{
		if (index == -1) {
			// The array length is picked at random between 100 and 149, and the live slot inside
			// it is random too.
			index_max = Random.Range( 100 , 150);
			index = Random.Range( 0 , index_max);

			playerSpeeds = new Xfloat[index_max];
			playerBaseSpeeds = new Xfloat[index_max];
			for (int i = 0 ; i < index_max ; i++) {
				InitAllSecurityDataAtIndex(i);
			}
		}
		// Later rounds keep the same index; Init_SelectIndex then moves to a different slot.
		index_except = index;
		
		InitAllSecurityDataAtIndex((int)index);
		StopFeverEffect();
	}
	public void Init_SelectIndex()
	{
		int indexA = 0;
		// Runs at least once after Init_GameStart, because index_except equals index there; it
		// redraws until a different slot comes up and zeroes the slot it leaves, so speed values
		// are not carried over and must be set again.
		while(index == index_except) {
			indexA = Random.Range(0 , index_max);
			if (indexA != index) {
				InitAllSecurityDataAtIndex((int)index);
				index = indexA;
			}
		}
	}
	
	public void InitAllSecurityDataAtIndex(int index_p) {
		playerSpeeds[index_p] = 0.0f;
		playerBaseSpeeds[index_p] = 0.0f;
	}
	
	//初期化
	public void Init()
	{
		Init(false);
	}
	/// <summary>
	/// With isExceptShield_p true the shield count and shield effect survive the reset; isShieldOn
	/// is not touched in either case.
	/// </summary>
	public void Init(bool isExceptShield_p)
	{
		_main = Main.GetInstance();
		
		isMagnetOn.Set(false);
		isBoosterOn.Set(false);
		isBombOn.Set(false);
		isFever.Set(false);
		isBridgeOn.Set(false);
		isBigStarOn.Set(false);
		
		// -1000,-1000 is used throughout this class as the off-screen parking spot for effect
		// objects.
		effBomb.x = -1000.0f;
		effBomb.y = -1000.0f;
		effBomb.RenderPosition();
		
		effBooster.x = -1000.0f;
		effBooster.y = -1000.0f;
		effBooster.RenderPosition();
		effBooster_last.x = -1000.0f;
		effBooster_last.y = -1000.0f;
		effBooster_last.RenderPosition();
		effBooster_pet.x = -1000.0f;
		effBooster_pet.y = -1000.0f;
		effBooster_pet.RenderPosition();
		effBooster_pet2.x = -1000.0f;
		effBooster_pet2.y = -1000.0f;
		effBooster_pet2.RenderPosition();

		effMagnet.x = -1000.0f;
		effMagnet.y = -1000.0f;
		effMagnet.RenderPosition();

		bigStarList.Clear ();
		_tmpTimeBonus = 0.0f;

		isFirstFever = false;
		
		if (isExceptShield_p == false) {
			readyShieldNum = 0;
			effShield.x = -1000.0f;
			effShield.y = -1000.0f;
			effShield.RenderPosition();
		}

		isFirstGotItem = false;
	}
	

	/// <summary>
	/// Shields are peeled one layer per StopShield call, so each layer writes its own log entry and
	/// restarts the ghost timer.
	/// </summary>
	public void StopAllItemEffects()
	{
		StopGhostItem();
		StopMagnet();
		StopBombItem(false);
		StopBooster();
		StopBridgeItem();
		while (readyShieldNum > 0) {
			StopShield();
		}
		
		StopFeverEffect();
	}
	
	/// <summary>
	/// Reports the run distance at the first item pickup; a distance of 12345 gives
	/// RoundToInt(123.45) = 123.
	/// </summary>
	public void CheckFirstItemMission()
	{
		//アチーブメント「STAGE7　誰かの影響」
		if(_main.itemStatusManager.isFirstGotItem == false)
		{
			_main.itemStatusManager.isFirstGotItem = true;
			AdvancedMissionManager.GetInstance().ProgressMissionData(
				AdvancedMissionData.TYPE_MAX_DISTANCE_NOITEM, 
				Mathf.RoundToInt(_main.distance * 0.01f),
				true);
		}
	}

	//移動速度
	public float playerSpeed{
		get{
			// Reads the randomly chosen slot; it fails with an out-of-range error if
			// Init_GameStart has not run, since index is then -1 and the array is null.
			return (float)playerSpeeds[(int)index];
		}
		set{
			playerSpeeds[(int)index] = value;
		}
	}
	public float playerBaseSpeed{
		get{
			return (float)playerBaseSpeeds[(int)index];
		}
		set{
			playerBaseSpeeds[(int)index] = value;
		}
	}

	//アイテムが時間制限効果が発動中かを調べる
	public bool IsUsingItem()
	{
		return Time.time <= itemEndTime;
	}
	
	//アイテム効果発動中フラグをセットする
	public void SetUsingItemTime(float sec_p)
	{
		// The end time can only move later; if a 10-second item started at 0 and a 3-second one at
		// 5, itemEndTime stays at 10, not 8.
		_itemEndTime = Time.time + sec_p;
		
		if (itemEndTime < _itemEndTime) {
			itemEndTime = _itemEndTime;
		}
	}
	
	//ボムを除いてアイテム効果発動中フラグをセットする
	private Xfloat SetUsingItemTimeWithoutBomb_maxTime = 0.0f;
	/// <summary>
	/// Unlike SetUsingItemTime this overwrites itemEndTime, so it can shorten it to the latest of
	/// the booster, bridge, magnet and big star end times, leaving out bombEndTime.
	/// </summary>
	public void SetUsingItemTimeWithoutBomb()
	{
		SetUsingItemTimeWithoutBomb_maxTime = 0.0f;
		
		if (SetUsingItemTimeWithoutBomb_maxTime < boosterEndTime) SetUsingItemTimeWithoutBomb_maxTime = boosterEndTime;
		if (SetUsingItemTimeWithoutBomb_maxTime < bridgeEndTime) SetUsingItemTimeWithoutBomb_maxTime = bridgeEndTime;
		if (SetUsingItemTimeWithoutBomb_maxTime < magnetEndTime) SetUsingItemTimeWithoutBomb_maxTime = magnetEndTime;
		if (SetUsingItemTimeWithoutBomb_maxTime < bigStarEndTime) SetUsingItemTimeWithoutBomb_maxTime = bigStarEndTime;
		
		itemEndTime = SetUsingItemTimeWithoutBomb_maxTime;
	}
	
	//Magnetアイテム使用時間をゲットする
	private float GetMagnetItemTime()
	{
		_pi = PlayerInfo.GetInstance();
		_li = PlayerInfo.GetInstance().GetPlayingLevelInfo();
		_tmpTimeBonus = 0.0f;
		if (_pi.petData != null)
			_tmpTimeBonus += _pi.petData.magnetTime;
		if (_pi.petData2 != null)
			_tmpTimeBonus += _pi.petData2.magnetTime;
		return _li.timeMagnet + _tmpTimeBonus;
	}
	
	//Magnetアイテムを使う
	public void StartMagnetItem(float per_p, bool isGameItem_p = true)
	{
		StartMagnetItem(GetMagnetItemTime(), per_p, isGameItem_p);
	}
	/// <summary>
	/// Only game items extend the shared item timer; internal calls such as the booster's magnet
	/// pass isGameItem_p false.
	/// </summary>
	public void StartMagnetItem(float sec_p, float per_p, bool isGameItem_p = false)
	{
		if (isGameItem_p) SetUsingItemTime(sec_p);
		
		isMagnetEffect = true;
		magnetPercent = per_p;
		
		isMagnetOn.Set(true);
		// A shorter new magnet never cuts a longer running one: if it ends at 20, starting 5
		// seconds at time 10 leaves it at 20, while magnetPercent is still replaced.
		if (magnetEndTime < Time.time + sec_p) {
			magnetEndTime = Time.time + sec_p;
		}
		SoundManager.GetInstance().magnet.PlaySound();
		
		if (Options.staticPerformanceLevel == 3)
			EffectManager.GetInstance().StartParticle(effMagnet.particle);
		
		if (isMagnetEffect == false) {
			effMagnet.x = -1000.0f;
			effMagnet.y = -1000.0f;
			effMagnet.RenderPosition();
			EffectManager.GetInstance().StopParticle(effMagnet.particle);
		}		
	}
	
	//アイテム公果時間計測
	public void CheckMagnetItem()
	{
		//効果時間を過ぎたら終了
		if (isMagnetOn == true && magnetEndTime < Time.time) {
			StopMagnet();
		}
		//マグネットを表示している時
		if (isMagnetOn == true && isMagnetEffect && Options.staticPerformanceLevel == 3) {
			// The magnet effect is only drawn on performance level 3, matching where it is
			// started.
			effMagnet.x = _main.player.x - 5.0f;
			effMagnet.y = _main.player.y - 10.0f;
			effMagnet.RenderPosition();
		}			
	}
	
	public void StopMagnet()
	{
		isMagnetOn.Set(false);
		magnetEndTime = 0.0f;
		if (Options.staticPerformanceLevel == 3) {
			effMagnet.x = -1000.0f;
			effMagnet.y = -1000.0f;
			effMagnet.RenderPosition();
			EffectManager.GetInstance().StopParticle(effMagnet.particle);
		}
	}
	
	//Boosterアイテム使用時間をゲットする
	private float GetBoosterItemTime()
	{
		_pi = PlayerInfo.GetInstance();
		_li = PlayerInfo.GetInstance().GetPlayingLevelInfo();
		_tmpTimeBonus = 0.0f;
		if (_pi.petData != null)
			_tmpTimeBonus += _pi.petData.boosterTime;
		if (_pi.petData2 != null)
			_tmpTimeBonus += _pi.petData2.boosterTime;
		return _li.timeBooster + _tmpTimeBonus;
	}

	//Boosterアイテムを使う
	public void StartBoosterItem(bool isGameItem_p = true)
	{
		StartBoosterItem(GetBoosterItemTime(), isGameItem_p);
	}
	/// <summary>
	/// A call while the booster is already on changes nothing except turning effect following back
	/// on; the duration is not extended.
	/// </summary>
	public void StartBoosterItem(float sec_p, bool isGameItem_p = false)
	{
		_isBoosterEffFallow = true;
		if(isBoosterOn == false)
		{
			if (isGameItem_p) SetUsingItemTime(sec_p);

			isBoosterOn.Set(true);
			boosterStartTime = Time.time;
			boosterEndTime = Time.time + sec_p;
			boosterEndTimeLimit = boosterEndTime + 1;
			
			Main main = Main.GetInstance();
			if(main.player.isDash == false)
			{
				main.player.Dash();
				EffectManager.GetInstance().PauseSnow();
			}
			CameraManager.GetInstance().StartEarthquake();
			
			// The booster carries a magnet of the same length at the player's
			// boosterMagnetPercent, without touching the shared item timer.
			StartMagnetItem(sec_p, PlayerInfo.GetInstance().boosterMagnetPercent, false);
			
			RefreshDarkEffect();
			
			if (_main.player.isLastBoosting == true) {
				UIManager.GetInstance().usingItems[2].animation.Play("icon_using");
				if (Options.staticPerformanceLevel == 3)
					EffectManager.GetInstance().StartParticle(effBooster_last.particle);
			} else {
				if (Options.staticPerformanceLevel == 3 && _main.player.isBreath == false)
					EffectManager.GetInstance().StartParticle(effBooster.particle);
				if (_main.petLand.isReady == true && Options.staticPerformanceLevel == 3 && _main.player.isBreath == false)
					EffectManager.GetInstance().StartParticle(effBooster_pet.particle);
				if (_main.petSky.isReady == true && Options.staticPerformanceLevel == 3 && _main.player.isBreath == false)
					EffectManager.GetInstance().StartParticle(effBooster_pet2.particle);
				if (_main.player.isRelaying == true) {
					UIManager.GetInstance().usingItems[3].animation.Play("icon_remove");
				}
			}
		}
	}
	
	/// <summary>
	/// Polled each frame; it returns whether the booster is still on after the checks, not whether
	/// it was on before.
	/// </summary>
	public bool isBoosterAndUpdate()
	{
		if (isBoosterOn) {
			if (boosterEndTime < Time.time) {
				StopBooster();
			} else if (0 < _main.player.startDashDistance && _main.player.startDashDistance < GameData.GetDistance()) {
				_main.player.startDashDistance = 0;
				StopBooster();
				StopMagnet();
			}

		}
		if(_isBoosterEffFallow && Options.staticPerformanceLevel == 3)
		{
			if (_main.player.isLastBoosting == true) {
				effBooster_last.x = _main.player.x - 100;
				effBooster_last.y = _main.player.y;
				effBooster_last.RenderPosition();
			} else {
				// Effect offset depends on whether a vehicle is equipped: 100 units behind the
				// player on foot, 30 with a vehicle.
				if (PlayerInfo.GetInstance().vehicle == string.Empty) {
					effBooster.x = _main.player.x - 100;
				} else {
					effBooster.x = _main.player.x - 30;
				}
				effBooster.y = _main.player.y;
				effBooster.RenderPosition();
				// Scales the booster trail with the player; scaleX 1 gives size 350.
				effBooster.particle.startSize = 250 + (float)_main.player.scaleX * 100;
				
				if (_main.petLand.isReady == true) {
					effBooster_pet.x = _main.petLand.x - 37;
					effBooster_pet.y = _main.petLand.y - 50;
					effBooster_pet.RenderPosition();
				}
				if (_main.petSky.isReady == true) {
					effBooster_pet2.x = _main.petSky.x - 40;
					effBooster_pet2.y = _main.petSky.y - 50;
					effBooster_pet2.RenderPosition();
				}
			}
		}
		
		if (_main.player.isDash == true && Time.time > boosterEndTimeLimit) {
			PerformanceManager.GetInstance().SetCheater();
		}

		return isBoosterOn;
	}
	
	public void StopBooster()
	{
		if (isBoosterOn == true) {
			// Every booster stop ends with an all-kill burst around the player.
			StartAllKill();
			// During fever the snow stays paused, since fever paused it too.
			if (isFever == false) {
				EffectManager.GetInstance().ResumeSnow();
			}
			isBoosterOn.Set(false);
			RefreshDarkEffect();
			isStartBooster = false;
			if (Options.staticPerformanceLevel == 3) {
				EffectManager.GetInstance().StopParticle(effBooster.particle);
				EffectManager.GetInstance().StopParticle(effBooster_last.particle);
				EffectManager.GetInstance().StopParticle(effBooster_pet.particle);
				EffectManager.GetInstance().StopParticle(effBooster_pet2.particle);
				// Particles are stopped now but the objects stay in place for one second so their
				// remaining particles fade near the player.
				StartCoroutine(StopBoosterEff());
			}
			
			UIManager.GetInstance().StartRemoveUsingItems(shieldCheckArr);
		}
	}
	
	/// <summary>
	/// Pet effects are parked only if that pet is ready; otherwise they were not moved by the
	/// follow code.
	/// </summary>
	private IEnumerator StopBoosterEff(){
		yield return new WaitForSeconds(1.0f);
		_isBoosterEffFallow = false;
		effBooster.x = -1000.0f;
		effBooster.y = -1000.0f;
		effBooster.RenderPosition();
		effBooster_last.x = -1000.0f;
		effBooster_last.y = -1000.0f;
		effBooster_last.RenderPosition();
		if (_main.petLand.isReady == true) {
			effBooster_pet.x = -1000.0f;
			effBooster_pet.y = -1000.0f;
			effBooster_pet.RenderPosition();
		}
		if (_main.petSky.isReady == true) {
			effBooster_pet2.x = -1000.0f;
			effBooster_pet2.y = -1000.0f;
			effBooster_pet2.RenderPosition();
		}
	}
	
	public float GetBoosterLeftTime()
	{
		return ((float)boosterEndTime - Time.time);
	}
	public float GetBoosterElapsedTime()
	{
		return (Time.time - boosterStartTime);
	}
	
	//Bridgeアイテム使用時間をゲットする
	private float GetBridgeItemTime()
	{
		_pi = PlayerInfo.GetInstance();
		_li = PlayerInfo.GetInstance().GetPlayingLevelInfo();
		_tmpTimeBonus = 0.0f;
		if (_pi.petData != null)
			_tmpTimeBonus += _pi.petData.bridgeTime;
		if (_pi.petData2 != null)
			_tmpTimeBonus += _pi.petData2.bridgeTime;
		return _li.timeBridge + _tmpTimeBonus;
	}
	//Bridgeアイテムを使う
	public void StartBridgeItem(bool isGameItem_p = true)
	{
		StartBridgeItem(GetBridgeItemTime(), isGameItem_p);
	}
	public void StartBridgeItem(float sec_p, bool isGameItem_p = false)
	{
		if (isGameItem_p) SetUsingItemTime(sec_p);
		
		isBridgeOn.Set(true);
		bridgeEndTime = Time.time + sec_p;
		// One second of slack after the end time before CheckBrigde treats an active bridge as out
		// of bounds.
		bridgeEndTimeLimit = bridgeEndTime + 1;
		SoundManager.GetInstance().bridge.PlaySound();
	}
	//Bridgeアイテム効果時間計測
	public void CheckBrigde()
	{
		// Runs even when the bridge is already off; StopBridgeItem only clears the flag, so repeat
		// calls have no further effect.
		if (bridgeEndTime < Time.time)
			StopBridgeItem();
		
		if (isBridgeOn == true && Time.time > bridgeEndTimeLimit) {
			PerformanceManager.GetInstance().SetCheater();
		}
	}
	//Bridgeアイテムを終了
	public void StopBridgeItem()
	{
		isBridgeOn.Set(false);
	}

	public float GetBridgeLeftSec()
	{
		return ((float)bridgeEndTime - Time.time);
	}
	
	//Bombアイテム使用時間をゲットする
	private float GetBombItemTime()
	{
		_pi = PlayerInfo.GetInstance();
		_li = PlayerInfo.GetInstance().GetPlayingLevelInfo();
		_tmpTimeBonus = 0.0f;
		if (_pi.petData != null)
			_tmpTimeBonus += _pi.petData.bombTime;
		if (_pi.petData2 != null)
			_tmpTimeBonus += _pi.petData2.bombTime;
		return _li.timeBig + _tmpTimeBonus;
	}
	//Bombアイテムを使う
	public void StartBombItem(bool isGameItem_p = true)
	{
		StartBombItem(GetBombItemTime(), isGameItem_p);
	}
	public void StartBombItem(float sec_p, bool isGameItem_p = false)
	{
		if (isGameItem_p) SetUsingItemTime(sec_p);
		
		isBombOn.Set(true);
		
		// Clears the alert so a new bomb gets its own near-end flash.
		_wasAlertBomb = false;
		bombEndTime = Time.time + sec_p;
		bombEndTimeLimit = bombEndTime + 1;
		Main main = Main.GetInstance();
		main.player.goBig();
		
		SoundManager.GetInstance().bomb.PlaySound();
		
		if (Options.staticPerformanceLevel == 3)
			EffectManager.GetInstance().StartParticle(effBomb.particle);
	}
	
	public void SetUnexcuteAlertBomb()
	{
		_wasAlertBomb = true;
	}
	
	//Bombアイテム効果時間計測
	public bool isBombAndUpdate()
	{
		// Called each frame after expiry even when the bomb is already off; StopBombItem only
		// fires the all-kill when isBombOn was still true.
		if (bombEndTime < Time.time)
			StopBombItem();
		
		if (isBombOn == true) {
			// Flashes the player once for the last ALERT_DEFAULT_SEC seconds; a bomb ending at 20
			// flashes from just after 17.
			if (bombEndTime - ALERT_DEFAULT_SEC < Time.time && _wasAlertBomb == false) {
				_wasAlertBomb = true;
				EffectManager.GetInstance().StartEffect("type_flash", Main.GetInstance().player, ALERT_DEFAULT_SEC);
			}
			
			if (Options.staticPerformanceLevel == 3) {
				effBomb.x = _main.player.x + 5.0f;
				if (_main.player.vehicle == string.Empty) {
					effBomb.x = _main.player.x + 5.0f;
					effBomb.y = _main.player.y + 20.0f;
				} else {
					effBomb.x = _main.player.x - 15.0f;
					effBomb.y = _main.player.y + 115.0f;
				}
				effBomb.RenderPosition();
			}
		}
		// Being big more than one second past bombEndTimeLimit triggers SetCheater.
		if (_main.player.isBig == true && Time.time > bombEndTimeLimit) {
			PerformanceManager.GetInstance().SetCheater();
		}
		
		return isBombOn;
	}
	public void StopBombItem()
	{
		StopBombItem(true);
	}
	/// <summary>
	/// isAllkill_p false is used when clearing all effects, so no all-kill burst plays then.
	/// </summary>
	public void StopBombItem(bool isAllkill_p)
	{
		if (isBombOn == true) {
			if (isAllkill_p == true) {
				if (_main.playStatus != 5) {
					// ボムアイテムが使われないゲームオーバー時はエフェクトを表示しない
					StartAllKill();
				}
			}
		}
		isBombOn.Set(false);
		
		if (Options.staticPerformanceLevel == 3) {
			effBomb.x = -1000.0f;
			effBomb.y = -1000.0f;
			effBomb.RenderPosition();
			EffectManager.GetInstance().StopParticle(effBomb.particle);
		}
	}
	public void StartAllKill()
	{
		SoundManager.GetInstance().allkill.PlaySound();
		Main main = Main.GetInstance();
		main.isAllKilling.Set(true);
		// The all-kill state lasts half a second from now and centres its effect on the player.
		main.allKillingEndTime = Time.time + 0.5f;
		main.allKillEffect.gameObject.SetActive(true);
		main.allKillEffect.x = main.player.x;
		main.allKillEffect.y = main.player.y;
		main.allKillEffect.RenderPosition();
		EffectManager.GetInstance().StartParticle(main.allKillEffect.particle);
	}
	
	//Feverを開始する
	public void StartFever()
	{
		_pi = PlayerInfo.GetInstance();
		
		//アチーブメント　マグネット・フィーバー系
		if(isMagnetOn == true)
		{
			AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_FEVERITEM_MAGNET, 1, false);
			UIPopupAchievement.SetPlayerPrefsInt("MT16A");
		}
		
		//アチーブメント　ビッグ・フィーバー系
		if(isBombOn == true)
		{
			AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_FEVERITEM_BIG, 1, false);
			UIPopupAchievement.SetPlayerPrefsInt("MT16B");
		}
		
		//アチーブメント　フィーバー系
		AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_FEVERNUM, 1, false);
		UIPopupAchievement.SetPlayerPrefsInt("MT07");
				
		if(isFirstFever == false)
		{
			isFirstFever = true;
			PlayerInfo.GetInstance().WriteLog("FEVER", GameData.GetDistance());
		}

		// The counter drives both the gauge size and the super fever chance below.
		GameData.number_fever ++;
				
		// Raises the gauge requirement by 200 per fever, from 1000 after the first to 1600 after
		// the fourth, and then stops raising it.
		if (_main.feverMax < 1600) {
			_main.feverMax = 800 + (200 * (int)GameData.number_fever);
		}
		
		isFever.Set(true);
		if (isBigStarOn == true)
			StopBigStarItem();
		
		_main.createNewMapDelayTime = Time.time + 2.0f;
		StartAllKill();
		// number_fever was incremented above, so the first fever is case 0.
		switch ((int)GameData.number_fever - 1)
		{
		case 0:
			PlayerInfo.GetInstance().superFeverPercent = 10.0f;
			break;
		case 1:
			PlayerInfo.GetInstance().superFeverPercent = 15.0f;
			break;
		case 2:
			PlayerInfo.GetInstance().superFeverPercent = 20.0f;
			break;
		case 3:
			PlayerInfo.GetInstance().superFeverPercent = 20.0f;
			break;
		default:
			PlayerInfo.GetInstance().superFeverPercent = 25.0f;
			break;
		}
		
		// Pet multipliers stack; the second fever's 15 with a multiple of 2 on one pet becomes 30.
		if (_pi.petData != null && _pi.petData.superFeverPercentMultiple > 1) {
			PlayerInfo.GetInstance().superFeverPercent *= _pi.petData.superFeverPercentMultiple;
		}
		if (_pi.petData2 != null && _pi.petData2.superFeverPercentMultiple > 1) {
			PlayerInfo.GetInstance().superFeverPercent *= _pi.petData2.superFeverPercentMultiple;
		}

		isSuperFever.Set(false);
		isMagicFever.Set(false);
		magicFeverPercent = (int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_magicFeverPercent;
		// Only a character that already has a magic fever chance gets it raised to a sure 100 by
		// pet "PET_X_004".
		if (magicFeverPercent > 0) {
			if (PlayerInfo.GetInstance().pet == "PET_X_004" || PlayerInfo.GetInstance().pet2 == "PET_X_004") {
				magicFeverPercent = 100;
			}
		}
		
		// Three outcomes: magic fever, super fever, or normal fever. Super fever is possible only
		// when magicFeverPercent is 0, so any magic chance rules it out. Each branch inserts its
		// own map section and records where it ends.
		if (Random.Range(0,100) < magicFeverPercent) {
			isMagicFever.Set(true);
			EffectManager.GetInstance().StartParticle(UIManager.GetInstance().effFeverTime_magic);
			feverEndIndex = Main.GetInstance().InsertDaisyFeverMap();
			SoundManager.GetInstance().feverStart_super.PlaySound();
		}
		else if (Random.Range(0,100) < PlayerInfo.GetInstance().superFeverPercent && magicFeverPercent == 0) {
			isSuperFever.Set(true);
			EffectManager.GetInstance().StartParticle(UIManager.GetInstance().effFeverTime_super);
			feverEndIndex = Main.GetInstance().InsertSuperFeverMap();
			SoundManager.GetInstance().feverStart_super.PlaySound();
		}
		else {
			EffectManager.GetInstance().StartParticle(UIManager.GetInstance().effFeverTime);
			feverEndIndex = Main.GetInstance().InsertFeverMap();
			if (_pi.nowPlayingChar == "CHAR6" ) {
				SoundManager.GetInstance().feverStart_psy.PlaySound();
			}else{
				SoundManager.GetInstance().feverStart.PlaySound();
			}
		}
		
		// The chance is recomputed at each fever, so it is cleared once used.
		PlayerInfo.GetInstance().superFeverPercent = 0.0f;
		
		RefreshDarkEffect();
		if (Options.staticPerformanceLevel == 3)
			Main.GetInstance().player.AfterimageOn();
		
		// This short booster only starts if no booster is already running.
		StartBoosterItem(0.5f, false);
		if (PerformanceManager.performanceLevel < 3) {
			PerformanceManager.SetPerformanceLevel(1);
		}
		
		if (Options.staticPerformanceLevel == 3) {
			effFevers[0].Play();
			EffectManager.GetInstance().PauseSnow();
		}
		
		// Slow motion for the fever start; RestoreTime waits 0.5 scaled seconds, which is about
		// one real second at this time scale.
		Time.timeScale = 0.5f;
		StartCoroutine(RestoreTime());
		
		
		// One roll is shared by both pets, so the pet with the higher feverMagnetPercent decides;
		// if both pass, the second call can only keep the same 12-second end time.
		feverMagnetPercent = Random.Range(0, 100);
		if (_pi != null && _pi.pet != string.Empty
			&& _pi.petData.feverMagnetPercent > feverMagnetPercent) {
			StartMagnetItem(12.0f, 100f, false);
			if (_pi.petData.isSky) {
				_main.petSky.PlayParticleTail(4); //虹色
			}
		}
		if (_pi != null && _pi.pet2 != string.Empty
			&& _pi.petData2.feverMagnetPercent > feverMagnetPercent) {
			StartMagnetItem(12.0f, 100f, false);
			if (_pi.petData2.isSky) {
				_main.petSky.PlayParticleTail(4); //虹色
			}
		}
	}
	
	private IEnumerator RestoreTime(){
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1.0f;
	}
	
	
	//Feverアイテム効果時間計測
	public void CheckFever()
	{
		// Fever ends by map position, not by time; a new fever can only start when no fever and no
		// booster is running.
		if (isFever == true) {
			if (Main.GetInstance().mapStartIndex > feverEndIndex) {
				EndFever();
			}
		} else if (isBoosterOn == false) {
			float tmp = Main.GetInstance().fever;
			if (tmp >= Main.GetInstance().feverMax) {
				// The gauge is emptied and redrawn before StartFever so the UI shows the reset at
				// once.
				Main.GetInstance().fever = 0.0f;
				UIManager.GetInstance().UpdateFeverGauge();
				StartFever();
			}
		}	
	}
	
	// フィーバー終了
	public void StopFever()
	{
		EndFever();
	}
	
	//Feverアイテムを終了
	private void EndFever()
	{
		if (Options.staticPerformanceLevel == 3) {
			StopFeverEffect();
			EffectManager.GetInstance().ResumeSnow();
		}
		
		isFever.Set(false);
		StartAllKill();
		RefreshDarkEffect();
		// Four seconds of ghost blinking follow every fever end.
		StartGhostItem(4.0f);
		
		if (Options.staticPerformanceLevel == 3)
			Main.GetInstance().player.AfterimageOff();
		
		if (_pi.nowPlayingChar == "CHAR6" ) {
			SoundManager.GetInstance().feverStart_psy.PlaySound();
		}
	}
	
	private void StopFeverEffect()
	{
		for (int i = 0 ; i < effFevers.Length ; i++) {
			effFevers[i].Stop();
		}
	}

	
	//HurdleLockを開始する
	public void StartHurdleLock(float time_p)
	{
		isHurdleLockOn.Set(true);
		_hurdleLockEndTime = Time.time + time_p;
	}
	//HurdleLock効果時間計測
	public void CheckHurdleLock()
	{
		if (isHurdleLockOn == true && Time.time > _hurdleLockEndTime) {
			isHurdleLockOn.Set(false);
		}
	}
	//Shieldアイテムを使う
	public void StartNewOneShield()
	{
		// Replaces any stacked count with a single layer.
		readyShieldNum = 1;
		StartShieldItem();
	}
	public void StartShieldItem()
	{
		// The very long duration means the shield does not expire by time; it ends through
		// StopShield.
		StartShieldItem(100000000.0f);
	}
	//Shieldアイテムを使う
	public void StartShieldItem(float sec_p)
	{
		isShieldOn.Set(true);
		shieldEndTime = Time.time + sec_p;
		RefreshShieldEffect();
	}
	//Shieldアイテム効果時間計測
	public bool isShieldAndUpdate()
	{
		// Polled each frame; it returns the state after the expiry check.
		if (isShieldOn == true && shieldEndTime < Time.time)
			StopShield();

		//一回目と二段目以降の効果をわける
		if (isShieldOn == true) {
			if (_main.player.vehicle == string.Empty) {
				if (_main.player.isBig == false) {
					effShield.x = _main.player.x - 5;
					effShield.y = _main.player.y - 10;
					// Start size is only written when it differs, so the particles are not reset
					// every frame; 200 on foot and 250 in a vehicle.
					if (effShield.particle.startSize != 200) {
						effShield.particle.startSize = 200;
						for (_tmpShieldIndex = 0 ; _tmpShieldIndex < eff_shields.Length ; _tmpShieldIndex++) {
							eff_shields[_tmpShieldIndex].startSize = 200;
						}
					}
				}
				else if (_main.player.isBig == true) {
					// While the player is big the shield effect is parked off screen.
					effShield.x = -1000;
					effShield.y = -1000;
				}
			} else {
				if (_main.player.isBig == false) {
					effShield.x = _main.player.x - 25;
					effShield.y = _main.player.y - 3;
					if (effShield.particle.startSize != 250) {
						effShield.particle.startSize = 250;
						for (_tmpShieldIndex = 0 ; _tmpShieldIndex < eff_shields.Length ; _tmpShieldIndex++) {
							eff_shields[_tmpShieldIndex].startSize = 250;
						}
					}
				}
				else if (_main.player.isBig == true) {
					effShield.x = -1000;
					effShield.y = -1000;
				}
			}
			effShield.RenderPosition();
		}
		return isShieldOn;
	}
	
	/// <summary>
	/// Setting the count to 1 makes the single StopShield remove every layer at once.
	/// </summary>
	public void StopShieldAllGrade()
	{
		if (readyShieldNum > 0) {
			readyShieldNum = 1;
			StopShield();
		}
	}
	
	public void StopShield()
	{
		PlayerInfo.GetInstance().WriteLog("ITEM_SHIELD", GameData.GetDistance());
		// Each call removes one layer; readyItems[1] is cleared and the break effect plays only
		// when no layers remain.
		readyShieldNum --;
		
		if (readyShieldNum <=0){
			isShieldOn.Set(false);
			PlayerInfo.GetInstance().readyItems[1] = 0;
			EffectManager.GetInstance().StopParticle(effShield.particle);
			EffectManager.GetInstance().StartParticle(effShield.particle2);
			StartCoroutine(RemoveShieldFromScreen());
			UIManager.GetInstance().StartRemoveUsingItems();
			AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_MAX_DISTANCE_SHIELDSAFE, (int)(_main.distance / 100), true);
		} else {
			RefreshShieldEffect();
		}
		
		// Every lost layer, including the last, gives three seconds of ghost.
		StartGhostItem();
	}
	
	private IEnumerator RemoveShieldFromScreen(){
		yield return new WaitForSeconds(1.0f);
		effShield.x = -1000;
		effShield.y = -1000;
		effShield.RenderPosition();
	}
	
	/// <summary>
	/// Only the particle for the current layer count plays. With four particles and two layers,
	/// index 1 plays and the rest stop; with four or more layers the loop stops all and the last
	/// one is started after it; with 0 layers all stop.
	/// </summary>
	private void RefreshShieldEffect() 
	{
		for (_tmpShieldIndex = 0 ; _tmpShieldIndex < eff_shields.Length ; _tmpShieldIndex++) {
			if (readyShieldNum - 1 == _tmpShieldIndex && readyShieldNum < eff_shields.Length) {
				EffectManager.GetInstance().StartParticle(eff_shields[_tmpShieldIndex]);
			} else {
				EffectManager.GetInstance().StopParticle(eff_shields[_tmpShieldIndex]);
			}
		}
		
		if (readyShieldNum >= eff_shields.Length) EffectManager.GetInstance().StartParticle(eff_shields[eff_shields.Length - 1]);
	}
	
	
	//Ghostアイテムを使う(デフォルト時間)
	public void StartGhostItem()
	{
		StartGhostItem(3);
	}
	//Ghostアイテムを使う
	public void StartGhostItem(float sec_p)
	{
		isGhostOn.Set(true);
		ghostEndTime = Time.time + sec_p;
		_ghostLastAlpha = 1.0f;
		_ghostNextChangedTime = Time.time;
	}
	//ghostアイテム効果時間計測
	public void CheckGhostItem()
	{
		if (isGhostOn == true) {
			// While active, the alpha toggles between 0.7 and 0.3 every 0.05 seconds until the end
			// time.
			if (ghostEndTime < Time.time) {
				StopGhostItem();
			} else if (_ghostNextChangedTime < Time.time) {
				_ghostNextChangedTime = Time.time + 0.05f;
				// Exact float comparison works because only the constants 0.7, 0.3 and 1.0 are
				// ever stored in _ghostLastAlpha.
				if (_ghostLastAlpha == 0.7f) {
					_ghostLastAlpha = 0.3f;
				} else {
					_ghostLastAlpha = 0.7f;
				}
				SetGhostColor(_ghostLastAlpha);
			}
		}
	}
	//Ghostアイテムを終了
	public void StopGhostItem()
	{
		isGhostOn.Set(false);
		SetGhostColor(1.0f);
	}
	/// <summary>
	/// Applies the alpha to the player and, when shown, to deco0; with a vehicle it also goes to
	/// the vehicle, its active decos and its wings.
	/// </summary>
	private void SetGhostColor(float col_p)
	{
		_main.player.colorA = col_p;
		_main.player.RenderColor();
		if (_main.player.deco0.gameObject.activeSelf) {
			_main.player.deco0.colorA = col_p;
			_main.player.deco0.RenderColor();
		}
		if (_main.player.vehicle != string.Empty) {
			_main.player.vehicleObject.colorA = col_p;
			_main.player.vehicleObject.RenderColor();
			for (int i = 0 ; i < _main.player.vehicleObject.decos.Length ; i++) {
				if (_main.player.vehicleObject.decos[i].gameObject.activeSelf) {
					_main.player.vehicleObject.decos[i].colorA = col_p;
					_main.player.vehicleObject.decos[i].RenderColor();
				}
				if (_main.player.vehicleObject.isWing) {
					_main.player.vehicleObject.wing.colorA = col_p;
					_main.player.vehicleObject.wing.RenderColor();
				}
				if (_main.player.vehicleObject.isWingDeco) {
					_main.player.vehicleObject.decowing.colorA = col_p;
					_main.player.vehicleObject.decowing.RenderColor();
				}
			}
		}
	}
	
	//BigStarアイテムを使う(いまBigStarItemと名付けられていますが、主人公ガールズのマグナム発射のイベント用のアイテムです）
	public void StartBigStarItem()
	{
		StartBigStarItem(TIME_BIGITEM);
	}
	//BigStarアイテムを使う
	public void StartBigStarItem(float sec_p)
	{
		// Ignored while a fever runs, and StartFever stops a running one.
		if (isFever == false) {
			isBigStarOn.Set(true);
			// Only a later end time is applied; the shared item timer is extended just in that
			// case.
			if (bigStarEndTime < Time.time + sec_p) {
				bigStarEndTime = Time.time + sec_p;
				SetUsingItemTime(sec_p);
			}
		}
	}
	
	//BigStarアイテム効果時間計測
	public void CheckBigStarItem()
	{
		if (isBigStarOn == true && bigStarEndTime < Time.time) {
			StopBigStarItem();
		} else {

		}
	}
	//BigStarアイテムを終了
	public void StopBigStarItem()
	{
		isBigStarOn.Set(false);
	}
	
	//暗転エフェクト更新処理
	private void RefreshDarkEffect()
	{
		if (isFever == true) {
			Main.GetInstance().bgObjects[0].colorR = 0.3f;
			Main.GetInstance().bgObjects[0].colorG = 0.3f;
			Main.GetInstance().bgObjects[0].colorB = 0.3f;
			Main.GetInstance().bgObjects[0].RenderColor();
		}else {
			Main.GetInstance().bgObjects[0].colorR = 1.0f;
			Main.GetInstance().bgObjects[0].colorG = 1.0f;
			Main.GetInstance().bgObjects[0].colorB = 1.0f;
			Main.GetInstance().bgObjects[0].RenderColor();
		}
	}
}
