/*
 * Shows one box on a pick-a-box reward screen. Init resets it to a closed box where only the
 * question button shows. OpenBox removes the button and plays the open particle and sound.
 * SetReward turns on the one sprite or downloaded image that matches a reward code. SetReward only
 * activates pieces, so Init must run before a box is reused, or rewards shown earlier stay
 * visible.
 */
using UnityEngine;
using System;

public class SecretBox : MonoBehaviour {

	public UISprite pnlItemAllSet;
	public UISprite pnlItem0;
	public UISprite pnlItem1;
	public UISprite pnlItem2;
	public UISprite pnlItem3;
	public UISprite pnlIcp0;
	public UISprite pnlIcp1;
	public UISprite pnlPet;
	public UISprite pnlPetPremium;
	public UISprite pnlShoes;
	public UISprite pnlMoney;
	public UISprite pnlGold;
	public UISprite pnlSelect;

	public UIButton btn;
	public UILabel lblCP;
	public UILabel lblRewardQuentity;

	public AdvertisementImageDownLoader image;

	public ParticleSystem particle_pop;
	
	public void Init () {
		pnlItemAllSet.gameObject.SetActive( false );
		pnlItem0.gameObject.SetActive( false );
		pnlItem1.gameObject.SetActive( false );
		pnlItem2.gameObject.SetActive( false );
		pnlItem3.gameObject.SetActive( false );
		pnlIcp0.gameObject.SetActive( false );
		pnlIcp1.gameObject.SetActive( false );
		pnlPet.gameObject.SetActive( false );
		pnlPetPremium.gameObject.SetActive( false );
		pnlShoes.gameObject.SetActive( false );
		pnlMoney.gameObject.SetActive( false );
		pnlGold.gameObject.SetActive( false );
		image.gameObject.SetActive( false );
		pnlSelect.gameObject.SetActive( false );
		btn.gameObject.SetActive( true );
		btn.isEnabled = true;
		lblCP.text = "0";
		lblRewardQuentity.text = string.Empty;
	}

	/// <summary>
	/// 파워를 표시한다 
	/// </summary>
	/// <param name="cp_p">Cp_p.</param>
	public void SetCP ( int cp_p )
	{
		lblCP.text = cp_p.ToString();
	}
	
	
	/// <summary>
	/// 물음표 버튼을 삭제하고 시스템 버튼을 해제한다.
	/// </summary>
	public void RemoveBtn ()
	{
		btn.gameObject.SetActive( false );
	}
	
	/// <summary>
	/// 뚜껑을 오픈한다.
	/// </summary>
	public void OpenBox ()
	{
		RemoveBtn();
		particle_pop.Play ();
        SoundManager.GetInstance().openBox.PlaySound(true);   
        pnlSelect.gameObject.SetActive( true );
	}
	
	/// <summary>
	/// 오픈된 박스에 리워드를 채운다
	/// </summary>
	/// <param name="reward_p">Reward_p.</param>
	public void SetReward( string reward_p, bool isEnable_p )
	{
		// Removing the button here lets a reward be shown even when OpenBox was not called first.
		RemoveBtn();

		// ':' 콜론을 넘어선 숫자값을 가져와서 코인갯수를 표시
		string[] keys = reward_p.Split ( ':' );
		
		// 아이템 코드의 ':' 콜론을 넘어선 숫자값을 가져와서 코인갯수를 표시
		int rewardQuentity = 1;
		
		// The count after the colon is read only for coded rewards, because in a link the colon is
		// part of the address, so the count stays 1. For "GOLD:300" keys is {"GOLD","300"} and the
		// label reads x300, while a code with no colon such as "ITEM0" keeps 1 and a count that
		// fails to parse becomes 0.
		if ( keys.Length > 1 && reward_p.Substring(0,4) != "http")
		{
			int.TryParse ( keys[1], out rewardQuentity );
		}

		// 수량 표기 
		lblRewardQuentity.text = "x" + rewardQuentity;
		
		// 보상 코드별 아이템 배치
		switch ( keys[0] )
		{
		case "ITEMFULLSET" :
			pnlItemAllSet.gameObject.SetActive( true );
			break;
		case "MONEY" :
			pnlMoney.gameObject.SetActive( true );
			break;
		case "LIFE" :
			pnlShoes.gameObject.SetActive( true );
			break;
		case "GOLD" :
			pnlGold.gameObject.SetActive( true );
			break;
		case "ITEM0" :
			pnlItem0.gameObject.SetActive( true );
			break;
		case "ITEM1" :
			pnlItem1.gameObject.SetActive( true );
			break;
		case "ITEM2" :
			pnlItem2.gameObject.SetActive( true );
			break;
		case "ITEM3" :
			pnlItem3.gameObject.SetActive( true );
			break;
		// The codes count from one and the sprites from zero, so ICP1 shows pnlIcp0 and ICP2 shows
		// pnlIcp1.
		case "ICP1" :
			pnlIcp0.gameObject.SetActive( true );
			break;
		case "ICP2" :
			pnlIcp1.gameObject.SetActive( true );
			break;
		case "PET" :
			pnlPet.gameObject.SetActive( true );
			break;
		case "PRMPET" :
			pnlPetPremium.gameObject.SetActive( true );
			break;
		default:
			// A link splits to keys[0] "http" or "https", which match no case, so it lands here
			// and the picture is fetched and sized to 150 by 150. Any other unknown code shows
			// only the quantity label.
			if ( reward_p.Substring( 0, 4) == "http" )
			{
				image.gameObject.SetActive( true );
				image.init ( reward_p );
				image.down ( reward_p );
				image.SetSize ( 150, 150 );
			}
			break;
		}
		     
	}






}
