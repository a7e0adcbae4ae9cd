/*
 * Drives one character slot in a relay-selection list. SetData binds the click handler, picks a
 * grade background, draws the runner through RefreshDisplay and SetDisplayCharacterMotion, and
 * fills in the level label. Locked characters appear as black silhouettes with no deco and no
 * level text. Clicking an unlocked character other than the current PlayerInfo type stores it as
 * the relay character, saves, and refreshes the popup's list. RefreshIcon sets a separate static
 * icon sprite.
 */
using UnityEngine;


public class CharacterSelectRelaySlot : MonoBehaviour
{
    public Player displayPlayer;
    public UISprite pnlBack;
    public UISprite pnlSprite;
    public UISprite pnlRelay;
    public UILabel lblLevel;

    public UIButton btnSelect;

    string slotCode;

    Color oldCharColor;
    Color oldDecoColor;

    public void SetData(string code, bool bUnlock)
    {
        // Removing the handler before adding it keeps exactly one subscription when SetData runs
        // again on a reused slot.
        UIEventListener.Get(btnSelect.gameObject).onClick -= OnClickSelect;
        UIEventListener.Get(btnSelect.gameObject).onClick += OnClickSelect;

        slotCode = code;
        PlayerInfo info = PlayerInfo.GetInstance();

        // This runs before drawing because SetDisplayCharacterMotion only ever darkens colors and
        // never restores them.
        displayPlayer.ResetColor();
        pnlSprite.gameObject.SetActive(false);
        pnlBack.gameObject.SetActive(true);

        // D, C and B share one background, and A and S share another. Any other grade hides the
        // background.
        switch (info.gradeDic[code])
        {
            case "D":
            case "C":
            case "B":
                pnlBack.spriteName = "etc_level_char_bg";
                break;
            case "A":
            case "S":
                pnlBack.spriteName = "A_level_char_bg";
                break;
            default:
                pnlBack.gameObject.SetActive(false);
                break;
        }
        pnlBack.MakePixelPerfect();

        

        RefreshDisplay(bUnlock);
       
            int level = info.GetCharacterLevel(code);
            lblLevel.text = string.Format(TextDatas.SHOP_MYINFO_LEVEL, level);
            // A locked character gets an empty level label even though its level was just read.
            if (!info.IsUnlockedCharacter(code))
            {
                lblLevel.text = string.Empty;
            }
        
    }

    public string getCode(){
        return slotCode;
    }

   public void OnClickSelect(GameObject go)
    {
        PlayerInfo info = PlayerInfo.GetInstance();

        // Clicking a locked character, or the one already in use, does nothing.
        if(info.IsUnlockedCharacter(slotCode) && info.type != slotCode)
        {
            info.relayReadyCharacter = slotCode;
            info.SaveLocalDatas();
            UIManager.GetInstance().popupChangeChartacter.RefreshMyCharacters();
        }
        
    }

	public void RefreshDisplay(bool bUnlock)
	{
        string code = slotCode;
        ResourceManager.GetInstance().GetRunnerSprite(code, displayPlayer.ani, "run", false);
        PlayerInfo info = PlayerInfo.GetInstance();
        int decoLevel = 0;
        int level = 0;
        // A locked character keeps deco level 0, so no deco layer is shown. An unlocked one
        // converts its level through TransformDecoLevel.
        if (info.IsUnlockedCharacter(slotCode))
        {// 해금되면 실제 deco 레벨
            level = info.GetCharacterLevel(slotCode);
            decoLevel = info.TransformDecoLevel(level);
        }

        if (decoLevel > 0)
        {
            displayPlayer.deco0.gameObject.SetActive(true);
            ResourceManager.GetInstance().GetRunnerDecoSprite(code, decoLevel - 1, displayPlayer.deco0.ani, false);
        }
        else
        {
            displayPlayer.deco0.gameObject.SetActive(false);
        }
        // If loading the run sprite produced no animation, this retries the same code through the
        // overload without a motion name and hides the deco.
        if (displayPlayer.ani.anim == null)
        {
            ResourceManager.GetInstance().GetRunnerSprite(slotCode, displayPlayer.ani, false);
            decoLevel = 0;
            displayPlayer.deco0.gameObject.SetActive(false);
        }

        SetDisplayCharacterMotion("run", 20, bUnlock);
	}

