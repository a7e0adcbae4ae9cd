/*
 * Shows one friend-ranking row. setData stores a qh360GameUser, fills the rank, nickname and score
 * labels, and starts loading the photo. setLoad reads the stored user, so it must run after
 * setData.
 */
using UnityEngine;

public class MyFriendRankPanel : MonoBehaviour {
	
	public UISprite background = null;
	public PhotoDownLoader face = null;
	public UILabel lblNick = null;
	public UILabel lblScore = null;
	public UILabel lblRank = null;
	private int _idx = 0;
	
	qh360GameUser _keepedData = null;
	
	public void setIndex(int idx){
		_idx = idx;
	}
	
	public void setData(object Obj){
		// The cast throws if Obj is another type. A null Obj passes the cast but fails on the next
		// line.
		_keepedData = (qh360GameUser)Obj;
		
		int rankNum = _keepedData.rank;
		string nickname = UIManager.GetShortID(_keepedData.nickname);
		
		// Long names are cut to 12 characters plus "...", so a 20-character name shows as 15
		// characters.
		if(nickname.Length > 12){
			nickname = nickname.Substring(0, 12) + "...";
		}
		
		
		
		lblScore.text = UIManager.GetCommaScore(_keepedData.score);
		lblNick.text = nickname;
		lblRank.text = _keepedData.rank.ToString();
		face.init(_keepedData.image_url);
		face.down(_keepedData.image_url, 60);
		
	}
	
	public void setLoad() {
		// Entries whose src is "self" get the first background and all others the second.
		if(_keepedData.src == "self"){
			background.spriteName = "bg_ranking_list01";
		}else{
			background.spriteName = "bg_ranking_list02";
		}
	}
	
	
}
