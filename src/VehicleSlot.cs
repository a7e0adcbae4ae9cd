/// <summary>
/// A card in a vehicle list that shows one vehicle's icon, name, grade, level, description and
/// purchase price, and routes its button clicks to selection, buying, level-up or evolution.
/// SetData binds the card to a vehicle key stored in code and redraws every part in a fixed order:
/// selection markers, price panels, info text, name sprite, icon, grade background, level label and
/// action buttons, then RefreshPrice last. Every click handler reads code, so SetData must run
/// before the card can be used. Player state comes from PlayerInfo, prices from ShopDatas, and any
/// change of selection is saved and pushed to the other open screens through UIManager.
/// </summary>
public class VehicleSlot : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Vehicle key such as "RIDE3", set only by SetData; a null or empty key hides the whole card.
    /// </summary>
    public string code;

    public UIButton btnSelect;
    public UISprite pnlSprite;
    public UISprite pnlName;
    public UISprite pnlHybridItem;
    public UISprite pnlBack;
    public UISprite pnlPriceIconMoney;
    public UISprite pnlPriceIconGold;
    public UISprite pnlPriceIconRMB;
    public UISprite pnlLevelUpMoneyIcon;
    public UISprite pnlPayBackground;
    public UILabel lblPrice;
    public UILabel lblPriceOp;
    public UILabel lblInfo;
    public UISprite pnlIconSmall;
    public UISprite pnlOPLine;


    public UIButton btnLevelUp;
    public UIButton btnEvolution;
    public UILabel lblLevelUpPrice;
    public UILabel lblLevel;

    public UISprite pnlSelect;
    public UISprite pnlSelected;

    public UISprite pnlGrade;

    public UnityEngine.GameObject pnlPrice;
    public UnityEngine.GameObject pnlNamePanel;
    public UILabel lblDC;

    public UISprite sprIssueIcon;

    public bool isUnlock = false;
    public UILabel lab_Time;
    public UnityEngine.GameObject time_s;

    /// <summary>
    /// Cached by RefreshPrice from the vehicle's price entry; they are tested in the order gold,
    /// money, realmoney, so the first positive one decides the icon and label.
    /// </summary>
    private int needMoney;
    private int needGold;
    private int needRMB;

    /// <summary>
    /// Builds the small icon name from the ride number plus an optional "_e" suffix; for example
    /// ride number 3 at evolution level 0 gives "ranking_btn_p3". The atlas is assigned before the
    /// sprite name so the name is looked up in the icon atlas, and the icon is shown even if it was
    /// hidden.
    /// </summary>
    public void RefreshIconSmall(string code_p, int evolutionLevel_p)
    {
        ///ranking_btn_p7_e
        string iconTemplate = "ranking_btn_p{0}{1}";
        string evolution = string.Empty;
        // Any positive evolution level gives the same suffix, and zero or negative gives none.
        if (evolutionLevel_p > 0)
            evolution = "_e";
        
        pnlIconSmall.gameObject.SetActive(true);
        pnlIconSmall.atlas = ResourceManager.GetInstance().iconAtlases[(int)IconAtlasType.ICONS];
        pnlIconSmall.spriteName = string.Format(iconTemplate, PlayerInfo.GetInstance().GetRideNum(code_p), evolution);

        pnlIconSmall.MakePixelPerfect();

    }
    /// <summary>
    /// Uses the player's current evolution level for this vehicle.
    /// </summary>
    public void RefreshIcon(string code_p)
    {
        RefreshIcon(code_p, PlayerInfo.GetInstance().GetEvolutionVehicleLevel(code_p));
    }

    /// <summary>
    /// Formats "pet_{0:D2}{1}_{2}": the vehicle type number padded to two digits, "e" when evolved,
    /// then a deco suffix. For example type value 3, evolved, deco level 1 gives "pet_03e_2". A key
    /// that matches no case leaves pnlSprite's previous sprite name in place.
    /// </summary>
    public void RefreshIcon(string code_p, int evolutionLevel)
    {
        PlayerInfo playerInfo = PlayerInfo.GetInstance();

        string iconTemplate = "pet_{0:D2}{1}_{2}";

        string evolution = string.Empty;
        if (evolutionLevel > 0)
            evolution = "e";

        // The suffix is the stored deco level plus one, so deco 0 gives "1"; a vehicle the player
        // has not unlocked always uses "4".
        string decoLevelString = (playerInfo.GetDecoVehicleLevel(code_p) + 1).ToString();
        if (!playerInfo.IsUnlockedVehicle(code_p))
            decoLevelString = "4";

        // Only RIDE1 to RIDE7 and RIDE22 use the computed deco suffix; every other listed key is
        // fixed at "4".
        switch (code_p)
        {
            #region vehicles
            case "RIDE1": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.SONIC, evolution, decoLevelString); break;
            case "RIDE3": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.TAILS, evolution, decoLevelString); break;
            case "RIDE2": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.KNUCKLE, evolution, decoLevelString); break;
            case "RIDE4": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.SILVER, evolution, decoLevelString); break;
            case "RIDE5": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.SHADOW, evolution, decoLevelString); break;

            case "RIDE6": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.BLAZE, evolution, decoLevelString); break;
            case "RIDE7": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.AMY, evolution, decoLevelString); break;

            // These vehicles ignore the deco level and always use the "4" suffix.
            case "RIDE8": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.GOLD_SONIC, evolution, "4"); break;
            case "RIDE9": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.GOLD_KNUCKLE, evolution, "4"); break;
            case "RIDE10": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.GOLD_TAILS, evolution, "4"); break;
            case "RIDE11": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.GOLD_AMY, evolution, "4"); break;

            case "RIDE12": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.RAW_SONIC, evolution, "4"); break;
            case "RIDE13": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.RAW_KNUCKLE, evolution, "4"); break;
            case "RIDE14": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.RAW_TAILS, evolution, "4"); break;
            case "RIDE15": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.RAW_SILVER, evolution, "4"); break;

            case "RIDE18": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.METAL, evolution, "4"); break;
            case "RIDE19": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.WHITE, evolution, "4"); break;

            //EggManFire
            case "RIDE17": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.EGGMAN_FIRE, evolution, "4"); break;
            //EggManSpike
            case "RIDE16": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.EGGMAN_SPIKE, evolution, "4"); break;

            // RIDE20 and RIDE21 always use "e", whatever evolution level was passed.
            case "RIDE20": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.WHITE_IZON, "e", "4"); break;
            case "RIDE21": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.SILVER_IZON, "e", "4"); break;

            // Uses the literal 22 instead of an enum value; unevolved at deco 0 and unlocked this
            // gives "pet_22_1".
            case "RIDE22": pnlSprite.spriteName = string.Format(iconTemplate, 22, evolution, decoLevelString); break;
            #endregion
        }

        // Resizes the widget to the new sprite's native size, so it must follow the name change.
        pnlSprite.MakePixelPerfect();
    }


    /// <summary>
    /// Same as RefreshIcon(string) but routed to the variant that shows the deco stage one below.
    /// </summary>
    public void RefreshIconPrevDeco(string code_p)
    {
        RefreshIconPrevDeco(code_p, PlayerInfo.GetInstance().GetEvolutionVehicleLevel(code_p));
    }


    /// <summary>
    /// Same mapping as RefreshIcon, except that the deco suffix is not incremented, so deco level 2
    /// gives "_2" here and "_3" in RefreshIcon; locked vehicles still use "4".
    /// </summary>
    public void RefreshIconPrevDeco(string code_p, int evolutionLevel)
    {
        PlayerInfo playerInfo = PlayerInfo.GetInstance();

        string iconTemplate = "pet_{0:D2}{1}_{2}";

        string evolution = string.Empty;
        if (evolutionLevel > 0)
            evolution = "e";

        string decoLevelString = (playerInfo.GetDecoVehicleLevel(code_p)).ToString();
        if (!playerInfo.IsUnlockedVehicle(code_p))
            decoLevelString = "4";

        switch (code_p)
        {
            #region vehicles
            case "RIDE1": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.SONIC, evolution, decoLevelString); break;
            case "RIDE3": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.TAILS, evolution, decoLevelString); break;
            case "RIDE2": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.KNUCKLE, evolution, decoLevelString); break;
            case "RIDE4": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.SILVER, evolution, decoLevelString); break;
            case "RIDE5": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.SHADOW, evolution, decoLevelString); break;

            case "RIDE6": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.BLAZE, evolution, decoLevelString); break;
            case "RIDE7": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.AMY, evolution, decoLevelString); break;

            case "RIDE8": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.GOLD_SONIC, evolution, "4"); break;
            case "RIDE9": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.GOLD_KNUCKLE, evolution, "4"); break;
            case "RIDE10": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.GOLD_TAILS, evolution, "4"); break;
            case "RIDE11": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.GOLD_AMY, evolution, "4"); break;


            case "RIDE12": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.RAW_SONIC, evolution, "4"); break;
            case "RIDE13": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.RAW_KNUCKLE, evolution, "4"); break;
            case "RIDE14": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.RAW_TAILS, evolution, "4"); break;
            case "RIDE15": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.RAW_SILVER, evolution, "4"); break;

            case "RIDE18": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.METAL, evolution, "4"); break;
            case "RIDE19": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.WHITE, evolution, "4"); break;

            //EggManFire
            case "RIDE17": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.EGGMAN_FIRE, evolution, "4"); break;
            //EggManSpike
            case "RIDE16": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.EGGMAN_SPIKE, evolution, "4"); break;

            case "RIDE20": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.WHITE_IZON, "e", "4"); break;
            case "RIDE21": pnlSprite.spriteName = string.Format(iconTemplate, (int)VehicleType.SILVER_IZON, "e", "4"); break;

            case "RIDE22": pnlSprite.spriteName = string.Format(iconTemplate, 22, evolution, decoLevelString); break;
            #endregion
        }

        pnlSprite.MakePixelPerfect();
    }
    /// <summary>
    /// Binds the card to code_p and rebuilds it. Each handler is removed before it is added so that
    /// repeated calls on the same card leave exactly one subscription; without the removal one
    /// click would fire a handler once per earlier SetData call.
    /// </summary>
    public void SetData(string code_p, bool isUnlock_p)
    {
        code = code_p;

        UIEventListener.Get(btnSelect.gameObject).onClick -= OnClickSelect;
        UIEventListener.Get(btnSelect.gameObject).onClick += OnClickSelect;
        UIEventListener.Get(btnLevelUp.gameObject).onClick -= OnClickLevelUp;
        UIEventListener.Get(btnLevelUp.gameObject).onClick += OnClickLevelUp;
        UIEventListener.Get(btnEvolution.gameObject).onClick -= OnClickEvolution;
        UIEventListener.Get(btnEvolution.gameObject).onClick += OnClickEvolution;



        // An empty key hides the card and skips all drawing; RefreshSelect and RefreshPrice also
        // check activeSelf.
        if (string.IsNullOrEmpty(code))
        {
            gameObject.SetActive(false);
        }
        else
        {
            PlayerInfo playerInfo = PlayerInfo.GetInstance();

            // Activated before RefreshSelect and RefreshPrice, which both do nothing while the
            // card is inactive.
            gameObject.SetActive(true);

            // RefreshSelect toggles pnlPrice, but the branches below set pnlPrice again, so they
            // decide its final state.
            RefreshSelect();

            if (isUnlock_p) //PopUp_Evolution
            {
                pnlPrice.gameObject.SetActive(false);
                if (pnlNamePanel != null)
                    pnlNamePanel.gameObject.SetActive(false);
            }
            else if (playerInfo.IsUnlockedVehicle(code) == false)
            {
                pnlPrice.gameObject.SetActive(true);

                pnlOPLine.gameObject.SetActive(false);

                string dc_time = ShopDatas.GetInstance().GetVehiclePrice(code).dc;

                if (string.IsNullOrEmpty(dc_time) == true)
                {
                    if (pnlNamePanel != null)
                        pnlNamePanel.gameObject.SetActive(false);
                }
                else
                {
                    if (pnlNamePanel != null)
                        pnlNamePanel.gameObject.SetActive(true);

                    if (lblDC != null)
                        lblDC.text = dc_time;
                }
            }
            else
            {
                pnlPrice.gameObject.SetActive(false);
                if (pnlNamePanel != null)
                    pnlNamePanel.gameObject.SetActive(false);
            }


            // Rebuilt from empty on each call: unlocked vehicles get a colour-tagged line closed
            // by "[-]", then every vehicle gets its description from CHAR_INFOS.
            lblInfo.text = string.Empty;
            
            
            
            
            
            if (playerInfo.IsUnlockedVehicle(code))
            {
                // The evolved and normal templates both get the level and the bonus percent
                // rounded with Mathf.RoundToInt, which rounds halves to even: 12.5 becomes 12 and
                // 13.5 becomes 14.
                if(PlayerInfo.GetInstance().GetEvolutionVehicleLevel(code)>0)
                    lblInfo.text += "[990000]" + string.Format(TextDatas.LEVEL_INFO_INHYBRID_DETAILINFO_EVOLUTION, playerInfo.GetVehicleLevel(code), UnityEngine.Mathf.RoundToInt((float)LevelDatas.GetInstance().GetLevelInfoVehicle(playerInfo.GetVehicleLevel(code), playerInfo.GetEvolutionVehicleLevel(code)).bonusScorePercent)) + "[-]\n";
                else
                    lblInfo.text += "[990000]" + string.Format(TextDatas.LEVEL_INFO_INHYBRID_DETAILINFO_NORMAL, playerInfo.GetVehicleLevel(code), UnityEngine.Mathf.RoundToInt((float)LevelDatas.GetInstance().GetLevelInfoVehicle(playerInfo.GetVehicleLevel(code), playerInfo.GetEvolutionVehicleLevel(code)).bonusScorePercent)) + "[-]\n";
            }
           


            lblInfo.text += TextDatas.GetInstance().CHAR_INFOS[code];

            // The name sprite is keyed by the ride's two-digit string, for example
            // "font_petName_03" when that string is "03".
            pnlName.spriteName = "font_petName_" + playerInfo.GetRideNumDoubleDigitString(code);
            pnlName.MakePixelPerfect();

            RefreshIcon(code);

            if (pnlBack != null)
                pnlBack.gameObject.SetActive(true);

            // Grades D, C and B use "bg_card", A and S use "bg_card02", and any other grade value
            // hides the back.
            switch (playerInfo.gradeDic[code])
            {
                case "D":
                case "C":
                case "B":
                    if (pnlBack != null)
                        pnlBack.spriteName = "bg_card";
                    break;

                case "A":
                case "S":
                    if (pnlBack != null)
                        pnlBack.spriteName = "bg_card02";
                    break;

                default:
                    if (pnlBack != null)
                        pnlBack.gameObject.SetActive(false);
                    break;
            }


            // Set for every grade value, for example "bg_class_A".
            pnlGrade.spriteName = "bg_class_" + playerInfo.gradeDic[code];
            pnlGrade.MakePixelPerfect();

            if (pnlBack != null)
                pnlBack.MakePixelPerfect();

            // A locked vehicle shows no level text.
            int vehicleLevel = playerInfo.GetVehicleLevel(code);
            lblLevel.text = string.Format(TextDatas.SHOP_MYINFO_LEVEL, vehicleLevel);

            if (!playerInfo.IsUnlockedVehicle(code))
            {
                lblLevel.text = string.Empty;
            }
           

            // Unlocked and able to level up: show the level-up button, its price and the issue
            // icon. Unlocked, unable to level and not evolved: show the evolution button and the
            // issue icon. Evolved and unable to level: hide all three, and a locked vehicle hides
            // all three as well.
            if (playerInfo.IsUnlockedVehicle(code))
            {
                int evolutionLevel = PlayerInfo.GetInstance().GetEvolutionVehicleLevel(code);

                if (LevelDatas.GetInstance().CanLevelUpVehicle(code) == true)
                {
                    sprIssueIcon.gameObject.SetActive(true);

                    btnLevelUp.gameObject.SetActive(true);
                    btnEvolution.gameObject.SetActive(false);
                    lblLevelUpPrice.text = UIManager.GetCommaScore(ShopDatas.GetInstance().GetLevelUpPrice(code, vehicleLevel, evolutionLevel));
                }
                else if (evolutionLevel == 0)
                {
                    btnLevelUp.gameObject.SetActive(false);
                    btnEvolution.gameObject.SetActive(true);
                    sprIssueIcon.gameObject.SetActive(true);
                }
                else
                {
                    btnLevelUp.gameObject.SetActive(false);
                    btnEvolution.gameObject.SetActive(false);
                    sprIssueIcon.gameObject.SetActive(false);
                }
            }
            else
            {
                btnLevelUp.gameObject.SetActive(false);
                btnEvolution.gameObject.SetActive(false);
                sprIssueIcon.gameObject.SetActive(false);
            }

            // Runs after the branches above and overrides them: at level 25 or higher with any
            // evolution, all three are hidden even when a level-up was possible.
            if (playerInfo.GetVehicleLevel(code) >= 25 && playerInfo.GetEvolutionVehicleLevel(code) > 0)
            {
                btnLevelUp.gameObject.SetActive(false);
                btnEvolution.gameObject.SetActive(false);
                sprIssueIcon.gameObject.SetActive(false);
            }

            // Runs last, after the card has been activated, because RefreshPrice returns early on
            // an inactive card.
            RefreshPrice();
        }
    }

    /// <summary>
    /// Starts by hiding the hybrid item icon and showing the level-up money icon, then fills the
    /// price either as an item count or as a currency price.
    /// </summary>
    private void RefreshPrice()
    {
        pnlHybridItem.gameObject.SetActive(false);
        pnlLevelUpMoneyIcon.gameObject.SetActive(true);

        if (!string.IsNullOrEmpty(code) && gameObject.activeSelf)
        {
            PlayerInfo playerInfo = PlayerInfo.GetInstance();

            // The item path needs four conditions: level 25 or higher, an evolution above zero, a
            // non-null item code, and a price link for the key with "_EX" added, such as
            // "RIDE3_EX". Failing any of them falls through to the currency price.
            if (playerInfo.GetVehicleLevel(code) >= 25 && playerInfo.GetEvolutionVehicleLevel(code) > 0 && playerInfo.GetHybridLevelUpItem(code) != null && ShopDatas.GetInstance().levelupPriceLink.ContainsKey(code + "_EX"))
            {
                string itemCode = playerInfo.GetHybridLevelUpItem(code);

                pnlHybridItem.gameObject.SetActive(true);
                pnlHybridItem.spriteName = "crossitem_" + itemCode;
                pnlHybridItem.MakePixelPerfect();

                pnlLevelUpMoneyIcon.gameObject.SetActive(false);

                int itemNum = 0;
                // A missing item counts as zero held; for example a price of 5 with 3 held gives
                // the red label, while 5 held gives the plain one.
                if (epi.GAME_DATA.localUser.items.ContainsKey(itemCode))
                    itemNum = (int)epi.GAME_DATA.localUser.items[itemCode];

                // The label turns red when the player holds fewer of the item than the price.
                int price = ShopDatas.GetInstance().GetLevelUpPrice(code, playerInfo.GetVehicleLevel(code), playerInfo.GetEvolutionVehicleLevel(code));
                if (price <= itemNum)
                    lblPrice.text = UIManager.GetCommaScore(price);
                else
                    lblPrice.text = "[FF0000]" + UIManager.GetCommaScore(price);

            }
            else
            {
                // The price entry is read here and again for the label below; if gold, money and
                // realmoney are all zero, the icons, background and label keep their previous
                // state.
                needGold = ShopDatas.GetInstance().GetVehiclePrice(code).gold;
                needMoney = ShopDatas.GetInstance().GetVehiclePrice(code).money;
                needRMB = ShopDatas.GetInstance().GetVehiclePrice(code).realmoney;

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
                else if (needRMB > 0)
                {
                    pnlPriceIconMoney.gameObject.SetActive(false);
                    pnlPriceIconGold.gameObject.SetActive(false);
                    pnlPriceIconRMB.gameObject.SetActive(true);

                    pnlPayBackground.spriteName = "btn_RMB";
                }

                // With gold 0 and money 3000, the money branch wins, so the label is
                // GetCommaScore(3000) with the money icon and "back_btn_MoneyPay".
                if (needGold > 0)
                    lblPrice.text = UIManager.GetCommaScore(ShopDatas.GetInstance().GetVehiclePrice(code).gold);
                else if (needMoney > 0)
                    lblPrice.text = UIManager.GetCommaScore(ShopDatas.GetInstance().GetVehiclePrice(code).money);
                else if (needRMB > 0)
                    lblPrice.text = UIManager.GetCommaScore(ShopDatas.GetInstance().GetVehiclePrice(code).realmoney) + ".00";

                // A positive OP price shows the strike line, moves lblPrice to x = 20 while
                // keeping its y and z, and shows the OP price in lblPriceOp; otherwise the line is
                // hidden and that label cleared.
                if (ShopDatas.GetInstance().GetVehiclePriceOP(code) > 0)
                {
                    pnlOPLine.gameObject.SetActive(true);

                    lblPrice.transform.localPosition = new UnityEngine.Vector3(20, lblPrice.transform.localPosition.y, lblPrice.transform.localPosition.z);

                    lblPriceOp.text = UIManager.GetCommaScore(ShopDatas.GetInstance().GetVehiclePriceOP(code));
                }
                else
                {
                    pnlOPLine.gameObject.SetActive(false);
                    lblPriceOp.text = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Only acts on an active card. The current vehicle shows the selected marker; an unlocked
    /// vehicle that is not current shows the select marker; a locked one shows the price panel
    /// instead of a marker.
    /// </summary>
    public void RefreshSelect()
    {
        if (gameObject.activeSelf)
        {
            if (PlayerInfo.GetInstance().vehicle == code)
            {
                pnlSelected.gameObject.SetActive(true);
                pnlSelect.gameObject.SetActive(false);
                pnlPrice.gameObject.SetActive(false);
            }
            else
            {
                pnlSelected.gameObject.SetActive(false);
                if (PlayerInfo.GetInstance().IsUnlockedVehicle(code))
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

    /// <summary>
    /// Opens the evolution popup for this card's vehicle.
    /// </summary>
    void OnClickEvolution(UnityEngine.GameObject go)
    {
        UIManager.GetInstance().popupEvolution.Open(code);
    }

    /// <summary>
    /// Opens the level-up popup only when CanLevelUpVehicle holds and the vehicle is not in the
    /// item state (level 25 or higher, evolved, with an "_EX" price link); otherwise the click does
    /// nothing.
    /// </summary>
    void OnClickLevelUp(UnityEngine.GameObject go)
    {
        PlayerInfo playerInfo = PlayerInfo.GetInstance();

        int price = 0;
        
        bool isMoney = false;

        if (LevelDatas.GetInstance().CanLevelUpVehicle(code) == true)
        {
            if (!(playerInfo.GetVehicleLevel(code) >= 25 && playerInfo.GetEvolutionVehicleLevel(code) > 0 && ShopDatas.GetInstance().levelupPriceLink.ContainsKey(code + "_EX")))
            {
                isMoney = true;
                price = ShopDatas.GetInstance().GetLevelUpPrice(code, playerInfo.GetVehicleLevel(code), playerInfo.GetEvolutionVehicleLevel(code));
            }
        }

        if (isMoney == true)
        {
            UIManager.GetInstance().popupLevelup.Open(code, false);
        }
    }

    /// <summary>
    /// For a locked vehicle, a click acts only while the price panel is visible in the hierarchy:
    /// RIDE3 opens the first-gift popup with its cheaper-purchase tip, and any other key goes to
    /// OnBuyVehicle. For an unlocked vehicle, clicking the current one deselects it and clicking
    /// another selects it.
    /// </summary>
    public void OnClickSelect(UnityEngine.GameObject go)
    {
        PlayerInfo playerInfo = PlayerInfo.GetInstance();

        if (!playerInfo.IsUnlockedVehicle(code))
        {
            if (pnlPrice.gameObject.activeInHierarchy == true)
            {
                if (code == "RIDE3")
                {
                    UIManager.GetInstance().popupFirstBigGift.tipFirstBuyMoreCheap.SetActive(true);

                    // The popup is activated before Open is called on it.
                    UIManager.GetInstance().popupFirstBigGift.gameObject.SetActive(true);
                    UIManager.GetInstance().popupFirstBigGift.Open();
                }
                else
                {
                    OnBuyVehicle();
                }
            }
        }
        else
        {
            if (playerInfo.vehicle == code)
            {
                playerInfo.SelectVehicleNone();
            }
            else
                playerInfo.SelectVehicle(code);

            // The selection change is shown in the change-vehicle popup, saved locally, and then
            // pushed to the main menu and both shop panels.
            UIManager.GetInstance().popupChangeVehicle.RefreshSelect();

            PlayerInfo.GetInstance().SaveLocalDatas();

            UIManager.GetInstance().RefreshMainMenu(true);
            UIManager.GetInstance().uiShopPanel.RefreshMyLevel();

            // The hybridization popup and its detail view refresh only while they are active in
            // the hierarchy.
            if (UIManager.GetInstance().popupHybridization.gameObject.activeInHierarchy == true)
            {
                UIManager.GetInstance().popupHybridization.Refresh();

                if (UIManager.GetInstance().popupHybridization.popupDetailInfo.gameObject.activeInHierarchy == true)
                {
                    UIManager.GetInstance().popupHybridization.popupDetailInfo.Refresh();
                }
            }

            UIManager.GetInstance().uiMainShopPanel.RefreshMyLevel();

        }
    }

    /// <summary>
    /// A positive realmoney price sends a message made of PURCHASE_BUY_RIDE, ANDROID_SPLIT and the
    /// key to the Android side, for example the key "RIDE5" after the separator. Any other price
    /// goes to the change-vehicle popup's own OnBuyVehicle.
    /// </summary>
    private void OnBuyVehicle()
    {        
        int realPriceRm = ShopDatas.GetInstance().GetVehiclePrice(code).realmoney;

        if (realPriceRm > 0)
        {
            string msg = AndroidManager.PURCHASE_BUY_RIDE + AndroidManager.ANDROID_SPLIT + code;
            AndroidManager.Instance.sendToAndroid(msg);
        }
        else
        {
            UIManager.GetInstance().popupChangeVehicle.OnBuyVehicle(code);
        }
    }
}
