/*
 * Drives one character card in a character shop or selection list. SetData splits a shop code such
 * as "CHAR3:GOLD" into a character code and a type, and wires the select and level-up buttons. It
 * then fills the name, grade background, portrait, level, level-up cost and price from the
 * PlayerInfo, ShopDatas, TextDatas and LevelDatas singletons. RefreshSelect and RefreshRelay
 * toggle the selected, selectable and relay markers from the player's current type and
 * relayReadyCharacter, and they can also be called from outside when those change. A click either
 * finishes a relay assignment in popupChangeChartacter, buys a locked character or selects an
 * owned one, while Update re-runs RefreshPrice every frame.
 */
using UnityEngine;
using System;

public class CharacterSlot : MonoBehaviour
{
    // ------------------------------------------------------------------------------------- Definition

    // 캐릭터 코드
    public string code;
    // 상점 코드.
    public string code_shop;
    // 상점 타입.
    public string code_type;

    // 스몰 아이콘 코드
    public string codeSmallIcon;

    // ------------------------------------------------------------------------------------- Component

    // 구매 버튼
    public UIButton btnSelect;
    public UIButton btnRuneStone;
    // 캐릭터 스프라이트
    public UISprite pnlSprite;
    /// <summary>
    /// Overlay used only by the CHAR6, CHAR7, CHAR8 and CHAR11 portraits; every use checks it for
    /// null, so a prefab may leave it unassigned.
    /// </summary>
    public UISprite pnlSprite_pet;
    public UISprite pnlName;
    public UISprite pnlBack;
    /// <summary>
    /// RefreshPrice turns on one of these three icons, matching the first positive price in the
    /// order gold, money, real money; if all three prices are zero, the icons keep their previous
    /// state.
    /// </summary>
    public UISprite pnlPriceIconMoney;
    public UISprite pnlPriceIconGold;
    public UISprite pnlPriceIconRMB;
    public UISprite pnlRelay;
    public UISprite pnlPayBackground;
    public UILabel lblPrice;
    /// <summary>
    /// Holds the ShopDatas OP price while that price is positive; RefreshPrice sets it to empty
    /// otherwise.
    /// </summary>
    public UILabel lblPrice_money_op;
    public UILabel lblInfo;
    public UISprite pnlIconSmall;
    /// <summary>
    /// SetData hides this line for locked characters, and RefreshPrice shows it again whenever the
    /// OP price for code_shop is positive.
    /// </summary>
    public UISprite pnlOPLine;

    // 가격정보
    public int needGold = 0;
    /// <summary>
    /// These price fields are overwritten from ShopDatas on every RefreshPrice call, and Update
    /// makes that call each frame, so values set from outside are replaced on the next frame.
    /// </summary>
    public int needMoney = 0;
    public int needRealMoney = 0;
    /// <summary>
    /// Holds the dc text of the price entry for code_shop; when it is empty, pnlNamePanel (which
    /// holds lblDC) is hidden.
    /// </summary>
    public string dc;


    // 레벨업 관련
    public UIButton btnLevelUp;
    public UILabel lblLevelUpPrice;
    /// <summary>
    /// Shows the character level only for unlocked characters; SetData blanks it otherwise.
    /// </summary>
    public UILabel lblLevel;

    // 선택 UI
    public UISprite pnlSelect;
    /// <summary>
    /// pnlSelected marks the player's current character and pnlSelect marks an owned but unselected
    /// one; RefreshSelect shows at most one of them.
    /// </summary>
    public UISprite pnlSelected;

    // 등급 UI
    public UISprite pnlGrade;

    // 패널 오브젝트
    public GameObject pnlPrice;
    /// <summary>
    /// Holds lblDC; SetData shows it only for a locked character that isUnlock_p does not force
    /// open and whose dc text is non-empty.
    /// </summary>
    public GameObject pnlNamePanel;
    public UILabel lblDC;

    // 룬스톤
    public RuneStoneSlot runeStoneSlot;
    public UISprite pnlRuneStoneBtnBack;

    /// <summary>
    /// Shown together with btnLevelUp only while the character is owned and LevelDatas still allows
    /// a level-up.
    /// </summary>
    public UISprite sprIssueIcon;
    public UILabel time_left;

    public GameObject time_;

