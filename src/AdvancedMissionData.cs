/*
 * Holds one advanced mission's type code, reward and progress counters, and turns reported game
 * values into progress. SetProgressedValue takes each value either as a running maximum or as an
 * amount to add. It sends the value to optionProgressedValue when optionGoal is positive and to
 * progressedValue otherwise, and it also moves current, which it then caps at goal.
 * IsMissionComplete compares current with goal, and GetProgressedValue reports progress as a 0/1
 * flag for option missions or as the raw counter. GetInfoString builds the display text from the
 * localized template for the mission type.
 */
using UnityEngine;

public class AdvancedMissionData {
    public string type;						/// 분류

    public long expiredTick;				/// 만료 시간 체크 (분단위)
    public Xint reward_item;				/// 보상 아이템타입
    public Xint reward_count;			/// 보상 아이템 수량
    public Xint current = 0;				/// 현재도달량
    public Xint goal = 0;				/// 목표량
    public Xint leftSec = 0;			/// 완료하기까지 남은시간 (초단위). 킬 신청한 시점 타임스탬프값
    public Xint today = 0;				/// 오늘자 수행 회수/
    public Xint max = 0;					/// 하루 최대 수행 회수.
    public Xint progressedValue = 0;		/// 진행값
    // 1.1.0 추가
    public Xint optionProgressedValue = 0;		/// 진행값
    public Xint optionGoal = 0;		/// 목표량


    public static string TYPE_GET_ITEM_BOOSTER = "MT01A";
    public static string TYPE_GET_ITEM_BRIDGE = "MT01B";
    public static string TYPE_GET_ITEM_MAGNET = "MT01C";
    public static string TYPE_GET_ITEM_BIG = "MT01D";
    public static string TYPE_GET_MONEY = "MT02";
    public static string TYPE_MAX_SCORE = "MT03";
    public static string TYPE_GET_SCORE = "MT031";
    public static string TYPE_MAX_DISTANCE = "MT04";
    public static string TYPE_GET_DISTANCE = "MT041";
    public static string TYPE_GET_STARBONUSNUM = "MT05";
    public static string TYPE_GET_WINGNUM = "MT06";
    public static string TYPE_GET_FEVERNUM = "MT07";
    public static string TYPE_MAX_JUMPNUM = "MT08";
    public static string TYPE_GET_JUMPNUM = "MT081";
    public static string TYPE_GET_SMALLMONSTERNUM = "MT09";
    public static string TYPE_GET_BIGMONSTERNUM = "MT10";
    public static string TYPE_GET_FIREBALLNUM = "MT11A";
    public static string TYPE_GET_ICEVOLTNUM = "MT11B";
    public static string TYPE_GET_CLOUDNUM = "MT11C";
    public static string TYPE_MAX_ITEMCOMBO_BOOSTER = "MT12A";
    public static string TYPE_MAX_ITEMCOMBO_BRIDGE = "MT12B";
    public static string TYPE_MAX_ITEMCOMBO_MAGNET = "MT12C";
    public static string TYPE_MAX_ITEMCOMBO_BIG = "MT12D";
    public static string TYPE_MAX_MONSTERCOMBO = "MT13";
    public static string TYPE_MAX_MYWEEKSCORE = "MT14";
    public static string TYPE_GET_FEVERDIE = "MT15";
    public static string TYPE_GET_FEVERITEM_MAGNET = "MT16A";
    public static string TYPE_GET_FEVERITEM_BIG = "MT16B";
    public static string TYPE_GET_ITEMCRASH_HURDLE_BIG = "MT18A";
    public static string TYPE_GET_ITEMCRASH_HURDLE_BOOSTER = "MT18B";
    public static string TYPE_GET_ITEMCRASH_MONSTER_BIG = "MT19A";
    public static string TYPE_GET_ITEMCRASH_MONSTER_BOOSTER = "MT19B";
    public static string TYPE_GET_FIREBALLNUM_VOLCANOMAP = "MT20";
    public static string TYPE_GET_MONSTERNUM_FORESTMAP = "MT21";
    public static string TYPE_GET_CLOUDNUM_DESERTMAP = "MT22";
    public static string TYPE_GET_STARBONUS_MAGNET = "MT23";
    public static string TYPE_MAX_MYBESTSCORE = "MT24";
    public static string TYPE_GET_PLAYNUM = "MT25";
    public static string TYPE_GET_PASSINGFRIEND = "MT26";
    public static string TYPE_MAX_DISTANCE_NOITEM = "MT27";
    public static string TYPE_MAX_DISTANCE_SHIELDSAFE = "MT28";
    public static string TYPE_GET_LASTSPURTSCORE = "MT29";

    public void Init() {
        // Stores the current local time in DateTime ticks, which are 100-nanosecond units, not
        // minutes.
        expiredTick = System.DateTime.Now.Ticks;
    }

    /// <summary>
    /// 미션이 완료됬는지 본다.
    /// </summary>
    /// <returns><c>true</c> 미션완료, <c>false</c> 미션완료 X</returns>
    public bool IsMissionComplete() {
        // A mission with a null or empty type never counts as complete, even though the defaults
        // of current 0 and goal 0 would already pass the comparison.
        if (current >= goal && !string.IsNullOrEmpty(type)) {
            return true;
        }
        return false;
    }


    public bool IsTodayComplete() {
        return false;
    }
    
    

    public string GetInfoString(){
        if (optionGoal > 0) {
            // When optionGoal is positive it replaces goal as the number shown. The template for
            // this type gets that number as {0} and the fixed string as {1}.
            return string.Format(TextDatas.GetInstance().ADVANCED_MISSION_INFO[type], optionGoal.ToString(), "[FFE648]");
        }
        
        return string.Format(TextDatas.GetInstance().ADVANCED_MISSION_INFO[type], goal.ToString(), "[FFE648]");
    }
    /// <summary>
    /// Example with goal 50 and current 30: a maximum of 40 raises current to 40, and a later lower
    /// maximum changes nothing. Adding 15 after that gives 55, which the final step caps to 50.
    /// </summary>
    public void SetProgressedValue( int val_p ,bool isMaximunValue_p) {
        //진행 최대값 갱신일때
        if (isMaximunValue_p) {
            //옵션 값이 있고, 확장 진행값이 크면
            if ((int)optionGoal > 0) {
                
                // In maximum mode the counters only grow, so a value smaller than the stored one
                // is ignored.
                if ((int)optionProgressedValue < val_p) {
                    optionProgressedValue = val_p;
                }
            } else if ((int)progressedValue < val_p) {
                progressedValue = val_p;
            }
            
             
            if (current < val_p) {
                current = val_p;
            }
        
        //진행값 누적일때
        } else  {
            
            //옵션 값이 있으면
            if ((int)optionGoal > 0) {
                // The option and plain counters are never capped here, so they can pass their
                // goals while current stops at goal.
                optionProgressedValue = (int)optionProgressedValue + val_p;
            } else {
                progressedValue = (int)progressedValue + val_p;
            }
            current = (int)current + val_p;
        }
        //진행값이 목표값 이상이 되면, 목표값 레벨로 수정
        if ((int)current >= (int)goal) {
            current = goal;
        }
    }
    
    public int GetProgressedValue() {
        if ((int)optionGoal > 0) {
            // For option missions the result is only 1 or 0. For example, optionGoal 3 with
            // optionProgressedValue 5 gives 1.
            if ((int)optionGoal <= (int)optionProgressedValue) {
                return 1;
            }
            return 0;
        }
        return (int)progressedValue;
    }
    
}
