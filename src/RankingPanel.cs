/*
 * Drives one row of a list of users, such as a ranking, gift, invite or last-week ranking list.
 * setData caches an epi.GameUser and sets the row's labels, medals and buttons according to the
 * public type string. setLoad must run after setData because it reads the cached user to choose
 * which profile image to download. The click handlers open confirmation popups, and their
 * callbacks then switch the shoes, awake or invite buttons on this row.
 */
using UnityEngine;

public class RankingPanel : MonoBehaviour {
	/// <summary>
	/// Holds the normal ranking visuals; it is hidden when the row becomes a start-pack button.
	/// </summary>
	public GameObject rankingObjests;
	public UIButton startPackBtn;

	public PhotoDownLoader face;
	public UILabel scoreLabel;
	public UILabel rankLabel;
	public UILabel lblLeftTime;
	public UISprite rank1;
	public UISprite rank1wr;
	public UISprite rank2;
	public UISprite rank2wr;
	public UISprite rank3;
	public UISprite rank3wr;
	public UISprite rankPointIcon;
	public UISprite shoesBtnSprite;
	public UIButton shoesCantBtn;
	public UIButton shoesBtn;
	public UIButton btnPreview;
	public UIButton btnGift;
	public UIButton btnAwake;
	public UILabel nameLabel;
	public UILabel lblRest;
	public UISprite myBackPanel;
	public UISprite defaultBackPanel;
	public UISprite[] pnlClass;
	public CharacterSlot charIcon;
	public VehicleSlot vehicleIcon;
	public GameObject pnlLeftTime;
	public GameObject pnlWait;
	public GameObject iconRankReward;
	public UILabel	  lblRankRewardNum;

  
  
  private int _idx;
  public string uid;
  /// <summary>
  /// Chooses the branch taken in setData, setLoad and the click handlers, so it must be set before
  /// setData is called.
  /// </summary>
  public string type;

  /// <summary>
  /// Set by setData and read by every other method, so it stays null until setData runs.
  /// </summary>
  private epi.GameUser _keepedData;


  private int _leftTick;
  private int _leftHour;
  private int _leftMin;
  private int _leftSec;


	public void setIndex(int idx){
		_idx = idx;
	}

    public void setData(System.Object Obj){
        // The cast throws if Obj is anything other than an epi.GameUser.
        _keepedData = (epi.GameUser)Obj;

        int rank = _keepedData.rank;
        // The preview and awake buttons are hidden for every type, including the start-pack row.
        if (btnPreview != null)
            btnPreview.gameObject.SetActive( false );

        if (btnAwake != null)
            btnAwake.gameObject.SetActive( false );

        // The userID "START_PACK" turns the row into a shop button, and the return skips all of
        // the ranking setup below.
        if (_keepedData.userID == "START_PACK")
        {
            if (rankingObjests != null)
            {
                rankingObjests.SetActive(false);
            }

            if (startPackBtn != null)
            {
                startPackBtn.gameObject.SetActive(true);
            }
            UIEventListener.Get(startPackBtn.gameObject).onClick = openStartPackShop;
            return;
        }
        else
        {
            if (rankingObjests != null)
            {
                rankingObjests.SetActive(true);
            }

            if (startPackBtn != null)
            {
                startPackBtn.gameObject.SetActive(false);
            }
        }


        if (type == "GIFT") {
			
			// Removing the handler before adding it keeps exactly one subscription when a reused
			// row gets setData again.
			UIEventListener.Get(btnGift.gameObject).onClick -= OnClickSendGift;
			UIEventListener.Get(btnGift.gameObject).onClick += OnClickSendGift;
			
			nameLabel.text = string.Format( TextDatas.GIFT_SEND , _keepedData.nickname);
				
			face.init(_keepedData.image_url);
			face.down(_keepedData.image_url);
			
		}else if(type == "INVITE"){
			string shortName = UIManager.GetShortID(_keepedData.nickname);
			face.init(_keepedData.image_url);
			face.down(_keepedData.image_url);
			
			string name = epi.GAME_DATA.inviteFriendText;
			name = name.Replace("{to}",shortName);
			
			nameLabel.text = name;
			
			UIEventListener.Get(shoesBtn.gameObject).onClick -= OnClickSendShoes;
			UIEventListener.Get(shoesBtn.gameObject).onClick += OnClickSendShoes;
			// The button is enabled only for users not yet invited; SendInvite clears it after a
			// confirmed invite.
			if(!_keepedData.isInvited){
				shoesBtn.isEnabled = true;
			}else{
				shoesBtn.isEnabled = false;
			}
			
		}else if( type == "LASTRANKING"){
			string shortName = UIManager.GetShortID(_keepedData.nickname);
			// Names longer than 7 characters are cut, so a 10-character name becomes its first 7
			// characters plus "...", and a 7-character name is left as it is.
			if(shortName.Length > 7) {
				shortName = shortName.Substring(0, 7) + "...";
			}
			face.init(_keepedData.image_url);
			face.down(_keepedData.image_url);
			scoreLabel.text = UIManager.GetCommaScore(_keepedData.myLastWeekScore);
			nameLabel.text = shortName;
        
			// Every medal is hidden first, so a reused row drops its previous medal; after the
			// rank check, exactly one medal or the rank label is visible.
			rank1.gameObject.SetActive( false );
			rank2.gameObject.SetActive( false );
			rank3.gameObject.SetActive( false );

			// 월드랭킹 보상 마크 세팅.
			rank1wr.gameObject.SetActive( false );
			rank2wr.gameObject.SetActive( false );
			rank3wr.gameObject.SetActive( false );

        
			rankLabel.gameObject.SetActive( false );

			// Ranks 1 to 3 get a medal, using the world variant when the last-ranking popup's type
			// is "WORLD"; any other rank, such as 5, shows the text "5" instead.
			if(rank == 1){
				if( UIManager.GetInstance().popupLastRanking.type == "WORLD" )
					rank1wr.gameObject.SetActive( true );
				else
					rank1.gameObject.SetActive( true );

			}
			else if(rank == 2){
				if( UIManager.GetInstance().popupLastRanking.type == "WORLD" )
					rank2wr.gameObject.SetActive( true );
				else
					rank2.gameObject.SetActive( true );
			}
			else if(rank == 3){
				if( UIManager.GetInstance().popupLastRanking.type == "WORLD" )
					rank3wr.gameObject.SetActive( true );
				else
					rank3.gameObject.SetActive( true );
			}
			else{
				rankLabel.gameObject.SetActive( true );
				rankLabel.text = rank.ToString();
			}

			pnlWait.gameObject.SetActive(false);

			// The local user's own row gets the highlighted background, and both shoes buttons are
			// hidden in either case.
			if(epi.GAME_DATA.localUser.userID == _keepedData.userID){
				myBackPanel.gameObject.SetActive( true );
				defaultBackPanel.gameObject.SetActive( false );
				shoesBtn.gameObject.SetActive(false);
				shoesCantBtn.gameObject.SetActive(false);
			}else{
				myBackPanel.gameObject.SetActive( false );
				defaultBackPanel.gameObject.SetActive( true );
				shoesBtn.gameObject.SetActive(false);
				shoesCantBtn.gameObject.SetActive(false);
			}
			
        }
		else if( type == "RANKING" || type == "RANKINGWR" ){
		}

    }

