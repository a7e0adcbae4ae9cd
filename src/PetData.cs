/*
 * Holds one pet's stats, bonus scales and server record, and tracks how long until its product is
 * ready. SetServerPetData turns the server's remaining seconds into an absolute end time in ticks,
 * and UpdateProductTime later rebuilds leftProductSec from that end time. A leftProductSec of -1
 * means no countdown, so both methods skip the record; SetDefaultProduct builds such a record.
 * BonusData's three scales start at 1.
 */
using UnityEngine;
using System;
using epi;

public class PetData
{
    public string code;
    public string type;
    public Xint index = ( Xint )0;
    public bool isSky = false;   
    public bool isMotionAni = false;

    public Xfloat wingCoinPercent = ( Xfloat )0.0f;
    /// <summary>
    /// The multiplier defaults to 1, so it changes nothing until set; the other bonuses default to
    /// 0.
    /// </summary>
    public Xfloat wingCoinMultiple = ( Xfloat )1.0f;
    public Xfloat boosterTime = ( Xfloat )0.0f;
    public Xfloat bridgeTime = ( Xfloat )0.0f;
    public Xfloat bombTime = ( Xfloat )0.0f;
    public Xfloat magnetTime = ( Xfloat )0.0f;
    public Xfloat moneyBonusPercent = ( Xfloat )0.0f;

    public Xfloat feverMagnetPercent = ( Xfloat )0.0f;
    public Xfloat goldMonsterPercentMultiple = ( Xfloat )0.0f;
    public Xint reviveNum = ( Xint )0;
    public Xfloat superFeverPercentMultiple = ( Xfloat )0.0f;
    public Xint addShieldNum = ( Xint )0;
    public Xfloat bombItemPercentMultiple = ( Xfloat )0.0f;
    public Xfloat boosterItemPercentMultiple = ( Xfloat )0.0f;
    public Xint shieldNumWhenRelay = ( Xint )0;
    public Xfloat bombTimeWhenRelay = ( Xfloat )0.0f;

    public Xint reviveFromLeftFallNum = ( Xint )0;
    public Xint reviveFromDownFallNum = ( Xint )0;

    public Xint magicFeverPercent = ( Xint )0;
    public Xfloat startDashAddSec = ( Xfloat )0.0f;
    public Xfloat lastSpurtAddSec = ( Xfloat )0.0f;

    public BonusData bonusData = new BonusData();
    public P_Pet serverPetData = null;
    public epi.PetAbillity serverPetDefaultAbillity = null;

    public bool bMyPet = false;

    /// <summary>
    /// Deadline in DateTime.Now ticks, set only when SetServerPetData gets a record with
    /// leftProductSec of 0 or more.
    /// </summary>
    private long endProductTimeTick = 0;
    private int tmpSec = 0;

    public void SetServerPetData( P_Pet serverPetData_p )
    {
        this.serverPetData = serverPetData_p;
        
        if( serverPetData != null && serverPetData.leftProductSec > -1 )
        {
            // One second is 10,000,000 DateTime ticks, so 90 seconds becomes 900,000,000 ticks.
            long leftSecTick =(long)( serverPetData.leftProductSec * 10000000L );
            endProductTimeTick = System.DateTime.Now.Ticks + leftSecTick;
            // Rewrites leftProductSec at once; time has passed since the end time was computed, so
            // truncation usually gives 89 for a server value of 90.
            UpdateProductTime();
        }
    }

    public void UpdateProductTime()
    {
        if( serverPetData != null && serverPetData.leftProductSec > -1 )
        {
            // Integer division truncates, so 2.5 seconds left reads as 2.
            serverPetData.leftProductSec = (int)( ( endProductTimeTick - System.DateTime.Now.Ticks ) / 10000000L );

            // After the deadline passes the count stays at 0 and never goes negative, so the check
            // on the next call still passes.
            if( serverPetData.leftProductSec < 0 )
            {
                serverPetData.leftProductSec = 0;
            }
        }
    }

    public void SetDefaultProduct( string productCode_p )
    {
        serverPetData = new P_Pet();
        serverPetData.count = 0;
        // -1 makes SetServerPetData's timing step and UpdateProductTime skip this record.
        serverPetData.leftProductSec = -1;
        serverPetData.product = productCode_p;
    }
}

public class BonusData
{
    public Xfloat monsterScoreScale;
    public Xfloat starComboScale;
    public Xfloat moneyScale;

    public BonusData()
    {
        monsterScoreScale = ( Xfloat )1;
        starComboScale = ( Xfloat )1;
        moneyScale = ( Xfloat )1;

    }

}
