/*
 * Shows a mission target as a comma-formatted number next to a text sprite picked by mission type,
 * then shifts the whole group sideways for the requested alignment. The one-argument SetData
 * centers the group. Widths are the label's relative width times its x scale, and the sprite's x
 * scale after MakePixelPerfect. GetWidth adds these two widths.
 */
using UnityEngine;

public class MissionInfo : MonoBehaviour
{
    public const string ALIGN_CENTER    = "CENTER";
    public const string ALIGN_LEFT      = "LEFT";
    public const string ALIGN_RIGHT     = "RIGHT";

    public UILabel  lblValue;
    public UISprite pnlText;
    public GameObject mainPanel;

    public void SetData(MissionData md_p)
    {
        SetData(md_p, ALIGN_CENTER);
    }

    public void SetData(MissionData md_p, string align_p)
    {
        lblValue.text = UIManager.GetCommaScore(md_p.targetValue);
        // Only type 1 gets an "m" suffix. A type outside 0–4 keeps whatever sprite was set before.
        switch (md_p.missionType)
        {
        case 0:
            pnlText.spriteName = "font_mission_01";
            break;
        case 1:
            lblValue.text += "m";
            pnlText.spriteName = "font_mission_02";
            break;
        case 2:
            pnlText.spriteName = "font_mission_03";
            break;
        case 3:
            pnlText.spriteName = "font_mission_04";
            break;
        case 4:
            pnlText.spriteName = "font_mission_05";
            break;
        }

        // Sizes the sprite to its texture, so its x scale is its pixel width, which the offsets
        // below read.
        pnlText.MakePixelPerfect();

        float moveX = 0f;

        // LEFT leaves the panel where it is. Any unrecognised align string shifts right by the
        // label width, which mirrors RIGHT.
        switch (align_p)
        {
        case ALIGN_LEFT:
            break;
        case ALIGN_CENTER:
            // Moves by half the difference of label and sprite widths; a 100-wide label and a
            // 40-wide sprite move the panel by 30.
            moveX = ((float)lblValue.relativeSize.x * lblValue.transform.localScale.x - (float)pnlText.transform.localScale.x) * 0.5f;
            mainPanel.transform.localPosition = new Vector3(moveX, 0f, 0f);
            break;
        case ALIGN_RIGHT:
            moveX = -(float)lblValue.relativeSize.x * lblValue.transform.localScale.x;
            mainPanel.transform.localPosition = new Vector3(moveX, 0f, 0f);
            break;
        default:
            moveX = (float)lblValue.relativeSize.x * lblValue.transform.localScale.x;
            mainPanel.transform.localPosition = new Vector3(moveX, 0f, 0f);
            break;
        }
    }

    public float GetWidth()
    {
        return ((float)lblValue.relativeSize.x * lblValue.transform.localScale.x + (float)pnlText.transform.localScale.x);
    }
}