    public bool isUnlock;

    // ------------------------------------------------------------------------------------- Interface

    // IconSmall 갱신.
    public void RefreshIconSmall(string code_p,int evolutionLevel_p = 0)
    {
        // The sprite name is built from the number after CHAR plus "_e" for evolved characters.
        // For example, "CHAR3" with evolutionLevel_p 1 gives "ranking_btn_c3_e", and with 0 it
        // gives "ranking_btn_c3". Codes outside CHAR1–CHAR13 hide the icon, but codeSmallIcon
        // still records them.
        this.codeSmallIcon =  code_p;
        string nameFormat = "ranking_btn_c{0}{1}";
        string nameAdd = string.Empty;
        if (evolutionLevel_p>0)
        {
            // 진화캐릭터.
            nameAdd = "_e";
        }
        // The icon is switched on and given the first icon atlas before the switch, so only the
        // default case needs to hide it again.
        pnlIconSmall.gameObject.SetActive(true);
        pnlIconSmall.atlas = ResourceManager.GetInstance().iconAtlases[0];
        switch (code_p)
        {
            case "CHAR1":
                pnlIconSmall.spriteName = string.Format(nameFormat,"1",nameAdd);
                break;
            case "CHAR2":
                pnlIconSmall.spriteName = string.Format(nameFormat, "2",nameAdd);
                break;
            case "CHAR3":
                pnlIconSmall.spriteName = string.Format(nameFormat, "3",nameAdd);
                break;
            case "CHAR4":
                pnlIconSmall.spriteName = string.Format(nameFormat, "4",nameAdd);
                break;
            case "CHAR5":
                pnlIconSmall.spriteName = string.Format(nameFormat, "5",nameAdd);
                break;
            case "CHAR6":
                pnlIconSmall.spriteName = string.Format(nameFormat, "6",nameAdd);
                break;
            case "CHAR7":
                pnlIconSmall.spriteName = string.Format(nameFormat, "7",nameAdd);
                break;
            case "CHAR8":
                pnlIconSmall.spriteName = string.Format(nameFormat, "8",nameAdd);
                break;
            case "CHAR9":
                pnlIconSmall.spriteName = string.Format(nameFormat, "9",nameAdd);
                break;
            case "CHAR10":
                pnlIconSmall.spriteName = string.Format(nameFormat, "10",nameAdd);
                break;
            case "CHAR11":
                pnlIconSmall.spriteName = string.Format(nameFormat, "11",nameAdd);
                break;
            case "CHAR12":
                pnlIconSmall.spriteName = string.Format(nameFormat, "12",nameAdd);
                break;
            case "CHAR13":
                pnlIconSmall.spriteName = string.Format(nameFormat, "13",nameAdd);
                break;
            default:
                pnlIconSmall.gameObject.SetActive(false);
                break;
        }
        // This step also runs in the hidden default case, where it sizes the widget to whatever
        // sprite it already had.
        pnlIconSmall.MakePixelPerfect();
    }

