/*
 * Plain data record for one shop menu entry, filled field by field by ShopDatas.Init.
 */
using UnityEngine;

public class ShopItemData   {

    public string id;
    public string name;
    public string info;
    public int cost_money;
    public int cost_gold;
    public int quentity;
    public int originalPrice; //정가...
	// 로컬라이제이션 때문에 string으로 변경
    public string cash;
    public string dc;  
    public string gift;
}
