/*
 * Shows the reward popup for a mission type and grants that mission's reward. Open resets the
 * panels, wires the box button, plays a sound half a second later and, by type, fills the mission
 * text and box sprite; every type except SOCIAL then calls ShowResult at once. ShowResult credits
 * the player (fixed gold for TUTORIAL, otherwise the item and count from the mission data), saves
 * and animates. For H, M or L it also moves that tier's stored mission index on and resets its
 * progress, then rebuilds today's missions. Update refreshes advertisements about once a second
 * while the component runs.
 */
using UnityEngine;

public class UISystemPopupReward : MonoBehaviour
{
    public GameObject pnlBox;

    public GameObject pnlResult;
    public UIButton btnBox;
    public UIButton btnClose;
    public ParticleSystem particleBomb;

    public UILabel lblItemGot;
    public UILabel lblItemQuentity;
    public UISprite pnlItemIcon;

    public UISprite pnlBox_original;
    public UISprite pnlBox_level;

    public PetSlot petSlot;


    public UILabel lblMissionInfo;

    public string type;
    public AudioSource audioSource;

    /// <summary>
    /// Next Time.time at which Update may refresh advertisements; starting at 0 makes the first
    /// frame refresh.
    /// </summary>
    private float adverTime = 0;

    public void Open()
    {
        gameObject.SetActive(true);

        pnlBox.SetActive(true);
        pnlResult.SetActive(false);
        petSlot.gameObject.SetActive(false);

        // Removing before adding keeps repeated Open calls from stacking duplicate click handlers.
        UIEventListener.Get(btnBox.gameObject).onClick -= OnClickBox;
        UIEventListener.Get(btnBox.gameObject).onClick += OnClickBox;

        // The close button stays hidden and disabled until ShowResult turns it back on.
        btnClose.isEnabled = false;
        btnClose.gameObject.SetActive(false);

        // Invoke finds the method by its name string, so renaming RewardPanelSound means changing
        // this string too.
        Invoke("RewardPanelSound", 0.5f);

        // SOCIAL shows its mission text and the plain box but grants nothing here, because
        // ShowResult is not called.
        if (type == "SOCIAL")
        {

            lblMissionInfo.text = AdvancedMissionManager.GetInstance().GetMissionData(type).GetInfoString();

            pnlBox_original.gameObject.SetActive(true);
            pnlBox_level.gameObject.SetActive(false);
        }
        else if (type == "TUTORIAL")
        {
            // The tutorial reward has no mission data behind it, so there is no mission text to
            // show.
            lblMissionInfo.text = "";

            pnlBox_original.gameObject.SetActive(true);
            pnlBox_level.gameObject.SetActive(false);

            ShowResult();
        }
        else
        {
            lblMissionInfo.text = AdvancedMissionManager.GetInstance().GetMissionData(type).GetInfoString();

            pnlBox_original.gameObject.SetActive(false);
            pnlBox_level.gameObject.SetActive(true);

            // Any type other than H or M, including L and unknown values, gets the third box
            // sprite.
            switch (type)
            {
                case "H":
                    pnlBox_level.spriteName = "bg_mission_box1";
                    break;
                case "M":
                    pnlBox_level.spriteName = "bg_mission_box2";
                    break;
                case "L":
                default:
                    pnlBox_level.spriteName = "bg_mission_box3";
                    break;
            }

            // Resizes the sprite to the native size of the image just chosen, since the three box
            // images are swapped into the same sprite.
            pnlBox_level.MakePixelPerfect();

            ShowResult();
        }
    }
    void RewardPanelSound() 
    {

        // The AudioSource is looked up on each call; without one, nothing plays.
        audioSource = gameObject.GetComponent<AudioSource>();
        if (audioSource != null)
        {
            audioSource.loop = false;
            audioSource.Play();
        }
    }
    void Update()
    {
        // Throttles the refresh: a refresh at Time.time 5.2 sets the next one for 6.2. The timer
        // only moves on when UIManager exists, so until then every frame tries again.
        if (adverTime < Time.time) {
            if (UIManager.GetInstance() != null)
            {
                UIManager.GetInstance().RefreshAdvertises();
                adverTime = Time.time + 1f;
            }
        }
    }

    /// <summary>
    /// Clicking the box closes every popup through UIManager instead of revealing a result.
    /// </summary>
    public void OnClickBox(GameObject go)
    {
        UIManager.GetInstance().CloseAllPopups();
    }