    // 아이콘 갱신
    public void RefreshIcon(string code_p)
    {
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        // Portrait names follow "character_NN_L", where the codes are passed as two-digit strings.
        // L is the deco level plus one for unlocked characters and a fixed "4" for locked ones, so
        // an unlocked CHAR5 at deco level 0 becomes "character_05_1".
        string nameFormat = "character_{0:D2}_{1}";
        string nameLevel = (playerInfo.GetDecoCharacterLevel(code_p) + 1).ToString();
        if (playerInfo.IsUnlockedCharacter(code_p))
        {
        }
        else
        {
            nameLevel = "4";
        }
		
		// The pet overlay is hidden first, so a slot reused for a character without a pet does not
		// keep the previous one visible; the pet cases turn it back on.
		if (pnlSprite_pet != null)
			pnlSprite_pet.gameObject.SetActive(false);
		
        // A code outside CHAR1–CHAR13 matches no case, so pnlSprite keeps its previous sprite
        // name.
        switch (code_p)
        {
            case "CHAR1":
                pnlSprite.spriteName = string.Format(nameFormat, "01", nameLevel);
                break;
            case "CHAR2":
                pnlSprite.spriteName = string.Format(nameFormat, "02", nameLevel);
                break;
            case "CHAR3":
                pnlSprite.spriteName = string.Format(nameFormat, "03", nameLevel);
                break;
            case "CHAR4":
                pnlSprite.spriteName = string.Format(nameFormat, "04", nameLevel);
                break;
            case "CHAR5":
                pnlSprite.spriteName = string.Format(nameFormat, "05", nameLevel);
                break;
            case "CHAR6":
                pnlSprite.spriteName = string.Format(nameFormat, "06", nameLevel);
				
				if (pnlSprite_pet != null)
				{
					pnlSprite_pet.gameObject.SetActive(true);
					pnlSprite_pet.spriteName = "character_06_pet";
					pnlSprite_pet.MakePixelPerfect();
				}
                break;
            case "CHAR7":
                pnlSprite.spriteName = string.Format(nameFormat, "07", nameLevel);
								
				if (pnlSprite_pet != null)
				{
					pnlSprite_pet.gameObject.SetActive(true);
					pnlSprite_pet.spriteName = "character_07_pet";
					pnlSprite_pet.MakePixelPerfect();
				}
                break;
            case "CHAR8":
                pnlSprite.spriteName = string.Format(nameFormat, "08", nameLevel);
								
				if (pnlSprite_pet != null)
				{
					pnlSprite_pet.gameObject.SetActive(true);
					pnlSprite_pet.spriteName = "character_08_pet";
					pnlSprite_pet.MakePixelPerfect();
				}
                break;
            case "CHAR9":
                pnlSprite.spriteName = string.Format(nameFormat, "09", nameLevel);
                break;
            case "CHAR10":
                pnlSprite.spriteName = string.Format(nameFormat, "10", nameLevel);
                break;
            case "CHAR11":
                pnlSprite.spriteName = string.Format(nameFormat, "11", nameLevel);
				
				if (pnlSprite_pet != null)
				{
					pnlSprite_pet.gameObject.SetActive(true);
					pnlSprite_pet.spriteName = "character_11_pet";
					pnlSprite_pet.MakePixelPerfect();
				}
                break;
            case "CHAR12":
                // CHAR12 always uses the "4" portrait, whatever its deco level or unlock state.
                pnlSprite.spriteName = string.Format(nameFormat, "12", "4");
                break;
            case "CHAR13":
                pnlSprite.spriteName = string.Format(nameFormat, "13", nameLevel);
                break;
        }
        pnlSprite.MakePixelPerfect();
    }
    // 아이콘 갱신( 이전 데코 기준 )
    public void RefreshIconPrevDeco(string code_p)
    {
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        string nameFormat = "character_{0:D2}_{1}";
        // This works like RefreshIcon, except the level suffix is the deco level itself with no
        // +1. For example, deco level 2 gives "_2" here but "_3" in RefreshIcon, while locked
        // characters still get "4".
        string nameLevel = playerInfo.GetDecoCharacterLevel(code_p).ToString();
        if (playerInfo.IsUnlockedCharacter(code_p))
        {
        }
        else
        {
            nameLevel = "4";
        }
		
		// The overlay is reset before the switch for the same reason as in RefreshIcon: otherwise
		// a reused slot could keep an old pet showing.
		if (pnlSprite_pet != null)
			pnlSprite_pet.gameObject.SetActive(false);
		
        switch (code_p)
        {
            case "CHAR1":
                pnlSprite.spriteName = string.Format(nameFormat, "01", nameLevel);
                break;
            case "CHAR2":
                pnlSprite.spriteName = string.Format(nameFormat, "02", nameLevel);
                break;
            case "CHAR3":
                pnlSprite.spriteName = string.Format(nameFormat, "03", nameLevel);
                break;
            case "CHAR4":
                pnlSprite.spriteName = string.Format(nameFormat, "04", nameLevel);
                break;
            case "CHAR5":
                pnlSprite.spriteName = string.Format(nameFormat, "05", nameLevel);
                break;
            case "CHAR6":
                pnlSprite.spriteName = string.Format(nameFormat, "06", nameLevel);
				
				if (pnlSprite_pet != null)
				{
					pnlSprite_pet.gameObject.SetActive(true);
					pnlSprite_pet.spriteName = "character_06_pet";
					pnlSprite_pet.MakePixelPerfect();
				}
                break;
            case "CHAR7":
                pnlSprite.spriteName = string.Format(nameFormat, "07", nameLevel);
				
				if (pnlSprite_pet != null)
				{
					pnlSprite_pet.gameObject.SetActive(true);
					pnlSprite_pet.spriteName = "character_07_pet";
					pnlSprite_pet.MakePixelPerfect();
				}
                break;
            case "CHAR8":
                pnlSprite.spriteName = string.Format(nameFormat, "08", nameLevel);
				
				if (pnlSprite_pet != null)
				{
					pnlSprite_pet.gameObject.SetActive(true);
					pnlSprite_pet.spriteName = "character_08_pet";
					pnlSprite_pet.MakePixelPerfect();
				}
                break;
            case "CHAR9":
                pnlSprite.spriteName = string.Format(nameFormat, "09", nameLevel);
                break;
            case "CHAR10":
                pnlSprite.spriteName = string.Format(nameFormat, "10", nameLevel);
                break;
            case "CHAR11":
                pnlSprite.spriteName = string.Format(nameFormat, "11", nameLevel);
				
				if (pnlSprite_pet != null)
				{
					pnlSprite_pet.gameObject.SetActive(true);
					pnlSprite_pet.spriteName = "character_11_pet";
					pnlSprite_pet.MakePixelPerfect();
				}
                break;
            case "CHAR12":
                // As in RefreshIcon, CHAR12 is pinned to the "4" portrait.
                pnlSprite.spriteName = string.Format(nameFormat, "12", "4");
                break;
            case "CHAR13":
                pnlSprite.spriteName = string.Format(nameFormat, "13", nameLevel);
                break;
        }
        pnlSprite.MakePixelPerfect();
    }

