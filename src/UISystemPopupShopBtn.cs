/*
 * Holds the inspector-wired parts, an index and a type number for one shop button, with no
 * behaviour of its own.
 */
using UnityEngine;

public class UISystemPopupShopBtn : MonoBehaviour
{
    public int index = 0;
    public int type = 0;
    public UIButton btn;
    public UISlicedSprite panel;
    public UISlicedSprite discountPanel;
    public UILabel lblNum;
    public UILabel lblPrice;
    public UILabel lblInfo;
    public UISprite rm;
}