    /// <summary>
    /// Parses "key:value" pairs separated by commas and returns the value of the first pair whose
    /// key matches; for "A:1,C:CHAR02" and "C" it returns "CHAR02". It returns an empty string when
    /// the input is empty or no key matches.
    /// </summary>
    string getOption(string str, string opStr) {
        if (string.IsNullOrEmpty(str)) {
            Debug.LogError("str " + str + "is null");
            return string.Empty;
        }
        string[] slots = str.Split(',');
        for (int i = 0; i < slots.Length; i++) {
            string[] ops = slots[i].Split(':');
            if (ops[0] == opStr)
                return ops[1];
        }
        return string.Empty;
    }

    public void setLoad() {

        // The start-pack row has no profile picture to load.
        if (_keepedData.userID == "START_PACK") {
            return;
        }

		if (type == "RANKINGWR") {
            // The first week option names the champion image; a value that already starts with
            // "CHAR" is used as it is, while "05" becomes "CHAR05". With no usable option, an
            // empty address is passed on.
            if (_keepedData.weekOptionsList != null && _keepedData.weekOptionsList.Count > 0 && !string.IsNullOrEmpty(_keepedData.weekOptionsList[0])) {
                string url;
                if (_keepedData.weekOptionsList[0].IndexOf("CHAR") == 0) {
                    url = string.Format("http://patch.example/champ_profiles/profile_{0}.png", _keepedData.weekOptionsList[0]);
                } else {
                    url = string.Format("http://patch.example/champ_profiles/profile_{0}.png", "CHAR" + _keepedData.weekOptionsList[0]);
                }

                face.down(url);
            } else {
              face.down( string.Empty);
            }
		} 
		else if( UIManager.GetInstance().popupLastRanking.type == "WORLD" && type == "LASTRANKING" ){
            // Uses the "C" option of last week's options in the same way as the RANKINGWR branch;
            // each getOption call parses the string again.
            if (!string.IsNullOrEmpty(_keepedData.myLastWeekOpts) && getOption(_keepedData.myLastWeekOpts,"C")!= string.Empty) {
                string url;
                if (getOption(_keepedData.myLastWeekOpts, "C").IndexOf("CHAR") == 0) {
                    url = string.Format("http://patch.example/champ_profiles/profile_{0}.png", getOption(_keepedData.myLastWeekOpts, "C"));
                }else {
                    url = string.Format("http://patch.example/champ_profiles/profile_{0}.png", "CHAR"+getOption(_keepedData.myLastWeekOpts, "C"));
                }

                face.down(url);
            }else {
                face.down(string.Empty);
            }
        }
		else {
			// Every other type shows the user's own image_url.
			face.down(_keepedData.image_url);
		}
	
	
	}