    // 데이터 지정
    public void SetData(string shopCode_p, bool isUnlock_p)
    {
        // shopCode_p is either "code" or "code:type", so "CHAR13:GOLD" gives code "CHAR13" and
        // code_type "GOLD"; any tokens after the second are ignored.
        string[] tokens = shopCode_p.Split(':');
        code_shop = shopCode_p;
        code = tokens[0];
        code_type = string.Empty;
        if (tokens.Length > 1)
        {
            code_type = tokens[1];
        }

        // Each handler is removed before it is added, so repeated SetData calls on the same slot
        // leave exactly one handler per button.
        UIEventListener.Get(btnSelect.gameObject).onClick -= OnClickSelect;
        UIEventListener.Get(btnSelect.gameObject).onClick += OnClickSelect;
        UIEventListener.Get(btnLevelUp.gameObject).onClick -= OnClickLevelUp;
        UIEventListener.Get(btnLevelUp.gameObject).onClick += OnClickLevelUp;

        // An empty code, as from "" or ":GOLD", hides the whole slot and skips every later
        // refresh; RefreshPrice also returns early for inactive slots.
        if (string.IsNullOrEmpty(code))
        {
            gameObject.SetActive(false);
        }
        else
        {
            PlayerInfo playerInfo = PlayerInfo.GetInstance();

            // The slot is activated before RefreshSelect and RefreshRelay because both check
            // gameObject.activeSelf and would otherwise do nothing.
            gameObject.SetActive(true);

            RefreshSelect();
            RefreshRelay();

            // 가격 정보 표시.
            if(isUnlock_p)
            {
                // When isUnlock_p is true, the owned layout is used (no price panel, no name
                // panel) whatever PlayerInfo reports.
                pnlPrice.gameObject.SetActive(false);
                pnlNamePanel.gameObject.SetActive(false);
            }
            else
            {
                if (playerInfo.IsUnlockedCharacter(code))
                {
                    pnlPrice.gameObject.SetActive(false);
                    pnlNamePanel.gameObject.SetActive(false);
                }
                else
                {
                    // Locked characters show the price panel here with the OP line hidden;
                    // RefreshPrice then decides whether the OP line appears.
                    pnlPrice.gameObject.SetActive(true);
                    pnlOPLine.gameObject.SetActive(false);

                    dc = ShopDatas.GetInstance().GetCharacterPrice(code_shop).dc;
                    if (string.IsNullOrEmpty(dc))
                    {
                        pnlNamePanel.gameObject.SetActive(false);
                    }
                    else
                    {
                        pnlNamePanel.gameObject.SetActive(true);
                        lblDC.text = dc;
                    }
                }
            }

            // CHAR_INFOS and gradeDic are looked up with code as the key, so every code passed in
            // needs an entry in both.
            lblInfo.text = TextDatas.GetInstance().CHAR_INFOS[code];

            // 캐릭터 타이틀 갱신
            switch (code)
            {
                // A code outside CHAR1–CHAR13 keeps whatever name sprite the slot had before.
                case "CHAR1":
                    pnlName.spriteName = "font_characterName_01";
                    break;
                case "CHAR2":
                    pnlName.spriteName = "font_characterName_02";
                    break;
                case "CHAR3":
                    pnlName.spriteName = "font_characterName_03";
                    break;
                case "CHAR4":
                    pnlName.spriteName = "font_characterName_04";
                    break;
                case "CHAR5":
                    pnlName.spriteName = "font_characterName_05";
                    break;
                case "CHAR6":
                    pnlName.spriteName = "font_characterName_06";
                    break;
                case "CHAR7":
                    pnlName.spriteName = "font_characterName_07";
                    break;
                case "CHAR8":
                    pnlName.spriteName = "font_characterName_08";
                    break;
                case "CHAR9":
                    pnlName.spriteName = "font_characterName_09";
                    break;
                case "CHAR10":
                    pnlName.spriteName = "font_characterName_10";
                    break;
                case "CHAR11":
                    pnlName.spriteName = "font_characterName_11";
                    break;
                case "CHAR12":
                    pnlName.spriteName = "font_characterName_12";
                    break;
                case "CHAR13":
                    pnlName.spriteName = "font_characterName_13";
                    break;
            }
            pnlName.MakePixelPerfect();

            pnlBack.gameObject.SetActive(true);
            // Grades D, C and B use "bg_card", while A and S use "bg_card02". Any other grade
            // hides the background, yet pnlGrade below still gets "bg_class_" followed by that
            // grade.
            switch (playerInfo.gradeDic[code])
            {
                case "D":
                case "C":
                case "B":
                    pnlBack.spriteName = "bg_card";
                    break;
                case "A":
                case "S":
                    pnlBack.spriteName = "bg_card02";
                    break;
                default:
                    pnlBack.gameObject.SetActive(false);
                    break;
            }

            pnlGrade.spriteName = "bg_class_" + playerInfo.gradeDic[code];
            pnlGrade.MakePixelPerfect();

            // 등급별 배경판 변경
            pnlBack.MakePixelPerfect();

            // 아이콘 갱신
            RefreshIcon(code);

            // 획득중인 캐릭터의 경우 레벨정보 표시.
            int level = playerInfo.GetCharacterLevel(code);

            // The level text is written first and then blanked for locked characters, so only
            // owned characters show a level.
            lblLevel.text = string.Format(TextDatas.SHOP_MYINFO_LEVEL, level);
            if (!playerInfo.IsUnlockedCharacter(code))
            {
                lblLevel.text = string.Empty;
            }

            // 레벨업 버튼 표시 , 최대레벨이 아니며, 보유중인 캐릭터일 경우 표시한다.
            if (LevelDatas.GetInstance().CanLevelUpCharacter(code) && playerInfo.IsUnlockedCharacter(code))
            {
                // The cost shown is GetLevelUpPrice for the current level with 0 as the third
                // argument, the same call OnClickLevelUp makes.
                btnLevelUp.gameObject.SetActive(true);
                lblLevelUpPrice.text = UIManager.GetCommaScore(ShopDatas.GetInstance().GetLevelUpPrice(code, level,0));

                // 레벨업 이슈 이펙트 표시.
                sprIssueIcon.gameObject.SetActive(true);
            }
            else
            {
                btnLevelUp.gameObject.SetActive(false);
                sprIssueIcon.gameObject.SetActive(false);
            }

            // RefreshPrice runs last here and again every frame from Update; it sets the price
            // icons and label even when pnlPrice is hidden.
            RefreshPrice();
        }
    }
    /// <summary>
    /// Re-reads the gold, money and real money prices for code_shop and uses the first positive
    /// one, in that order, for the icon, background sprite and label. For example, gold 0 and money
    /// 1500 give the money icon, "back_btn_MoneyPay" and GetCommaScore(1500). If all three are
    /// zero, the icons, background and label keep their previous state.
    /// </summary>
    private void RefreshPrice()
    {
        // 정보가 없으면 가격 갱신 안함.
        if (string.IsNullOrEmpty(code_shop)) return;

        // The method is skipped while the slot is inactive; this also covers the empty-code case
        // in SetData.
        if (!gameObject.activeSelf) return;

        needGold = ShopDatas.GetInstance().GetCharacterPrice(code_shop).gold;
        needMoney = ShopDatas.GetInstance().GetCharacterPrice(code_shop).money;
        needRealMoney = ShopDatas.GetInstance().GetCharacterPrice(code_shop).realmoney;

        // 가격 타입에 따라 가격표시 아이콘 및 가격표시 패널 이미지 변경.
        if (needGold > 0)
        {
            pnlPriceIconMoney.gameObject.SetActive(false);
            pnlPriceIconGold.gameObject.SetActive(true);
            pnlPriceIconRMB.gameObject.SetActive(false);

            pnlPayBackground.spriteName = "back_levelUp";
        }
        else if (needMoney > 0)
        {
            pnlPriceIconMoney.gameObject.SetActive(true);
            pnlPriceIconGold.gameObject.SetActive(false);
            pnlPriceIconRMB.gameObject.SetActive(false);

            pnlPayBackground.spriteName = "back_btn_MoneyPay";
        }
        else if (needRealMoney > 0)
        {
            pnlPriceIconMoney.gameObject.SetActive(false);
            pnlPriceIconGold.gameObject.SetActive(false);
            pnlPriceIconRMB.gameObject.SetActive(true);

            pnlPayBackground.spriteName = "btn_RMB";
        }

        if (needGold > 0)
        {
            lblPrice.text = UIManager.GetCommaScore(ShopDatas.GetInstance().GetCharacterPrice(code_shop).gold);
        }
        else if (needMoney > 0)
        {
            lblPrice.text = UIManager.GetCommaScore(ShopDatas.GetInstance().GetCharacterPrice(code_shop).money);
        }
        else if (needRealMoney > 0)
        {
            // Real-money prices get a literal ".00" suffix, so 6 is shown as GetCommaScore(6)
            // followed by ".00".
            lblPrice.text = UIManager.GetCommaScore(ShopDatas.GetInstance().GetCharacterPrice(code_shop).realmoney) + ".00";
        }

        // 원가가 있을경우 가격표시정보 변경.
        if (ShopDatas.GetInstance().GetCharacterPriceOP(code_shop) > 0)
        {
            // A positive OP price shows the line and moves lblPrice to x = 20, keeping its y and
            // z.
            pnlOPLine.gameObject.SetActive(true);
            lblPrice.transform.localPosition = new Vector3(20,lblPrice.transform.localPosition.y ,lblPrice.transform.localPosition.z);
            lblPrice_money_op.text = UIManager.GetCommaScore(ShopDatas.GetInstance().GetCharacterPriceOP(code_shop));
        }
        else
        {
            pnlOPLine.gameObject.SetActive(false);
            lblPrice_money_op.text = string.Empty;
        }
    }

