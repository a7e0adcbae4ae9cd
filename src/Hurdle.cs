/*
 * Drives one obstacle on the field, a monster, tornado, spring or icevolt, chosen by the type
 * string given to Init. Each frame the caller passes the run distance and the owning
 * FieldObjectManager to MoveAndUpdate, which scrolls the hurdle and resolves one player contact
 * into a spring jump, a press from above or below, an attack kill, a shield or breath save, or the
 * player's death. Press, PressUpper and Attack all end in Die, which plays effects and credits
 * score, coins, rune-stone bonuses and missions. isCompleteProcess brackets each update so an
 * unfinished one is reported next call.
 */
using UnityEngine;

public class Hurdle : FieldObject {
	private float _startX;
	private float _startDistance;
	private Xint _monsterScore = 50;
	private bool _isEvented;
	
	public bool isTornado;
	public bool isSpring;
	public bool isChecked;
	public bool isPressable;
	public bool isUpperPressable;
	public bool isDie;
	private string type2_1;
	private string type2_2;
	
	public Animation[] animations;
	
	private float playerLastY;
	
	private string monsterType;
	
	private Xbool2 isCompleteProcess = new Xbool2(true);
	
	public bool DieIsMove;
	public float UpMoveSpeed;
	int MoveUpDown;
	public float RandX;
	
	/// <summary>
	/// Static, so shared by every hurdle: at performance level 1 the pop effect and press sound
	/// play at most once per 0.5 seconds.
	/// </summary>
	private static float popEffectLockTime = 0;
	
	/// <summary>
	/// Only the flying copy made by Attack has DieIsMove set; it climbs faster each frame, drifting
	/// sideways RandX times its rise.
	/// </summary>
	private void Update()
	{
		if(DieIsMove == true)
		{
			UpMoveSpeed += Time.deltaTime * 200;
			this.transform.localPosition += new Vector3(UpMoveSpeed*RandX, UpMoveSpeed, 0);
		}
	}
	
	/// <summary>
	/// Resets all per-use state and restores the default score of 50, so InitScore must come after
	/// Init to change the score.
	/// </summary>
	public void Init (float startX_p, float startDistance_p, string type_p) {
        _monsterScore = 50;
		dx = 0;
		z = 700;
		_startX = startX_p;
		_startDistance = startDistance_p;
		isChecked = false;
		_isEvented = false;
		type = type_p;
		// type_p needs at least six characters or Substring throws. type2_1 holds its first six,
		// checked for golden; type2_2 its last, where 2 makes a monster pressable from below and 1
		// skips the RSTA1 bonus.
		type2_1 = type_p.Substring(0, 6);
		type2_2 = type_p.Substring(type_p.Length - 1, 1);
		isDie = false;
		isSpring = false;
		isTornado = false;
		ani.Play(type);
		
		DieIsMove = false;
		UpMoveSpeed = 0.0f;
		
		switch (type) {
		case "tornado":
			isTornado = true;
			isPressable = false;
			isUpperPressable = false;
			ani.Play("tornado0");
			monsterType = string.Empty;
			if (particle != null) {
				EffectManager.GetInstance().StopParticle(particle);
			}
			break;
		case "spring":
			isSpring = true;
			isPressable = false;
			isUpperPressable = false;
			ani.Play("spring0_0");
			ani.StopAndResetFrame();
			monsterType = string.Empty;
			break;
		case "icevolt":
			isPressable = false;
			isUpperPressable = false;
			
			ani.Play("icevolt");
			ani.StopAndResetFrame();
			
			monsterType = string.Empty;
			break;
		default:
			isPressable = true;
			if (type2_2 == "2") {
				isUpperPressable = true;
			}else {
				isUpperPressable = false;
			}
			
			if(Options.staticPerformanceLevel == 3) {
				for ( int i = 0; i < animations.Length; i++ ) {
					animations[i].Play();
				}
			}else {
				for ( int i = 0; i < animations.Length; i++ ) {
					animations[i].Stop();
				}
			}
			
			// For monsters the last character is also the kind counted in Die: 0 is a small
			// monster, 1 a big one.
			monsterType = type.Substring((type.Length - 1), 1);
			break;
		}
	}
	