    public void SetDisplayCharacterMotion(string motion_p, int fps_p, bool bUnlock)
    {
        int fps= fps_p;
        string motion = motion_p;

        PlayerInfo info = PlayerInfo.GetInstance();

        displayPlayer.ani.Play(motion_p, 0f);
        displayPlayer.ani.SetFPS(fps);
        int decoLevel = 0;
        int level =0;

        // A locked slot is tinted opaque black so it shows as a silhouette, and the deco below
        // gets the same tint.
        if (!bUnlock)
        {
            Color color = new Color(0f, 0f, 0f, 1f);
            displayPlayer.ani.color = color;
        }

        if (info.IsUnlockedCharacter(slotCode))
        {
            level = info.GetCharacterLevel(slotCode);
            decoLevel = info.TransformDecoLevel(level);
        }
   
        if (decoLevel > 0)
        {
            displayPlayer.deco0.gameObject.SetActive(true);
            displayPlayer.deco0.ani.Play(motion_p, 0f);
            if (!bUnlock)
            {
                Color color = new Color(0f, 0f, 0f, 1f);
                displayPlayer.deco0.ani.color = color;
            }
            try
            {
                displayPlayer.deco0.ani.CurrentClip.fps = fps_p;
            }
            catch {}
        }
        else
        {
            displayPlayer.deco0.gameObject.SetActive(false);
        }

    }

    public void RefreshIcon(string code_p, bool bUnlock)
    {
        PlayerInfo info = PlayerInfo.GetInstance();

        // The number is padded with zeros to two digits, and the suffix is the deco level plus
        // one. So CHAR3 at deco level 1 gives character_03_2, and a locked CHAR3 gets suffix 4,
        // giving character_03_4.
        var spiteFormat = "character_{0:D2}_{1}";
        var iconType  = (info.GetDecoCharacterLevel(code_p) +1).ToString();
        
        if(info.IsUnlockedCharacter(code_p) == false)
        {
            iconType = "4";
        }

        // A code not listed here leaves the sprite name unchanged.
        switch (code_p){
        case "CHAR1":
            pnlSprite.spriteName = string.Format(spiteFormat, 1, iconType);
            break;
        case "CHAR2":
            pnlSprite.spriteName = string.Format(spiteFormat, 2, iconType);
            break;
        case "CHAR3":
            pnlSprite.spriteName = string.Format(spiteFormat, 3, iconType);
            break;
        case "CHAR4":
            pnlSprite.spriteName = string.Format(spiteFormat, 4, iconType);
            break;
        case "CHAR5":
            pnlSprite.spriteName = string.Format(spiteFormat, 5, iconType);
            break;
        case "CHAR6":
            pnlSprite.spriteName = string.Format(spiteFormat, 6, iconType);
            break;
        case "CHAR7":
            pnlSprite.spriteName = string.Format(spiteFormat, 7, iconType);
            break;
        case "CHAR8":
            pnlSprite.spriteName = string.Format(spiteFormat, 8, iconType);
            break;
        case "CHAR9":
            pnlSprite.spriteName = string.Format(spiteFormat, 9, iconType);
            break;
        case "CHAR10":
            pnlSprite.spriteName = string.Format(spiteFormat, 10, iconType);
            break;
        case "CHAR11":
            pnlSprite.spriteName = string.Format(spiteFormat, 11, iconType);
            break;
        case "CHAR12":
            pnlSprite.spriteName = string.Format(spiteFormat, 12, 4);
            break;
        case "CHAR13":
            pnlSprite.spriteName = string.Format(spiteFormat, 13, iconType);
            break;
        }

        // Only unlocked icons are resized to their sprite, and locked ones are tinted black
        // instead.
        if(bUnlock == true)
        {
            pnlSprite.MakePixelPerfect();
        }
        else
        {
            Color color = new Color(0f, 0f, 0f, 1f);
            pnlSprite.color = color;
        }
    }
}