    // 교체 여부 갱신
    public void RefreshRelay()
    {
        // The relay marker is shown only when this slot's code is relayReadyCharacter, the slot is
        // active, the character is owned, and it is not also the player's current type.
        string relayCharacter = PlayerInfo.GetInstance().relayReadyCharacter;
        if (relayCharacter == code && this.gameObject.activeSelf && PlayerInfo.GetInstance().IsUnlockedCharacter(this.code) && PlayerInfo.GetInstance().type != relayCharacter)
        {
            pnlRelay.gameObject.SetActive(true);
        }
        else
        {
            pnlRelay.gameObject.SetActive(false);
        }
    }

    // 선택 정보 갱신
    public void RefreshSelect()
    {
        // Does nothing while the slot is inactive. Otherwise it picks one of three states: the
        // current character shows pnlSelected, another owned character shows pnlSelect, and a
        // locked one shows pnlPrice. SetData then sets pnlPrice again by its own rules.
        if (this.gameObject.activeSelf)
        {
            if (PlayerInfo.GetInstance().type == code)
            {
                pnlSelected.gameObject.SetActive(true);
                pnlSelect.gameObject.SetActive(false);
                pnlPrice.gameObject.SetActive(false);
            }
            else
            {
                pnlSelected.gameObject.SetActive(false);
                if (PlayerInfo.GetInstance().IsUnlockedCharacter(code))
                {
                    pnlSelect.gameObject.SetActive(true);
                    pnlPrice.gameObject.SetActive(false);
                }
                else
                {
                    pnlSelect.gameObject.SetActive(false);
                    pnlPrice.gameObject.SetActive(true);
                }
            }
        }
    }

