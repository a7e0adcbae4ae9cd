/*
 * Shows one currency amount picked by the type string ("GOLD" or "MONEY"). When a shop button is
 * set, clicking it opens the matching shop popup. The label only updates when RefreshValues is
 * called from outside, and any other type leaves it untouched.
 */
using UnityEngine;

public class UIMoneyViewer : MonoBehaviour {
    public UIButton btnShopLink;

    public UILabel lblValue;
    public string type;
    

    private void Start() {
        if (btnShopLink != null) {
            UIEventListener.Get(btnShopLink.gameObject).onClick -= this.OnBtnBuy;
            UIEventListener.Get(btnShopLink.gameObject).onClick += this.OnBtnBuy;
        }
    }

    public void RefreshValues() {
        if (this.type == "GOLD") {
            // Amounts of 9999999 or more show as "+" plus the capped number, so the (int) cast
            // below only sees smaller values.
            if (PlayerInfo.GetInstance().gold >= 9999999) {
                lblValue.text = "+" + UIManager.GetCommaScore(9999999);
            }
            else {
                lblValue.text = UIManager.GetCommaScore((int)PlayerInfo.GetInstance().gold);
            }
        }
        else if (this.type == "MONEY") {
            if (PlayerInfo.GetInstance().money >= 9999999) {
                lblValue.text = "+" + UIManager.GetCommaScore(9999999);
            }
            else {
                lblValue.text = UIManager.GetCommaScore((int)PlayerInfo.GetInstance().money);
            }
        }
    }

    // 버튼을 누를 시, 상점창으로 이동
    private void OnBtnBuy(GameObject go) {
        // A type string other than the two above opens no shop.
        if (this.type == "GOLD") {
            UISystemPopup.OpenPopupShopGold();
        }
        else if (this.type == "MONEY") {
		UISystemPopup.OpenPopupShopMoney();
	}
    }
}
