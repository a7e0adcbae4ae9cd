/*
 * Moves a fireball across the field and resolves its contact with the player each frame. Init
 * places it and picks particle or sprite visuals; MoveAndUpdate, driven by the caller with the
 * current run distance, scrolls it and decides whether it is destroyed, absorbed or kills the
 * player. Die awards score, coins and mission progress and removes it through the fireball field
 * manager. isCompleteProcess brackets each MoveAndUpdate so an update that did not finish is
 * reported on the next call.
 */
using UnityEngine;

public class Fireball : FieldObject {
	private float _startX;
	private float _startDistance;
	private Xint _monsterScore = 50;
	
	public bool isChecked;
	public bool isPressable;
	public bool isAlarmed;
	
	public ParticleSystem[] fireballs;
	public ParticleSystem[] iceballs;
	
	private Xbool2 isCompleteProcess = new Xbool2(true);
	
	public void Init (float startX_p, float startDistance_p) {
		z = 250;
		_startX = startX_p;
		_startDistance = startDistance_p;
		isChecked = false;
		isAlarmed = false;
		// dx is negative, so _startDistance shrinks by 500 per second in MoveAndUpdate and the
		// fireball closes on the player faster than the scenery scrolls.
		dx = -500;
		SoundManager.GetInstance().fireball.PlaySound();
		// At performance level 3 the particle systems replace the sprite; otherwise the particles
		// are stopped and the sprite animation plays.
		if(Options.staticPerformanceLevel == 3) {
			ani.gameObject.SetActive(false);
			for ( int i = 0; i < fireballs.Length; i++ ) {
				fireballs[i].Play();
			}
		}else {
			for ( int i = 0; i < fireballs.Length; i++ ) {
				fireballs[i].Stop();
			}
			ani.gameObject.SetActive(true);
			ani.Play("fireball");
		}
	}

	/// <summary>
	/// Static, so the lock is shared by every fireball: at performance level 1 at most one damage
	/// effect and explosion sound play per 0.5 seconds.
	/// </summary>
	private static float popEffectLockTime = 0;
	public void MoveAndUpdate (float nowDistance_p) {
		if(isCompleteProcess == false) {
			PerformanceManager.GetInstance().SetCheater();
		}
		isCompleteProcess.Set(false);
		// Example: startX 1800 and startDistance 1000 at spawn; one second later with nowDistance
		// 1600, startDistance is 500 and x = 1800 - 1100 = 700.
		_startDistance += dx * Time.deltaTime;
		lastX = x;
		x = _startX - (nowDistance_p - _startDistance);
		if (isAlarmed == false && x < 1600) {
			isAlarmed = true;
		}
		if (x < -300) {
			main.fireballFieldManager.RemoveNowSearchingObject();
		} else if (isChecked == false) {
			// While boosting, the fireball is popped as soon as the player passes it, with the pop
			// effect carried along at the player's speed.
			if (main.itemStatusManager.isStartBooster || main.player.isDash) {
				if (x < main.player.x) {
					isChecked = true;
					Effect eff = main.CreateFieldEffect("pop", x + 20, y - 90);
					eff.dx = main.player.speed;
					Die();
					// Skips the contact checks but still reaches the completion mark.
					goto checkComplete;
				}
			}
			
			if (main.player.isBig) {
				main.player.SetBodyIndex(1);
			}
			
			if (Player.GameType != 0 && Player.AttackDistance > 0) {
				if (AttackHitTest(main.player)) {
					Die();
				}
			}
			
			if (isChecked) {
				// Already destroyed by the attack range check above.
			} else if (main.isAllKilling) {
				Die();
			} else {
				if (false == (main.itemStatusManager.isGhostOn == true && main.itemStatusManager.isBombOn == false)
					&& false == main.player.isLastBoosting) {
					// Axis-aligned box overlap with y growing upward, so each top must exceed the
					// other box's bottom.
					if (body_left < main.player.body_right && main.player.body_left < body_right && main.player.body_top > body_bottom && body_top > main.player.body_bottom) {
						if (main.player.CanDie()) {
							if (main.player.isDashAttack == true || main.player.isRollingAttack == true) {
								Die();
							} else {
								// A successful StartBreath absorbs the hit and leaves the fireball
								// alive and unchecked, so it is tested again next frame.
								if(main.player.StartBreath()) {
									// do nothing...
								}else{
									if(PlayerInfo.GetInstance().isDestroyFireball == true) {
										Die();
									}else{
										if(main.itemStatusManager.isShieldOn == true) {
											main.itemStatusManager.StopShield();
											main.player.Press();
											Die();
										}else {
											if(main.player.isDied == false) {
												PlayerInfo.GetInstance().WriteLog("DIE_FIREBALL", GameData.GetDistance());
											}
											Die();
											GameData.number_TryPlayerDie++;
											main.player.Die();
											main.player.isFireballDie.Set(true);
										}
									}
								}
							}
						} else {
							Die();
						}
					}
				}
			}
			
			// Resets the body index raised above for a big player, so later hit tests use the
			// normal body.
			main.player.SetBodyIndex(0);
		}
		checkComplete:;
		isCompleteProcess.Set(true);
	}
	
	private void Die () {
		isChecked = true;
		if (popEffectLockTime < Time.time) {
			main.CreateFieldEffect("damage", x - 70, y + 20);
			SoundManager.GetInstance().explosion.PlaySound(true);
			if (Options.staticPerformanceLevel == 1) {
				popEffectLockTime = Time.time + 0.5f;
			}
		}
		GameData.AddScore((int)_monsterScore);
		GameData.AddScoreRuneStoneBonus((int)_monsterScore, "RSTA3");
		
		float scale_t = PlayerInfo.GetInstance().GetBonusMonsterScoreScale();
		if(scale_t > 1) {
			// The multiplier is truncated before scaling: a scale of 2.5 adds (int)1.5 * 50 = 50
			// bonus points.
			GameData.AddBonus((int)(scale_t - 1) * (int)_monsterScore);
			main.CreateFieldLabel("+" + _monsterScore, body_center_x, body_center_y, "*" + scale_t);
		}else {
			main.CreateFieldLabel("+" + _monsterScore, body_center_x, body_center_y);
		}
		if(PlayerInfo.GetInstance().isDestroyFireball == true) {
			main.CreateFieldWingCoin(x, y, 5);
		}
		main.fireballFieldManager.RemoveNowSearchingObject();
		
		if (main.player.isDash == true) {
			AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_ITEMCRASH_HURDLE_BOOSTER, 1);
		}else if (main.player.isBig == true) {
			AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_ITEMCRASH_HURDLE_BIG, 1);
		}
		AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_FIREBALLNUM, 1);
		UIPopupAchievement.SetPlayerPrefsInt("MT11A");
		
		if(main.GetStageNum() == 2) {
			AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_FIREBALLNUM_VOLCANOMAP, 1);
		}
	}
}
