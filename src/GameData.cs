/*
 * Keeps the running totals of one play: distance, score, bonus score, level bonus, rune stone
 * bonus and event counters, all in static members. Each per-run total lives in an array of random
 * length (100 to 149), and only the slot at a randomly chosen index is read or written.
 * ResetDataSet allocates the arrays on first use and clears the current slot. Reset_prework moves
 * index to another slot, and Reset zeroes that slot and the counters and snapshots rune stone
 * levels. While isRelay is set, each Set/Add also splits its value into a before-relay and an
 * after-relay part. AddScore applies ability multipliers, level bonus and rune stone bonus before
 * the score getters combine everything into final totals and money.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameData : MonoBehaviour {
    public static Xint number_fever = 0;
    //이번 타임어택에서 사용하는 보안 변수 리스트에 순번(멀티프로세스라서 nowPlaying보다 먼저 호출되버릴때가 관건)
    private static Xint index = -1;
    //index과 같으면 관련 보안 데이터에 리스 데이터 사용금지(프리웍 돌아서 만들어진 로딩데이터에 의한 멀티처리로 인한 점수 오류 방지)
    private static Xint index_max = -1;
    //index_max
    private static Xint index_except = 0;
    //제외할 index
    private static Xint[] distance;
    //거리 정보
    private static Xint[] distance_beforeRelay;
    //각 스테이지마다 거리 정보
    private static Xint[] distance_afterRelay;
    //각 스테이지마다 거리 정보
    private static Xint[] distanceBonusScore_beforeRelay;
    //각 스테이지마다 거리 보너스 점수 정보
    private static Xint[] distanceBonusScore_afterRelay;
    //각 스테이지마다 거리 보너스 점수 정보
    private static Xint[] score;
    //점수 정보
    private static Xint[] score_beforeRelay;
    //점수 정보
    private static Xint[] score_afterRelay;
    //점수 정보
    private static Xint[] score_bonus;
    //보너스 점수 정보
    private static Xint[] score_bonus_beforeRelay;
    //보너스 점수 정보
    private static Xint[] score_bonus_afterRelay;
    //보너스 점수 정보
    private static Xfloat[] score_levelbonus;
    //레벨 보너스 점수 정보
    private static Xfloat[] score_levelbonus_beforeRelay;
    //레벨 보너스 점수 정보
    private static Xfloat[] score_levelbonus_afterRelay;
    //레벨 보너스 점수 정보
    private static Xint[] money_bonus;
    //돈 보너스 정보
    private static Xfloat[] money_levelbonus;
    //status 레벨 돈 보너스 정보
    public static Xfloat display_score_lastspurt_before;
    //라스트 스퍼트 점수
    public static Xfloat display_score_lastspurt_after;
    //라스트 스퍼트 점수
    public static Xbool isMoneyBonus_3;
    //히뮬란 보너스용
    public static Xbool isMoneyBonus;
    /// <summary>
    /// Chooses which half each Set/Add call updates. It stays false until something outside this
    /// class sets it, and Reset sets it back to false.
    /// </summary>
    public static Xbool2 isRelay;
    //릴레이 존 정보 타입
    public static int number_StarComboBonus = 0;
    //스타 콜렉트 획수
    public static int number_WingStarBonus = 0;
    //윙 스타 획득 횟수
    public static int number_KilledMonster = 0;
    //몬스터 킬 횟수
    public static int number_TryPlayerDie = 0;
    //죽은 횟수
    public static int number_ExcutePlayerDie = 0;
    //죽음 처리한 횟수
    public static int number_Pause = 0;
    //포즈 실행한 횟수
    public static int number_OutOfScreenLeft = 0;
    //나갔다온 회수
    public static int number_OutOfScreenRight = 0;
    public static int number_OutOfScreenUp = 0;
    public static int number_OutOfScreenDown = 0;
    /// <summary>
    /// Reset refills this with the five values 5, 10, 15, 20 and 25 at the start of every run.
    /// </summary>
    public static Xint[] friendPassingBonusMoney;
    /// <summary>
    /// Float sums of rune stone bonus for each relay half, filled by AddScoreRuneStoneBonus and
    /// rounded only when read.
    /// </summary>
    private static float runeStoneBonus_beforeRelay = 0;
    private static float runeStoneBonus_afterRelay = 0;
    /// <summary>
    /// Accumulated rune stone bonus keyed by stone type code. ResetDataSet empties it, and
    /// AddScoreRuneStoneBonus creates each entry on first use.
    /// </summary>
    private static Dictionary<string, Xfloat> runeStoneScore = new Dictionary<string, Xfloat>();
    private static int _tmpInt = 0;
    private static float _tmpFloat1 = 0;
    private static float _tmpFloat2 = 0;
    
    static public void ResetDataSet() {
        // The arrays are allocated only once, because distance stays non-null afterwards. Later
        // calls skip this block and only clear the current slot.
        if (GameData.distance == null) {
            GameData.index_max = UnityEngine.Random.Range(100, 150);
            // Random.Range with int arguments excludes the upper bound, so index is between 0 and
            // index_max - 1 and is always a valid slot.
            GameData.index = UnityEngine.Random.Range(0, GameData.index_max);
            GameData.distance = new Xint[GameData.index_max];
            GameData.distance_beforeRelay = new Xint[GameData.index_max];
            GameData.distance_afterRelay = new Xint[GameData.index_max];
            GameData.distanceBonusScore_beforeRelay = new Xint[GameData.index_max];
            GameData.distanceBonusScore_afterRelay = new Xint[GameData.index_max];
            GameData.score = new Xint[GameData.index_max];
            GameData.score_beforeRelay = new Xint[GameData.index_max];
            GameData.score_afterRelay = new Xint[GameData.index_max];
            GameData.score_bonus = new Xint[GameData.index_max];
            GameData.score_bonus_beforeRelay = new Xint[GameData.index_max];
            GameData.score_bonus_afterRelay = new Xint[GameData.index_max];
            GameData.score_levelbonus = new Xfloat[GameData.index_max];
            GameData.score_levelbonus_beforeRelay = new Xfloat[GameData.index_max];
            GameData.score_levelbonus_afterRelay = new Xfloat[GameData.index_max];
            GameData.money_bonus = new Xint[GameData.index_max];
            GameData.money_levelbonus = new Xfloat[GameData.index_max];
            for (int i = 0; i < GameData.distance.Length; i++) {
                GameData.InitAllSecurityDataAtIndex(i);
            }
        }
        // Remembering this slot forces the next Reset_prework to move to a different one.
        GameData.index_except = GameData.index;
        GameData.InitAllSecurityDataAtIndex(GameData.index);
        GameData.runeStoneScore.Clear();
        // Reset fills runeStoneLevelsDic with Dictionary.Add, which throws on a key that is
        // already present. This clear must therefore happen before the next Reset.
        GameData.runeStoneLevelsDic.Clear();
    }
    
    /// <summary>
    /// Zeroes all sixteen per-slot values at one index. It also zeroes the two last-spurt display
    /// values, which are single fields and not kept per slot.
    /// </summary>
    static private void InitAllSecurityDataAtIndex(int index_p) {
        GameData.distance[index_p] = 0;
        GameData.distance_beforeRelay[index_p] = 0;
        GameData.distance_afterRelay[index_p] = 0;
        GameData.distanceBonusScore_beforeRelay[index_p] = 0;
        GameData.distanceBonusScore_afterRelay[index_p] = 0;
        GameData.score[index_p] = 0;
        GameData.score_beforeRelay[index_p] = 0;
        GameData.score_afterRelay[index_p] = 0;
        GameData.score_bonus[index_p] = 0;
        GameData.score_bonus_beforeRelay[index_p] = 0;
        GameData.score_bonus_afterRelay[index_p] = 0;
        GameData.score_levelbonus[index_p] = 0;
        GameData.score_levelbonus_beforeRelay[index_p] = 0;
        GameData.score_levelbonus_afterRelay[index_p] = 0;
        GameData.money_bonus[index_p] = 0;
        GameData.money_levelbonus[index_p] = 0;
        GameData.display_score_lastspurt_before = 0;
        GameData.display_score_lastspurt_after = 0;
    }
    
    /// <summary>
    /// Picks a new random slot until it differs from index_except and both its distance and score
    /// are at most 10. Each slot it leaves is cleared before the move. Because ResetDataSet sets
    /// index_except to index, the first call after it always moves at least once.
    /// </summary>
    static public void Reset_prework() {
        int i = 0;
        while (GameData.index == GameData.index_except || (
            GameData.distance[GameData.index] > 10 ||
            GameData.score[GameData.index] > 10
        )) {
            i = UnityEngine.Random.Range(0, GameData.index_max);
            // A draw equal to the current slot is skipped, so the slot being left is cleared only
            // when the index really changes.
            if (i != GameData.index) {
                GameData.InitAllSecurityDataAtIndex(GameData.index);
                GameData.index = i;
            }
        }
    }
    
    /// <summary>
    /// Starts a run on the slot chosen by Reset_prework. It zeroes that slot, the bonus flags,
    /// relay state and event counters, and it records each rune stone's current level.
    /// AddScoreRuneStoneBonus later reads these recorded levels rather than live ones.
    /// </summary>
    static public void Reset() {
        GameData.distance[GameData.index] = 0;
        GameData.distance_beforeRelay[GameData.index] = 0;
        GameData.distance_afterRelay[GameData.index] = 0;
        GameData.distanceBonusScore_beforeRelay[GameData.index] = 0;
        GameData.distanceBonusScore_afterRelay[GameData.index] = 0;
        GameData.score[GameData.index] = 0;
        GameData.score_beforeRelay[GameData.index] = 0;
        GameData.score_afterRelay[GameData.index] = 0;
        GameData.score_bonus[GameData.index] = 0;
        GameData.score_bonus_beforeRelay[GameData.index] = 0;
        GameData.score_bonus_afterRelay[GameData.index] = 0;
        GameData.score_levelbonus[GameData.index] = 0;
        GameData.score_levelbonus_beforeRelay[GameData.index] = 0;
        GameData.score_levelbonus_afterRelay[GameData.index] = 0;
        GameData.money_bonus[GameData.index] = 0;
        GameData.money_levelbonus[GameData.index] = 0;
        GameData.isMoneyBonus = false;
        GameData.isMoneyBonus_3 = false;
        GameData.isRelay = new Xbool2(false);
        GameData.number_StarComboBonus = 0;
        GameData.number_WingStarBonus = 0;
        GameData.number_KilledMonster = 0;
        GameData.number_TryPlayerDie = 0;
        GameData.number_ExcutePlayerDie = 0;
        GameData.number_Pause = 0;
        GameData.number_OutOfScreenLeft = 0;
        GameData.number_OutOfScreenRight = 0;
        GameData.number_OutOfScreenUp = 0;
        GameData.number_OutOfScreenDown = 0;
        GameData.number_fever = 0;
        GameData.friendPassingBonusMoney = new Xint[] { 5, 10, 15, 20, 25 };
        GameData.display_score_lastspurt_before = 0;
        GameData.display_score_lastspurt_after = 0;
        // Rune stone levels are captured only when the stone data is loaded. Without an entry
        // here, AddScoreRuneStoneBonus ignores that stone for the whole run.
        if (epi.GAME_DATA.runeStoneDatas != null) {
            foreach (string i in epi.GAME_DATA.runeStoneDatas.Keys) {
                GameData.runeStoneLevelsDic.Add(i, PlayerInfo.GetInstance().GetRuneStoneLevel(i));
            }
        }
        GameData.runeStoneBonus_beforeRelay = 0;
        GameData.runeStoneBonus_afterRelay = 0;
    }
    
    /// <summary>
    /// Level of each rune stone id as it was at Reset. It is the only source of levels for rune
    /// stone bonus during a run.
    /// </summary>
    static private Dictionary<string, int> runeStoneLevelsDic = new Dictionary<string, int>();
    static public int GetDistance() {
        return GameData.distance[GameData.index];
    }
    static public int GetDistance_beforeRelay() {
        return GameData.distance_beforeRelay[GameData.index];
    }
    static public int GetDistance_afterRelay() {
        return GameData.distance_afterRelay[GameData.index];
    }
    static public int GetDistanceBonus_beforeRelay() {
        return GameData.distanceBonusScore_beforeRelay[GameData.index];
    }
    static public int GetDistanceBonus_afterRelay() {
        return GameData.distanceBonusScore_afterRelay[GameData.index];
    }
    static public int GetScore() {
        return GameData.score[GameData.index];
    }
    static public int GetScore_beforeRelay() {
        return GameData.score_beforeRelay[GameData.index];
    }
    static public int GetScore_afterRelay() {
        return GameData.score_afterRelay[GameData.index];
    }
    static public int GetScoreBonus() {
        return GameData.score_bonus[GameData.index];
    }
    static public int GetScoreBonus_beforeRelay() {
        return GameData.score_bonus_beforeRelay[GameData.index];
    }
    static public int GetScoreBonus_afterRelay() {
        return GameData.score_bonus_afterRelay[GameData.index];
    }
    /// <summary>
    /// Sets the total distance and derives the part for the current relay half.
    /// </summary>
    static public void SetDistance(int d) {
        GameData.distance[GameData.index] = d;
        if (GameData.isRelay) {
            // distance_beforeRelay is written only while isRelay is false, so it stays frozen once
            // the relay starts. For example, before 300 and d 450 give an after-relay distance of
            // 150.
            GameData.distance_afterRelay[GameData.index] =
                (d - (int)GameData.distance_beforeRelay[GameData.index]);
            // The distance bonus is the half's distance times (multiple - 1), and it is written
            // only when the multiple is above 1. With multiple 3 and an after-relay distance of
            // 150, the bonus is 300.
            if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_distanceScoreMultiple > 1) {
                GameData.distanceBonusScore_afterRelay[GameData.index] =
                    GameData.distance_afterRelay[GameData.index] *
                (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_distanceScoreMultiple - 1);
            }
        } else {
            GameData.distance_beforeRelay[GameData.index] = d;
            if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_distanceScoreMultiple > 1) {
                GameData.distanceBonusScore_beforeRelay[GameData.index] =
                    GameData.distance_beforeRelay[GameData.index] *
                (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_distanceScoreMultiple - 1);
            }
        }
    }
    /// <summary>
    /// Uses the same split as SetDistance: the after-relay score is the new total minus the score
    /// frozen when the relay began.
    /// </summary>
    static public void SetScore(int s) {
        GameData.score[GameData.index] = s;
        if (GameData.isRelay) {
            GameData.score_afterRelay[GameData.index] =
                (s - GameData.score_beforeRelay[GameData.index]);
        } else {
            GameData.score_beforeRelay[GameData.index] = s;
        }
    }
    /// <summary>
    /// Score is counted only while playStatus is IN_PLAY; other calls do nothing.
    /// </summary>
    static public void AddScore(int s) {
        // Only the first matching multiplier applies, checked in the order fever, start dash,
        // dash, item use, bomb. For example, 10 points during a start booster with multiple 2
        // become 20, even if the dash multiplier would also match.
        if (Main.GetInstance().playStatus == PlayStatusEnum.IN_PLAY) {
            //보너스 점수 다계.
            if (IsMultipleScore_Fever()) {
                if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_feverScoreBonus > 0) {
                    s *=
                        PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_feverScoreBonus;
                    UICharAbilityDisplayer.instance.show(
                        UICharAbilityDisplayer.BONUS_KIND.FEVERTIME_BONUS,
                        PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_feverScoreBonus
                    );
                }
            } else if (IsMultipleScore_StartDash()) {
                s *=
                    PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_startdashScoreBonusMultiple;
                UICharAbilityDisplayer.instance.show(
                    UICharAbilityDisplayer.BONUS_KIND.START_DASH_BONUS,
                    PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_startdashScoreBonusMultiple
                );
            } else if (IsMultipleScore_Dash()) {
                s *=
                    PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_dashScoreBonusMultiple;
                UICharAbilityDisplayer.instance.show(
                    UICharAbilityDisplayer.BONUS_KIND.SKY_DASH_BONUS,
                    PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_dashScoreBonusMultiple
                );
            } else if (IsMultipleScore_UsingItem()) {
                s *=
                    PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_scoreBonusMultipleDuringUseItem;
                UICharAbilityDisplayer.instance.show(
                    UICharAbilityDisplayer.BONUS_KIND.ITEM_BONUS,
                    PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_scoreBonusMultipleDuringUseItem
                );
            } else if (IsMultipleScore_DuringBomb()) {
                s *=
                    PlayerInfo.GetInstance().GetCharacterAbillity_playing().chatAbillity_scoreBonusMultipleDuringBomb;
                UICharAbilityDisplayer.instance.show(
                    UICharAbilityDisplayer.BONUS_KIND.GIANT_BONUS,
                    PlayerInfo.GetInstance().GetCharacterAbillity_playing().chatAbillity_scoreBonusMultipleDuringBomb
                );
            }
            
            // The multiplied value goes into the total and into exactly one relay half, chosen by
            // isRelay.
            GameData.score[GameData.index] += s;
            if (GameData.isRelay) {
                GameData.score_afterRelay[GameData.index] += s;
            } else {
                GameData.score_beforeRelay[GameData.index] += s;
            }
            // The level bonus is a percentage of the multiplied points. For example, 20 points at
            // 5 percent add 1.0, kept as a float.
            GameData.AddScoreLevelBonus(
                s * PlayerInfo.GetInstance().GetPlayingLevelBonusScorePercent() * 0.01f
            );
            
            // Rune stone bonus is also based on the already multiplied points.
            GameData.CheckRuneStoneAddScore(s);
            
            UIManager.GetInstance().UpdateScore();
        }
    }
    
    /// <summary>
    /// Sends the points to AddScoreRuneStoneBonus once for each active state's type code. That
    /// method returns unless the worn stone has that exact type, and the codes in one pass are all
    /// different, so each call adds bonus at most once.
    /// </summary>
    static private void CheckRuneStoneAddScore(int s) {
        if (Main.GetInstance().itemStatusManager.isFever) {
            if (Main.GetInstance().itemStatusManager.isSuperFever ||
                Main.GetInstance().itemStatusManager.isMagicFever) {
                GameData.AddScoreRuneStoneBonus(s, "RSTC2");
            } else {
                GameData.AddScoreRuneStoneBonus(s, "RSTC1");
            }
            GameData.AddScoreRuneStoneBonus(s, "RSTC3");
            
        }
        if (Main.GetInstance().itemStatusManager.isBoosterOn) {
            if (Main.GetInstance().itemStatusManager.isStartBooster) {
                GameData.AddScoreRuneStoneBonus(s, "RSTD2");
            }
            GameData.AddScoreRuneStoneBonus(s, "RSTD3");
        }
        if (Main.GetInstance().itemStatusManager.isMagnetOn) {
            GameData.AddScoreRuneStoneBonus(s, "RSTE1");
        }
        if (Main.GetInstance().itemStatusManager.isBombOn) {
            GameData.AddScoreRuneStoneBonus(s, "RSTE2");
        }
        if (Main.GetInstance().itemStatusManager.IsUsingItem()) {
            UnityEngine.Debug.Log("ITEM!!");
            GameData.AddScoreRuneStoneBonus(s, "RSTE3");
        }
    }
    
    /// <summary>
    /// The five IsMultipleScore checks below each require a positive ability value, so a zero
    /// ability never zeroes the points in AddScore.
    /// </summary>
    static public bool IsMultipleScore_Fever() {
        return Main.GetInstance().itemStatusManager.isFever == true &&
        PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_feverScoreBonus > 0;
    }
    
    static public bool IsMultipleScore_StartDash() {
        return Main.GetInstance().itemStatusManager.isBoosterOn == true &&
        PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_startdashScoreBonusMultiple > 0 &&
        Main.GetInstance().itemStatusManager.isStartBooster == true;
    }
    
    /// <summary>
    /// Unlike the start dash check, this one does not look at isStartBooster. It excludes the state
    /// where player.isBreath is true.
    /// </summary>
    static public bool IsMultipleScore_Dash() {
        return Main.GetInstance().itemStatusManager.isBoosterOn == true &&
        PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_dashScoreBonusMultiple > 0 &&
        Main.GetInstance().player.isBreath == false;
    }
    
    static public bool IsMultipleScore_UsingItem() {
        return PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_scoreBonusMultipleDuringUseItem > 0 &&
        Main.GetInstance().itemStatusManager.IsUsingItem() &&
        Main.GetInstance().player.isBreath == false;
    }
    
    static public bool IsMultipleScore_DuringBomb() {
        return PlayerInfo.GetInstance().GetCharacterAbillity_playing().chatAbillity_scoreBonusMultipleDuringBomb > 0 &&
        Main.GetInstance().itemStatusManager.isBombOn == true &&
        Main.GetInstance().player.isBreath == false;
    }
    
    /// <summary>
    /// Same relay split as SetScore, applied to the bonus score.
    /// </summary>
    static public void SetBonus(int b) {
        GameData.score_bonus[GameData.index] = b;
        if (GameData.isRelay) {
            GameData.score_bonus_afterRelay[GameData.index] =
                (b - (int)GameData.score_bonus_beforeRelay[GameData.index]);
        } else {
            GameData.score_bonus_beforeRelay[GameData.index] = b;
        }
    }
    /// <summary>
    /// Unlike AddScore, this applies no ability multiplier and no IN_PLAY check. It still adds
    /// level bonus and rune stone bonus and refreshes the score display.
    /// </summary>
    static public void AddBonus(int b) {
        GameData.score_bonus[GameData.index] += b;
        if (GameData.isRelay) {
            GameData.score_bonus_afterRelay[GameData.index] += b;
        } else {
            GameData.score_bonus_beforeRelay[GameData.index] += b;
        }
        GameData.AddScoreLevelBonus(b * PlayerInfo.GetInstance().GetPlayingLevelBonusScorePercent() * 0.01f);
        GameData.CheckRuneStoneAddScore(b);
        UIManager.GetInstance().UpdateScore();
    }
    /// <summary>
    /// Level bonus accumulates as a float. The score getters truncate it to int only when they read
    /// it.
    /// </summary>
    static private void AddScoreLevelBonus(float levelBonus_p) {
        GameData.score_levelbonus[GameData.index] += levelBonus_p;
        if (GameData.isRelay) {
            GameData.score_levelbonus_afterRelay[GameData.index] += levelBonus_p;
        } else {
            GameData.score_levelbonus_beforeRelay[GameData.index] += levelBonus_p;
        }
    }
    
    /// <summary>
    /// These static fields keep the intermediate values of AddScoreRuneStoneBonus between steps.
    /// They are overwritten on every call.
    /// </summary>
    static private string AddScoreRuneStoneBonus_runeStoneId = null;
    static private string AddScoreRuneStoneBonus_runeStone = null;
    static private P_RuneStoneData AddScoreRuneStoneBonus_runeStoneData;
    static private RuneStoneAbillity AddScoreRuneStoneBonus_abillity;
    static private int AddScoreRuneStoneBonus_runeStoneLevelIndex;
    static private float AddScoreRuneStoneBonus_runeStoneScore;
    
    /// <summary>
    /// Counts only when the running character wears a stone of the given type: the stone's ability
    /// at its level when the run started is the share of the score added. For example, 100 points
    /// on a level 1 "RSTA3" stone (0.51) add 51.
    /// </summary>
    static public void AddScoreRuneStoneBonus(int originalScore_p, string runeStoneType_p) {
        // Returns without adding when the playing character has no entry, the character wears no
        // stone, or the stone had no level recorded at Reset.
        if (!epi.GAME_DATA.localUser.characterData.ContainsKey(PlayerInfo.GetInstance().nowPlayingChar)) {
            return;
        }
        GameData.AddScoreRuneStoneBonus_runeStoneId = epi.GAME_DATA.localUser.characterData[PlayerInfo.GetInstance().nowPlayingChar].runeStone;
        if (string.IsNullOrEmpty(GameData.AddScoreRuneStoneBonus_runeStoneId) ||
            !GameData.runeStoneLevelsDic.ContainsKey(GameData.AddScoreRuneStoneBonus_runeStoneId)) {
            return;
        }
        GameData.AddScoreRuneStoneBonus_runeStoneData = epi.GAME_DATA.runeStoneDatas[GameData.AddScoreRuneStoneBonus_runeStoneId];
        if (GameData.AddScoreRuneStoneBonus_runeStoneData.type != runeStoneType_p) {
            return;
        }
        // Each type's ability fills exactly one of its tables.
        GameData.AddScoreRuneStoneBonus_abillity = PlayerInfo.GetInstance().runeStoneAbillities[runeStoneType_p];
        RuneStoneAbillity a = GameData.AddScoreRuneStoneBonus_abillity;
        // The ?? chain takes the first table that is not null, in the order written.
        float[] values = a.score_monster_small ?? a.score_monster_all ?? a.score_hurdle_all ?? a.score_star_normal ??
            a.score_star_wing ?? a.score_star_all ?? a.score_fever_normal ?? a.score_fever_super ?? a.score_fever_all ??
            a.score_dash_last ?? a.score_dash_start ?? a.score_dash_all ?? a.score_item_magnet ?? a.score_item_big ??
            a.score_item_all ?? a.score_distance ?? a.score_getscore ?? a.score_totalscore;
        // Levels start at 1, so level 1 reads element 0 of the table.
        GameData.AddScoreRuneStoneBonus_runeStoneLevelIndex = GameData.runeStoneLevelsDic[GameData.AddScoreRuneStoneBonus_runeStoneId] - 1;
        GameData.AddScoreRuneStoneBonus_runeStoneScore = originalScore_p * values[GameData.AddScoreRuneStoneBonus_runeStoneLevelIndex];
        if (!GameData.runeStoneScore.ContainsKey(runeStoneType_p)) {
            GameData.runeStoneScore.Add(runeStoneType_p, 0f);
        }
        GameData.runeStoneScore[runeStoneType_p] += GameData.AddScoreRuneStoneBonus_runeStoneScore;
        // The same amount also goes into the before-relay or after-relay float sum, chosen by
        // isRelay.
        if (GameData.isRelay) {
            GameData.runeStoneBonus_afterRelay += GameData.AddScoreRuneStoneBonus_runeStoneScore;
        } else {
            GameData.runeStoneBonus_beforeRelay += GameData.AddScoreRuneStoneBonus_runeStoneScore;
        }
    }
    
    /// <summary>
    /// Distance plus both distance bonuses count 10 points per unit. Non-distance score and rune
    /// stone score are added to that, and the sum is scaled by (1 + rank percent / 100) and
    /// rounded. For example, distance 500, score 2000, rune 100 and 10 percent give 7100 × 1.1 =
    /// 7810.
    /// </summary>
    static public int GetNowScore() {
        return Mathf.RoundToInt(
            ((GameData.GetDistance() + GetDistanceBonus_beforeRelay() + GetDistanceBonus_afterRelay()) * 10 + GetScoreExceptedDistance() + GetTotalRuneStoneScore())
            * (((float)PlayerInfo.GetInstance().nowPlayingRankPointBonusPercent / 100f) + 1)
        );
    }
    
    static public int GetTotalScoreWithClassBonus() {
        // Distance and its bonus are worth 10 points per unit, as in GetNowScore. The map multiplier
        // is then applied. For example, 7000 × 1.5 on map 3 gives 10500.
        int bonusScore = Mathf.RoundToInt(
            ((GameData.GetDistance() + GetDistanceBonus_beforeRelay() + GetDistanceBonus_afterRelay()) * 10 + GetScoreExceptedDistance() + GetTotalRuneStoneScore())
            * (((float)PlayerInfo.GetInstance().nowPlayingRankPointBonusPercent / 100f) + 1)
        );
        
        float mapBonus = 1;
        // PlayerPrefs.GetInt returns 0 when the key is missing. That value, and any other value
        // outside 1 to 5, leaves the multiplier at 1.
        switch (UnityEngine.PlayerPrefs.GetInt("mapSelect")) {
        case 1:
            mapBonus = 1f;
            break;
        case 2:
            mapBonus = 1.2f;
            break;
        case 3:
            mapBonus = 1.5f;
            break;
        case 4:
            mapBonus = 2f;
            break;
        case 5:
            mapBonus = 3f;
            break;
        default:
            
            break;
        }
        
        return Mathf.RoundToInt(bonusScore * mapBonus);
    }
    
    /// <summary>
    /// Here the rank percentage scales only the before-relay distance part; the non-distance score
    /// is added unscaled.
    /// </summary>
    static public int GetTotalScore_beforeRelay_withoutRuneStone() {
        return GetScoreExceptedDistance_beforeRelay() + Mathf.RoundToInt(
            ((int)(GameData.distance_beforeRelay[GameData.index]) + GetDistanceBonus_beforeRelay()) * 10 * (((float)PlayerInfo.GetInstance().nowPlayingRankPointBonusPercent / 100f) + 1)
        );
    }
    
    /// <summary>
    /// The after-relay total applies no rank percentage and no rounding beyond int arithmetic.
    /// </summary>
    static public int GetTotalScore_afterRelay_withoutRuneStone() {
        return Mathf.RoundToInt(
            ((int)(GameData.distance_afterRelay[GameData.index]) + GetDistanceBonus_afterRelay()) * 10 + GetScoreExceptedDistance_afterRelay()
        );
    }
    
    /// <summary>
    /// Sums the bonus of every stone type accumulated this run and rounds once at the end, so
    /// fractions from separate additions can add up.
    /// </summary>
    static public int GetTotalRuneStoneScore() {
        float totalScore = 0;
        foreach (string s in GameData.runeStoneScore.Keys) {
            if (s == "RSTD1" ||
                s == "RSTF1" ||
                s == "RSTF2" ||
                s == "RSTF3") {
                totalScore += (float)runeStoneScore[s];
            } else {
                totalScore += (float)runeStoneScore[s];
            }
        }
        return Mathf.RoundToInt(totalScore);
    }
    
    static public int GetTotalRuneStoneScore_beforeRelay() {
        return Mathf.RoundToInt(runeStoneBonus_beforeRelay);
    }
    
    static public int GetTotalRuneStoneScore_afterRelay() {
        return Mathf.RoundToInt(runeStoneBonus_afterRelay);
    }
    
    /// <summary>
    /// Distance points plus the points of both distance bonuses, each at 10 points per unit.
    /// </summary>
    static public int GetScoreDistanceTotal() {
        return GetScoreDistance() + (GetScoreDistanceBonus_beforeRelay()
        + GetScoreDistanceBonus_afterRelay());
    }
    
    static public int GetScoreDistance() {
        return (int)GameData.distance[GameData.index] * 10;
    }
    static public int GetScoreDistance_beforeRelay() {
        return (int)GameData.distance_beforeRelay[GameData.index] * 10;
    }
    static public int GetScoreDistance_afterRelay() {
        return (int)GameData.distance_afterRelay[GameData.index] * 10;
    }
    static public int GetScoreDistanceBonus_beforeRelay() {
        return (int)GameData.distanceBonusScore_beforeRelay[GameData.index] * 10;
    }
    static public int GetScoreDistanceBonus_afterRelay() {
        return (int)GameData.distanceBonusScore_afterRelay[GameData.index] * 10;
    }
    /// <summary>
    /// Adds score, bonus score and the truncated level bonus, then doubles the sum when the
    /// double-score item is used. For example, 2000 + 300 + 45.7 gives 2345, or 4690 when doubled.
    /// The relay-half variants below never double.
    /// </summary>
    static public int GetScoreExceptedDistance() {
        int doubleBonus = 1;
        if (LoadingCameraManager.GetInstance().isItemDoubleScoreUsed) {
            doubleBonus = 2;
        }
        return (
            (int)GameData.score[GameData.index] + (int)GameData.score_bonus[GameData.index] +
            (int)(float)(GameData.score_levelbonus[GameData.index])
        ) * doubleBonus;
    }
    static public int GetScoreExceptedDistance_beforeRelay() {
        return
            (int)GameData.score_beforeRelay[GameData.index] + (int)GameData.score_bonus_beforeRelay[GameData.index] +
            (int)(float)(GameData.score_levelbonus_beforeRelay[GameData.index]);
    }
    static public int GetScoreExceptedDistance_afterRelay() {
        return
            (int)GameData.score_afterRelay[GameData.index] + (int)GameData.score_bonus_afterRelay[GameData.index] +
            (int)(float)(GameData.score_levelbonus_afterRelay[GameData.index]);
    }
    
    /// <summary>
    /// Money is zero for a try play. Otherwise the distance is divided by 10 with integer division
    /// and multiplied by 0.2, then truncated. For example, 1234 gives 123 × 0.2 = 24.6, which
    /// becomes 24.
    /// </summary>
    static public int GetGotMoney() {
        if (PlayerInfo.GetInstance().isTry) {
            return 0;
        }
        
        Xfloat money = 0f;
        money = (int)((float)(GameData.GetDistance() / 10) * 0.2f);
        // The 1.8 multiplier is checked first, so when both money flags are set the 2.4 multiplier
        // never applies. For example, 24 × 1.8 gives 43.2.
        if (GameData.isHuamulanBonus()) {
            money *= 1.8f;
        } else if (GameData.isBlueWolfBonus()) {
            money *= 2.4f;
        }
        
        float mapBonus = 1;
        switch (UnityEngine.PlayerPrefs.GetInt("mapSelect")) {
        case 1:
            mapBonus = 1f;
            break;
        case 2:
            mapBonus = 1.2f;
            break;
        case 3:
            mapBonus = 1.5f;
            break;
        case 4:
            mapBonus = 2f;
            break;
        case 5:
            mapBonus = 3f;
            break;
        default:
            
            break;
        }
        
        // The map multiplier uses the same PlayerPrefs table as the score, and the result is
        // truncated. For example, 43.2 × 1.5 = 64.8, which gives 64.
        money = (int)((float)money * mapBonus);
        
        return (int)(float)money;
    }
    
    /// <summary>
    /// Reports the isMoneyBonus flag, which selects the 2.4 multiplier in GetGotMoney.
    /// </summary>
    static public bool isBlueWolfBonus() {
        if (isMoneyBonus == true) {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Reports the isMoneyBonus_3 flag, which selects the 1.8 multiplier in GetGotMoney.
    /// </summary>
    static public bool isHuamulanBonus() {
        if (isMoneyBonus_3 == true) {
            return true;
        }
        return false;
    }
}
