/*
 * Shows another player's profile popup. Open lays out up to eight option strings in fixed
 * positions and feeds them to the character preview. RefreshDetailInfo fills the score, medal and
 * class labels from cached friend detail data. That data is looked up by targetId in either the
 * championship or the classic dictionary, depending on type. When no cached entry exists, it
 * requests the details over the network and leaves the labels unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPreviewPanel : MonoBehaviour 
{
	public CharacterPerview charPreview;
	
	public UILabel lblName;
	public UIButton btnClose;
	public UISprite pnlTitle;
	
	public string type;
	public string targetId;
	public string targetName;
	
	public UIButton btn_gift;
	public UILabel lblScoreClassic;
	public UILabel lblScoreChamp;
	
	public UILabel lblMedalNum1;
	public UILabel lblMedalNum2;
	public UILabel lblMedalNum3;
	public UILabel lblWRGroup;
	public UISprite pnlClass;
	
	
	public void Open( string name_p, List<string> options_p, string id_p, string type_p )
	{
		targetName = name_p;
		targetId = id_p;
		type = type_p;
		
		// Pads to eight entries. Missing options stay empty strings and any beyond eight are
		// ignored. Positions 0 and 1 go to Init directly, 2 and 6 are pet ids, 3 and 4 are deco
		// levels, 5 is personality and 7 is dialog.
		List<string> args = new List<string>(){ "", "", "", "", "", "", "", "" };
		for( int i = 0; i < args.Count && i < options_p.Count; i++ ){
			args[i] = options_p[i];	
		}
		
		gameObject.SetActive(true);
		btn_gift.gameObject.SetActive(false);
		
		UIEventListener.Get(btnClose.gameObject).onClick -= OnClickClose;
		UIEventListener.Get(btnClose.gameObject).onClick += OnClickClose;
		
		lblName.text = UIManager.GetShortID(name_p);
		
		string perIde = args[2];
		string perIde_ = args[6];
		
		int decoLayerId_ = Util.GetInt(args[4]);
		int decoLayerId = Util.GetInt(args[3]);
		
		int personality = Util.GetInt(args[5]);
		string dialog = args[7];
		
		// A negative personality is clamped to 0. Only the value 1 selects the alternate title
		// sprite.
		if( personality < 0 ) personality = 0;
		if( personality == 1 ){
			pnlTitle.spriteName = "user_info_text_e";
		}else{
			pnlTitle.spriteName = "user_info_text";
		}
		
		// The plain and underscore values form two parallel sets, and Init receives them pairwise,
		// each deco level beside its matching text argument.
		int convertedDecoLayerId_ = PlayerInfo.GetInstance().TransformDecoLevel( decoLayerId_ );
		int convertedDecoLayerId = PlayerInfo.GetInstance().TransformDecoLevel( decoLayerId );


		PetData petData = PlayerInfo.GetInstance().GetPetData( perIde );
		PetData petData_ = PlayerInfo.GetInstance().GetPetData( perIde_ );

		charPreview.Init( args[0], convertedDecoLayerId, args[1], convertedDecoLayerId_, personality, petData, petData_, dialog );
		charPreview.RefreshDisplay();
	}
	
	public void RefreshDetailInfo()
	{
		int classic = 0;
		int champ = 0;
		int bronze = 0;
		
		// With no gift button assigned, the whole detail refresh is skipped.
		if( btn_gift != null )
		{
			ToC_DETAILFRIENDDATA frdData;

                // The type string picks which cache holds the target's details.
                if (type == "CHAMPIONSHIP")
                {
                    epi.GAME_DATA.champFriendDatas.TryGetValue(targetId, out frdData);
		        }else{
                    epi.GAME_DATA.classicFriendDatas.TryGetValue(targetId, out frdData);
		        }
			
			if( frdData == null )
			{
				NetworkManager.GetInstance().SendDetailUserInfo( targetId, type );
			}else{
					
				// The gift button only appears for non-championship views of someone other than
				// the local user.
				if(type != "CHAMPIONSHIP" && targetId != epi.GAME_DATA.localUser.userID){
					btn_gift.gameObject.SetActive(true);	
					UIEventListener.Get(btn_gift.gameObject).onClick -= OnGift;
					UIEventListener.Get(btn_gift.gameObject).onClick += OnGift;
				}
				
				lblScoreClassic.text = string.Format(TextDatas.INFO_SCORE_CLASSIC, UIManager.GetCommaScore(frdData.bestScore));
				lblScoreChamp.text = string.Format(TextDatas.INFO_SCORE_CHAMP, UIManager.GetCommaScore(frdData.wrBestScore));
				
				// wrMedalData is comma-separated KEY:VALUE pairs. For example,
				// "CLASS:A,G:3,S:1,B:0,DESC:x" gives wrGroup "A", classic 3, champ 1, bronze 0 and
				// a description of "x". Unknown keys are ignored.
				string[] wrMedalDatas = frdData.wrMedalData.Split(',');
				
				string wrGroup = null;
				string wrGroupDesc = "";
				
				for(int i=0; i< wrMedalDatas.Length; i++ )
				{
					string[] data = wrMedalDatas[i].Split(':');
					switch( data[0] )
					{
						case "CLASS":
						wrGroup = data[1];
						break;
						
						case "G":
						int.TryParse( data[1], out classic );
						break;
						
						case "S":
						int.TryParse( data[1], out champ );
						break;
						
						case "B":
						int.TryParse( data[1], out bronze );
						break;
						
						case "DESC":
						wrGroupDesc = data[1];
						break;	
					}
				}
				
				lblMedalNum1.text = string.Format(TextDatas.NUM, UIManager.GetCommaScore(classic));
				lblMedalNum2.text = string.Format(TextDatas.NUM, UIManager.GetCommaScore(champ));
				lblMedalNum3.text = string.Format(TextDatas.NUM, UIManager.GetCommaScore(bronze));
				lblWRGroup.text = wrGroupDesc;
				
				pnlClass.gameObject.SetActive(true);
				// Class letters D, C, B, A, S and L map to sprites 01 to 06. A missing CLASS entry
				// leaves wrGroup null, which falls to default and hides the class icon.
				switch(wrGroup)
				{
					case "D":
						pnlClass.spriteName = "btn_csg_01";
					break;
					case "C":
						pnlClass.spriteName = "btn_csg_02";
					break;
					case "B":
						pnlClass.spriteName = "btn_csg_03";
					break;
					case "A":
						pnlClass.spriteName = "btn_csg_04";
					break;
					case "S":
						pnlClass.spriteName = "btn_csg_05";
					break;
					case "L":
						pnlClass.spriteName = "btn_csg_06";
					break;
					default:
						pnlClass.gameObject.SetActive(false);
					break;
				}
				// Resizes the sprite to match the newly chosen sprite image.
				pnlClass.MakePixelPerfect();
			}
		}
	}
	
	void OnGift( GameObject go )
	{
		UISystemPopup.OpenPopupShopGiftGold( targetId, targetName );
	}
	
	public void OnClickClose( GameObject go )
	{
		Close();
	}
	
	private void Close()
	{
		gameObject.SetActive(false);
	}
	
}
