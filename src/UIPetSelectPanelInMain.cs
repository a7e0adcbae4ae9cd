/*
 * Runs the two pet-slot buttons on the main screen. Button one always opens the pet change popup.
 * Button two opens it only when the player owns more than one pet slot, and otherwise asks
 * PlayerInfo to add a slot. RefreshPetButtons sets the unselected and buy-slot panels from
 * PlayerInfo's slot count and pet strings, so it needs calling after those change.
 */
using UnityEngine;

public class UIPetSelectPanelInMain : MonoBehaviour {
    public UIButton btnSub1;
    public UIButton btnSub2;
    public GameObject pnlUnselectedSub1;
    public GameObject pnlUnselectedSub2;
    public GameObject pnlBuyPetSlot;

	// Use this for initialization
	void Start () {
        UIEventListener.Get(this.btnSub1.gameObject).onClick += this.OnChangePet1;
        UIEventListener.Get(this.btnSub2.gameObject).onClick += this.OnChangePet2;
	}

    void OnChangePet1(GameObject go) {
        UIManager.GetInstance().popupChangePet.Open();
    }

    void OnChangePet2(GameObject go) {
        // A second slot has to be bought before it can take a pet.
        if (PlayerInfo.GetInstance().totalPetSlot > 1) {
            UIManager.GetInstance().popupChangePet.Open();
        } else {
            PlayerInfo.GetInstance().SendAddPetSlot();
        }
    }

    public void RefreshPetButtons() {
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        // With one slot, the second button shows only the buy-slot panel. An empty pet string
        // marks slot one as unselected.
        if (playerInfo.totalPetSlot == 1) {
            if (playerInfo.pet == string.Empty) {
                this.pnlUnselectedSub1.gameObject.SetActive(true);
            }
            else {
                this.pnlUnselectedSub1.gameObject.SetActive(false);
            }
            this.pnlUnselectedSub2.gameObject.SetActive(false);
            this.pnlBuyPetSlot.gameObject.SetActive(true);

        } else {
            // Once a second slot exists, the buy panel is hidden.
            this.pnlBuyPetSlot.gameObject.SetActive(false);
            // With two slots sub1 follows pet and sub2 follows pet2.
            if (playerInfo.pet == string.Empty) {
                this.pnlUnselectedSub1.gameObject.SetActive(true);
            } else {
                this.pnlUnselectedSub1.gameObject.SetActive(false);
            }
            if (playerInfo.pet2 == string.Empty) {
                this.pnlUnselectedSub2.gameObject.SetActive(true);
            } else {
                this.pnlUnselectedSub2.gameObject.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update () {
	}
}
