/*
 * Holds a character's ability bonuses, all zero or off by default except the start dash distance
 * of 3000, plus a string-keyed table of rune stone float bonuses.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterAbillity
{
    public Xint charAbillity_monsterkillDoubleBonus = ( Xint )0;
    public Xfloat charAbillity_starBonusMultiple = ( Xfloat )0f;
    public Xbool charAbillity_startdash = ( Xbool )false;
    /// <summary>
    /// This is the one default here that is not zero or false; the constructor sets the same 3000
    /// again.
    /// </summary>
    public Xfloat charAbillity_startdashDistance = ( Xfloat )3000f;
    public Xbool charAbillity_destroyFireball = ( Xbool )false;
    public Xint charAbillity_feverScoreBonus = ( Xint )0;
    public Xint charAbillity_dashScoreBonusMultiple = ( Xint )0;
    public Xint charAbillity_startdashScoreBonusMultiple = ( Xint )0;
    public Xint charAbillity_relayPlus1Sec = ( Xint )0;
    public Xint charAbillity_scoreBonusMultipleDuringUseItem = ( Xint )0;
    public Xint chatAbillity_scoreBonusMultipleDuringBomb = ( Xint )0;
    public Xfloat charAbillity_timeBigStarDuringUseItem = ( Xfloat )0f;
    public Xint charAbillity_jumpWingCoinCode = ( Xint )0;
    public Xint charAbillity_magicFeverPercent = ( Xint )0;
    public Xint charAbillity_starScoreMultiple = ( Xint )0;
    public Xint charAbillity_distanceScoreMultiple = ( Xint )0;
    public Xint charAbillity_goldenMonsterPercentPlus = ( Xint )0;

    /// <summary>
    /// Created only in the constructor, so after construction it is empty but not null.
    /// </summary>
    public Dictionary<string, float> runeStoneBonus;

    /// <summary>
    /// Resets most fields to their initializer values; the start dash score multiple and the big
    /// star time are not touched here, but their initializers already give zero.
    /// </summary>
    public CharacterAbillity()
    {
        charAbillity_monsterkillDoubleBonus = ( Xint )0;
        charAbillity_starBonusMultiple = ( Xfloat )0f;
        charAbillity_startdash = ( Xbool )false;
        charAbillity_startdashDistance = ( Xfloat )3000f;
        charAbillity_destroyFireball = ( Xbool )false;
        charAbillity_feverScoreBonus = ( Xint )0;
        charAbillity_dashScoreBonusMultiple = ( Xint )0;
        charAbillity_relayPlus1Sec = ( Xint )0;
        charAbillity_scoreBonusMultipleDuringUseItem = ( Xint )0;
        chatAbillity_scoreBonusMultipleDuringBomb =( Xint )0;
        charAbillity_jumpWingCoinCode = ( Xint )0;
        charAbillity_magicFeverPercent = ( Xint )0;
        charAbillity_starScoreMultiple = (Xint)0;
        charAbillity_distanceScoreMultiple = (Xint)0;
        charAbillity_goldenMonsterPercentPlus = (Xint)0;
        runeStoneBonus = new Dictionary<string, float>();
    }
}
