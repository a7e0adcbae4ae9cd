/*
 * Shows the new-record result screen. Open wires the OK and share buttons, fills the distance,
 * score and total labels from GameData, plays the record sound and starts a particle effect half a
 * second later. Depending on saved PlayerPrefs values, it also shows a guide dialogue, hides the
 * share button for some channel values, and sends the total score to the Android side. OK hands
 * off to one follow-up popup chosen by PlayerInfo flags and reached through the UIPopupResult
 * field, then hides this popup.
 */
using UnityEngine;

public class UIPopupBestScore : MonoBehaviour {
    public UILabel lblDistance;
    public UILabel lblScore;
    public UILabel lblTotalScore;
    public UIButton btnOk;
	
	// share button
	public UIButton btnShare;
	
    // spine, mulinet
    public ParticleSystem magic_fever;
    public UIPopupResult result;
    
    public void Open() {
        gameObject.SetActive(true);
        // Remove-then-add keeps one handler per button even though Open can run many times.
        UIEventListener.Get(btnOk.gameObject).onClick -= this.OnClickOk;
        UIEventListener.Get(btnOk.gameObject).onClick += this.OnClickOk;
		
		//share button
		UIEventListener.Get(btnShare.gameObject).onClick -= this.OnClickShare;
		UIEventListener.Get(btnShare.gameObject).onClick += this.OnClickShare;
		
		// A positive guide flag shows the guide dialogue with a fixed line of text.
		if (PlayerPrefs.GetInt("xinshouyindao_view") >0){
			UIPopupNewbieGuide.GetInstance().PlayGameDialogueView.SetActive(true);
			UIPopupNewbieGuide.GetInstance().lbl_Play_duihua.text="恭喜你创造新的纪录,不要忘了向好友炫耀哦~~";
		}
		//share button
		if(PlayerPrefs.GetString("whoareyou")=="YidongMM" 
		   ||PlayerPrefs.GetString("whoareyou")=="360GWB"
		   ||PlayerPrefs.GetString("whoareyou")=="YidongGD"
		   ||PlayerPrefs.GetString("whoareyou")=="Dianxin"
		   ||PlayerPrefs.GetString("whoareyou")=="Liantong"){
			btnShare.gameObject.SetActive(false);
		}
		else{
			btnShare.gameObject.SetActive(true);
		}
		
		// result
        var dist = GameData.GetDistance();
        var score = GameData.GetScoreExceptedDistance();

        var totalscore = GameData.GetTotalScoreWithClassBonus();
            
        // The raw distance is divided by 10 before display. For example, 1234 becomes 123 after
        // the int cast.
        this.lblDistance.text = string.Format(TextDatas.RESULT_DISTANCE, UIManager.GetCommaScore((int)(dist / 10f)) + TextDatas.INFO_MITER);
        this.lblScore.text = string.Format(TextDatas.RESULT_SCORE, UIManager.GetCommaScore(score));
        this.lblTotalScore.text = UIManager.GetCommaScore(totalscore);
        
        // spin, mulinet
        SoundManager.GetInstance().newRecord.PlaySound();
        // Invoke finds ShowMagicFever by name, so renaming that method stops the delayed effect.
        Invoke("ShowMagicFever", 0.5f);
		//bd ranking
		if(PlayerPrefs.GetString("whoareyou")=="Baidu"){
			// The message is the command, then the separator, then the total score.
			string text=AndroidManager.ANDROID_SEND_SHOW_WDJ_RANKING+AndroidManager.ANDROID_SPLIT+totalscore.ToString();
			AndroidManager.Instance.sendToAndroid(text);
		}
    }

    void ShowMagicFever() {
        magic_fever.Play();
    }

    public void OnClickOk(GameObject go) {
        // The checks run in order. The next-map popup comes first and its flag is cleared so it
        // shows once; otherwise the challenge popup opens, otherwise the big-gift flow starts.
        if (PlayerInfo.GetInstance().IsNextUnlock)
        {
            result.popup_next.Open();
            PlayerInfo.GetInstance().IsNextUnlock = false;
        }
        else if (PlayerInfo.GetInstance().Rewards_Unlocked)
        {
            result.popupChallenge.Open();
        }
        else
        {
            result.Open_Biggift_FirstBigGift();
           
        }
        gameObject.SetActive(false);

    }
	
	public void OnClickShare(GameObject go) {
		// The screenshot is requested before the share message is sent to the Android side.
		MakeScreenShot.Instance.GetScreenShot();
		
		string s = AndroidManager.ANDROID_SEND_SCREENSHOT;
		AndroidManager.Instance.sendToAndroid(s);
	}
}