    // ------------------------------------------------------------------------------------- Event

    public void OnClickSelect(GameObject go)
    {
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        // In relay-set mode, the click only passes this code to the popup's EndSetRelay, whether
        // or not the character is owned.
        if (UIManager.GetInstance().popupChangeChartacter.isRelaySetMode)
        {
            // 교체 모드에서 터치.
            UIManager.GetInstance().popupChangeChartacter.EndSetRelay(code);
        }
        else
        {
            if (playerInfo.IsUnlockedCharacter(code) == false)
            {
                // 미보유 캐릭터.
                string nameStr = TextDatas.GetInstance().CHAR_NAMES[code];
                if (code_shop == "CHAR13:GOLD")
                {
                    nameStr = TextDatas.GetInstance().maxLvStr + nameStr;
                }
                // The purchase goes through OnBuyCharacter with the full code_shop, so the type
                // suffix decides which price entry is used.
                OnBuyCharacter();
            }
            else
            {
                // Selecting an owned character saves local data and then refreshes the popup
                // selection, main menu, shop level display and relay character, in that order.
                playerInfo.SelectCharacter(code);
                UIManager.GetInstance().popupChangeChartacter.RefreshSelect();
                PlayerInfo.GetInstance().SaveLocalDatas();
                UIManager.GetInstance().RefreshMainMenu(true);
                UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
                UIManager.GetInstance().popupChangeChartacter.RefreshRelayChar();
            }
        }

    }

