/*
 * Runs one reusable pickup on the scrolling field: a plain or big coin, a winged coin, or a
 * power-up item, with the item kind drawn at random when asked. Init resets all per-use state,
 * picks the type, animation, score and entry flight, and reuses the FlyCoin child it made on an
 * earlier use. SetFlyCoin, SetHide and SetGroupPos adjust the object after Init. MoveAndUpdate is
 * then called each frame with the current distance; it moves the object, runs the magnet pull,
 * tests pickup by the player or pets, and handles the object leaving the screen. ItemGetting
 * applies score, fever, sound, effects and mission progress, and coins share group counters in
 * main's arrays indexed by itemGroup so that a group taken with no miss pays a bonus through
 * SetCoinDefault and GetBonus.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Holoville.HOTween;

/// <summary>
/// Position fields x, y, z, dx, dy, the ani animation, main, SetVisible and HitTestUseLastPosX are
/// inherited, not declared here.
/// </summary>
public class Coin : FieldObject
{
	/// <summary>
	/// Share of a finished group's summed base score paid as bonus, truncated: a group worth 15
	/// pays (int)(15 * 0.4) = 6.
	/// </summary>
	public const float BONUS_COIN = 0.4f;
	/// <summary>
	/// Fever gained per coin in a finished group; SetGetEffect also reuses it as a 0.2 second gap
	/// between pickup effects in low performance mode.
	/// </summary>
	public const float BONUS_FEVER = 0.2f;
	
	/// <summary>
	/// Small coin codes 1 to 8; IsCoin and IsCoin_Small test only _type &lt;= TYPE_COIN_8, so these
	/// must stay the lowest codes.
	/// </summary>
	public const int TYPE_COIN_1 = 1;
	public const int TYPE_COIN_2 = 2;
	public const int TYPE_COIN_3 = 3;
	public const int TYPE_COIN_4 = 4;
	public const int TYPE_COIN_5 = 5;
	public const int TYPE_COIN_6 = 6;
	public const int TYPE_COIN_7 = 7;
	public const int TYPE_COIN_8 = 8;
	/// <summary>
	/// Big coin codes; CheckBigStarTransform turns a small coin into TYPE_COIN_BIG_1.
	/// </summary>
	public const int TYPE_COIN_BIG_1 = 21;
	public const int TYPE_COIN_BIG_2 = 22;
	
	/// <summary>
	/// Winged codes 30 to 40 must stay contiguous because IsFlyCoin is a range test; code minus 30
	/// gives the digit of the "coinN" animation Init plays.
	/// </summary>
	public const int TYPE_COIN_FLY_AUTO = 30;
	public const int TYPE_COIN_FLY_1 = 31;
	public const int TYPE_COIN_FLY_2 = 32;
	public const int TYPE_COIN_FLY_3 = 33;
	public const int TYPE_COIN_FLY_4 = 34;
	public const int TYPE_COIN_FLY_5 = 35;
	public const int TYPE_COIN_FLY_6 = 36;
	public const int TYPE_COIN_FLY_7 = 37;
	public const int TYPE_COIN_FLY_8 = 38;
	
	/// <summary>
	/// Top of the IsFlyCoin range; this coin scores nothing and counts event pickups instead.
	/// </summary>
	public const int TYPE_COIN_FLY_EVT = 40;
	
	
	/// <summary>
	/// Item codes 11 to 16 form the IsItem range; TYPE_ITEM_RANDOM never survives Init because it
	/// is replaced by a draw from tmpTypes.
	/// </summary>
	private const int TYPE_ITEM_RANDOM = 11;
	private const int TYPE_BOOSTER = 12;
	private const int TYPE_MAGNET = 13;
	private const int TYPE_BIG = 14;
	private const int TYPE_BRIDGE = 15;
	private const int TYPE_BIGSTAR = 16;
	
	
	
	/// <summary>
	/// Static, so all instances share one count of hidden pickups taken; missing any hidden one
	/// resets it to 0.
	/// </summary>
	public static Xint GetHideCoinNum = 0;
	
	/// <summary>
	/// X position below which the one-time magnet roll is made, and the x where the magnet's y
	/// curve starts.
	/// </summary>
	private float _magnetGuidLine = 1000;
	
	public static int globalBigStarIndex;
	/// <summary>
	/// The object stays at a fixed field distance: x = _startX - (nowDistance - _startDistance), so
	/// raising _startDistance moves it right on screen.
	/// </summary>
	private float _startX;
	private float _startY;
	private float _startTime;
	private float _startDistance;
	/// <summary>
	/// Hover height for winged coins; _targetDY is the gap from the start y, added to the y speed
	/// during the entry flight.
	/// </summary>
	private float _targetY;
	private float _targetDY;
	/// <summary>
	/// Y at the moment the magnet took hold, the base of the pull curve.
	/// </summary>
	private float _magnetStartY;
	
	/// <summary>
	/// Set to -1 by Init; while big star mode runs, index 0 becomes the single big coin and every
	/// other small coin goes blank.
	/// </summary>
	public int bigStarIndex;
	
	/// <summary>
	/// Can change after Init: FLY_AUTO and ITEM_RANDOM are resolved there, SetFlyCoin may set
	/// FLY_EVT, and CheckBigStarTransform may set BIG_1.
	/// </summary>
	private int _type;
	
	/// <summary>
	/// Local offset for the winged child; z of 1 keeps it apart from the coin sprite.
	/// </summary>
	private Vector3 _flyCoinPos = new Vector3(0, 0, 1);
	private Vector3 _flyCoinScale = new Vector3(1, 1, 1);
	private Vector3 _flyCoinScale_daisy = new Vector3(0.5f, 0.5f, 1);
	
	
	private bool _isMagnet;
	private bool _isMagnetChecked;			// 開始判定をする
	private bool _isMagnetPullable;			// 自動取得できるコインかどうか
	
	/// <summary>
	/// Snapshot taken at Init, so a coin spawned during fever adds no fever even if taken after
	/// fever ends.
	/// </summary>
	private bool _isFeverCoin;				// フィーバー中に取得したことのあるコイン（フィーバー中だった場合はフィーバーゲージが残り減らない）
	
	
	
	
	
	public bool isChecked;					// プレイヤーとの当たり判定がされているかどうか（falseになったらプレイヤーを無視する）
	/// <summary>
	/// Magnet pull also sets "normal", which the default branch of MoveAndUpdate treats like null.
	/// </summary>
	public string status;					// 通常時はnull、一連の処理開始（空中にコインが現れて1行を表す線に沿って滑らかに飛行する）は[fly_start]、上部に留まる時は[fly_hovering]
	
	public bool isGot;						// 取得済みならtrue
	
	/// <summary>
	/// Set by SetHide; a hidden pickup only counts toward GetHideCoinNum and stays out of scoring
	/// and group counts.
	/// </summary>
	private bool _isHide;	
	
	/// <summary>
	/// Index into main.coinGroupNums, coinGroupFails, coinGroupGets and coinGroupGetScores.
	/// </summary>
	public int itemGroup;					// 連続コイングループ（同じナンバーのコインをとるとボーナス）
	/// <summary>
	/// Made once on first need and kept as a child across reuse; non-winged types only deactivate
	/// it.
	/// </summary>
	private FlyCoin _flyCoin;				// 分裂する羽付きコイン
	
	/// <summary>
	/// Base points for this pickup; items keep 0.
	/// </summary>
	private int _baseCoinScore;
	
	/// <summary>
	/// Pool for random item draws, each of the five entries equally likely per draw.
	/// </summary>
	private int[] tmpTypes = new int[]{TYPE_BIG, TYPE_MAGNET, TYPE_BOOSTER, TYPE_BRIDGE, TYPE_BIGSTAR};
	private int Init_i;
	
	
	
	/// <summary>
	/// Saved by SetGroupPos; CheckBigStarTransform moves small coins back here while big star mode
	/// runs.
	/// </summary>
	private float _groupStartX;
	private float _groupStartY;
	/// <summary>
	/// Scratch values for the magnet y curve, kept as fields and rewritten each frame.
	/// </summary>
	private float totalDX;
	private float dx_tmp;
	private float totalDY;
	private float dyRate;
	private int _tmpInt;
	private PetData _tmpPetData;
	private Effect tmpEffect;
	/// <summary>
	/// Scale for the coin sprite of every winged coin.
	/// </summary>
	private Vector3 scale1_4 = new Vector3(1.4f, 1.4f, 0);
	
	
	/// <summary>
	/// Scratch values for GetBonus, kept as fields.
	/// </summary>
	private float _tmpFloat;
	private int tmpBonus;
	private int tmpFever;
	private int basePoint;
	private int tmpAbilityBonus;
	
	/// <summary>
	/// Static, so the low performance throttle on pickup effects is shared by all coins.
	/// </summary>
	private static float lowModeLastEffectTime = 0;
	
	
	
	
	//******************************************************************************************************************************
	//
	//		イベント・初期化
	//
	//******************************************************************************************************************************
	
	
	public void Init(int itemNum_p, float startX_p, float startY_p, float startDistance_p)
    {
		// Same as the full Init with the curved entry flight turned on.
		this.Init(itemNum_p, startX_p, startY_p, startDistance_p, true);
	}

    /// <summary>
    /// itemNum_p is a type code; startDistance_p is the run distance at which x equals startX_p.
    /// </summary>
    public void Init(int itemNum_p, float startX_p, float startY_p, float startDistance_p, bool isCurveFlyIncomming)
    {
		_baseCoinScore = 0;	
		
		
		// Must be read before any scoring, since GetFever depends on it for the coin's whole life.
		_isFeverCoin = main.itemStatusManager.isFever;
		
		_isHide = false;	
		
		
		_type = itemNum_p;
		
		bigStarIndex = -1;
		
		// Reset because the winged branches below scale the sprite to 1.4 and a reused object may
		// still carry that.
		ani.gameObject.transform.localScale = Vector3.one;
		
		switch (_type)
		{
		// Tier follows player base speed against main.speedLevels, first match wins: a speed above
		// speedLevels[0] but not above [1] gives FLY_3 and "coin3". Above speedLevels[4] the type
		// stays FLY_AUTO, no coin animation starts here and the score switch below has no case for
		// it, so the base score stays 0.
		case TYPE_COIN_FLY_AUTO:
			
			
			// 自然発生時
			if (_flyCoin == null)
			{
				_flyCoin = (FlyCoin)Instantiate(PrefabManager.GetInstance().flyCoin);
				_flyCoin.transform.parent = base.gameObject.transform;
				_flyCoin.transform.localPosition = _flyCoinPos;	
			}
			
			_flyCoin.gameObject.SetActive(true);
			
			// Wings flap only at performance level 3 and are stopped otherwise.
			if (Options.staticPerformanceLevel == 3)
			{
				_flyCoin.wingAnimations[0].Play();		
				_flyCoin.wingAnimations[1].Play();	
			}
			else
			{
				_flyCoin.wingAnimations[0].Stop();		
				_flyCoin.wingAnimations[1].Stop();	
			}
			
			_flyCoin.Scale(1f);
			
			if (main.player.baseSpeed <= main.speedLevels[0])
			{
				_type = TYPE_COIN_FLY_2;
				ani.Play("coin2");
			}
			else if (main.player.baseSpeed <= main.speedLevels[1])
			{
				_type = TYPE_COIN_FLY_3;
				ani.Play("coin3");
			}
			else if (main.player.baseSpeed <= main.speedLevels[2])
			{
				_type = TYPE_COIN_FLY_4;
				ani.Play("coin4");
			}
			else if (main.player.baseSpeed <= main.speedLevels[3])
			{
				_type = TYPE_COIN_FLY_5;
				ani.Play("coin5");
			}
			else if (main.player.baseSpeed <= main.speedLevels[4])
			{
				_type = TYPE_COIN_FLY_6;
				ani.Play("coin6");
			}

			ani.gameObject.transform.localScale = scale1_4;
			
			_flyCoin.Scale(1f);
			
			break;
		case TYPE_COIN_FLY_1:
		case TYPE_COIN_FLY_2:
		case TYPE_COIN_FLY_3:
		case TYPE_COIN_FLY_4:
		case TYPE_COIN_FLY_5:
		case TYPE_COIN_FLY_6:
		case TYPE_COIN_FLY_7:
		case TYPE_COIN_FLY_8:
		case TYPE_COIN_FLY_EVT:
			
			if (_flyCoin == null)
			{
				_flyCoin = (FlyCoin)Instantiate(PrefabManager.GetInstance().flyCoin);
				_flyCoin.transform.parent = base.gameObject.transform;
				_flyCoin.transform.localPosition = _flyCoinPos;	
			}
			
			_flyCoin.gameObject.SetActive(true);
			
			if (Options.staticPerformanceLevel == 3)
			{
				_flyCoin.wingAnimations[0].Play();		
				_flyCoin.wingAnimations[1].Play();	
			}
			else
			{
				_flyCoin.wingAnimations[0].Stop();		
				_flyCoin.wingAnimations[1].Stop();	
			}

			ani.gameObject.transform.localScale = scale1_4;
			
			// FLY_8 gets smaller wings; its transform scale is reset first so Scale works from 1.
			if (_type == TYPE_COIN_FLY_8)
			{
				_flyCoin.gameObject.transform.localScale = Vector3.one;
				_flyCoin.Scale(0.75f);

			}
			else
			{
				_flyCoin.Scale(1f);	
			}
			
			// Animation from the code, for example TYPE_COIN_FLY_3 = 33 gives "coin3" and
			// TYPE_COIN_FLY_EVT = 40 gives "coin10".
			ani.Play("coin" + (itemNum_p - TYPE_COIN_FLY_AUTO));
			break;
		default:
			// A reused object may still show wings from a past winged use.
			if (_flyCoin != null)
			{
				_flyCoin.gameObject.SetActive(false);	
			}
			break;
		}
		
		
		isGot = false;
		SetVisible(true);
		_startTime = Time.time;
		_startX = startX_p;
		_startY = startY_p;
		_startDistance = startDistance_p;
		// dx and status are cleared because the magnet pull and the entry flight both build on
		// them.
		dx = 0;
		status = null;	
		
		_isMagnet = false;
		_isMagnetChecked = false;	
		
		if (_type == TYPE_ITEM_RANDOM)
		{
			// コインの内容をランダムにする
			_type = tmpTypes[UnityEngine.Random.Range(0, tmpTypes.Length)];		
			// Each pet with a booster multiple above 1 gives up to that many draws in all,
			// stopping as soon as a booster comes up. For example, a multiple of 3 means up to 2
			// more draws from the 5 types.
			if (PlayerInfo.GetInstance().petData != null && PlayerInfo.GetInstance().petData.boosterItemPercentMultiple > 1)
			{
				for (Init_i = 1; Init_i < PlayerInfo.GetInstance().petData.boosterItemPercentMultiple; Init_i++)
				{
					if (_type != TYPE_BOOSTER)
					{
						_type = tmpTypes[UnityEngine.Random.Range(0, tmpTypes.Length)];
					}
					else
					{
						break;
					}
				}
			}
			// The second pet runs its own draws on the result of the first; a booster already
			// drawn stops it at once.
			if (PlayerInfo.GetInstance().petData2 != null && PlayerInfo.GetInstance().petData2.boosterItemPercentMultiple > 1)
			{
				for (Init_i = 1; Init_i < PlayerInfo.GetInstance().petData2.boosterItemPercentMultiple; Init_i++)
				{
					if (_type != TYPE_BOOSTER)
					{
						_type = tmpTypes[UnityEngine.Random.Range(0, tmpTypes.Length)];
					}
					else
					{
						break;
					}
				}
			}
			// Bomb rerolls count the same way. They run after the booster loops and can replace a
			// booster that was already drawn.
			if (PlayerInfo.GetInstance().petData != null && PlayerInfo.GetInstance().petData.bombItemPercentMultiple > 1)
			{
				for (Init_i = 1; Init_i < PlayerInfo.GetInstance().petData.bombItemPercentMultiple; Init_i++)
				{
					if (_type != TYPE_BIG)
					{
						_type = tmpTypes[UnityEngine.Random.Range(0, tmpTypes.Length)];
					}
					else
					{
						break;
					}
				}
			}
			// Same bomb draws for the second pet, continuing from the result above.
			if (PlayerInfo.GetInstance().petData2 != null && PlayerInfo.GetInstance().petData2.bombItemPercentMultiple > 1)
			{
				for (Init_i = 1; Init_i < PlayerInfo.GetInstance().petData2.bombItemPercentMultiple; Init_i++)
				{
					if (_type != TYPE_BIG)
					{
						_type = tmpTypes[UnityEngine.Random.Range(0, tmpTypes.Length)];
					}
					else
					{
						break;
					}
				}
			}
			
			// 距離によって選択肢から除外するアイテムがある場合
			if (_type == TYPE_BRIDGE && main.distance < 30000)
			{
				// Before distance 30000 a drawn bridge becomes a bomb, and before 150000 a drawn
				// big star becomes a magnet, raising those two kinds' chances early in a run.
				_type = TYPE_BIG;
			}
			if (_type == TYPE_BIGSTAR && main.distance < 150000)
			{
				_type = TYPE_MAGNET;
			}
			
			// In the tutorial (playStatus 5) steps 0 to 3 force bomb, bridge, magnet, booster in
			// order; from step 4 on the drawn type is kept, but the step still counts up.
			if (main.playStatus == 5)
			{
				switch (main.tutorialManager.tutorialItemStep)
				{
				case 0:
					_type = TYPE_BIG;
					break;
				case 1:
					_type = TYPE_BRIDGE;
					break;
				case 2:
					_type = TYPE_MAGNET;
					break;
				case 3:
					_type = TYPE_BOOSTER;
					break;
				}
				main.tutorialManager.tutorialItemStep ++;
			}
		}
		
		// Winged coins set 399 below, so they sit at a different depth from other pickups.
		z = 400;
		switch (_type)
		{
		case TYPE_COIN_1:
		case TYPE_COIN_2:
		case TYPE_COIN_3:
		case TYPE_COIN_4:
		case TYPE_COIN_5:
		case TYPE_COIN_6:
		case TYPE_COIN_7:
		case TYPE_COIN_8:
			// Animation from the code, for example 3 gives "coin3".
			ani.Play("coin" + _type);	
			_isMagnetPullable = true;
			break;
		case TYPE_COIN_BIG_1:
			ani.Play("coin_big_1");
			_isMagnetPullable = true;
			break;
		case TYPE_COIN_BIG_2:
			ani.Play("coin_big_2");	
			_isMagnetPullable = true;
			break;
		case TYPE_COIN_FLY_AUTO:
		case TYPE_COIN_FLY_1:
		case TYPE_COIN_FLY_2:
		case TYPE_COIN_FLY_3:
		case TYPE_COIN_FLY_4:
		case TYPE_COIN_FLY_5:
		case TYPE_COIN_FLY_6:
		case TYPE_COIN_FLY_7:
		case TYPE_COIN_FLY_8:
		case TYPE_COIN_FLY_EVT:
			// The entry flight starts fast to the right (dx 2000) and rising slowly; with
			// isCurveFlyIncomming false the status stays null and the coin moves like a plain
			// coin.
			if (isCurveFlyIncomming)
			{
			status = "fly_start";
			dx = 2000;
				dy = -200;
			y = _startY;
			z = 399;
			// Even odds of a high hover at 550 or a low one at 150; the low one starts with a
			// stronger dy of -350.
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				_targetY = 550;
			}
			else
			{
				_targetY = 150;
				dy = -350;
			}
			_targetDY = _targetY - y;
			}
			// Only coins can be pulled by the magnet; every item case below sets false.
			_isMagnetPullable = true;
			break;
		case TYPE_BOOSTER:
			ani.Play("booster");
			_isMagnetPullable = false;
			break;
		case TYPE_MAGNET:
			ani.Play("magnet");
			_isMagnetPullable = false;
			break;
		case TYPE_BIG:
			ani.Play("bomb");
			_isMagnetPullable = false;
			break;
		case TYPE_BRIDGE:
			ani.Play("mat");
			_isMagnetPullable = false;
			break;
		case TYPE_BIGSTAR:
			ani.Play("bigstar");
			_isMagnetPullable = false;
			break;
		}
		
		
		// Cleared so MoveAndUpdate tests pickup again on a reused object.
		isChecked = false;
		// Items and FLY_EVT end with 0; FLY_8 and COIN_8 both give 50.
		switch (_type)
		{
		case TYPE_COIN_1:
			_baseCoinScore = 1;
			break;
		case TYPE_COIN_2:
			_baseCoinScore = 2;
			break;
		case TYPE_COIN_3:
			_baseCoinScore = 3;
			break;
		case TYPE_COIN_4:
			_baseCoinScore = 4;
			break;
		case TYPE_COIN_5:
			_baseCoinScore = 5;
			break;
		case TYPE_COIN_6:
			_baseCoinScore = 6;
			break;
		case TYPE_COIN_7:
			_baseCoinScore = 7;
			break;
		case TYPE_COIN_8:
			_baseCoinScore = 50;
			break;
		case TYPE_COIN_BIG_1:
			SetBigCoinScore();
			break;
		case TYPE_COIN_BIG_2:
			SetBigCoinScore();
			break;
		case TYPE_COIN_FLY_1:
			_baseCoinScore = 10;
			break;
		case TYPE_COIN_FLY_2:
			_baseCoinScore = 20;
			break;
		case TYPE_COIN_FLY_3:
			_baseCoinScore = 30;
			break;
		case TYPE_COIN_FLY_4:
			_baseCoinScore = 40;
			break;
		case TYPE_COIN_FLY_5:
			_baseCoinScore = 50;
			break;
		case TYPE_COIN_FLY_6:
			_baseCoinScore = 60;
			break;
		case TYPE_COIN_FLY_7:
			_baseCoinScore = 100;
			break;
		case TYPE_COIN_FLY_8:
			_baseCoinScore = 50;
			break;
		case TYPE_COIN_FLY_EVT:
			_baseCoinScore = 0;
			break;
		}
	}

	
	//******************************************************************************************************************************
	//
	//		関数
	//
	//******************************************************************************************************************************
	
	
	
	/// <summary>
	/// 分裂するコインのタイプを指定（羽のアニメーションは初期化の段階で設定済み） 
	/// </summary>
	/// <param name="type_p">Type_p.</param>
	public void SetFlyCoin(int type_p)
	{
		// Pushes the coin 150 to 249 units to the right, since Range(0, 100) returns 0 to 99.
		// Needs _flyCoin already made by Init with a winged type. For COIN_5 to COIN_8 only the
		// animation and score change and _type keeps its Init value, so ItemGetting takes the
		// winged path; COIN_8 gets 70 here, unlike its 50 in Init.
		_startDistance += 150 + UnityEngine.Random.Range(0, 100);
		ani.gameObject.transform.localScale = scale1_4;
		
		if (type_p == TYPE_COIN_5)
		{
			ani.Play("coin5");
			_baseCoinScore = 50;
			_flyCoin.Scale(1f);
		}
		else if (type_p == TYPE_COIN_6)
		{
			ani.Play("coin6");
			_baseCoinScore = 60;
			_flyCoin.Scale(1f);
		}
		else if (type_p == TYPE_COIN_7)
		{
			ani.Play("coin7");
			_baseCoinScore = 100;
			_flyCoin.Scale(1f);
		}
		else if (type_p == TYPE_COIN_8)
		{
			ani.Play("coin8");
			_flyCoin.Scale(0.75f);
			_baseCoinScore = 70;
		}
		else if (type_p == TYPE_COIN_FLY_EVT)
		{
			// Wings off, no speed and target equal to start: the first MoveAndUpdate drives dx
			// below 0, so the coin hovers around its start height at once.
			_type = TYPE_COIN_FLY_EVT;
			
			_flyCoin.gameObject.SetActive(false);
			
			ani.Play("coin_big_3");
			_flyCoin.Scale(1f);
			_baseCoinScore = 0;
			
			status = "fly_start";
			dx = 0;
			dy = 0;
			y = _startY;
			z = 399;
			_targetY = _startY;
			_targetDY = _targetY - y;
			
			_isMagnetPullable = false;
		}
	}
	
	/// <summary>
	/// Fixed 50 shared by both big coin types and the big star transform.
	/// </summary>
	public void SetBigCoinScore()
	{
		_baseCoinScore = 50;
	}
	
	
	/// <summary>
	/// このアイテムを見えなくする。隠しアイテムから呼ばれる
	/// </summary>
	public void SetHide()
	{
		// The object stays in play and can still be picked up; only its look is blanked.
		ani.Play("empty");
		_isHide = true;	
	}

	/// <summary>
	/// コインの連続取りで押されて行ったスタート位置（星アイテムで拡張実行される）;
	/// </summary>
	/// <param name="startX">Start x.</param>
	/// <param name="startY">Start y.</param>
	public void SetGroupPos(float startX, float startY)
	{
		// Only coins keep a group position; other types get 0, 0.
		if (IsCoin())
		{
			_groupStartX = startX;
			_groupStartY = startY;
		}
		else
		{
			_groupStartX = 0;
			_groupStartY = 0;
		}
	}

	//******************************************************************************************************************************
	//
	//		毎フレーム
	//
	//******************************************************************************************************************************
	
	/// <summary>
	/// 移動更新処理
	/// </summary>
	/// <param name="nowDistance_p">Now distance_p.</param>
	public void MoveAndUpdate(float nowDistance_p)
	{
		// Runs before movement so a coin pulled back to its group position is placed in the same
		// frame.
		CheckBigStarTransform();
		
		switch (status)
		{
		case "fly_start":
			
			// During the entry flight the coin rides with the player plus an extra forward speed
			// dx that drops by 3000 per second, so from 2000 it ends after about 0.67 s. Y speed
			// is dy + _targetDY: with start y 300 and target 550, _targetDY is 250 and the first y
			// speed is 50.
			_startDistance += (main.player.speed + dx) * Time.deltaTime;
			x = _startX - (nowDistance_p - _startDistance);
			
			y += (dy + _targetDY) * Time.deltaTime;
			dx -= 3000 * Time.deltaTime;
			dy += 1200 * Time.deltaTime;

			// The start values are rebased to the current spot so the hover phase picks up with no
			// jump in x.
			if (dx < 0)
			{
				status = "fly_hovering";
				_startX = x;
				_startY = y;
				_startDistance = main.distance;
				_startTime = Time.time;
			}
			break;
		case "fly_hovering":
			
			// _startDistance grows at 0.6 of player speed, so the coin falls back slowly instead
			// of at full scroll speed.
			_startDistance += main.player.speed * 0.6f * Time.deltaTime;
			// Closes 85% of the gap to the target height each frame, so the rate depends on frame
			// rate.
			_startY += (_targetY - _startY) * 0.85f;
			
			x = _startX - (nowDistance_p - _startDistance);
			// Bob of 150 units around _startY whose MathDatas.Sin argument grows by 270 per
			// second, capped at 900.
			y = _startY + MathDatas.Sin((int)((Time.time - _startTime) * 270)) * 150;
			if (y > 900)
			{
				y = 900;
			}
			break;
		default:
			
			// 磁石アイテム発動中の場合（外部から磁石判定して強制的にこのモードに入れられる）
			if (_isMagnet)
			{
				// dx grows by 100 per second toward the player and is added to _startX whole each
				// frame, so the pull speeds up over time.
				if (this.x < main.player.x)
				{
					dx += 100 * Time.deltaTime;
					
				}
				else
				{
					dx -= 100 * Time.deltaTime;
				}
				// Snaps onto the player's x once one step would cross the remaining gap.
				if (Mathf.Abs(dx) > Mathf.Abs(main.player.x - this.x))
				{
					this.x = main.player.x;
				}
				else
				{
					_startX += dx;
					this.x = _startX - (nowDistance_p - _startDistance);
				}
				
			}
			else
			{
				x = _startX - (nowDistance_p - _startDistance);
			}
			break;
		}
		
		// The magnet roll happens once per coin, at the first frame past x 1000 while the magnet
		// is on and the entry flight is over. With magnetPercent 70, 70 of the 100 values of
		// Range(0, 100) pull the coin; setting "normal" ends any hover.
		if (main.itemStatusManager.isMagnetOn == true &&  x < _magnetGuidLine && _isMagnetChecked == false)
		{
			if (status != "fly_start")
			{
				if (_isMagnetPullable && UnityEngine.Random.Range(0, 100) < main.itemStatusManager.magnetPercent)
				{
					_isMagnet = true;
					_magnetStartY = y;
					dx = 0;
					status = "normal";
				}
				_isMagnetChecked = true;
			}
		}
		
		
		// While pulled and not yet picked up, y follows a curve from _magnetStartY toward the
		// player's y, driven by the fraction of the way from x 1000 to the player's x, passed to
		// MathDatas.Sin as 90 plus that fraction times 90, cut to int. Skipped while time is
		// paused.
		if (isChecked == false && _isMagnet == true && Time.timeScale > 0)
		{
			totalDX = _magnetGuidLine - main.player.x;
			dx_tmp = _magnetGuidLine - x;
			totalDY = main.player.y - _magnetStartY;
			dyRate = (1 - MathDatas.Sin(90 + (int)(dx_tmp / totalDX * 90))) * totalDY;
			y = _magnetStartY + dyRate;
		}
		
		if (x < -200)
		{
			// While the start booster runs, a pickup that leaves the screen is still collected.
			if (main.itemStatusManager.isStartBooster == true)
			{
				ItemGetting(null);
			}
			
			
			main.coinFieldManager.RemoveNowSearchingObject();
			
			
			// 取りそこなったらボーナス判定が完了されなくなる
			if (isGot == false && IsCoin() == true && _isHide == false)
			{
				// Missing a visible coin fails its group and clears the group's counts, so that
				// group can pay no bonus.
				main.coinGroupNums[itemGroup] --;
				main.coinGroupFails[itemGroup] = true;
				
				main.coinGroupGets[itemGroup] = 0;
				main.coinGroupGetScores[itemGroup] = 0;
			}
			
			if (_isHide == true)
			{
				GetHideCoinNum = 0;		// 取りそこねた場合はカウントしない
			}
			
		}
		else if (isChecked == false && status != "fly_start")
		{
			// っていうか最初はロリポの移動を先に判定する
			if (main.itemStatusManager.isStartBooster == true && x < main.player.x)
			{
				// Under the start booster a pickup is collected as soon as it passes the player's
				// x, with no hit test.
				isChecked = true;
				ItemGetting(null);
			}
			else if (x < 900)
			{
				// The player's body index is switched to 1 only for these hit tests and put back
				// to 0 after them.
				main.player.SetBodyIndex(1);	
				if (HitTestUseLastPosX(main.player) == true)
				{
					isChecked = true;
					
					ItemGetting(null);
				}
				else if (IsFlyCoin() == true && _type != TYPE_COIN_FLY_EVT)
				{
					// Only winged coins, not the event coin, can be taken by a ready pet, and that
					// pet's data is passed so its wing multiple applies.
					if (main.petLand.isReady == true && HitTestUseLastPosX(main.petLand) == true)
					{
						isChecked = true;
						ItemGetting(main.petLand.nowPetData);
					}
					if (main.petSky.isReady == true && HitTestUseLastPosX(main.petSky) == true)
					{
						isChecked = true;
						ItemGetting(main.petSky.nowPetData);
					}
				}
				main.player.SetBodyIndex(0);	
				
			}
		}
	}
	
	/// <summary>
	/// 取得イベント
	/// </summary>
    public void ItemGetting(PetData useingAbilityPet_p)
    {
		// Marked taken and hidden before scoring so later frames skip it.
		isGot = true;
		
		SetVisible(false);
        if (_flyCoin != null)
        {
            _flyCoin.gameObject.SetActive(false);
        }
		
		if (_isHide == true)
		{
			GetHideCoinNum ++;
		}
		else
		{
			// With the character's item ability, any item starts big star mode for that many
			// units, and the big star item for 7 more.
			if (IsItem() && PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeBigStarDuringUseItem > 0)
			{
				if (_type == TYPE_BIGSTAR)
				{
					main.itemStatusManager.StartBigStarItem(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeBigStarDuringUseItem + 7);
				}
				else
				{
					main.itemStatusManager.StartBigStarItem(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeBigStarDuringUseItem);
				}
			}
		
			switch (_type)
			{
			case TYPE_COIN_1:
				
				
				
				// Group bookkeeping runs first, so a finished group's bonus is added before this
				// coin's own score.
				SetCoinDefault();
				
				GameData.AddScore(_baseCoinScore);
				// The bonus is base times (multiple - 1): base 1 with multiple 3 adds 1 score and
				// 2 bonus. This case passes the unmultiplied score to both rune stone calls
				// whatever the multiple is.
				if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple > 1)
				{
					GameData.AddBonus(_baseCoinScore * (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple - 1));
				}
				GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
				GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
				
				GetFever(1f);	
				
				SoundManager.GetInstance().coin1.PlaySound(true);
				
				SetGetEffect();
				
				break;
			case TYPE_COIN_2:
				
				SetCoinDefault();

				GameData.AddScore(_baseCoinScore);
				if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple > 1)
				{
					GameData.AddBonus(_baseCoinScore * (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple - 1));
					// From this case on, the rune stone calls get base times the multiple when it
					// is above 1.
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB3");
				}
				else
				{
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
				}
				
				GetFever(1f);		
				
				SoundManager.GetInstance().coin2.PlaySound(true);
				
				SetGetEffect();
				break;
			case TYPE_COIN_3:
			
				SetCoinDefault();
				
				GameData.AddScore(_baseCoinScore);
				if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple > 1)
				{
					GameData.AddBonus(_baseCoinScore * (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple - 1));
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB3");
				}
				else
				{
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
				}
				
				GetFever(1f);		
				
				SoundManager.GetInstance().coin3.PlaySound(true);
				
				SetGetEffect();
				break;
			case TYPE_COIN_4:
			
				SetCoinDefault();
				
				GameData.AddScore(_baseCoinScore);
				if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple > 1)
				{
					GameData.AddBonus(_baseCoinScore * (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple - 1));
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB3");
				}
				else
				{
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
				}
				
				GetFever(1f);		
				
				SoundManager.GetInstance().coin4.PlaySound(true);
				
				SetGetEffect();
				break;
			case TYPE_COIN_5:
			
				SetCoinDefault();
				
				GameData.AddScore(_baseCoinScore);
				if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple > 1)
				{
					GameData.AddBonus(_baseCoinScore * (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple - 1));
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB3");
				}
				else
				{
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
				}
				
				GetFever(1f);		
				
				SoundManager.GetInstance().coin5.PlaySound(true);
				
				SetGetEffect();
				break;
			case TYPE_COIN_6:
				
				SetCoinDefault();
				
				GameData.AddScore(_baseCoinScore);
				if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple > 1)
				{
					GameData.AddBonus(_baseCoinScore * (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple - 1));
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB3");
				}
				else
				{
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
				}
				
				GetFever(1f);	
				
				// COIN_6, COIN_7 and COIN_8 play the coin5 sound.
				SoundManager.GetInstance().coin5.PlaySound(true);
				
				SetGetEffect();
				break;
			case TYPE_COIN_7:
			
				SetCoinDefault();
				
				GameData.AddScore(_baseCoinScore);
				if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple > 1)
				{
					GameData.AddBonus(_baseCoinScore * (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple - 1));
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB3");
				}
				else
				{
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
				}
				
				GetFever(1f);		
				
				SoundManager.GetInstance().coin5.PlaySound(true);

				SetGetEffect();
				break;
			case TYPE_COIN_8:
			
				SetCoinDefault();
				
				GameData.AddScore(_baseCoinScore);
				if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple > 1)
				{
					GameData.AddBonus(_baseCoinScore * (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple - 1));
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB3");
				}
				else
				{
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
				}
				
				GetFever(1f);		
				
				SoundManager.GetInstance().coin5.PlaySound(true);

				SetGetEffect();
				break;
			case TYPE_COIN_BIG_1:
				
				SetCoinDefault();
				
				GameData.AddScore(_baseCoinScore);
				if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple > 1)
				{
					GameData.AddBonus(_baseCoinScore * (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple - 1));
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB3");
				}
				else
				{
					// Both big coin cases pass only "RSTB3" here when there is no multiple.
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
				}
				
				GetFever(1f);	
				
				SoundManager.GetInstance().coin_big_1.PlaySound(true);
				
				SetGetEffect();
				
				break;
			case TYPE_COIN_BIG_2:
				
				SetCoinDefault();
				
				GameData.AddScore(_baseCoinScore);
				if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple > 1)
				{
					GameData.AddBonus(_baseCoinScore * (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple - 1));
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB1");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_starScoreMultiple, "RSTB3");
				}
				else
				{
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
				}
				
				GetFever(1f);		
				
				SoundManager.GetInstance().coin_big_1.PlaySound(true);
				
				SetGetEffect();
				
				break;
			case TYPE_COIN_FLY_AUTO:
			case TYPE_COIN_FLY_1:
			case TYPE_COIN_FLY_2:
			case TYPE_COIN_FLY_3:
			case TYPE_COIN_FLY_4:
			case TYPE_COIN_FLY_5:
			case TYPE_COIN_FLY_6:
			case TYPE_COIN_FLY_7:
			case TYPE_COIN_FLY_8:
				
				// Winged coins give no fever and do not touch group counts. With a pet the score
				// is base times the wing multiple cut to int: base 30 and multiple 2.5 add 60,
				// while the label shows "+30" and "*2.5".
				if (useingAbilityPet_p == null)
				{
					GameData.AddScore(_baseCoinScore);
					main.CreateFieldLabel("+" + _baseCoinScore, body_center_x, body_center_y);
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB2");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore, "RSTB3");
				}
				else
				{
					_tmpPetData = useingAbilityPet_p;
					GameData.AddScore(_baseCoinScore * (int)_tmpPetData.wingCoinMultiple);
					
					main.CreateFieldLabel("+" + _baseCoinScore, body_center_x, body_center_y, "*" + _tmpPetData.wingCoinMultiple);
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * (int)_tmpPetData.wingCoinMultiple, "RSTB2");
					GameData.AddScoreRuneStoneBonus(_baseCoinScore * (int)_tmpPetData.wingCoinMultiple, "RSTB3");
				}
				
				SoundManager.GetInstance().coin_fly.PlaySound();
				
				if (Options.staticPerformanceLevel == 3)
				{
					main.CreateFieldEffect("get_coin_wing", x, y + 175);	
				}
				
				
				GameData.number_WingStarBonus ++;
				
				AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_WINGNUM, 1);
				UIPopupAchievement.SetPlayerPrefsInt("MT06");
				break;
			case TYPE_COIN_FLY_EVT:
				
				SoundManager.GetInstance().coin_fly.PlaySound();
				
				// The event coin gives no score; it raises both event counters and refreshes the
				// event display.
				PlayerInfo.GetInstance().numTotalBigStarEvent ++;
				PlayerInfo.GetInstance().numGotBigStarEvent ++;
				
				UIManager.GetInstance().RefreshEventInGame();
				
				SetGetEffect();
				break;
			case TYPE_BOOSTER:
				
				
				// In the tutorial each item starts with fixed arguments instead of its normal
				// call.
				if (main.playStatus == 5)
				{
					main.itemStatusManager.StartBoosterItem(2f, false);
				}
				else
				{
					main.itemStatusManager.StartBoosterItem();
				}
				
				
				if (Options.staticPerformanceLevel == 3)
				{
					main.effGetItem.x = x;
					main.effGetItem.y = y;
					EffectManager.GetInstance().StartParticle(main.effGetItem.particle);	
				}
				
				
				AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_ITEM_BOOSTER, 1);
				UIPopupAchievement.SetPlayerPrefsInt("MT01A");
				
				CheckStraightItem();
				main.itemStatusManager.CheckFirstItemMission();
				
				break;
			case TYPE_MAGNET:
				
				if (main.playStatus == 5)
				{
					main.itemStatusManager.StartMagnetItem(3f, 100);
				}
				else
				{
					main.itemStatusManager.StartMagnetItem(PlayerInfo.GetInstance().magnetPercent);
				}
				
				
				if (Options.staticPerformanceLevel == 3)
				{
					main.effGetItem.x = x;
					main.effGetItem.y = y;
					EffectManager.GetInstance().StartParticle(main.effGetItem.particle);	
				}
				
				
				AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_ITEM_MAGNET, 1);
				UIPopupAchievement.SetPlayerPrefsInt("MT01C");
				
				CheckStraightItem();
				main.itemStatusManager.CheckFirstItemMission();
				
				break;
			case TYPE_BRIDGE:
				
				if (main.playStatus == 5)
				{
					main.itemStatusManager.StartBridgeItem(3f, false);
				}
				else
				{
					main.itemStatusManager.StartBridgeItem();
				}
				if (Options.staticPerformanceLevel == 3)
				{
					main.effGetItem.x = x;
					main.effGetItem.y = y;
					EffectManager.GetInstance().StartParticle(main.effGetItem.particle);	
				}
				
				AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_ITEM_BRIDGE, 1);
				UIPopupAchievement.SetPlayerPrefsInt("MT01B");
				
				CheckStraightItem();
				main.itemStatusManager.CheckFirstItemMission();
				
				break;
			case TYPE_BIG:
				
			
				if (main.playStatus == 5)
				{
					main.itemStatusManager.StartBombItem(3f, false);
				}
				else
				{
					main.itemStatusManager.StartBombItem();
				}
				if (Options.staticPerformanceLevel == 3)
				{
					main.effGetItem.x = x;
					main.effGetItem.y = y;
					EffectManager.GetInstance().StartParticle(main.effGetItem.particle);	
				}
				
				
				AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_ITEM_BIG, 1);
				UIPopupAchievement.SetPlayerPrefsInt("MT01D");
				
				CheckStraightItem();
				main.itemStatusManager.CheckFirstItemMission();
				
				break;
			case TYPE_BIGSTAR:
				
				
				main.itemStatusManager.StartBigStarItem();
				SoundManager.GetInstance().bigStar.PlaySound();
				if (Options.staticPerformanceLevel == 3)
				{
					main.effGetItem.x = x;
					main.effGetItem.y = y;
					EffectManager.GetInstance().StartParticle(main.effGetItem.particle);	
				}
				
				// Reports the same mission type and key as the bomb item.
				AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_ITEM_BIG, 1);
				UIPopupAchievement.SetPlayerPrefsInt("MT01D");
				
				CheckStraightItem();
				main.itemStatusManager.CheckFirstItemMission();
				break;
			}
		}
		// Takes the object out of the field manager's search, as the off-screen path also does.
		main.coinFieldManager.RemoveNowSearchingObject();

    }

    void CheckStraightItem()
    {
        // Counts a run of the same item type on the player: magnet, magnet, bomb gives 1, 2, 1.
        // The big star has no combo mission but still sets lastGotItemType, which ends any run.
        if (main.player.lastGotItemType == _type)
        {
            main.player.lastGotItemNum++;
        }
        else
        {
            main.player.lastGotItemNum = 1;
        }
        switch (_type)
        {
            case TYPE_BIG:
                AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_MAX_ITEMCOMBO_BIG, main.player.lastGotItemNum, true);
                break;
            case TYPE_BOOSTER:
                AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_MAX_ITEMCOMBO_BOOSTER, main.player.lastGotItemNum, true);
                break;
			case TYPE_MAGNET:
                AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_MAX_ITEMCOMBO_MAGNET, main.player.lastGotItemNum, true);
                break;
			case TYPE_BRIDGE:
                AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_MAX_ITEMCOMBO_BRIDGE, main.player.lastGotItemNum, true);
                break;
        }
        main.player.lastGotItemType = _type;
    }
	
	private void SetGetEffect()
	{
		// At performance level 1 or lower, at most one pickup effect per 0.2 s is made across all
		// coins; higher levels always make one.
		if (PerformanceManager.performanceLevel > 1 || lowModeLastEffectTime < Time.time)
		{
			lowModeLastEffectTime = Time.time + Coin.BONUS_FEVER;
			
			if (_type == TYPE_COIN_FLY_EVT)
			{
				main.CreateFieldEffect("get",  x + 10, y + 190, 501);
			}
			else if (GameData.IsMultipleScore_Fever() == true && _isFeverCoin == true)
			{
				main.CreateFieldEffect("get_fever",  x + 10, y + 190, 501);
			}
			else if (GameData.IsMultipleScore_StartDash() == true)
			{
				main.CreateFieldEffect("get_fever",  x + 10, y + 190, 501);
			}
			else if (GameData.IsMultipleScore_Dash() == true)
			{
				main.CreateFieldEffect("get_fever",  x + 10, y + 190, 501);
			}
			else if (GameData.IsMultipleScore_UsingItem() == true)
			{
				main.CreateFieldEffect("get_fever",  x + 10, y + 190, 501);
			}
			else if (GameData.IsMultipleScore_DuringBomb() == true)
			{
				main.CreateFieldEffect("get_fever",  x + 10, y + 190, 501);
			}
			else
			{
				main.CreateFieldEffect("get",  x + 10, y + 190, 501);
			}
		}
	}
	
	private void SetCoinDefault()
	{
		// Hidden coins are left out of group counts.
		if (_isHide == false)
		{
			main.coinGroupNums[itemGroup] --;
			
			main.coinGroupGets[itemGroup] ++;
			main.coinGroupGetScores[itemGroup] += _baseCoinScore;
			
			// The bonus pays only when the remaining count reaches exactly 0 with no miss; a count
			// below 0 is held at 0.
			if (main.coinGroupFails[itemGroup] == false && main.coinGroupNums[itemGroup] == 0)
			{
				GetBonus();
			}
			else if (main.coinGroupNums[itemGroup] < 0)
			{
				main.coinGroupNums[itemGroup] = 0;
			}
		}
	}
	
	public void GetBonus()
	{
		GameData.number_StarComboBonus ++;
		
		SoundManager.GetInstance().coin_bonus.PlaySound();
		
		basePoint = 1;
		switch (_type)
		{
		case TYPE_COIN_2:
			basePoint = 2;
			break;
		case TYPE_COIN_3:
			basePoint = 3;
			break;
		case TYPE_COIN_4:
			basePoint = 4;
			break;
		case TYPE_COIN_5:
			basePoint = 5;
			break;
		default:
			basePoint = 1;
			break;
		}
		
		// Both values are at least 1. Five coins of type 3 give score 15, so bonus 6, and fever
		// (int)(5 * 0.2) = 1; three coins give fever (int)0.6 = 0, raised to 1.
		tmpBonus = (int)(main.coinGroupGetScores[itemGroup] * BONUS_COIN);
		if (tmpBonus <= 0)
		{
			tmpBonus = 1;	
		}
		
		tmpFever = (int)(main.coinGroupGets[itemGroup] * BONUS_FEVER);
		if (tmpFever <= 0)
		{
			tmpFever = 1;	
		}
		
		 _tmpFloat = PlayerInfo.GetInstance().GetBonusStarComboScale();
		// The ability factor is cut to int after taking 1: scale 2 doubles the bonus, while scale
		// 1.5 adds nothing yet the label still shows "*1.5".
		tmpAbilityBonus = tmpBonus * (int)(_tmpFloat - 1);
		
		// Cleared before scoring so the group's counts start fresh.
		main.coinGroupGets[itemGroup] = 0;
		main.coinGroupGetScores[itemGroup] = 0;
		
		GameData.AddScore(tmpBonus);
		GameData.AddBonus(tmpAbilityBonus);
		
		if (_tmpFloat > 1)
		{
			UIManager.GetInstance().lblBonus.text = "+" + tmpBonus;
			UIManager.GetInstance().lblBonusMultiple.text = "*" + _tmpFloat;
			UIManager.GetInstance().RefreshBonusPosition();
		}
		else
		{
			UIManager.GetInstance().lblBonus.text = "+" + tmpBonus;
			UIManager.GetInstance().lblBonusMultiple.text = "";
		}
		
		
		// Stop then Play restarts the bonus animation if it is still running.
		UIManager.GetInstance().bonus.GetComponent<Animation>().Stop();
		UIManager.GetInstance().bonus.GetComponent<Animation>().Play();
		
		// Uses this coin's own fever flag, so a group finished by a coin spawned during fever adds
		// no fever.
		GetFever(tmpFever);
		
		
		AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_STARBONUSNUM, 1);
		UIPopupAchievement.SetPlayerPrefsInt("MT05");
		
		// Counts toward the magnet missions only when the coin that finishes the group was pulled.
		if (_isMagnet == true)
		{
			AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_STARBONUS_MAGNET, 1);
			UIPopupAchievement.SetPlayerPrefsInt("MT23");
		}
	}
	
	public bool IsCoin()
	{
		// Any code up to 8 counts, plus the two big codes.
		return (_type <= TYPE_COIN_8 || _type == TYPE_COIN_BIG_1 || _type == TYPE_COIN_BIG_2);
	}
	
	public bool IsCoin_Small()
	{
		return (_type <= TYPE_COIN_8);
	}
	
	public bool IsCoin_Big()
	{
		return (_type == TYPE_COIN_BIG_1 || _type == TYPE_COIN_BIG_2);
	}
	
	public bool IsFlyCoin()
	{
		// Inclusive range 30 to 40, so the event coin counts as winged.
		return (_type >= TYPE_COIN_FLY_AUTO && _type <= TYPE_COIN_FLY_EVT);
	}
	
	public bool IsItem()
	{
		// Inclusive range 11 to 16.
		return (_type >= TYPE_ITEM_RANDOM && _type <= TYPE_BIGSTAR);
	}
	
	private void GetFever(float p_p)
	{
		// p_p is added to main.fever and the gauge redrawn only for coins spawned outside fever.
		if (_isFeverCoin == false)
		{
			main.fever += p_p;
			UIManager.GetInstance().UpdateFeverGauge();
		}
	}
	
	/// <summary>
	/// スターの大回転走行時はすべてをスター化する
	/// </summary>
	private void CheckBigStarTransform()
	{
		// Runs every frame while big star mode is on. The coin with index 0 turns into BIG_1 and
		// stops being small, so it changes only once; every other small coin keeps being sent back
		// to its group position with the blank look and a score of 0.
		if (IsCoin_Small() == true && main.itemStatusManager.isBigStarOn == true)
		{
			_startX = _groupStartX;
			_startY = _groupStartY;
			
			if (bigStarIndex == 0)
			{
				ani.Play("coin_big_1");
				_type = TYPE_COIN_BIG_1;
				
				SetBigCoinScore();
			}
			else
			{
				ani.Play("empty");
				_baseCoinScore = 0;
			}
		}
	}
	
	
	static Dictionary<string, int> dz;
}
