/*
 * Opens a preview of another player's profile. It fills in the name, best score and distance, and
 * picks the title sprite from the sex slot. It then passes the characters, decoration levels and
 * pets to the character preview and refreshes it. The close button hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIWRPreviewPanel : MonoBehaviour {
    public CharacterPerview charPreview;
    public UIButton btnClose;

    public UILabel lblBestScore;
    public UILabel lblBestDistance;
    public UILabel lblName;

    public UISprite pnlTitle;

    public void Open(string name_p, List<string> options_p, string score_p, string distance_p)
    {
        // Eight empty slots, so a short list still gives every index from 0 to 7. With three
        // entries, slots 3 to 7 stay empty, and entries past the eighth are ignored.
        List<string> options = new List<string>() { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

        for (int i = 0; i < options.Count && i < options_p.Count; i++)
        {
            options[i] = options_p[i];
        }

        gameObject.SetActive(true);

        // Remove then add, so reopening never stacks extra close handlers.
        UIEventListener.Get(btnClose.gameObject).onClick -= OnClickClose;
        UIEventListener.Get(btnClose.gameObject).onClick += OnClickClose;

        lblName.text = UIManager.GetShortID(name_p);

        int score = 0;
        // TryParse leaves 0 when the text is not a number, so the label shows 0.
        int.TryParse(score_p, out score);
        lblBestScore.text = UIManager.GetCommaScore(score);
        int distance = 0;
        int.TryParse(distance_p, out distance);
        lblBestDistance.text = UIManager.GetCommaScore(distance);

        string char1 = options[0];
        string char2 = options[1];
        string pet1 = options[2];
        int deco1 = Util.GetInt(options[3]);
        int deco2 = Util.GetInt(options[4]);
        int sex = Util.GetInt(options[5]);
        string skill1 = options[6];
        string skill2 = options[7];
        // Negative values become 0; only exactly 1 picks the "_e" title, and every other value
        // gets the default.
        if (sex < 0)
            sex = 0;
        if (sex == 1)
            pnlTitle.spriteName = "user_info_text_e";
        else
            pnlTitle.spriteName = "user_info_text";

        int deco1Level = PlayerInfo.GetInstance().TransformDecoLevel(deco1);
        int deco2Level = PlayerInfo.GetInstance().TransformDecoLevel(deco2);

        PetData pet1Data = PlayerInfo.GetInstance().GetPetData(pet1);
        // The second pet is looked up from slot 6, and slot 7 goes to Init unchanged.
        PetData pet2Data = PlayerInfo.GetInstance().GetPetData(skill1);

        charPreview.Init(char1, deco1Level, char2, deco2Level, sex, pet1Data, pet2Data, skill2);
        charPreview.RefreshDisplay();
    }

    public void OnClickClose(GameObject go)
    {
        Close();
    }

    private void Close()
    {
        gameObject.SetActive(false);
    }
}