    public void OnClickLevelUp(GameObject go)
    {
        PlayerInfo playerInfo = PlayerInfo.GetInstance();

        bool unlock = playerInfo.unlockVehicleDic.ContainsKey(this.code);
        int curGold = (int)playerInfo.gold;

        int needPrice_gold = 0;
        int needPrice_money = 0;

        bool canShopLevelUp_vehicle = false;

        // The level-up popup opens only when LevelDatas allows another level for this code;
        // otherwise the click has no effect.
        if (LevelDatas.GetInstance().CanLevelUpCharacter(this.code))
        {
            // 업글가능.
            canShopLevelUp_vehicle = true;
            needPrice_gold = ShopDatas.GetInstance().GetLevelUpPrice(this.code, playerInfo.GetCharacterLevel(this.code), 0);
        }

        if (canShopLevelUp_vehicle)
        {
            // 업그레이드 팝업열기.
            UIManager.GetInstance().popupLevelup.Open(this.code, false);
        }
    }



    // 캐릭터 구매 버튼
    private void OnBuyCharacter()
    {
        // The price is read fresh from ShopDatas into a local that hides the field of the same
        // name. A positive real-money price sends PURCHASE_BUY_CHAR, ANDROID_SPLIT and the shop
        // code to AndroidManager; any other price goes to the popup's OnBuyCharacter.
        int needRealMoney = ShopDatas.GetInstance().GetCharacterPrice(code_shop).realmoney;
        if (needRealMoney > 0)
        {
            // 현금.
            string message = AndroidManager.PURCHASE_BUY_CHAR + AndroidManager.ANDROID_SPLIT + code_shop;
            AndroidManager.Instance.sendToAndroid(message);
        }
        else
        {
            UIManager.GetInstance().popupChangeChartacter.OnBuyCharacter(code_shop);
        }

    }



    // 룬스톤 선택 버튼
    private void OnClickRuneStone(GameObject go)
    {
    }




    // Update is called once per frame
    void Update()
    {
        // Keeps the price display in step with ShopDatas every frame; RefreshPrice itself returns
        // early when code_shop is empty or the slot is inactive.
        RefreshPrice();
    }

}
