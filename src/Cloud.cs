/*
 * Implements an obstacle cloud whose x is recomputed from the run distance on each MoveAndUpdate
 * call, which also resolves contact with the player. A player who is boosting or dashing and is
 * past the cloud's x pops it. Otherwise, an overlap with the player's body box can destroy the
 * cloud, spend the shield or kill the player, depending on the player's attack, breath and shield
 * state. Die awards score, spawns effects and a coin, asks the cloud field manager to remove the
 * cloud and advances missions.
 */
using UnityEngine;

public class Cloud : FieldObject
{

    float _startX = 0.0f;
    /// <summary>
    /// This field is static, so every cloud shares it. At LOW performance it limits the pop effect
    /// and sound across all clouds to once per 0.5 seconds.
    /// </summary>
    private static float popEffectLockTime = 0;

    private float _startDistance;                         // 相対的遊戯距離の総移動距離初始値

    public bool isChecked = false;

    Xbool2 isCompleteProcess = new Xbool2(true);          // 毎フレーム呼ばれる為、Update処理してる最中にまたUpdateの処理が走ってしまう現象が起き出してるので対策

    private Xint _monsterScore = 50;
    private float _tmpFloat;

    public bool isPressable = false;

    public Cloud()
    {
    }

    // Init
    public void Init(float startX_p, float startDistance_p)
    {

        z = 250f;
        _startX = startX_p;
        _startDistance = startDistance_p;

        isChecked = false;

        // パフォーマンスレベルが高の場合はプレハブでエフェクトを出力
        if (Options.staticPerformanceLevel == (int)Options.PERFORMANCE_LEVEL.HIGH)
        {
            EffectManager.GetInstance().StartParticle(particle);
            ani.gameObject.SetActive(false);
        }
        else
        {
            EffectManager.GetInstance().StopParticle(particle);
            ani.gameObject.SetActive(true);
        }
    }

    public void MoveAndUpdate(float nowDistance_p)
    {
        // isCompleteProcess is set false on entry and true on exit. Finding it still false means
        // an earlier call never reached its end, and the player is reported through SetCheater.
        if (isCompleteProcess == false)
        {
            PerformanceManager.GetInstance().SetCheater();
        }
        isCompleteProcess.Set(false);

        // With _startX 1500, _startDistance 200 and a current distance of 900, x is 1500 - 700 =
        // 800; once x is below -300 the cloud is handed back for removal.
        x = _startX - (nowDistance_p - _startDistance);
        if (x < -300.0f)
        {
            main.cloudFieldManager.RemoveNowSearchingObject();
        }
        else if (!isChecked)
        {
            // This pop needs no overlap test, and the pop effect is given the player's speed.
            if ((main.itemStatusManager.isStartBooster || main.player.isDash) && x < main.player.x)
            {
                isChecked = true;
                Effect effect = main.CreateFieldEffect("pop", x + 20f, y - 90f);
                effect.dx = main.player.speed;
                Die();
                //魔物スコア加算＋エフェクト
            }
            else
            {
                if (main.player.isBig == true)
                {
                    // A big player uses body box 1 for the overlap test below; box 0 is restored
                    // after the check on every path through this branch.
                    main.player.SetBodyIndex(1);
                }

                if (main.isAllKilling == true)
                {
                    Die();
                }
                else if (main.itemStatusManager.isGhostOn && !main.itemStatusManager.isBombOn || main.player.isLastBoosting)
                {
                    // なにもしない

                }
                else if (body_left < main.player.body_right
                    && main.player.body_left < body_right
                    && main.player.body_top > body_bottom
                    && body_top > main.player.body_bottom)
                {

                    // When contact can hurt the player, the checks run in order: an active dash or
                    // rolling attack wins, a successful StartBreath ends the check, a shield is
                    // spent to destroy the cloud, and only otherwise does the player die. When
                    // CanDie is false, the contact counts as a stomp.
                    if (main.player.CanDie() == true)
                    {
                        if (main.player.isDashAttack == true || main.player.isRollingAttack == true)
                        {
                            Die();
                        }
                        else if (main.player.StartBreath() == true)
                        {
                        }
                        else if (main.itemStatusManager.isShieldOn)
                        {
                            main.itemStatusManager.StopShield();
                            main.player.Press();
                            Die();
                        }
                        else
                        {
                            if (main.player.isDied == false)
                            {
                                PlayerInfo.GetInstance().WriteLog("DIE_CLOUD", GameData.GetDistance());
                            }
                            // 死亡判定
                            GameData.number_TryPlayerDie++;
                            main.player.Die();
                        }
                    }
                    else
                    {
                        // 踏みつけ処理
                        // コッパを踏んだ場合点数が入るかポップするだけ
                        Die();
                    }
                }
                main.player.SetBodyIndex(0);
            }
        }

        isCompleteProcess.Set(true);
    }

    private void Die()
    {
        isChecked = true;

        if (popEffectLockTime < Time.time)
        {
            main.CreateFieldEffect("pop", body_center_x, y + 150.0f);
            SoundManager.GetInstance().pressBig.PlaySound(true);

            // The lock only advances at LOW performance, so at other levels every Die shows the
            // effect and plays the sound.
            if(Options.staticPerformanceLevel == (int)Options.PERFORMANCE_LEVEL.LOW)
            {
                popEffectLockTime = Time.time + 0.5f;
            }
        }

        GameData.AddScore(_monsterScore);
        GameData.AddScoreRuneStoneBonus(_monsterScore, "RSTA3");
        _tmpFloat = PlayerInfo.GetInstance().GetBonusMonsterScoreScale();
        if (_tmpFloat > 1.0f)
        {
            // The bonus uses the whole-number part of scale minus 1. Scale 2.0 adds 50, while 1.5
            // adds 0 even though the label still shows *1.5.
            GameData.AddBonus(((int)(_tmpFloat - 1.0f)) * _monsterScore);
            main.CreateFieldLabel("+" + _monsterScore, body_center_x, body_center_y, "*" + _tmpFloat);
        }
        else
        {
            main.CreateFieldLabel("+" + _monsterScore, body_center_x, body_center_y);
        }
        main.CreateFieldWingCoin(x, y);
        x = -1000;
        main.cloudFieldManager.RemoveNowSearchingObject();
        
        
        

        // Dash is checked before size, so a big dashing player only advances the booster mission.
        if (main.player.isDash == true)
        {
            AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_ITEMCRASH_HURDLE_BOOSTER, 1);
        }
        else if (main.player.isBig == true)
        {
            AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_ITEMCRASH_HURDLE_BIG, 1);
        }

        AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_CLOUDNUM, 1);      // 雲一掃

        UIPopupAchievement.SetPlayerPrefsInt("MT11C");

        // 特定マップでプレイしてた場合実績解除
        if (main.GetStageNum() == (int)Main.STAGE_NUM.DESERT)
        {
            AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_CLOUDNUM_DESERTMAP, 1);
        }
    }
}
