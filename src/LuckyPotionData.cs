/*
 * Plain container of dash, time, shield, star bonus and money values, with no logic.
 */
using UnityEngine;

public class LuckyPotionData
{
    public float startDashDistance;
    public float lastSpurtTime;
    public bool isRelayShield;
    public float relayDashTime;
    public float starBonusPlus;
    public int money;
    public int gold;
   
}