	public void InitScore(int score_p){
		_monsterScore = score_p;
	}
	
	/// <summary>
	/// Gives the tornado dx -300, which MoveAndUpdate applies only to tornadoes.
	/// </summary>
	public void SetTornadoMoving () {
		ani.Play("empty");
		EffectManager.GetInstance().StartParticle(particle);
		dx = -300;
	}
	
	public void MoveAndUpdate (float nowDistance_p, FieldObjectManager fieldObjectManager) {
		if(isCompleteProcess == false) {
			PerformanceManager.GetInstance().SetCheater();
		}
		isCompleteProcess.Set(false);
		
		if(type == "tornado" && dx != 0) {
			_startDistance += dx * Time.deltaTime;
		}
		x = _startX - (nowDistance_p - _startDistance);
		if (x < -200) {
			fieldObjectManager.RemoveNowSearchingObject();
		} else if (isChecked == false && main.player.isDied == false && isDie == false) {
			// Boosting pops any hurdle the player has passed, including springs, whose Die returns
			// without awarding anything.
			if (main.itemStatusManager.isStartBooster || main.player.isDash) {
				if (x < main.player.x) {
					isChecked = true;
					Effect eff = main.CreateFieldEffect("pop", x + 20, y - 90);
					eff.dx = main.player.speed;
					Die();
					goto checkComplete;
				}
			}
			
			if(main.isAllKilling) {
				Die();
				goto checkComplete;
			}
			
			if (main.player.isBig) {
				main.player.SetBodyIndex(1);
			}
			
			// In attack mode a pressable hurdle inside the player's attack range is knocked away
			// before the body contact test.
			if (Player.GameType != 0 && isPressable && Player.AttackDistance > 0) {
				if (AttackHitTest(main.player)) {
					Attack();
				}
			}
			
			// isChecked is set before the reaction, so each hurdle resolves at most one contact; one
			// the attack has just killed has none.
			if (isDie == false && HitTest(main.player) && main.player.isLastBoosting == false) {
				isChecked = true;
				if (isSpring) {
					ani.Play("spring0_1");
					main.player.y = y - 186;
					main.player.SpringJump();
					SoundManager.GetInstance().spring.PlaySound();
				} else if (!main.player.CanDie()) {
					Die();
				} else if(isTornado && main.itemStatusManager.isGhostOn == false){
					main.player.TornadoDieStart();
				} else if ((Player.AttackDistance > 0 && main.player.isDash == true || main.player.isLastBoosting == true) ||
							isPressable && (body_top < main.player.body_center_y || body_top < playerLastY)) {
								// In game type 0 only a falling or level player presses; a rising
								// player gets no reaction, and with isChecked already set the
								// hurdle is not tested again.
								if (main.player.dy <= 0 && Player.GameType == 0) {
									Press();
								} else if (Player.GameType == 1) {
									if(main.player.StartBreath()) {
										// do nothing...
									}else{
										if(main.itemStatusManager.isShieldOn == true) {
											main.itemStatusManager.StopShield();
											Press();
										}else {
											if(main.player.isDied == false) {
												if(isPressable) {
													PlayerInfo.GetInstance().WriteLog("DIE_MONSTER", GameData.GetDistance());
												}else {
													PlayerInfo.GetInstance().WriteLog("DIE_ICEVOLT", GameData.GetDistance());
												}
											}
											GameData.number_TryPlayerDie++;
											main.player.Die();
										}
									}
								}
				} else {
					// Mirror of the press from above: an upper-pressable monster whose bottom is
					// above the player's centre is pressed from below while the player rises.
					if (isUpperPressable && isPressable && (body_bottom > main.player.body_center_y || body_bottom > playerLastY)) {
						if (main.player.dy >= 0 && Player.GameType == 0) {
							PressUpper();
						} else if(Player.GameType == 1) {
							if(main.player.StartBreath()) {
								// do nothing...
							}else{
								if(main.itemStatusManager.isShieldOn == true) {
									main.itemStatusManager.StopShield();
									Press();
								}else {
									if(main.player.isDied == false) {
										if(isPressable) {
											PlayerInfo.GetInstance().WriteLog("DIE_MONSTER", GameData.GetDistance());
										}else {
											PlayerInfo.GetInstance().WriteLog("DIE_ICEVOLT", GameData.GetDistance());
										}
									}
									GameData.number_TryPlayerDie++;
									main.player.Die();
								}
							}
						}
					} else if(main.player.isDashAttack == true && main.player.isBig == false && isPressable) {
						Press();
					} else {
						// Ghost mode without the bomb lets the player pass through untouched.
						if (main.itemStatusManager.isGhostOn && main.itemStatusManager.isBombOn == false) {
								// do nothing...
						} else {
							if(main.player.StartBreath()) {
								// do nothing...
							}else{
								if(main.itemStatusManager.isShieldOn == true) {
									main.itemStatusManager.StopShield();
									Press();
								}else {
									if(main.player.isDied == false) {
										if(isPressable) {
											PlayerInfo.GetInstance().WriteLog("DIE_MONSTER", GameData.GetDistance());
										}else {
											PlayerInfo.GetInstance().WriteLog("DIE_ICEVOLT", GameData.GetDistance());
										}
									}
									GameData.number_TryPlayerDie++;
									main.player.Die();
								}
							}
							
						}
					}
				}
			}
			
			main.player.SetBodyIndex(0);
		}
		
		checkComplete:;
		
		// An icevolt starts its animation once, when it first comes within x 800 while alive.
		if (type == "icevolt" && _isEvented == false && x < 800 && isDie == false) {
			_isEvented = true;
			ani.Play(0.3f);
			if (Options.staticPerformanceLevel == 3) {
				EffectManager.GetInstance().StartParticle(particle);
			}
		}
		// Stored after all checks so the next frame compares against where the player was.
		playerLastY = main.player.body_center_y;
		
		isCompleteProcess.Set(true);
	}
	