  void OnClickSendGift( GameObject go  )
  {
	  UISystemPopup.OpenPopupShopGiftGold( _keepedData.userID, _keepedData.nickname );
	  return;
  }

  void OnClickSendShoes( GameObject go )
  {
    // Clicks are ignored until Time.time passes allClosedTime.
    if ( UISystemPopup.allClosedTime < Time.time )
    {
      // On the player's own row the button offers to block shoes, and confirming calls
      // OnBlockShoes.
      if ( _keepedData.userID == epi.GAME_DATA.localUser.userID )
      {
		        UISystemPopup.OpenPopup("", TextDatas.POPUP_BLOCK_SHOES, "ok_cancel", OnBlockShoes);
      }
      else
      {
        if (type == "INVITE"){
			string text = epi.GAME_DATA.invitePopupText;;
			
			// Fills the {from}, {to} and {leftfspoint} placeholders of the server-provided invite
			// text before asking for confirmation.
			text = text.Replace("{from}", epi.GAME_DATA.localUser.nickname);
			text = text.Replace("{to}", _keepedData.nickname);
	        text = text.Replace("{leftfspoint}", PlayerInfo.GetInstance().friendLeftTodayPoint.ToString() );
			
	        UISystemPopup.OpenPopup("", text, "ok_cancel", SendInvite);

        }
		else if(type == "RANKING") {
			// The server text is looked up with the friend's nickname, and then today's remaining
			// friend points replace {leftfspoint}.
			string text = TextDatas.GetInstance().GetTextFromServer("SENDMSGPOPUP_LIFE" , null , _keepedData.nickname) ;
			text = text.Replace("{leftfspoint}", PlayerInfo.GetInstance().friendLeftTodayPoint.ToString() );
			
	        UISystemPopup.OpenPopup("", text, "ok_cancel", SendShoes);
        }
      }
    }
  }

  void OnClickAwake( GameObject go  )
    {
	        UISystemPopup.OpenPopup("", string.Format( TextDatas.POPUP_AWAKE,_keepedData.nickname ), "ok_cancel", SendAwake);
    }

    /// <summary>
    /// After sending, the row swaps the awake button for the shoes button.
    /// </summary>
    void SendAwake()
    {
        SendShoes();
        btnAwake.gameObject.SetActive(false);
        shoesBtn.gameObject.SetActive(true);
    }

    void OnClickDontSendShoes(GameObject go)
  {
    // Only the player's own row, and only after the popup cooldown, can reopen the unblock
    // confirmation.
    if (UISystemPopup.allClosedTime < Time.time && _keepedData.userID == epi.GAME_DATA.localUser.userID)
    {
      UISystemPopup.OpenPopup("", TextDatas.POPUP_UNBLOCK_SHOES, "ok_cancel", OnUnBlockShoes);
    }
  }
    void OnClickPreview(GameObject go)
    {
		// A RANKINGWR row opens the preview in "CHAMPIONSHIP" mode, and any other type uses
		// "FRIEND".
		if(type == "RANKINGWR")
		{
            UIManager.GetInstance().previewPanel.Open(_keepedData.nickname, _keepedData.weekOptionsList, _keepedData.userID, "CHAMPIONSHIP");
		}
		else
		{
            UIManager.GetInstance().previewPanel.Open(_keepedData.nickname, _keepedData.weekOptionsList, _keepedData.userID, "FRIEND");
		}
    }

  /// <summary>
  /// Reverses OnBlockShoes by showing the shoes button again with its enabled sprite and hiding the
  /// blocked button.
  /// </summary>
  void OnUnBlockShoes()
  {
    shoesBtn.gameObject.SetActive(true);
    shoesBtnSprite.spriteName = "button_main_shoesON2";
    shoesCantBtn.gameObject.SetActive(false);
  }

  void OnBlockShoes()
  {
    shoesBtn.gameObject.SetActive(false);
    shoesCantBtn.gameObject.SetActive(true);
  }

  void SendShoes()
  {
  }

  void SendInvite()
  {
    // Marking the cached user as invited keeps the button disabled if setData runs again with the
    // same GameUser.
    shoesBtn.isEnabled = false;
	_keepedData.isInvited = true;
  }

  void Update()
  {
  }
  /// <summary>
  /// Attached to the start-pack button in setData's START_PACK branch.
  /// </summary>
  void openStartPackShop(GameObject go)
  {
    UISystemPopup.OpenStartPackShop();
  }
}
