/*
 * Runs a level-up popup for one character or pet: Open reads the current level and evolution state
 * from PlayerInfo, picks a preview slot and stat layout, prices the buttons, and starts a
 * coroutine that fills the stat columns and animates the change. Open must run before any button
 * handler, because the handlers read the _code and _type it stores. A single level-up charges the
 * player, raises the level, saves, and calls Open again in refresh mode. A max-level purchase is
 * only sent out as a request, and it is applied later through CharAllLevlUp or RideAllLevlUp,
 * which also reopen the popup in refresh mode. The status coroutines are what re-enable the
 * buttons that Open disables, so an Open whose coroutine is cut short leaves them disabled until
 * the next Open.
 */
using System;
using UnityEngine;
using System.Collections;

public class UIPopupLevelup : MonoBehaviour
{
    /// <summary>
    /// Disabled at the start of every Open. It is re-enabled at the end of the status coroutine, or
    /// straight away in Open when no preview slot is active.
    /// </summary>
    public UIButton btnClose;
//TITLE
    public UILabel lblTitle;
    /// <summary>
    /// lblLevelInfo1 holds the cap message and is only made visible by a status coroutine at level
    /// 25. lblLevelInfo2 is the caption under the max-level button, chosen in Open by level and
    /// evolution.
    /// </summary>
    public UILabel lblLevelInfo1;
    public UILabel lblLevelInfo2;
    public UILabel lblDecoInfo;
    public UISlicedSprite back0;
    public UISlicedSprite back1;
    /// <summary>
    /// Only one of the two preview slots is active after Open. Later code reads which one is
    /// active, rather than _isChar, to choose the stat layout and coroutine.
    /// </summary>
    public CharacterSlot charView;
    public VehicleSlot vehicleView;
    public GameObject pnlDecoInfo;
   
    /// <summary>
    /// Hidden entirely at level 25 rather than just disabled, so only the max-level button remains.
    /// </summary>
    public UIButton btnLevelUp;
    /// <summary>
    /// Shows the price from GetLevelUpPrice. The cap branches in Open do not clear it, so while the
    /// button is hidden it keeps whatever text it had.
    /// </summary>
    public UILabel lblLevelUpNeedGold;
    
    /// <summary>
    /// Fixed text chosen by grade, "10.00" for grade "A" and "5.00" otherwise, and emptied at level
    /// 25.
    /// </summary>
    public UILabel lblMaxLevlUpNeedRenminbi;
    public UIButton btnMaxLevelUp;
    /// <summary>
    /// Currency icon on the single level-up button. Open swaps its sprite and x position at level
    /// 15.
    /// </summary>
    public UISprite spriteLevelUp;                      
    /// <summary>
    /// Takes one of three sprite names: the normal max-level look, the completed look at the cap,
    /// or the evolution look for an unevolved pet at 25.
    /// </summary>
    public UISprite spriteMaxLevelUp;

    /// <summary>
    /// prevStatusPanel and nextStatusPanel are folded and unfolded by scaling y between 0 and 1 in
    /// the status coroutines, and hidden at level 25. Open reactivates them and resets their scale
    /// on every call.
    /// </summary>
    public GameObject prevStatusPanel;
    public GameObject nextStatusPanel;
    public GameObject maxLVPanel;
    /// <summary>
    /// Sprite swapped by StatusPanelChange between the normal and evolved backgrounds.
    /// </summary>
    public UISprite prevStatusBackground;
    public UISprite nextStatusBackground;

    /// <summary>
    /// The icon, name, time, unit and slider pairs below are filled per level by SetStatusInfo, and
    /// hidden by StatusPanelChange in the evolved-pet layout.
    /// </summary>
    public UISprite prevStatusIcon;
    public UISprite nextStatusIcon;
    public UILabel prevStatusName;
    public UILabel nextStatusName;
    public UILabel prevStatusTime;
    public UILabel nextStatusTime;
    public UILabel prevStatusUnit;
    public UILabel nextStatusUnit;
    /// <summary>
    /// The bonus caption objects. StatusPanelChange moves them to a y that depends on the layout.
    /// </summary>
    public GameObject prevStatusBounsLbl;
    public GameObject nextStatusBounsLbl;
    /// <summary>
    /// The only stat labels that both SetStatusInfo and SetEvolutionBonus write, so they are the
    /// only values visible in the evolved layout.
    /// </summary>
    public UILabel prevStatusBouns;
    public UILabel nextStatusBouns;
    public UISlider prevStatusSlider;
    public UISlider nextStatusSlider;

    /// <summary>
    /// Played only when Open runs in refresh mode.
    /// </summary>
    public ParticleSystem magic_fever;
    /// <summary>
    /// Set to "+25%" or "+75%" by Open depending on layout. Its position is set by
    /// StatusPanelChange.
    /// </summary>
    public UILabel nowLVBounsLbl;
    /// <summary>
    /// Grade-dependent sprite for the max-level price area, switched together with the price text.
    /// </summary>
    public UISlicedSprite sprMaxLU;

    /// <summary>
    /// Set in Open from unlockCharsDic membership. It chooses the PlayerInfo getters there, and in
    /// StatusPanelChange it decides whether the attack-distance rows appear.
    /// </summary>
    private bool _isChar;
    /// <summary>
    /// Code of the item last passed to Open. Both button handlers and the coroutines act on it, so
    /// a handler always works on the item currently shown.
    /// </summary>
    private string _code;
    private int _decoLevel;
    /// <summary>
    /// Level read at the top of Open. It drives the deco check at 5, 15 and 25 and the
    /// attack-distance labels.
    /// </summary>
    private int _level;
    /// <summary>
    /// Set at the end of Open's switch: 0 for characters, 1 or 2 for pets. The handlers and
    /// StutusPanelAnimation only test for 0 against anything else.
    /// </summary>
    private int _type;

    /// <summary>
    /// lbl_score and lbl_attdis are repositioned or toggled by StatusPanelChange. lbl_attdisNum
    /// shows the attack distance at level 25.
    /// </summary>
    public UILabel lbl_score;
    public UILabel lbl_attdis;
    public UILabel lbl_attdisNum;

    /// <summary>
    /// Attack distance at the current and next level, shown only in the character layout of
    /// StatusPanelChange.
    /// </summary>
    public UILabel nextattdis;
    public UILabel prevattdis;
    public UILabel nextattdisNum;
    public UILabel prevattdisNum;

    /// <summary>
    /// Overwritten by the GetComponent lookup in PopupLevelUpSound, so only an AudioSource on this
    /// same GameObject is ever played.
    /// </summary>
    public AudioSource audioSource;