	public void Attack () {
		// Spawns a copy that plays the knock-away flight in its own Update and is destroyed after
		// one second, then kills this hurdle.
		GameObject tmp = (GameObject)Object.Instantiate(gameObject, new Vector3(x, y, z), transform.rotation);
		tmp.transform.parent = main.gameObject.transform;
		tmp.transform.localPosition = new Vector3(x, y, z);
		tmp.transform.localScale = gameObject.transform.localScale;
		Hurdle hrd = tmp.GetComponent<Hurdle>();
		hrd.ani = this.ani;
		hrd.RandX = Random.Range(1.3f, 2.5f);
		hrd.DieIsMove = true;
		Destroy(tmp, 1.0f);
		
		Die();
	}
	
	public void Press () {
		if (main.player.isDash == false) {
			// Adds the player's centre-to-bottom gap to the hurdle's top plus one: top 200, centre
			// 260 and bottom 220 give player y 241.
			main.player.y = body_top + (main.player.body_center_y - main.player.body_bottom) + 1;
			main.player.Press();
		}
		Die();
	}
	public void PressUpper () {
		if (main.player.isDash == false) {
			main.player.y = body_bottom + (main.player.body_center_y - main.player.body_top) - 1;
			main.player.PressUpper();
		}
		Die();
	}
	public void Die () {
		
		// The map-3 kill count runs before the spring check, so springs are excluded explicitly
		// here.
		int MapSelect = PlayerPrefs.GetInt("mapSelect");
		if (MapSelect == 3 && isSpring == false)
        {
            ActivityMonsterKill.AddMonsterKillInMap3(1);
        }
		
		if (isSpring) {
			return;
		}
		isDie = true;
		ani.Play("normal0_damage");
		if (particle != null && particle.isPlaying) {
			EffectManager.GetInstance().StopParticle(particle);
		}
		
		if (popEffectLockTime < Time.time) {
			main.CreateFieldEffect("pop", x + 20, y - 90);
			bool isUseSoundDelay_t;
			if(Options.staticPerformanceLevel < 3 ){
				isUseSoundDelay_t = true;
			}else {
				isUseSoundDelay_t = false;
			}
			if (main.player.isBig == true) {
				SoundManager.GetInstance().pressBig.PlaySound(isUseSoundDelay_t);
			} else if (type2_2 == "2") {
				SoundManager.GetInstance().pressFly.PlaySound(isUseSoundDelay_t);
			} else {
				SoundManager.GetInstance().press.PlaySound(isUseSoundDelay_t);
			}
			if (Options.staticPerformanceLevel == 1) {
				popEffectLockTime = Time.time + 0.5f;
			}
		}
		// Every hurdle but a tornado drops wing coins beside the player; a golden type passes 7 to
		// CreateFieldWingCoin.
		if (isTornado == false) {
			if (type2_1 == "golden") {
				main.CreateFieldWingCoin(main.player.body_right + 20, body_center_y, 7);
			} else {
				main.CreateFieldWingCoin(main.player.body_right + 20, body_center_y);
			}
		}
		// Monsters and tornadoes score; icevolts fall to the else branch and only advance hurdle
		// missions.
		if (isPressable || isTornado) {
			GameData.AddScore((int)_monsterScore);
			if (type2_2 != "1") {
				GameData.AddScoreRuneStoneBonus((int)_monsterScore, "RSTA1");
			}
			GameData.AddScoreRuneStoneBonus((int)_monsterScore, "RSTA2");
			GameData.AddScoreRuneStoneBonus((int)_monsterScore, "RSTA3");

			float scale_t = PlayerInfo.GetInstance().GetBonusMonsterScoreScale();
			if(scale_t > 1) {
				// Truncated multiplier minus one times the score: a scale of 2.5 with score 50
				// adds 1 * 50 = 50, also credited to the rune-stone bonuses.
				GameData.AddBonus((int)(scale_t - 1) * (int)_monsterScore);
				main.CreateFieldLabel("+" + _monsterScore, body_center_x, body_center_y, "*" + scale_t);
				if (type2_2 != "1") {
					GameData.AddScoreRuneStoneBonus((int)(scale_t - 1) * (int)_monsterScore, "RSTA1");
				}
				GameData.AddScoreRuneStoneBonus((int)(scale_t - 1) * (int)_monsterScore, "RSTA2");
				GameData.AddScoreRuneStoneBonus((int)(scale_t - 1) * (int)_monsterScore, "RSTA3");
			}else {
				main.CreateFieldLabel("+" + _monsterScore, body_center_x, body_center_y);
			}
			
			GameData.number_KilledMonster++;
			if (monsterType == "0") {
				AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_SMALLMONSTERNUM, 1);
				UIPopupAchievement.SetPlayerPrefsInt("MT09");
			} else if (monsterType == "1") {
				AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_BIGMONSTERNUM, 1);
				UIPopupAchievement.SetPlayerPrefsInt("MT10");
			}
			if (main.player.isDash == true) {
				AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_ITEMCRASH_MONSTER_BOOSTER, 1);
			}else if (main.player.isBig == true) {
				AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_ITEMCRASH_MONSTER_BIG, 1);
			}
			if(main.GetStageNum() == 0) {
				AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_MONSTERNUM_FORESTMAP, 1);
			}
		} else {
			if (main.player.isDash == true) {
				AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_ITEMCRASH_HURDLE_BOOSTER, 1);
			}else if (main.player.isBig == true) {
				AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_ITEMCRASH_HURDLE_BIG, 1);
			}
			AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_ICEVOLTNUM, 1);
			UIPopupAchievement.SetPlayerPrefsInt("MT11B");
		}
	}
}
