/*
 * Shows one attendance day as either a check mark or a reward icon; SetChecked and SetReward each
 * turn one on and the other off. SetReward expects "code:value".
 */
using UnityEngine;

public class EventSlot_Attendance : MonoBehaviour 
{
    public UISprite pnlChecked;
    public RewardIcon rewardIcon;

    public void SetChecked()
    {
        this.pnlChecked.gameObject.SetActive(true);
        this.rewardIcon.gameObject.SetActive(false);
    }

    public void SetReward(string rewardData_p)
    {
        this.pnlChecked.gameObject.SetActive(false);
        this.rewardIcon.gameObject.SetActive(true);
        string[] tokens = rewardData_p.Split(':');
        this.rewardIcon.SetIcon(tokens[0], tokens[1]);
    }
}