    /// <summary>
    /// This is invoked with a 0.5 s delay after a level-up, so the sound plays with the reopened
    /// popup. The AudioSource is looked up again each time. If it is absent, nothing plays.
    /// </summary>
    void PopupLevelUpSound()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        if (audioSource != null)
        {
            // Forces a single play even if the component was set up to loop.
            audioSource.loop = false;
            audioSource.Play();
        }
    }

    
    /// <summary>
    /// Shows the popup for the character or pet with this code. isRefresh is true when it is
    /// reopened right after a level-up, and then the old values are animated into the new ones. A
    /// code in unlockCharsDic is treated as a character, and anything else as a vehicle.
    /// </summary>
    public void Open(string code_p,bool isRefresh)
    {
        // Activated first, because a coroutine cannot be started on an inactive GameObject, and
        // the StartCoroutine calls further down depend on it.
        gameObject.SetActive(true);

        // All buttons start disabled. The status coroutine re-enables close and level-up once its
        // animation finishes, and the max-level branch below decides the max button.
        btnClose.isEnabled = false;
        btnLevelUp.isEnabled = false;
        btnMaxLevelUp.isEnabled = false;

        // Removing each handler before adding it keeps exactly one subscription, even though Open
        // runs again on every level-up.
        UIEventListener.Get(btnClose.gameObject).onClick -= OnClose;
        UIEventListener.Get(btnClose.gameObject).onClick += OnClose;
        UIEventListener.Get(btnLevelUp.gameObject).onClick -= OnLevelUp;
        UIEventListener.Get(btnLevelUp.gameObject).onClick += OnLevelUp;
        UIEventListener.Get(btnMaxLevelUp.gameObject).onClick -= OnMaxLevelUp;
        UIEventListener.Get(btnMaxLevelUp.gameObject).onClick += OnMaxLevelUp;
	
        

        // Membership in unlockCharsDic alone decides character or vehicle here. The preview slot
        // chosen later comes separately from the code string in the switch.
        _isChar = (PlayerInfo.GetInstance().unlockCharsDic.ContainsKey(code_p));
        _code = code_p;
        // Level getters are read after any level-up has already been applied, so in refresh mode
        // _level is the new level.
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        LevelInfo _levelInfo;
        if (_isChar)
        {
            
            _decoLevel = playerInfo.GetDecoCharacterLevel(_code);
            _level = playerInfo.GetCharacterLevel(_code);
            _levelInfo = LevelDatas.GetInstance().GetLevelInfoChar(playerInfo.GetCharacterLevel(code_p));
        }
        else
        {
            _decoLevel = playerInfo.GetDecoVehicleLevel(_code);
            _level = playerInfo.GetVehicleLevel(_code);
            _levelInfo = LevelDatas.GetInstance().GetLevelInfoVehicle(playerInfo.GetVehicleLevel(code_p), playerInfo.GetEvolutionVehicleLevel(code_p));
        }
     
//TITLE
		lblTitle.text = TextDatas.GetInstance().CHAR_NAMES[code_p] + " " + String.Format(TextDatas.LEVEL, _level);
		
        // The message assigned here stays hidden by the SetActive(false) below until a status
        // coroutine reaches level 25.
        if (!_isChar && playerInfo.GetEvolutionVehicleLevel(code_p) == 1)
        {
            lblLevelInfo1.text = "您已升级到满级,\n快去尽情的奔跑吧!";
        }
        else
        {
            lblLevelInfo1.text = "您已升级到满级,\n快去尽情的奔跑吧!";   
        }

        // Both slots are hidden first because the same popup is reused for different codes, and
        // the switch turns on at most one of them.
        charView.gameObject.SetActive(false);
        vehicleView.gameObject.SetActive(false);

        int tempType = 0;
        string tempIconName = "character_01_";
        // _type ends up 0 for characters, 1 for unevolved pets and 2 for evolved pets. Each case
        // also turns on the matching preview slot. Codes with no case, and CHAR6 to CHAR8, leave
        // both slots hidden and _type at 0.
        switch (_code)
        {
            case "CHAR1":
                tempType = 0;
                tempIconName = "character_01_";
                charView.gameObject.SetActive(true);
                break;
            case "CHAR2":
                tempType = 0;
                tempIconName = "character_02_";
                charView.gameObject.SetActive(true);
                break;
            case "CHAR3":
                tempType = 0;
                tempIconName = "character_03_";
                charView.gameObject.SetActive(true);
                break;
            case "CHAR4":
                tempType = 0;
                tempIconName = "character_04_";
                charView.gameObject.SetActive(true);
                break;
            case "CHAR5":
                tempType = 0;
                tempIconName = "character_05_";
                charView.gameObject.SetActive(true);
                break;
            case "CHAR6":
            case "CHAR7":
            case "CHAR8":
                break;
            case "CHAR9":
                tempType = 0;
                tempIconName = "character_09_";
                charView.gameObject.SetActive(true);
                break;
            case "CHAR10":
                tempType = 0;
                tempIconName = "character_10_";
                charView.gameObject.SetActive(true);
                break;
            case "CHAR11":
                tempType = 0;
                tempIconName = "character_11_";
                charView.gameObject.SetActive(true);
                break;
            case "CHAR12":
                tempType = 0;
                tempIconName = "character_12_";
                charView.gameObject.SetActive(true);
                break;
            case "CHAR13":
                tempType = 0;
                tempIconName = "character_13_";
                charView.gameObject.SetActive(true);
                break;

            
                
            case "RIDE1":
                if (playerInfo.GetEvolutionVehicleLevel(code_p) > 0)
                {
                    tempIconName = "pet_04e_";
                    tempType = 2;
                }
                else
                {
                    tempIconName = "pet_04_";
                    tempType = 1;
                }
                vehicleView.gameObject.SetActive(true);
                break;
            case "RIDE2":
                if (playerInfo.GetEvolutionVehicleLevel(code_p) > 0)
                {
                    tempIconName = "pet_01e_";
                    tempType = 2;
                }
                else
                {
                    tempIconName = "pet_01_";
                    tempType = 1;
                }
                vehicleView.gameObject.SetActive(true);
                break;
            case "RIDE3":
                if (playerInfo.GetEvolutionVehicleLevel(code_p) > 0)
                {
                    tempIconName = "pet_02e_";
                    tempType = 2;
                }
                else
                {
                    tempIconName = "pet_02_";
                    tempType = 1;
                }
                vehicleView.gameObject.SetActive(true);
                break;
            case "RIDE4":
                if (playerInfo.GetEvolutionVehicleLevel(code_p) > 0)
                {
                    tempIconName = "pet_03e_";
                    tempType = 2;
                }
                else
                {
                    tempIconName = "pet_03_";
                    tempType = 1;
                }
                vehicleView.gameObject.SetActive(true);
                break;
            case "RIDE5":
                if (playerInfo.GetEvolutionVehicleLevel(code_p) > 0)
                {
                    tempIconName = "pet_05e_";
                    tempType = 2;
                }
                else
                {
                    tempIconName = "pet_05_";
                    tempType = 1;
                }
                vehicleView.gameObject.SetActive(true);
                break;
            case "RIDE6":
                if (playerInfo.GetEvolutionVehicleLevel(code_p) > 0)
                {
                    tempIconName = "pet_06e_";
                    tempType = 2;
                }
                else
                {
                    tempIconName = "pet_06_";
                    tempType = 1;
                }
                vehicleView.gameObject.SetActive(true);
                break;
            case "RIDE7":
                if (playerInfo.GetEvolutionVehicleLevel(code_p) > 0)
                {
                    tempIconName = "pet_07e_";
                    tempType = 2;
                }
                else
                {
                    tempIconName = "pet_07_";
                    tempType = 1;
                }
                vehicleView.gameObject.SetActive(true);
                break;
            case "RIDE22":
                if (playerInfo.GetEvolutionVehicleLevel(code_p) > 0)
                {
                    tempIconName = "pet_22e_";
                    tempType = 2;
                }
                else
                {
                    tempIconName = "pet_22_";
                    tempType = 1;
                }
                vehicleView.gameObject.SetActive(true);
                break;
            // These pets always get the evolved icon and type 2, whatever their evolution level.
            case "RIDE8":
            case "RIDE9":
            case "RIDE10":
            case "RIDE11":
            case "RIDE12":
            case "RIDE13":
            case "RIDE14":
            case "RIDE15":
            case "RIDE16":
            case "RIDE17":
            case "RIDE18":
            case "RIDE19":
            case "RIDE20":
            case "RIDE21":
              
                tempIconName = "pet_"+playerInfo.GetRideNumDoubleDigitString(_code) + "e_";
                tempType = 2;
                vehicleView.gameObject.SetActive(true);
                break;
        }
        // Stored only after the switch, so _type is 0 for any code with no case.
        _type = tempType;

        // Stops any fade or fold still running from a previous Open, so two coroutines never drive
        // the same sprites. The alpha and scale are reset right after, because a stopped coroutine
        // may have left them partway.
        StopAllCoroutines();

        charView.pnlSprite.color = new Color(charView.pnlSprite.color.r, charView.pnlSprite.color.g, charView.pnlSprite.color.b, 1);
        vehicleView.pnlSprite.color = new Color(vehicleView.pnlSprite.color.r, vehicleView.pnlSprite.color.g, vehicleView.pnlSprite.color.b, 1);

        prevStatusPanel.transform.localScale = new Vector3(prevStatusPanel.transform.localScale.x, 1, prevStatusPanel.transform.localScale.z);
        nextStatusPanel.transform.localScale = new Vector3(nextStatusPanel.transform.localScale.x, 1, nextStatusPanel.transform.localScale.z);

        // The level-25 case of the coroutines deactivates these panels, so they must be turned
        // back on here for the next item or level.
        prevStatusPanel.gameObject.SetActive(true);
        nextStatusPanel.gameObject.SetActive(true);
        maxLVPanel.SetActive(true);
        // Hidden until the cap is reached. The coroutine's level-25 case turns it on while hiding
        // the stat panels.
        lblLevelInfo1.gameObject.SetActive(false);

       
        // At levels 5, 15 and 25 the look of the character or pet changes, if a deco entry exists
        // for that code. On a refresh the old look is shown first, and then cross-faded to the new
        // one.
        if ((_level == 5 || _level == 15 || _level == 25) &&
            ((_isChar && !string.IsNullOrEmpty(TextDatas.GetInstance().LEVELUP_DECO_CHAR[_code][0])) ||
             (!_isChar && !string.IsNullOrEmpty(TextDatas.GetInstance().LEVELUP_DECO_VEHICLE_EV1[_code][0]))))
        {
            // The active slot, not _isChar, picks the branch. For a code with no preview slot,
            // such as CHAR6 to CHAR8, neither branch does anything.
            if (charView.gameObject.activeSelf)
            {
                // A plain open at a deco level shows the current look at once, with no fade.
                if (isRefresh == false)
                {
                    charView.RefreshIcon(code_p);
                }
                else
                {
                    // Shows the look from before the deco change. The coroutine fades it out,
                    // calls RefreshIcon for the new look, and fades back in.
                    charView.RefreshIconPrevDeco(code_p);
                    // Started after StopAllCoroutines, so this fade is not cancelled by the reset
                    // above.
                    StartCoroutine(CharViewAnimation(code_p));
                }
            }
            if (vehicleView.gameObject.activeSelf)
            {
                if (isRefresh == false)
                {
                    vehicleView.RefreshIcon(_code);
                }
                else
                {
                    vehicleView.RefreshIconPrevDeco(_code);
                    StartCoroutine(VehicleViewAnimation(_code));
                }
            }
		}
		else
		{
            // At levels other than 5, 15 and 25, or without a deco entry, the current look is
            // shown directly, even in refresh mode.
            if (charView.gameObject.activeSelf)
            {
                charView.RefreshIcon(code_p);
            }
            if (vehicleView.gameObject.activeSelf)
            {
                vehicleView.RefreshIcon(_code);
            }
		}
		
        // The layout is picked from the view that is active, not from _isChar. Unevolved pets use
        // the same stat panel as characters, and evolved pets use the bonus-only layout.
        if (charView.gameObject.activeSelf)
        {
            nowLVBounsLbl.text = "+25%";
            StatusPanelChange(true);
            // The level is read again from PlayerInfo and matches _level. In refresh mode the
            // coroutine shows this value minus one before folding, so it must run after the level
            // was raised.
            StartCoroutine(StutusPanelAnimation(playerInfo.GetCharacterLevel(code_p), isRefresh));
        }
        if (vehicleView.gameObject.activeSelf)
        {
            // An evolution level of 0 means an unevolved pet. It gets the character-style stat
            // panel with the +25% base.
            if (playerInfo.GetEvolutionVehicleLevel(_code) == 0)
            {
                nowLVBounsLbl.text = "+25%";
                StatusPanelChange(true);
                StartCoroutine(StutusPanelAnimation(playerInfo.GetVehicleLevel(_code), isRefresh));
            }
            else
            {
                // Evolved pets use the bonus-only layout. The bonus there starts at +25% and
                // reaches +75% at level 24 in SetEvolutionBonus.
                nowLVBounsLbl.text = "+75%";
                StatusPanelChange(false);
                StartCoroutine(StutusPanelAnimationEvolution(playerInfo.GetVehicleLevel(_code), isRefresh));
            }
        }
        // With no preview shown, no status coroutine runs, so close is enabled here instead.
        if (!charView.gameObject.activeSelf && !vehicleView.gameObject.activeSelf)
        {
            btnClose.isEnabled = true;
        }

        // Buttons depend on level and evolution. Below 25 the popup offers a single level-up and a
        // paid jump to max level. A character at 25, or an evolved pet at 25, shows the completed
        // state. An unevolved pet at 25 keeps the max button enabled, and OnMaxLevelUp then sends
        // it to evolution.
        if (_type == 0)
        {
            // The level is read from PlayerInfo again rather than from _level. Both hold the same
            // value here.
            if (PlayerInfo.GetInstance().GetCharacterLevel(code_p) >= 25)
            {
                spriteMaxLevelUp.spriteName = "Start_popupLV_com";
                btnLevelUp.gameObject.SetActive(false);
                btnMaxLevelUp.isEnabled = false;
                lblLevelInfo2.text = "您已升到满级";
                // Cleared at the cap so no price shows under the completed sprite.
                lblMaxLevlUpNeedRenminbi.text = string.Empty;
            }
            else 
            {
                spriteMaxLevelUp.spriteName = "Start_popupLV";
                // This is the same GetLevelUpPrice call, with evolution 0, that OnLevelUp charges,
                // so the shown price matches what a click costs at this level.
                lblLevelUpNeedGold.text  = ShopDatas.GetInstance().GetLevelUpPrice(_code, playerInfo.GetCharacterLevel(_code), 0).ToString();
                // Grade "A" shows the higher max-level price. The same grade check chooses item
                // type "2" in OnMaxLevelUp.
                if (playerInfo.GetCharGrade(_code) == "A")
                {
                    sprMaxLU.spriteName = "Start_popupADLV";
                    // The grade is looked up by _code whether it is a character or a pet. Both
                    // branches of the type check use the same "A" test.
                    lblMaxLevlUpNeedRenminbi.text = "10.00";                    
                }
                else
                {
                    lblMaxLevlUpNeedRenminbi.text = "5.00";
                    sprMaxLU.spriteName = "Start_popupLV";
                }
                btnLevelUp.gameObject.SetActive(true);
                btnMaxLevelUp.isEnabled = true;
                lblLevelInfo2.text = "立即升到满级";
            }
        }
        else
        {
            // Both of the first two branches need level 25 or more and differ only in evolution.
            // Evolved means the item is complete. Unevolved means the max button becomes the
            // evolution entry.
            if (playerInfo.GetVehicleLevel(_code) >= 25 && playerInfo.GetEvolutionVehicleLevel(_code) > 0)
            {
                spriteMaxLevelUp.spriteName = "Start_popupLV_com";
                btnLevelUp.gameObject.SetActive(false);
                btnMaxLevelUp.isEnabled = false;
                lblLevelInfo2.text = "您已升到满级";
                lblMaxLevlUpNeedRenminbi.text = string.Empty;
            }else if(playerInfo.GetVehicleLevel(_code) >= 25 && playerInfo.GetEvolutionVehicleLevel(_code) == 0){
                // The max button stays enabled here with the evolution sprite. OnMaxLevelUp checks
                // the same level and evolution pair and opens the evolution popup.
                spriteMaxLevelUp.spriteName = "Start_popupLV_evo";
                btnLevelUp.gameObject.SetActive(false);
                btnMaxLevelUp.isEnabled = true;
                lblLevelInfo2.text = "您已升到满级";
                lblMaxLevlUpNeedRenminbi.text = string.Empty;
            }
            else
            {
                spriteMaxLevelUp.spriteName = "Start_popupLV";
                // Pet prices also depend on the evolution level, and OnLevelUp charges with the
                // same three arguments.
                lblLevelUpNeedGold.text  = ShopDatas.GetInstance().GetLevelUpPrice(_code, playerInfo.GetVehicleLevel(_code), 
                                                                                playerInfo.GetEvolutionVehicleLevel(_code)).ToString();
                if (playerInfo.GetCharGrade(_code) == "A")
                {
                    lblMaxLevlUpNeedRenminbi.text = "10.00";
                    sprMaxLU.spriteName = "Start_popupADLV";
                }
                else
                {
                    lblMaxLevlUpNeedRenminbi.text = "5.00";
                    sprMaxLU.spriteName = "Start_popupLV";
                }
                btnLevelUp.gameObject.SetActive(true);
                btnMaxLevelUp.isEnabled = true;
                lblLevelInfo2.text = "立即升到满级";
            }
        }
        // The currency icon changes at level 15, which matches the payment switch in OnLevelUp:
        // money below 15, gold from 15 on.
        if (_type == 0)
        {
            if (PlayerInfo.GetInstance().GetCharacterLevel(code_p) < 15)
            {
                spriteLevelUp.spriteName = "gold";
                // The gold icon sits at x -30. The ruby icon below is placed at x -15, 15 units
                // further right, while y and z stay the same.
                spriteLevelUp.transform.localPosition = new Vector3(-30, -9, -13);
            }
            else
            {
                spriteLevelUp.spriteName = "ruby";
                spriteLevelUp.transform.localPosition = new Vector3(-15, -9, -13);
            }
        }
        else
        {
            if (PlayerInfo.GetInstance().GetVehicleLevel(code_p) < 15)
            {
                spriteLevelUp.spriteName = "gold";
                spriteLevelUp.transform.localPosition = new Vector3(-30, -9, -13);
            }
            else
            {
                spriteLevelUp.spriteName = "ruby";
                spriteLevelUp.transform.localPosition = new Vector3(-15, -9, -13);
            }

        }

        // The particle burst marks a completed level-up, so a plain open from elsewhere shows
        // none.
        if (isRefresh)
        {
            magic_fever.Play();
        }
        
        // Attack distance is shown for the current level, the next level and the cap of 25.
        lbl_attdisNum.text = PlayerInfo.GetInstance().AttackDistance(code_p, 25).ToString(); 
        // Both rows use _level as read at the top of Open. After a level-up, for example from 7 to
        // 8, they show the distances for 8 and 9.
        prevattdisNum.text = PlayerInfo.GetInstance().AttackDistance(code_p, _level).ToString();
        nextattdisNum.text = PlayerInfo.GetInstance().AttackDistance(code_p, _level + 1).ToString();
        
    }

	/// <summary>
	/// Despite its name, the flag is true for the normal stat layout and false for the evolved-pet
	/// layout. False hides the item icon, name, slider and time, and moves the bonus rows up. The
	/// attack-distance rows are only shown for characters in the normal layout.
	/// </summary>
	void StatusPanelChange(bool isEvolution)
	{
		// The evolved-pet branch recolours the backgrounds, hides every attack-distance row, and
		// raises the bonus rows.
		if (!isEvolution)
		{
			prevStatusBackground.spriteName = "s_background_e";
			nextStatusBackground.spriteName = "s_background_e";
			
			lbl_attdis.gameObject.SetActive(false);
			lbl_attdisNum.gameObject.SetActive(false);
			
			// Non-character layouts place the level bonus and score at y -138. Only the character
			// layout, which also shows the attack-distance rows, uses y -156.
			nowLVBounsLbl.gameObject.transform.localPosition = new Vector3(240, -138, -84);
			
			lbl_score.gameObject.transform.localPosition = new Vector3(156, -138, 0);
			
			nextattdis.gameObject.SetActive(false);
			prevattdis.gameObject.SetActive(false);
			nextattdisNum.gameObject.SetActive(false);
			prevattdisNum.gameObject.SetActive(false);
			
			// Only y changes here, and x and z are kept from the layout set before. The normal
			// branches below write the full position, with x 13 for values and -23 for captions.
			prevStatusBounsLbl.transform.localPosition = new Vector3(prevStatusBounsLbl.transform.localPosition.x, -9, prevStatusBounsLbl.transform.localPosition.z);
			nextStatusBounsLbl.transform.localPosition = new Vector3(nextStatusBounsLbl.transform.localPosition.x, -9, nextStatusBounsLbl.transform.localPosition.z);
			
			prevStatusBouns.transform.localPosition = new Vector3(prevStatusBouns.transform.localPosition.x, -9, prevStatusBouns.transform.localPosition.z);
			nextStatusBouns.transform.localPosition = new Vector3(nextStatusBouns.transform.localPosition.x, -9, nextStatusBouns.transform.localPosition.z);
		}
		else
		{
			prevStatusBackground.spriteName = "s_background";
			nextStatusBackground.spriteName = "s_background";
			
			// In the normal layout, characters get the attack-distance rows and bonus rows at y
			// -35. Unevolved pets get no attack rows and bonus rows at y -25.
			if (_isChar)
			{
				lbl_attdis.gameObject.SetActive(true);
				lbl_attdisNum.gameObject.SetActive(true);
				
				nowLVBounsLbl.gameObject.transform.localPosition = new Vector3(240, -156, -84);
				
				lbl_score.gameObject.transform.localPosition = new Vector3(156, -156, 0);	
				
				nextattdis.gameObject.SetActive(true);
				prevattdis.gameObject.SetActive(true);
				nextattdisNum.gameObject.SetActive(true);
				prevattdisNum.gameObject.SetActive(true);
				
				prevStatusBouns.gameObject.transform.localPosition = new Vector3(13, -35, 0);
				nextStatusBouns.gameObject.transform.localPosition = new Vector3(13, -35, 0);
				
				prevStatusBounsLbl.gameObject.transform.localPosition = new Vector3(-23, -35, 0);
				nextStatusBounsLbl.gameObject.transform.localPosition = new Vector3(-23, -35, 0);
				
			}
			else
			{
				lbl_attdis.gameObject.SetActive(false);
				lbl_attdisNum.gameObject.SetActive(false);
				
				nowLVBounsLbl.gameObject.transform.localPosition = new Vector3(240, -138, -84);
				
				lbl_score.gameObject.transform.localPosition = new Vector3(156, -138, 0);
				
				nextattdis.gameObject.SetActive(false);
				prevattdis.gameObject.SetActive(false);
				nextattdisNum.gameObject.SetActive(false);
				prevattdisNum.gameObject.SetActive(false);
				
				prevStatusBouns.gameObject.transform.localPosition = new Vector3(13, -25, 0);
				nextStatusBouns.gameObject.transform.localPosition = new Vector3(13, -25, 0);
				
				prevStatusBounsLbl.gameObject.transform.localPosition = new Vector3(-23, -25, 0);
				nextStatusBounsLbl.gameObject.transform.localPosition = new Vector3(-23, -25, 0);
			}
		}
		
		// The flag is passed straight to SetActive, so these ten objects are shown in the normal
		// layout and hidden in the evolved one, whichever branch ran above.
		prevStatusIcon.gameObject.SetActive(isEvolution);
		prevStatusName.gameObject.SetActive(isEvolution);
		prevStatusSlider.gameObject.SetActive(isEvolution);
		prevStatusTime.gameObject.SetActive(isEvolution);
		prevStatusUnit.gameObject.SetActive(isEvolution);
		
		nextStatusIcon.gameObject.SetActive(isEvolution);
		nextStatusName.gameObject.SetActive(isEvolution);
		nextStatusSlider.gameObject.SetActive(isEvolution);
		nextStatusTime.gameObject.SetActive(isEvolution);
		nextStatusUnit.gameObject.SetActive(isEvolution);
		
	}

    /// <summary>
    /// Hides the popup only. Handlers stay attached, and Open keeps them unique.
    /// </summary>
    public void OnClose(GameObject go)
    {
        // Deactivating the GameObject also stops any running fade or fold coroutine. The next Open
        // resets alpha, scale and buttons before it starts new ones.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Buys one level with in-game currency. Below level 15 it costs money, and from 15 on it costs
    /// gold, at the price from GetLevelUpPrice. On success the level is raised, the balance is
    /// clamped at 0 and saved, open screens are refreshed, and this popup is reopened in refresh
    /// mode to play the animation. When the currency is short, a buy prompt opens instead.
    /// </summary>
    public void OnLevelUp(GameObject go)
    {
        // Type 0 means character. Types 1 and 2, unevolved and evolved pets, share the vehicle
        // branch below.
        if (_type == 0)
        {
            var playerInfo = PlayerInfo.GetInstance();

            var _dicUnlockVehicle = playerInfo.unlockVehicleDic;
            // The balances are cast to int for the comparison. The subtraction below works on the
            // stored values.
            var _gold = (int)playerInfo.gold;
            var _money = (int)playerInfo.money;

            // 필요 비용 확인
            var _charLevelUpGold = 0;
            var _vehicleLevelUpGold =0;
            bool _isFrontItem =false;

            // If the level-up data refuses this code, _isFrontItem stays false and the click does
            // nothing.
            if (LevelDatas.GetInstance().CanLevelUpCharacter(_code))
            {
                _isFrontItem =true;
                // The price is taken at the current level, before CharacterLevelUp raises it, so
                // the player pays for the step being bought.
                _charLevelUpGold = ShopDatas.GetInstance().GetLevelUpPrice(_code, playerInfo.GetCharacterLevel(_code), 0);
            }

            // 조건 검사
            if (_isFrontItem)
            {
                // This threshold is tested on the level before the raise. A character at 14 pays
                // with money, and from 15 on it pays with gold.
                if (PlayerInfo.GetInstance().GetCharacterLevel(_code) < 15)
                {
                    if (_money >= _charLevelUpGold)
                    {
                        // Scheduled before the state changes. The 0.5 s delay lets the reopened
                        // popup appear first.
                        Invoke("PopupLevelUpSound", 0.5f);
                        // The level is raised and UpdateLevelInfo runs before the balance is
                        // charged. All three happen before the save, so they are stored together.
                        PlayerInfo.GetInstance().CharacterLevelUp(_code);
                        PlayerInfo.GetInstance().UpdateLevelInfo();
                        PlayerInfo.GetInstance().money -= _charLevelUpGold;
                        // After the check above this only matters for rounding between the cast
                        // value and the stored balance. It keeps the stored balance from going
                        // below 0.
                        if (PlayerInfo.GetInstance().money <= 0)
                            PlayerInfo.GetInstance().money = 0;
                        PlayerInfo.GetInstance().SaveLocalDatas();
                        // Other popups are refreshed only when they are active. A hidden popup is
                        // left to refresh itself when shown.
                        if (UIManager.GetInstance().popupChangeChartacter.gameObject.activeSelf)
                        {
                            UIManager.GetInstance().popupChangeChartacter.RefreshMyCharacters();
                            UIManager.GetInstance().popupChangeChartacter.RefreshMyMoneyAndGold();
                        }
                        if (UIManager.GetInstance().popupChangeVehicle.gameObject.activeSelf)
                        {
                            UIManager.GetInstance().popupChangeVehicle.RefreshMyVehicle();
                            UIManager.GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
                        }
                        // Reopening through UIManager runs Open with isRefresh set to true. This
                        // plays the fold animation and re-enables the buttons when it ends.
                        UIManager.GetInstance().popupLevelup.Open(_code,true);
                        UIManager.GetInstance().RefreshMainMenu();
                        UIManager.GetInstance().RefreshMyMoneyAndGold();
                        UIManager.GetInstance().uiShopPanel.RefreshMyItems();
                        UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
                        UIManager.GetInstance().uiShopPanel.RefreshMyMoneyAndGold();

                    }
                    else
                    {
                       // A money shortfall opens the money shop prompt. No state changes, and the
                       // buttons stay as they are.
                       UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopMoney, false, 2, 0, 0);   
                    }
                }
                else
                {
                    // Gold path for levels 15 and up. It mirrors the money path step by step, with
                    // gold charged instead.
                    if (_gold >= _charLevelUpGold)
                    {
                        Invoke("PopupLevelUpSound", 0.5f);
                        PlayerInfo.GetInstance().CharacterLevelUp(_code);
                        PlayerInfo.GetInstance().UpdateLevelInfo();
                        PlayerInfo.GetInstance().gold -= _charLevelUpGold;
                        if (PlayerInfo.GetInstance().gold <= 0)
                            PlayerInfo.GetInstance().gold = 0;
                        PlayerInfo.GetInstance().SaveLocalDatas();
                        if (UIManager.GetInstance().popupChangeChartacter.gameObject.activeSelf)
                        {
                            UIManager.GetInstance().popupChangeChartacter.RefreshMyCharacters();
                            UIManager.GetInstance().popupChangeChartacter.RefreshMyMoneyAndGold();
                        }
                        if (UIManager.GetInstance().popupChangeVehicle.gameObject.activeSelf)
                        {
                            UIManager.GetInstance().popupChangeVehicle.RefreshMyVehicle();
                            UIManager.GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
                        }
                        UIManager.GetInstance().popupLevelup.Open(_code,true);
                        UIManager.GetInstance().RefreshMainMenu();
                        UIManager.GetInstance().RefreshMyMoneyAndGold();
                        UIManager.GetInstance().uiShopPanel.RefreshMyItems();
                        UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
                        UIManager.GetInstance().uiShopPanel.RefreshMyMoneyAndGold();

                    }
                    else
                    {
                        // The missing amount is passed on first, and then the gold purchase prompt
                        // opens with sendBuyMoney as its callback.
                        UISystemPopup.GetInstance().sendBuyNotEnoughGold(_charLevelUpGold);
                        UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().sendBuyMoney, false, 3, 0, 0);                       
                    }
                }
            }
        }
        else
        {
            // Vehicle branch, used for both pet types. It checks CanLevelUpVehicle and the "_EX"
            // link before pricing.
            var playerInfo = PlayerInfo.GetInstance();

            var _gold = (int)playerInfo.gold;
            var _money = (int)playerInfo.money;

            // 필요 비용 확인

            var _vehicleLevelUpGold = 0;
            bool _isFrontItem =false;
            if (LevelDatas.GetInstance().CanLevelUpVehicle(_code))
            {
                // An evolved pet at 25 that has an "_EX" price link cannot be levelled further
                // here. It is left alone, so _isFrontItem stays false.
                if (playerInfo.GetVehicleLevel(_code) >= 25 && playerInfo.GetEvolutionVehicleLevel(_code) > 0 && ShopDatas.GetInstance().levelupPriceLink.ContainsKey(_code + "_EX"))
                {
                    
                }
                else
                {
                    _isFrontItem =true;
                    // The evolution level is part of the price lookup, matching the label Open
                    // showed for this pet.
                    _vehicleLevelUpGold = ShopDatas.GetInstance().GetLevelUpPrice(_code, playerInfo.GetVehicleLevel(_code),
                        playerInfo.GetEvolutionVehicleLevel(_code));
                }
            }

            // 조건 검사
            if (_isFrontItem)
            {
                // The same level-15 currency switch as for characters, tested on the pet's level
                // before the raise.
                if (PlayerInfo.GetInstance().GetVehicleLevel(_code) < 15)
                {
                    if (_money >= _vehicleLevelUpGold)
                    {
                        {
                            Invoke("PopupLevelUpSound", 0.5f);
                        }

                        // RideLevelUp replaces CharacterLevelUp. The order of UpdateLevelInfo,
                        // charge, clamp and save is the same.
                        PlayerInfo.GetInstance().RideLevelUp(_code);
                        PlayerInfo.GetInstance().UpdateLevelInfo();
                        PlayerInfo.GetInstance().money -= _vehicleLevelUpGold;
                        if (PlayerInfo.GetInstance().money <= 0)
                            PlayerInfo.GetInstance().money = 0;
                        PlayerInfo.GetInstance().SaveLocalDatas();
                        // Only the vehicle popup is refreshed on this path, while the character
                        // branch refreshes both popups.
                        if (UIManager.GetInstance().popupChangeVehicle.gameObject.activeSelf)
                        {
                            UIManager.GetInstance().popupChangeVehicle.RefreshMyVehicle();
                            UIManager.GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
                        }
                        UIManager.GetInstance().popupLevelup.Open(_code,true);
                        UIManager.GetInstance().RefreshMainMenu();
                        UIManager.GetInstance().RefreshMyMoneyAndGold();
                        UIManager.GetInstance().uiShopPanel.RefreshMyItems();
                        UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
                        UIManager.GetInstance().uiShopPanel.RefreshMyMoneyAndGold();
                    }
                    else
                    {
                       // Money shortfall for a pet. It is the same prompt as the character branch.
                       UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopMoney, false, 2, 0, 0);   
                    }
                }
                else
                {
                    if (_gold >= _vehicleLevelUpGold)
                    {

                        {
                            Invoke("PopupLevelUpSound", 0.5f);
                        }

                        PlayerInfo.GetInstance().RideLevelUp(_code);
                        PlayerInfo.GetInstance().UpdateLevelInfo();
                        PlayerInfo.GetInstance().gold -= _vehicleLevelUpGold;
                        if (PlayerInfo.GetInstance().gold <= 0)
                            PlayerInfo.GetInstance().gold = 0;
                        PlayerInfo.GetInstance().SaveLocalDatas();
                        if (UIManager.GetInstance().popupChangeVehicle.gameObject.activeSelf)
                        {
                            UIManager.GetInstance().popupChangeVehicle.RefreshMyVehicle();
                            UIManager.GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
                        }
                        UIManager.GetInstance().popupLevelup.Open(_code,true);
                        UIManager.GetInstance().RefreshMainMenu();
                        UIManager.GetInstance().RefreshMyMoneyAndGold();
                        UIManager.GetInstance().uiShopPanel.RefreshMyItems();
                        UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
                        UIManager.GetInstance().uiShopPanel.RefreshMyMoneyAndGold();
                    }
                    else
                    {
                        // Gold shortfall for a pet, reported with the pet's price.
                        UISystemPopup.GetInstance().sendBuyNotEnoughGold(_vehicleLevelUpGold);
                        UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.GetInstance().sendBuyMoney, false, 3, 0, 0); 
                    }
                }
            }
        }
    }

    /// <summary>
    /// Max-level button. For characters below 25 and pets that can level up, it sends a full-level
    /// purchase request through the Android bridge with the code and item type. The level itself
    /// changes only later, in CharAllLevlUp or RideAllLevlUp. An unevolved pet at 25 is sent to the
    /// evolution popup instead.
    /// </summary>
    public void OnMaxLevelUp(GameObject go)
    {
        // This branch is for characters only. Pets of both types take the else branch.
        if (_type == 0)//角色
        {
            PlayerInfo playerInfo = PlayerInfo.GetInstance();

            // Open already disables this button at 25. The check still returns if a click gets
            // through.
            if (PlayerInfo.GetInstance().GetCharacterLevel(_code) >= 25)
            {
                return;
            }
            else
            {
                bool _isFrontItem =false;
                // Same eligibility test as OnLevelUp, so both buttons refuse the same codes.
                if (LevelDatas.GetInstance().CanLevelUpCharacter(_code))
                {
                    _isFrontItem = true;
                }
				
                if (!_isFrontItem)
                {
                    return;
                }
				
                string itemType = string.Empty;
                // Grade "A" maps to item type "2", the one Open priced at "10.00". Other grades
                // send "1", priced at "5.00".
                if (playerInfo.GetCharGrade(_code) == "A")
                {
                    itemType = "2";
                }
                else
                {
                    itemType = "1";
                }

				
                // The request has three parts joined by ANDROID_SPLIT: the purchase key, the code
                // and the item type. For a grade "B" character with code CHAR3 it reads key,
                // split, "CHAR3", split, "1".
                string tempSendString = AndroidManager.PURCHASE_BUY_CHAR_FULLLEVELUP 
                    + AndroidManager.ANDROID_SPLIT + _code 
                        + AndroidManager.ANDROID_SPLIT + itemType;
                {
                    // Nothing local changes here. The level and the popup only update when
                    // CharAllLevlUp is called for this code.
                    AndroidManager.Instance.sendToAndroid(tempSendString);
                }
				
            }
        }
        else//宠物
        {
            PlayerInfo playerInfo = PlayerInfo.GetInstance();

            // This is the only path where the max button stays enabled at level 25, so it doubles
            // as the evolution entry point.
            if (playerInfo.GetVehicleLevel(_code) >= 25 && playerInfo.GetEvolutionVehicleLevel(_code)==0)
            {
                // The popup is hidden with SetActive directly, not through OnClose, before the
                // evolution popup opens for the same code.
                gameObject.SetActive(false);
                UIManager.GetInstance().popupEvolution.Open(_code);
            }
            else
            {
                bool _isFrontItem = false;
                if (LevelDatas.GetInstance().CanLevelUpVehicle(_code))				
                {
                    // Same "_EX" guard as OnLevelUp, so an evolved pet at 25 with that link gets
                    // no purchase request.
                    if (playerInfo.GetVehicleLevel(_code) >= 25 && playerInfo.GetEvolutionVehicleLevel(_code) > 0 && ShopDatas.GetInstance().levelupPriceLink.ContainsKey(_code + "_EX"))
                    {
                        
                    }
                    else
                    {
                        _isFrontItem = true;
                    }			
                }
                if (!_isFrontItem)
                {
                    return;
                }
				
                string itemType = string.Empty;
                if (playerInfo.GetCharGrade(_code) == "A")
                {
                    itemType = "2";
                }
                else
                {
                    itemType = "1";
                }
				
                // Same three-part request as the character branch, with the ride purchase key
                // instead.
                string tempSendString = AndroidManager.PURCHASE_BUY_RIDE_FULLLEVELUP 
                    + AndroidManager.ANDROID_SPLIT + _code 
                        + AndroidManager.ANDROID_SPLIT + itemType;
                {
                    AndroidManager.Instance.sendToAndroid(tempSendString);
                }
				
            }
			
        }
    }

    /// <summary>
    /// Applies a completed full-level purchase for a character and refreshes every screen that
    /// shows it. It reopens this popup in refresh mode, the same way a single level-up does.
    /// </summary>
    public void CharAllLevlUp(string code)
    {
        // No currency is deducted here. The purchase was handled before this call, and only the
        // level change, UpdateLevelInfo and the save happen.
        PlayerInfo.GetInstance().CharacterAllLevelUp(code);
        PlayerInfo.GetInstance().UpdateLevelInfo();
        PlayerInfo.GetInstance().SaveLocalDatas();
        if (UIManager.GetInstance().popupChangeChartacter.gameObject.activeSelf)
        {
            UIManager.GetInstance().popupChangeChartacter.RefreshMyCharacters();
            UIManager.GetInstance().popupChangeChartacter.RefreshMyMoneyAndGold();
        }
        if (UIManager.GetInstance().popupChangeVehicle.gameObject.activeSelf)
        {
            UIManager.GetInstance().popupChangeVehicle.RefreshMyVehicle();
            UIManager.GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
        }

        // In refresh mode the coroutine first shows level minus one. A jump from 10 to 25
        // therefore folds over the values for 24, not 10, before the cap message appears.
        UIManager.GetInstance().popupLevelup.Open(code,true);
        UIManager.GetInstance().RefreshMainMenu();
        UIManager.GetInstance().RefreshMyMoneyAndGold();
        UIManager.GetInstance().uiShopPanel.RefreshMyItems();
        UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
        UIManager.GetInstance().uiShopPanel.RefreshMyMoneyAndGold();
    }

    /// <summary>
    /// Vehicle version of CharAllLevlUp. Only the vehicle popup is refreshed.
    /// </summary>
    public void RideAllLevlUp(string code)
    {
        // Same sequence as CharAllLevlUp, with RideAllLevelUp applied to the pet code.
        PlayerInfo.GetInstance().RideAllLevelUp(code);
        PlayerInfo.GetInstance().UpdateLevelInfo();
        PlayerInfo.GetInstance().SaveLocalDatas();
        if (UIManager.GetInstance().popupChangeVehicle.gameObject.activeSelf)
        {
            UIManager.GetInstance().popupChangeVehicle.RefreshMyVehicle();
            UIManager.GetInstance().popupChangeVehicle.RefreshMyMoneyAndGold();
        }

        // Reopens in refresh mode, so the pet fold, the cap handling and the button re-enabling
        // run through the status coroutine for its layout.
        UIManager.GetInstance().popupLevelup.Open(code,true);
        UIManager.GetInstance().RefreshMainMenu();
        UIManager.GetInstance().RefreshMyMoneyAndGold();
        UIManager.GetInstance().uiShopPanel.RefreshMyItems();
        UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
        UIManager.GetInstance().uiShopPanel.RefreshMyMoneyAndGold();
    }

   

    

    /// <summary>
    /// Fades the character preview out, swaps in the new icon, and fades it back in. Lerp with
    /// deltaTime*5 eases each step. The thresholds of 0.05 and 0.95 end the loops, because the lerp
    /// never reaches 0 or 1 exactly. The alpha is then forced to 1.
    /// </summary>
    IEnumerator CharViewAnimation(string code)
    {
        if (charView.pnlSprite.color.a > 0.05f)
        {
            while (charView.pnlSprite.color.a > 0.05f)
            {
                // At 60 fps the step is about 0.083. Alpha 1 falls to about 0.917, then 0.840, and
                // drops below 0.05 after about 35 frames, roughly 0.58 s.
                float _alpha = Mathf.Lerp(charView.pnlSprite.color.a, 0, Time.deltaTime * 5);
                charView.pnlSprite.color = new Color(charView.pnlSprite.color.r, charView.pnlSprite.color.g, charView.pnlSprite.color.b, _alpha);
                yield return 0;
            }
        }
        // The new icon is swapped in while the sprite is nearly invisible, which hides the change
        // of look.
        charView.RefreshIcon(code);


        if (charView.pnlSprite.color.a < 0.95f)
        {
            while (charView.pnlSprite.color.a < 0.95f)
            {
                // Fading back from about 0.05 to 0.95 at 60 fps takes about 34 frames, after which
                // the alpha is set to exactly 1.
                float _alpha = Mathf.Lerp(charView.pnlSprite.color.a, 1, Time.deltaTime * 5);
                charView.pnlSprite.color = new Color(charView.pnlSprite.color.r, charView.pnlSprite.color.g, charView.pnlSprite.color.b, _alpha);
                yield return 0;
            }
        }

        charView.pnlSprite.color = new Color(charView.pnlSprite.color.r, charView.pnlSprite.color.g, charView.pnlSprite.color.b, 1f);
    }

    /// <summary>
    /// Vehicle version of CharViewAnimation, with the same thresholds and easing.
    /// </summary>
    IEnumerator VehicleViewAnimation(string code)
    {
        if (vehicleView.pnlSprite.color.a > 0.05f)
        {
            while (vehicleView.pnlSprite.color.a > 0.05f)
            {
                // Same easing as the character fade. At 60 fps it takes about 35 frames down and
                // 34 back up.
                float _alpha = Mathf.Lerp(vehicleView.pnlSprite.color.a, 0, Time.deltaTime * 5);
                vehicleView.pnlSprite.color = new Color(vehicleView.pnlSprite.color.r, vehicleView.pnlSprite.color.g, vehicleView.pnlSprite.color.b, _alpha);
                yield return 0;
            }
        }
        // The new pet look replaces the old one from RefreshIconPrevDeco while the sprite is
        // nearly transparent.
        vehicleView.RefreshIcon(code);
        if (vehicleView.pnlSprite.color.a < 0.95f)
        {
            while (vehicleView.pnlSprite.color.a < 0.95f)
            {
                float _alpha = Mathf.Lerp(vehicleView.pnlSprite.color.a, 1, Time.deltaTime * 5);
                vehicleView.pnlSprite.color = new Color(vehicleView.pnlSprite.color.r, vehicleView.pnlSprite.color.g, vehicleView.pnlSprite.color.b, _alpha);
                yield return 0;
            }
        }
        vehicleView.pnlSprite.color = new Color(vehicleView.pnlSprite.color.r, vehicleView.pnlSprite.color.g, vehicleView.pnlSprite.color.b, 1f);
    }

    /// <summary>
    /// Coroutine that refreshes the stat panels. On a refresh (right after a level-up) it first
    /// shows level-1, folds the panels, swaps in the new level and unfolds them. On a plain open it
    /// only fills the panels. In both cases it finishes by re-enabling the buttons that Open
    /// disabled.
    /// </summary>
    IEnumerator StutusPanelAnimation(int level, bool isRefresh)
    {
        if (isRefresh)
        {
            // The short wait lets the reopened popup show before the fold starts.
            yield return new WaitForSeconds(0.2f);
            // show the previous level's values before folding the panels
            SetStatusInfo(level - 1);
            // Fold both panels together, driven by the previous panel's scale. Lerp toward 0 never
            // reaches it, so the loop stops at 0.01 rather than at exactly zero.
            while (prevStatusPanel.transform.localScale.y > 0.01f)
            {
                // Step factor deltaTime*10 is about 0.167 at 60 fps. A scale of 1 drops below 0.01
                // after about 26 frames, near 0.43 s. The next panel copies the same scale each
                // frame.
                float _scaleY = Mathf.Lerp(prevStatusPanel.transform.localScale.y, 0, Time.deltaTime * 10);
                prevStatusPanel.transform.localScale = new Vector3(prevStatusPanel.transform.localScale.x, _scaleY, prevStatusPanel.transform.localScale.z);
                nextStatusPanel.transform.localScale = new Vector3(nextStatusPanel.transform.localScale.x, _scaleY, nextStatusPanel.transform.localScale.z);
                yield return 0;
            }
        }
        // Levels 0 to 24 fill the columns. Level 25 replaces them with the cap message.
        switch (level)
        {
            // Level 25 is the cap. There is no next level to compare against, so both stat panels
            // are hidden and the max-level message is shown instead.
            case 25:
                prevStatusPanel.gameObject.SetActive(false);
                nextStatusPanel.gameObject.SetActive(false);
                maxLVPanel.SetActive(false);
                lblLevelInfo1.gameObject.SetActive(true);
                {
                    // This runs on a plain open too, so opening an item that is already at 25
                    // schedules the level-up sound.
                    Invoke("PopupLevelUpSound", 0.5f);
                }
                break;
            default:
                // SetStatusInfo has cases for 0 to 24. Any other level leaves the labels as they
                // were.
                SetStatusInfo(level);
                break;
        }
        if (isRefresh)
        {
            // Unfold the panels again with the new level's values already set. Lerp toward 1 only
            // approaches it, so the loop stops at 0.95 and the scale is then snapped to exactly 1.
            while (prevStatusPanel.transform.localScale.y < 0.95f)
            {
                // Unfolding from about 0.01 to 0.95 at 60 fps takes about 17 frames, faster than
                // the fold because the lerp moves most in its early steps.
                float _scaleY = Mathf.Lerp(prevStatusPanel.transform.localScale.y, 1, Time.deltaTime * 10);
                prevStatusPanel.transform.localScale = new Vector3(prevStatusPanel.transform.localScale.x, _scaleY, prevStatusPanel.transform.localScale.z);
                nextStatusPanel.transform.localScale = new Vector3(nextStatusPanel.transform.localScale.x, _scaleY, nextStatusPanel.transform.localScale.z);
                yield return 0;
            }
            // Snap to full scale so the next fold starts from 1. Open also resets the scale for
            // the case where this coroutine was stopped partway through.
            prevStatusPanel.transform.localScale = new Vector3(prevStatusPanel.transform.localScale.x, 1, prevStatusPanel.transform.localScale.z);
            nextStatusPanel.transform.localScale = new Vector3(nextStatusPanel.transform.localScale.x, 1, nextStatusPanel.transform.localScale.z);
        }

        // Makes sure both previews end fully opaque, even when no icon fade ran.
        charView.pnlSprite.color = new Color(charView.pnlSprite.color.r, charView.pnlSprite.color.g, charView.pnlSprite.color.b, 1);
        vehicleView.pnlSprite.color = new Color(vehicleView.pnlSprite.color.r, vehicleView.pnlSprite.color.g, vehicleView.pnlSprite.color.b, 1);

        // Close and single level-up stay disabled from Open until the animation ends. This stops a
        // second purchase from starting while the panels are folded or the icon is fading.
        btnClose.isEnabled = true;
        // Single level-up is disabled at 25. Open hides the button at that point in any case.
        if (_type == 0)
        {
            // The level is read from PlayerInfo, not from the coroutine argument, so the button
            // matches the stored level even after a max-level jump.
            if (PlayerInfo.GetInstance().GetCharacterLevel(_code) >= 25)
            {
                btnLevelUp.isEnabled = false;
            }
            else
            {
                btnLevelUp.isEnabled = true;
            }
        }
        else
        {
            if (PlayerInfo.GetInstance().GetVehicleLevel(_code) >= 25)
            {
                btnLevelUp.isEnabled = false;
            }
            else
            {
                btnLevelUp.isEnabled = true;
            }
        }


    }

    /// <summary>
    /// Fills the current (prev) and next stat columns for a character or unevolved pet at the given
    /// level, from 0 to 24. The item shown cycles through five entries, so level % 5 picks the
    /// item. Level / 5 picks the step, and the slider moves by one sixth per step. For example,
    /// level 7 is item 3 at step 1: the slider goes from 0.333 to 0.5 and the value from +65 to
    /// +70. The bonus is always level% to (level+1)%. A level outside 0..24 matches no case and
    /// leaves the labels unchanged.
    /// </summary>
    void SetStatusInfo(int level)
    {
        switch (level)
        {
            // Level 0 is step 0 of the cycle. The current slider starts at one sixth, not empty,
            // and the next one shows two sixths.
            case 0:
                prevStatusIcon.spriteName = "item1_charLevelUp";
                nextStatusIcon.spriteName = "item1_charLevelUp";
                prevStatusName.text = "星磁铁";
                nextStatusName.text = "星磁铁";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+5";
                nextStatusTime.text = "+6";
                // The literal 0.16666667 is 1/6 as a float. The slider values used are 1/6, 2/6,
                // 3/6, 4/6, 5/6 and 1.
                prevStatusSlider.sliderValue = 0.16666667f;
                nextStatusSlider.sliderValue = 0.33333334f;
                prevStatusBouns.text = "+0%";
                nextStatusBouns.text = "+1%";
                break;
            case 1:
                prevStatusIcon.spriteName = "item2_charLevelUp";
                nextStatusIcon.spriteName = "item2_charLevelUp";
                prevStatusName.text = "云桥";
                nextStatusName.text = "云桥";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+5";
                nextStatusTime.text = "+6";
                prevStatusSlider.sliderValue = 0.16666667f;
                nextStatusSlider.sliderValue = 0.33333334f;
                prevStatusBouns.text = "+1%";
                nextStatusBouns.text = "+2%";
                break;
            // Item 3 uses "%" as its unit and rises by 5 per step, from +60 at step 0 to +80 at
            // step 4. The next value at level 22 is +90.
            case 2:
                prevStatusIcon.spriteName = "item3_charLevelUp";
                nextStatusIcon.spriteName = "item3_charLevelUp";
                prevStatusName.text = "飞星";
                nextStatusName.text = "飞星";
                prevStatusUnit.text = "%";
                nextStatusUnit.text = "%";
                prevStatusTime.text = "+60";
                nextStatusTime.text = "+65";
                prevStatusSlider.sliderValue = 0.16666667f;
                nextStatusSlider.sliderValue = 0.33333334f;
                prevStatusBouns.text = "+2%";
                nextStatusBouns.text = "+3%";
                break;
            case 3:
                prevStatusIcon.spriteName = "item4_charLevelUp";
                nextStatusIcon.spriteName = "item4_charLevelUp";
                prevStatusName.text = "无敌巨人";
                nextStatusName.text = "无敌巨人";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+5";
                nextStatusTime.text = "+6";
                prevStatusSlider.sliderValue = 0.16666667f;
                nextStatusSlider.sliderValue = 0.33333334f;
                prevStatusBouns.text = "+3%";
                nextStatusBouns.text = "+4%";
                break;
            // Item 5 rises by 0.3 per step, from +1 at step 0 to +2.2 at step 4, with +2.5 as the
            // next value at level 24.
            case 4:
                prevStatusIcon.spriteName = "item5_charLevelUp";
                nextStatusIcon.spriteName = "item5_charLevelUp";
                prevStatusName.text = "飞天";
                nextStatusName.text = "飞天";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+1";
                nextStatusTime.text = "+1.3";
                prevStatusSlider.sliderValue = 0.16666667f;
                nextStatusSlider.sliderValue = 0.33333334f;
                prevStatusBouns.text = "+4%";
                nextStatusBouns.text = "+5%";
                break;
            // Level 5 starts step 1. Every item's time moves up one unit, and the sliders move
            // from 1/6 and 2/6 to 2/6 and 3/6.
            case 5:
                prevStatusIcon.spriteName = "item1_charLevelUp";
                nextStatusIcon.spriteName = "item1_charLevelUp";
                prevStatusName.text = "星磁铁";
                nextStatusName.text = "星磁铁";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+6";
                nextStatusTime.text = "+7";
                prevStatusSlider.sliderValue = 0.33333334f;
                nextStatusSlider.sliderValue = 0.5f;
                prevStatusBouns.text = "+5%";
                nextStatusBouns.text = "+6%";
                break;
            case 6:
                prevStatusIcon.spriteName = "item2_charLevelUp";
                nextStatusIcon.spriteName = "item2_charLevelUp";
                prevStatusName.text = "云桥";
                nextStatusName.text = "云桥";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+6";
                nextStatusTime.text = "+7";
                prevStatusSlider.sliderValue = 0.33333334f;
                nextStatusSlider.sliderValue = 0.5f;
                prevStatusBouns.text = "+6%";
                nextStatusBouns.text = "+7%";
                break;
            case 7:
                prevStatusIcon.spriteName = "item3_charLevelUp";
                nextStatusIcon.spriteName = "item3_charLevelUp";
                prevStatusName.text = "飞星";
                nextStatusName.text = "飞星";
                prevStatusUnit.text = "%";
                nextStatusUnit.text = "%";
                prevStatusTime.text = "+65";
                nextStatusTime.text = "+70";
                prevStatusSlider.sliderValue = 0.33333334f;
                nextStatusSlider.sliderValue = 0.5f;
                prevStatusBouns.text = "+7%";
                nextStatusBouns.text = "+8%";
                break;
            case 8:
                prevStatusIcon.spriteName = "item4_charLevelUp";
                nextStatusIcon.spriteName = "item4_charLevelUp";
                prevStatusName.text = "无敌巨人";
                nextStatusName.text = "无敌巨人";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+6";
                nextStatusTime.text = "+7";
                prevStatusSlider.sliderValue = 0.33333334f;
                nextStatusSlider.sliderValue = 0.5f;
                prevStatusBouns.text = "+8%";
                nextStatusBouns.text = "+9%";
                break;
            case 9:
                prevStatusIcon.spriteName = "item5_charLevelUp";
                nextStatusIcon.spriteName = "item5_charLevelUp";
                prevStatusName.text = "飞天";
                nextStatusName.text = "飞天";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+1.3";
                nextStatusTime.text = "+1.6";
                prevStatusSlider.sliderValue = 0.33333334f;
                nextStatusSlider.sliderValue = 0.5f;
                prevStatusBouns.text = "+9%";
                nextStatusBouns.text = "+10%";
                break;
            // Step 2 starts at 10, with the sliders at one half and two thirds.
            case 10:
                prevStatusIcon.spriteName = "item1_charLevelUp";
                nextStatusIcon.spriteName = "item1_charLevelUp";
                prevStatusName.text = "星磁铁";
                nextStatusName.text = "星磁铁";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+7";
                nextStatusTime.text = "+8";
                prevStatusSlider.sliderValue = 0.5f;
                nextStatusSlider.sliderValue = 0.6666667f;
                prevStatusBouns.text = "+10%";
                nextStatusBouns.text = "+11%";
                break;
            case 11:
                prevStatusIcon.spriteName = "item2_charLevelUp";
                nextStatusIcon.spriteName = "item2_charLevelUp";
                prevStatusName.text = "云桥";
                nextStatusName.text = "云桥";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+7";
                nextStatusTime.text = "+8";
                prevStatusSlider.sliderValue = 0.5f;
                nextStatusSlider.sliderValue = 0.6666667f;
                prevStatusBouns.text = "+11%";
                nextStatusBouns.text = "+12%";
                break;
            case 12:
                prevStatusIcon.spriteName = "item3_charLevelUp";
                nextStatusIcon.spriteName = "item3_charLevelUp";
                prevStatusName.text = "飞星";
                nextStatusName.text = "飞星";
                prevStatusUnit.text = "%";
                nextStatusUnit.text = "%";
                prevStatusTime.text = "+70";
                nextStatusTime.text = "+75";
                prevStatusSlider.sliderValue = 0.5f;
                nextStatusSlider.sliderValue = 0.6666667f;
                prevStatusBouns.text = "+12%";
                nextStatusBouns.text = "+13%";
                break;
            case 13:
                prevStatusIcon.spriteName = "item4_charLevelUp";
                nextStatusIcon.spriteName = "item4_charLevelUp";
                prevStatusName.text = "无敌巨人";
                nextStatusName.text = "无敌巨人";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+7";
                nextStatusTime.text = "+8";
                prevStatusSlider.sliderValue = 0.5f;
                nextStatusSlider.sliderValue = 0.6666667f;
                prevStatusBouns.text = "+13%";
                nextStatusBouns.text = "+14%";
                break;
            case 14:
                prevStatusIcon.spriteName = "item5_charLevelUp";
                nextStatusIcon.spriteName = "item5_charLevelUp";
                prevStatusName.text = "飞天";
                nextStatusName.text = "飞天";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+1.6";
                nextStatusTime.text = "+1.9";
                prevStatusSlider.sliderValue = 0.5f;
                nextStatusSlider.sliderValue = 0.6666667f;
                prevStatusBouns.text = "+14%";
                nextStatusBouns.text = "+15%";
                break;
            // Step 3 starts at 15, the same level at which OnLevelUp switches from money to gold.
            case 15:
                prevStatusIcon.spriteName = "item1_charLevelUp";
                nextStatusIcon.spriteName = "item1_charLevelUp";
                prevStatusName.text = "星磁铁";
                nextStatusName.text = "星磁铁";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+8";
                nextStatusTime.text = "+9";
                prevStatusSlider.sliderValue = 0.6666667f;
                nextStatusSlider.sliderValue = 0.8333333f;
                prevStatusBouns.text = "+15%";
                nextStatusBouns.text = "+16%";
                break;
            case 16:
                prevStatusIcon.spriteName = "item2_charLevelUp";
                nextStatusIcon.spriteName = "item2_charLevelUp";
                prevStatusName.text = "云桥";
                nextStatusName.text = "云桥";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+8";
                nextStatusTime.text = "+9";
                prevStatusSlider.sliderValue = 0.6666667f;
                nextStatusSlider.sliderValue = 0.8333333f;
                prevStatusBouns.text = "+16%";
                nextStatusBouns.text = "+17%";
                break;
            case 17:
                prevStatusIcon.spriteName = "item3_charLevelUp";
                nextStatusIcon.spriteName = "item3_charLevelUp";
                prevStatusName.text = "飞星";
                nextStatusName.text = "飞星";
                prevStatusUnit.text = "%";
                nextStatusUnit.text = "%";
                prevStatusTime.text = "+75";
                nextStatusTime.text = "+80";
                prevStatusSlider.sliderValue = 0.6666667f;
                nextStatusSlider.sliderValue = 0.8333333f;
                prevStatusBouns.text = "+17%";
                nextStatusBouns.text = "+18%";
                break;
            case 18:
                prevStatusIcon.spriteName = "item4_charLevelUp";
                nextStatusIcon.spriteName = "item4_charLevelUp";
                prevStatusName.text = "无敌巨人";
                nextStatusName.text = "无敌巨人";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+8";
                nextStatusTime.text = "+9";
                prevStatusSlider.sliderValue = 0.6666667f;
                nextStatusSlider.sliderValue = 0.8333333f;
                prevStatusBouns.text = "+18%";
                nextStatusBouns.text = "+19%";
                break;
            case 19:
                prevStatusIcon.spriteName = "item5_charLevelUp";
                nextStatusIcon.spriteName = "item5_charLevelUp";
                prevStatusName.text = "飞天";
                nextStatusName.text = "飞天";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+1.9";
                nextStatusTime.text = "+2.2";
                prevStatusSlider.sliderValue = 0.6666667f;
                nextStatusSlider.sliderValue = 0.8333333f;
                prevStatusBouns.text = "+19%";
                nextStatusBouns.text = "+20%";
                break;
            // Step 4 starts at 20, where the next column's slider reaches 1, which is full.
            case 20:
                prevStatusIcon.spriteName = "item1_charLevelUp";
                nextStatusIcon.spriteName = "item1_charLevelUp";
                prevStatusName.text = "星磁铁";
                nextStatusName.text = "星磁铁";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+9";
                nextStatusTime.text = "+10";
                prevStatusSlider.sliderValue = 0.8333333f;
                nextStatusSlider.sliderValue = 1f;
                prevStatusBouns.text = "+20%";
                nextStatusBouns.text = "+21%";
                break;
            case 21:
                prevStatusIcon.spriteName = "item2_charLevelUp";
                nextStatusIcon.spriteName = "item2_charLevelUp";
                prevStatusName.text = "云桥";
                nextStatusName.text = "云桥";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+9";
                nextStatusTime.text = "+10";
                prevStatusSlider.sliderValue = 0.8333333f;
                nextStatusSlider.sliderValue = 1f;
                prevStatusBouns.text = "+21%";
                nextStatusBouns.text = "+22%";
                break;
            case 22:
                prevStatusIcon.spriteName = "item3_charLevelUp";
                nextStatusIcon.spriteName = "item3_charLevelUp";
                prevStatusName.text = "飞星";
                nextStatusName.text = "飞星";
                prevStatusUnit.text = "%";
                nextStatusUnit.text = "%";
                prevStatusTime.text = "+80";
                nextStatusTime.text = "+90";
                prevStatusSlider.sliderValue = 0.8333333f;
                nextStatusSlider.sliderValue = 1f;
                prevStatusBouns.text = "+22%";
                nextStatusBouns.text = "+23%";
                break;
            case 23:
                prevStatusIcon.spriteName = "item4_charLevelUp";
                nextStatusIcon.spriteName = "item4_charLevelUp";
                prevStatusName.text = "无敌巨人";
                nextStatusName.text = "无敌巨人";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+9";
                nextStatusTime.text = "+10";
                prevStatusSlider.sliderValue = 0.8333333f;
                nextStatusSlider.sliderValue = 1f;
                prevStatusBouns.text = "+23%";
                nextStatusBouns.text = "+24%";
                break;
            // Level 24 is the last case. Its next column shows the values reached at 25, including
            // the +25% bonus that Open also writes to nowLVBounsLbl.
            case 24:
                prevStatusIcon.spriteName = "item5_charLevelUp";
                nextStatusIcon.spriteName = "item5_charLevelUp";
                prevStatusName.text = "飞天";
                nextStatusName.text = "飞天";
                prevStatusUnit.text = "秒";
                nextStatusUnit.text = "秒";
                prevStatusTime.text = "+2.2";
                nextStatusTime.text = "+2.5";
                prevStatusSlider.sliderValue = 0.8333333f;
                nextStatusSlider.sliderValue = 1f;
                prevStatusBouns.text = "+24%";
                nextStatusBouns.text = "+25%";
                break;
        }
    }

    /// <summary>
    /// Same sequence as StutusPanelAnimation, but for evolved pets, where only the bonus labels
    /// change per level.
    /// </summary>
    IEnumerator StutusPanelAnimationEvolution(int level, bool isRefresh)
    {
        if (isRefresh)
        {
            // Same 0.2 s pause before the fold as in StutusPanelAnimation.
            yield return new WaitForSeconds(0.2f);
            // show the previous level's bonus before folding the panels
            SetEvolutionBonus(level - 1);
            // Same fold as the normal coroutine. Only the bonus labels change under it in this
            // layout.
            while (prevStatusPanel.transform.localScale.y > 0.01f)
            {
                float _scaleY = Mathf.Lerp(prevStatusPanel.transform.localScale.y, 0, Time.deltaTime * 10);
                prevStatusPanel.transform.localScale = new Vector3(prevStatusPanel.transform.localScale.x, _scaleY, prevStatusPanel.transform.localScale.z);
                nextStatusPanel.transform.localScale = new Vector3(nextStatusPanel.transform.localScale.x, _scaleY, nextStatusPanel.transform.localScale.z);
                yield return 0;
            }
        }
        switch (level)
        {
            // The cap case hides the panels as in the normal coroutine, but schedules no sound.
            case 25:
                prevStatusPanel.gameObject.SetActive(false);
                nextStatusPanel.gameObject.SetActive(false);
                maxLVPanel.SetActive(false);
                lblLevelInfo1.gameObject.SetActive(true);
                break;
            default:
                // SetEvolutionBonus covers levels 0 to 24. Other levels leave the bonus labels
                // unchanged.
                SetEvolutionBonus(level);
                break;
        }

        if (isRefresh)
        {
            // Unfolds with the new bonus already written, then snaps to exactly 1 so the next
            // refresh starts from full scale.
            while (prevStatusPanel.transform.localScale.y < 0.95f)
            {
                float _scaleY = Mathf.Lerp(prevStatusPanel.transform.localScale.y, 1, Time.deltaTime * 10);
                prevStatusPanel.transform.localScale = new Vector3(prevStatusPanel.transform.localScale.x, _scaleY, prevStatusPanel.transform.localScale.z);
                nextStatusPanel.transform.localScale = new Vector3(nextStatusPanel.transform.localScale.x, _scaleY, nextStatusPanel.transform.localScale.z);
                yield return 0;
            }
            prevStatusPanel.transform.localScale = new Vector3(prevStatusPanel.transform.localScale.x, 1, prevStatusPanel.transform.localScale.z);
            nextStatusPanel.transform.localScale = new Vector3(nextStatusPanel.transform.localScale.x, 1, nextStatusPanel.transform.localScale.z);
        }

        charView.pnlSprite.color = new Color(charView.pnlSprite.color.r, charView.pnlSprite.color.g, charView.pnlSprite.color.b, 1);
        vehicleView.pnlSprite.color = new Color(vehicleView.pnlSprite.color.r, vehicleView.pnlSprite.color.g, vehicleView.pnlSprite.color.b, 1);

        // Re-enabled only once the fold ends, the same as in the normal coroutine.
        btnClose.isEnabled = true;

        // Evolved pets are always type 2, so the level check alone decides here without a type
        // branch.
        if (PlayerInfo.GetInstance().GetVehicleLevel(_code) >= 25)
        {
            btnLevelUp.isEnabled = false;
        }
        else
        {
            btnLevelUp.isEnabled = true;
        }
    }

    /// <summary>
    /// Bonus for an evolved pet starts at +25% at level 0 and rises by 2% per level. For example,
    /// level 10 shows +45% now and +47% next, and 24 reaches +75%, which matches the +75% label set
    /// in Open. Levels outside 0..24 leave the labels unchanged.
    /// </summary>
    void SetEvolutionBonus(int level)
    {
        switch (level)
        {
            // The current value is 25 + 2 × level and the next one adds 2 more. For example, level
            // 17 gives 25 + 34 = 59 now and 61 next.
            case 0:
                prevStatusBouns.text = "+25%";
                nextStatusBouns.text = "+27%";
                break;
            case 1:
                prevStatusBouns.text = "+27%";
                nextStatusBouns.text = "+29%";
                break;
            case 2:
                prevStatusBouns.text = "+29%";
                nextStatusBouns.text = "+31%";
                break;
            case 3:
                prevStatusBouns.text = "+31%";
                nextStatusBouns.text = "+33%";
                break;
            case 4:
                prevStatusBouns.text = "+33%";
                nextStatusBouns.text = "+35%";
                break;
            case 5:
                prevStatusBouns.text = "+35%";
                nextStatusBouns.text = "+37%";
                break;
            case 6:
                prevStatusBouns.text = "+37%";
                nextStatusBouns.text = "+39%";
                break;
            case 7:
                prevStatusBouns.text = "+39%";
                nextStatusBouns.text = "+41%";
                break;
            case 8:
                prevStatusBouns.text = "+41%";
                nextStatusBouns.text = "+43%";
                break;
            case 9:
                prevStatusBouns.text = "+43%";
                nextStatusBouns.text = "+45%";
                break;
            case 10:
                prevStatusBouns.text = "+45%";
                nextStatusBouns.text = "+47%";
                break;
            case 11:
                prevStatusBouns.text = "+47%";
                nextStatusBouns.text = "+49%";
                break;
            case 12:
                prevStatusBouns.text = "+49%";
                nextStatusBouns.text = "+51%";
                break;
            case 13:
                prevStatusBouns.text = "+51%";
                nextStatusBouns.text = "+53%";
                break;
            case 14:
                prevStatusBouns.text = "+53%";
                nextStatusBouns.text = "+55%";
                break;
            case 15:
                prevStatusBouns.text = "+55%";
                nextStatusBouns.text = "+57%";
                break;
            case 16:
                prevStatusBouns.text = "+57%";
                nextStatusBouns.text = "+59%";
                break;
            case 17:
                prevStatusBouns.text = "+59%";
                nextStatusBouns.text = "+61%";
                break;
            case 18:
                prevStatusBouns.text = "+61%";
                nextStatusBouns.text = "+63%";
                break;
            case 19:
                prevStatusBouns.text = "+63%";
                nextStatusBouns.text = "+65%";
                break;
            case 20:
                prevStatusBouns.text = "+65%";
                nextStatusBouns.text = "+67%";
                break;
            case 21:
                prevStatusBouns.text = "+67%";
                nextStatusBouns.text = "+69%";
                break;
            case 22:
                prevStatusBouns.text = "+69%";
                nextStatusBouns.text = "+71%";
                break;
            case 23:
                prevStatusBouns.text = "+71%";
                nextStatusBouns.text = "+73%";
                break;
            // The last case. Its next value +75% equals what the evolved layout of Open puts in
            // nowLVBounsLbl.
            case 24:
                prevStatusBouns.text = "+73%";
                nextStatusBouns.text = "+75%";
                break;
        }
    }
}