    public void ShowResult()
    {
        pnlBox.SetActive(false);
        pnlResult.SetActive(true);


        btnClose.gameObject.SetActive(true);
        btnClose.isEnabled = true;

        pnlItemIcon.gameObject.SetActive(true);
        lblItemQuentity.gameObject.SetActive(true);
        petSlot.gameObject.SetActive(false);


        if (type == "TUTORIAL")
        {
            PlayerInfo pInfo = PlayerInfo.GetInstance();

            pnlItemIcon.spriteName = "goldx10";

            // Gold is set to 20, replacing the balance rather than adding to it, while the label
            // shows +20.
            pInfo.gold = 20;

            pInfo.SaveLocalDatas();
            lblItemQuentity.text = "+" + UIManager.GetCommaScore(20);

            pnlResult.animation.Play("rewardItems");
            particleBomb.gameObject.SetActive(true);
            particleBomb.Play();

            lblItemGot.text = TextDatas.POPUP_REWARD_GETRUBY;

            UIManager.GetInstance().RefreshAllInformations();
        }
        else
        {
            AdvancedMissionData data = AdvancedMissionManager.GetInstance().GetMissionData(type);
            PlayerInfo pInfo = PlayerInfo.GetInstance();

            // A reward_item outside 1 to 6 leaves here with the result panel and close button
            // shown, but with no grant, label text, animation or mission advance.
            if (data.reward_item < 1 || data.reward_item > 6)
            {
                return;
            }
            // Items 3 and 4 cross over to BuyItem indices 3 and 2; the name labels below cross the
            // same way, so icon, stock and text stay matched.
            switch (data.reward_item)
            {
                case 1:
                    pnlItemIcon.spriteName = "item_1";

                    pInfo.BuyItem(0, (int)data.reward_count);
                    UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox();
                    break;
                case 2:
                    pnlItemIcon.spriteName = "item_2";

                    pInfo.BuyItem(1, (int)data.reward_count);
                    UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox();
                    break;
                case 3:
                    pnlItemIcon.spriteName = "item_3";

                    pInfo.BuyItem(3, (int)data.reward_count);
                    UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox();
                    break;
                case 4:
                    pnlItemIcon.spriteName = "item_4";

                    pInfo.BuyItem(2, (int)data.reward_count);
                    UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox();
                    break;
                case 5:
                    pnlItemIcon.spriteName = "money";

                    // Money is added, saved, then recorded in the money history with the same
                    // amount.
                    pInfo.money += (int)data.reward_count;
                    pInfo.SaveLocalDatas();
                    pInfo.AddHistoryMoneyData((int)data.reward_count);
                    break;
                case 6:
                    pnlItemIcon.spriteName = "goldx10";

                    pInfo.gold += (int)data.reward_count;
                    pInfo.SaveLocalDatas();

                    break;
            }

            lblItemQuentity.text = "+" + UIManager.GetCommaScore((int)data.reward_count);

            pnlResult.animation.Play("rewardItems");
            particleBomb.gameObject.SetActive(true);
            particleBomb.Play();

            switch (data.reward_item)
            {
                case 1:
                    lblItemGot.text = string.Format(TextDatas.POPUP_REWARD_GETITEM, TextDatas.ITEM_NAME_0);
                    break;
                case 2:
                    lblItemGot.text = string.Format(TextDatas.POPUP_REWARD_GETITEM, TextDatas.ITEM_NAME_1);
                    break;
                case 3:
                    lblItemGot.text = string.Format(TextDatas.POPUP_REWARD_GETITEM, TextDatas.ITEM_NAME_3);
                    break;
                case 4:
                    lblItemGot.text = string.Format(TextDatas.POPUP_REWARD_GETITEM, TextDatas.ITEM_NAME_2);
                    break;
                case 5:
                    lblItemGot.text = TextDatas.POPUP_REWARD_GETMONEY;
                    break;
                case 6:
                    lblItemGot.text = TextDatas.POPUP_REWARD_GETRUBY;
                    break;
            }

            // For H, M or L the tier's mission index goes up by one and its progress goes back to
            // 0. PlayerPrefs.GetInt returns 0 for a missing key, so the first reward stores 1.
            if (type == "H")
            {
                int count = PlayerPrefs.GetInt("H_mission_idx");
                count++;
                PlayerPrefs.SetInt("H_mission_idx", count);

                PlayerPrefs.SetInt("H_current", 0);
            }
            else if (type == "M")
            {
                int count = PlayerPrefs.GetInt("M_mission_idx");
                count++;
                PlayerPrefs.SetInt("M_mission_idx", count);

                PlayerPrefs.SetInt("M_current", 0);
            }
            else if (type == "L")
            {
                int count = PlayerPrefs.GetInt("L_mission_idx");
                count++;
                PlayerPrefs.SetInt("L_mission_idx", count);

                PlayerPrefs.SetInt("L_current", 0);
            }


            // Runs after the index change, so today's missions are rebuilt from the new index
            // before the UI refresh.
            AdvancedMissionManager.GetInstance().SetTodayMissionData();

            UIManager.GetInstance().RefreshAllInformations();
        }
    }
}
