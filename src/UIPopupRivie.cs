/*
 * Shows the revive popup. Open first records the score or compares it with the stored best score.
 * It then shows how many revives are left and picks one of four revive offers from that count,
 * keeping the choice in rivieType. The revive button acts on rivieType: the first two offers spend
 * gold and start the relay at once, while the last two send a purchase request to Android and wait
 * for RiviveProcess. Closing instead pauses the music and tells the player object that the window
 * was closed.
 */
using UnityEngine;
using System;

public class UIPopupRivie : MonoBehaviour {
	
	public UIButton btnClose;
	public UIButton btnRivie;
	public UISprite btnRivieText;
	public UILabel lblConditionScore;
	public UILabel lblRemainCount;
	public UISprite sprtitle;
						
	/// <summary>
	/// Offer chosen by Open: 1 and 2 cost 10 and 20 gold, and 3 and 4 go through the Android
	/// purchase with argument 1 or 2. 0 means no offer, and the revive button then does nothing.
	/// </summary>
	private int rivieType; 
	
	public void Start(){
		this.gameObject.SetActive(false);
		rivieType = 0;
	}

	public void Open(){
		rivieType = 0;
		this.gameObject.SetActive(true);
		
		// Removing each handler before adding it keeps exactly one listener per button, however
		// many times Open is called.
		UIEventListener.Get(btnClose.gameObject).onClick -= OnSelectClose;
		UIEventListener.Get(btnClose.gameObject).onClick += OnSelectClose;
		
		UIEventListener.Get(btnRivie.gameObject).onClick -= OnSelectRivie;
		UIEventListener.Get(btnRivie.gameObject).onClick += OnSelectRivie;
		
		int nowScore = GameData.GetTotalScoreWithClassBonus();
		int bestScore = PlayerPrefs.GetInt("bestScore");
		
		// GetInt returns 0 for a key that was never saved, so the first finished game always
		// becomes the best score.
		if(bestScore == 0){
			// 한판했다. - 신기록 경신
			PlayerPrefs.SetInt("bestScore", nowScore);
			lblConditionScore.text = string.Format(TextDatas.RIVIE_TEXT01);
			PlayerInfo.GetInstance().bestScore = nowScore;
		}else{
			if(nowScore >= bestScore){
				// 신기록 경신!
				PlayerPrefs.SetInt("bestScore", nowScore);
				lblConditionScore.text = string.Format(TextDatas.RIVIE_TEXT01);
				PlayerInfo.GetInstance().bestScore = nowScore;
			}else{
				// Shortfall shown to the player. For example, best 12000 and now 9500 gives 2500,
				// formatted with commas.
				int div = bestScore - nowScore;
				PlayerInfo.GetInstance().bestScore = bestScore;
				lblConditionScore.text = string.Format(TextDatas.RIVIE_TEXT02, UIManager.GetCommaScore(div));
			}
		}
		
		// Revives left out of five. For example, getRivieCount 1 gives 4, which picks offer 2.
		// Results outside 1..5 match no branch and leave rivieType at 0.
		int LeftRivieCount = 5 - (int)Main.GetInstance().player.getRivieCount();
		lblRemainCount.text = String.Format(TextDatas.RIVIE_REMAIN_COUNT_TEXT, LeftRivieCount.ToString());
		
		if(LeftRivieCount == 5){
			sprtitle.spriteName = "KuaiSuFuHuo";
			btnRivieText.spriteName = "Recover_ruby_10";
			rivieType = 1;
			
		}else if(LeftRivieCount == 4){
			sprtitle.spriteName = "KuaiSuFuHuo";
			btnRivieText.spriteName = "Recover_ruby_20";
			rivieType = 2;
			
		}else if(LeftRivieCount == 3){
			
			// With three revives left, the offer depends on the stored string. An exact match with
			// "Yidong" picks offer 3, and anything else, including an unset key, picks offer 4.
			string whoTelecom = PlayerPrefs.GetString("whoTelelcom"); 
			if(whoTelecom == "Yidong"){
				sprtitle.spriteName = "ChaoZhiFuHuo";
				btnRivieText.spriteName = "Recover_SMS_x0.1";
				rivieType = 3;
			}else{
				sprtitle.spriteName = "ZaiCiFuHuo";
				btnRivieText.spriteName = "Recover_SMS_x2";
				rivieType = 4;
			}
			
		}else if(LeftRivieCount == 2){
			sprtitle.spriteName = "ZaiCiFuHuo";
			btnRivieText.spriteName = "Recover_SMS_x2";
			rivieType = 4;
			
		}else if(LeftRivieCount == 1){
			sprtitle.spriteName = "ZaiCiFuHuo";
			btnRivieText.spriteName = "Recover_SMS_x2";
			rivieType = 4;
		}
		
	}

	public void Close(){
		this.gameObject.SetActive(false);
		SoundManager.GetInstance().bgm_play.Pause();
		Main.GetInstance().player.SelectCloseRivieWnd();
	}
	
	private void OnSelectClose(GameObject go)
	{
		Close();
	}
	
	private void OnSelectRivie(GameObject go)
	{
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		
		if(rivieType == 1){
			
			// Gold is checked before it is deducted. On success the popup hides and the ruby relay
			// starts at once, and on a shortage a buy-gold dialog opens instead.
			if(playerInfo.gold >= 10){
				playerInfo.gold -= 10;
				if(playerInfo.gold <= 0){
					playerInfo.gold = 0;
				}
				playerInfo.SaveLocalDatas();
				TDGAItem.OnPurchase("Recover1st", 1, 2d);
				
				this.gameObject.SetActive(false);
				Main.GetInstance().player.SelectStartRubyRelay();	// 복구시작
			}else{
				UISystemPopup.GetInstance().sendBuyNotEnoughGold(10);
				UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, 
										"ok_cancel", UISystemPopup.GetInstance().sendBuyMoney, false, 3, 0f, 0);
			}
				
		}else if(rivieType == 2){
			
			if(playerInfo.gold >= 20){
				playerInfo.gold -= 20;
				if(playerInfo.gold <= 0){
					playerInfo.gold = 0;
				}
				playerInfo.SaveLocalDatas();
				TDGAItem.OnPurchase("Recover2nd", 1, 4d);
				
				this.gameObject.SetActive(false);
				Main.GetInstance().player.SelectStartRubyRelay();	// 복구시작
			}else{
				UISystemPopup.GetInstance().sendBuyNotEnoughGold(20);
				UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, 
										"ok_cancel", UISystemPopup.GetInstance().sendBuyMoney, false, 3, 0f, 0);
			}
			
		}else if(rivieType == 3){
			
			// Only the request is sent here; the popup stays open until RiviveProcess runs after
			// the purchase succeeds.
			string payString = AndroidManager.PURCHASE_BUY_RIVIVE + AndroidManager.ANDROID_SPLIT + "1" ; 
			AndroidManager.Instance.sendToAndroid(payString);

		}else if(rivieType == 4){
			
			string payString = AndroidManager.PURCHASE_BUY_RIVIVE + AndroidManager.ANDROID_SPLIT + "2" ;
			AndroidManager.Instance.sendToAndroid(payString);
			
		}
	}
	
	/// <summary>
	/// Completion path for offers 3 and 4. It starts the SMS relay, where offers 1 and 2 start the
	/// ruby relay directly.
	/// </summary>
	public void RiviveProcess(){		// 구매성공 후
		this.gameObject.SetActive(false);
		Main.GetInstance().player.SelectStartSMSRelay();
	}
}
