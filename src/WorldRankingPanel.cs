/*
 * Fetches and shows a six-row world ranking from a web server, uploads the player's record score,
 * and changes the player's nickname there; each server call runs as a coroutine started by a
 * public method. setData, getData and setNickData each reset a status field (dataPostOK,
 * dataGetOK, nickDataPostOK) and start their coroutine, which sets the field again when it ends,
 * so callers poll the field to learn the outcome. myGetData fills the row widgets from the
 * response's "data" array, keeps that array in jd, and wires the row buttons. The click handlers
 * read jd later, so a row's preview can only open after a successful getData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class WorldRankingPanel : MonoBehaviour {

	/// <summary>
	/// Per-row widgets: the three rank lists cover the top three and rows four to six, and the
	/// other lists hold one entry per ranking row, indexed 0 to 5.
	/// </summary>
	public List<UISprite> lblRank123;
	public List<UILabel> lblRank456;
	public List<UILabel> lblPlayerName;
	public List<UILabel> lblPlayerScore;
	public List<UIButton> btnPlayer;
	public List<UIButton> btnChangeNick;
	public List<UISprite> btnSprite;
	public List<UISprite> bgPlayer;


	public UIWRPreviewPanel wrPreviewPanel;
	public UIInputNick inputNick;
	public GameObject netLoadingPanel;

	/// <summary>
	/// Polled status codes: 0 while the request is pending, 1 on success (or when setData skips
	/// posting), 2 when the wait loop ends before the request is done, 3 on a network error (or,
	/// for dataGetOK, a row missing a required key).
	/// </summary>
	public int dataPostOK;
	public int dataGetOK;
	
	// Json parsing
	private JsonData jd;

	/// <summary>
	/// Becomes true once mySetNickData finishes waiting, whether or not the request failed, so it
	/// marks completion, not success.
	/// </summary>
	public bool nickDataPostOK;
	/// <summary>
	/// Base x position for a row's nick-change button; the button is moved right of this by the
	/// width of the shown name.
	/// </summary>
	private float nick_x = 115.5285f;

	/// <summary>
	/// True when the row has no such key or holds null there, so only gaps are filled and server
	/// values are kept.
	/// </summary>
	private static bool IsMissing(JsonData row, string key) {
		return !row.ContainsKey(key) || row[key] == null;
	}


	// Use this for initialization
	void Start () {
		// Blank state before any data: top-three rank sprites hidden, labels emptied, every row
		// background and button hidden.
		lblRank123[0].gameObject.SetActive(false);
		lblRank123[1].gameObject.SetActive(false);
		lblRank123[2].gameObject.SetActive(false);
		lblRank456[0].text = string.Empty;
		lblRank456[1].text = string.Empty;
		lblRank456[2].text = string.Empty;
		for(int i = 0 ; i < 6 ; ++i) 
		{
			lblPlayerName[i].text = string.Empty;
		}
		for(int i = 0 ; i < 6 ; ++i) 
		{
			lblPlayerScore[i].text = string.Empty;
		}
		for(int i = 0 ; i < 6 ; ++i) 
		{
			bgPlayer[i].spriteName = "bg_ranking_list02";
			bgPlayer[i].gameObject.SetActive( false );
		}
		for(int i = 0 ; i < 6 ; ++i) 
		{
			btnSprite[i].spriteName = "ranking_btn_c1";
			btnSprite[i].gameObject.transform.localScale = new Vector3(73, 72, 1);
			btnPlayer[i].gameObject.SetActive(false);
		}
		for(int i = 0 ; i < 6 ; ++i) 
		{
			btnChangeNick[i].gameObject.SetActive(false);
		}
	}

	public void setData() {
		// Scores of 99999999 or more are not posted; dataPostOK is set to 1 at once, so a poller
		// sees the same result as a finished post.
		if( PlayerPrefs.GetInt("bestScore") < 99999999 ) {
			dataPostOK = 0;
			float temTimer = 0.0f;

			StartCoroutine(mySetData(temTimer));
		} else {
			dataPostOK = 1;
		}
	} // public void setData()

	IEnumerator mySetData(float temTimer) {
		WWWForm form = new WWWForm();
		string mynick = string.Empty;
		// Nickname order: the stored "UsingPlayerNick", then the input field text, then "Player"
		// when both are empty.
		if( PlayerPrefs.GetString("UsingPlayerNick") != string.Empty ) {
			mynick = PlayerPrefs.GetString("UsingPlayerNick");
		} else if( inputNick.inputNickName.text != string.Empty ) {
			mynick = inputNick.inputNickName.text;
		}
		if( mynick == string.Empty ) {
			mynick = "Player";
		}
		form.AddField( "nick", mynick );
		form.AddField( "score", PlayerPrefs.GetInt("recordScore") );
		// Integer division: a stored distance of 1234 is sent as 123.
		form.AddField( "dist", PlayerPrefs.GetInt("recordDistance") / 10 );
		form.AddField( "chrid", PlayerPrefs.GetString("recordChrid") );
		form.AddField( "chrlv", PlayerPrefs.GetInt("recordChrlv") );
		form.AddField( "ridid", PlayerPrefs.GetString("recordRidid") );
		form.AddField( "ridlv", PlayerPrefs.GetInt("recordRidlv") );
		form.AddField( "pt1id", PlayerPrefs.GetString("recordPt1id") );
		form.AddField( "pt2id", PlayerPrefs.GetString("recordPt2id") );
		form.AddField( "ridev", PlayerPrefs.GetInt("recordRidev") );
		form.AddField( "rune", PlayerPrefs.GetString("recordRune") );
		form.AddField( "map", PlayerPrefs.GetInt("mapSelect"));
		
		WWW www = new WWW("http://203.0.113.10:3080/score/" + SystemInfo.deviceUniqueIdentifier, form);
		// Waits in 0.3 s steps until the request finishes, reports an error, or the accumulated
		// timer reaches 0.5; the checks after the loop then decide the status code.
		while(!www.isDone && www.error == null && temTimer < 0.5f ) {
			temTimer += Time.deltaTime;
			yield return new WaitForSeconds(0.3f);
		}
		
		// isDone is checked first, so a request still running when the loop stops counts as a
		// timeout (2) even if no error was seen.
		if(!www.isDone) {
			dataPostOK = 2; // timeout
		} else if(www.error != null) {
			Debug.Log (www.error);
			dataPostOK = 3;
		} else {
			Debug.Log (www.text + "(if error,this score is not the best)");
			dataPostOK = 1;
		}
	} // IEnumerator mySetData()

	public void getData() {
		dataGetOK = 0;
		float temTimer = 0.0f;
		// Hides every nick-change button until the new data decides which row is the player's.
		for(int i = 0 ; i < 6 ; ++i) {
			btnChangeNick[i].gameObject.SetActive(false);
		}
		
		StartCoroutine( myGetData(temTimer) );
	} 
	
	IEnumerator myGetData(float temTimer) {
		string url = string.Format("http://203.0.113.10:3080/rank/{0}", SystemInfo.deviceUniqueIdentifier);
		WWW www = new WWW(url);
		while(!www.isDone && www.error == null && temTimer < 0.5f ) {
			temTimer += Time.deltaTime;
			yield return new WaitForSeconds(0.3f);
		}

		if(!www.isDone) {
			dataGetOK = 2; // timeout
		} else if(www.error != null) {
			Debug.Log (www.error);
			dataGetOK = 3;
		} else {
			JsonData jd_fromWeb = JsonMapper.ToObject( www.text );
			jd = jd_fromWeb["data"];
			
			for( int i = 0 ; i < 5 ; ++i ) {
				// Each of the first five rows must contain every listed key, found by text search
				// in the row's serialized JSON; the first failure sets 3 and ends the coroutine.
				if( !jd[i].ToJson().Contains("duid") ) { dataGetOK = 3; yield break; }
				if( !jd[i].ToJson().Contains("rank") ) { dataGetOK = 3; yield break; }
				if( !jd[i].ToJson().Contains("duid") ) { dataGetOK = 3; yield break; }
				if( !jd[i].ToJson().Contains("duid") ) { dataGetOK = 3; yield break; }
				if( !jd[i].ToJson().Contains("nick") ) { dataGetOK = 3; yield break; }
				if( !jd[i].ToJson().Contains("score") ) { dataGetOK = 3; yield break; }
				if( !jd[i].ToJson().Contains("dist") ) { dataGetOK = 3; yield break; }
				if( !jd[i].ToJson().Contains("chrid") ) { dataGetOK = 3; yield break; }
				if( !jd[i].ToJson().Contains("chrlv") ) { dataGetOK = 3; yield break; }
				if( !jd[i].ToJson().Contains("ridid") ) { dataGetOK = 3; yield break; }
				if( !jd[i].ToJson().Contains("ridlv") ) { dataGetOK = 3; yield break; }
				if( !jd[i].ToJson().Contains("pt1id") ) { dataGetOK = 3; yield break; }
				if( !jd[i].ToJson().Contains("pt2id") ) { dataGetOK = 3; yield break; }
				if( !jd[i].ToJson().Contains("rune") ) { dataGetOK = 3; yield break; }
				if( !jd[i].ToJson().Contains("map") ) { dataGetOK = 3; yield break; }

			}
			
			// add local dummy data for the sixth row - start
			while( jd.Count < 6 ) { jd.Add( new JsonData() ); }
			// Pads the array to six rows and fills any gaps in the sixth; its default duid is this
			// device, so the player's row can be found there.
			if( IsMissing(jd[5], "duid") ) {
				jd[5]["duid"] = SystemInfo.deviceUniqueIdentifier;
			}
			if( IsMissing(jd[5], "rank") ) {
				jd[5]["rank"] = 6;
			}
			if( IsMissing(jd[5], "nick") ) {
				jd[5]["nick"] = "Player";
			}
			if( IsMissing(jd[5], "score") ) {
				jd[5]["score"] = 0;
			}
			if( IsMissing(jd[5], "dist") ) {
				jd[5]["dist"] = 0;
			}
			if( IsMissing(jd[5], "chrid") ) {
				jd[5]["chrid"] = "CHAR1";
			}
			if( IsMissing(jd[5], "chrlv") ) {
				jd[5]["chrlv"] = 0;
			}
			if( IsMissing(jd[5], "ridid") ) {
				jd[5]["ridid"] = "";
			}
			if( IsMissing(jd[5], "ridlv") ) {
				jd[5]["ridlv"] = 0;
			}
			if( IsMissing(jd[5], "pt1id") ) {
				jd[5]["pt1id"] = "";
			}
			if( IsMissing(jd[5], "pt2id") ) {
				jd[5]["pt2id"] = "";
			}
			if( IsMissing(jd[5], "ridev") ) {
				jd[5]["ridev"] = 0;
			}
			if( IsMissing(jd[5], "rune") ) {
				jd[5]["rune"] = "";
			}
			if( IsMissing(jd[5], "map") ) {
				jd[5]["map"] = 1;
			}
			// add dummy data for the sixth row - end
			
			lblRank123[0].gameObject.SetActive(true);
			lblRank123[1].gameObject.SetActive(true);
			lblRank123[2].gameObject.SetActive(true);
			
			// Rows four to six show their rank as text; the first three rows use the rank sprites
			// enabled just above.
			lblRank456[0].text = jd[3]["rank"].ToString();
			lblRank456[1].text = jd[4]["rank"].ToString();
			lblRank456[2].text = jd[5]["rank"].ToString();
			
			for( int i = 0 ; i < 3 ; ++i ) {
				// Shrinks long ranks to fit: up to 3 digits scale 34, exactly 4 digits (e.g.
				// "1234") scale 27, 5 or more scale 20.
				if( jd[i+3]["rank"].ToString().Length > 3 && jd[i+3]["rank"].ToString().Length <= 4 ) {
					lblRank456[i].gameObject.transform.localScale = new Vector3(27, 27, 1);
				} else if ( jd[i+3]["rank"].ToString().Length > 4 ){
					lblRank456[i].gameObject.transform.localScale = new Vector3(20, 20, 1);
				} else {
					lblRank456[i].gameObject.transform.localScale = new Vector3(34, 34, 1);
				}
			}
			
			for (int i = 0; i < 6; i++) {
				lblPlayerName[i].text = jd [i]["nick"].ToString ();
			}
			
			for (int i = 0; i < 6; i++) {
				int tempScore = 0;
				// A score that does not parse leaves tempScore at 0, so the row shows 0.
				int.TryParse(jd[i]["score"].ToString(), out tempScore); // score(overflow cast exception)
				lblPlayerScore[i].text = UIManager.GetCommaScore(tempScore);
			}
			
			// calc my position
			int myRankPos = 0;
			// Picks the last row whose duid matches this device; if none match, myRankPos stays 0
			// and the first row is highlighted.
			for (int i = 0; i < 6; i++) {
				if (SystemInfo.deviceUniqueIdentifier == jd [i] ["duid"].ToString ()) {
					myRankPos = i;
				}
			}
			
			for (int i = 0; i < 6; i++) {
				if (i == myRankPos) {
					bgPlayer[i].spriteName = "bg_ranking_list01";
					float y = btnChangeNick[i].gameObject.transform.localPosition.y;
					float z = btnChangeNick[i].gameObject.transform.localPosition.z;
					Debug.Log("nick's length=" + lblPlayerName[i].relativeSize.x);
					// Places the nick button after the name: a relativeSize.x of 2 gives 115.5285
					// + 60 + 10 = 185.5285.
					btnChangeNick[i].gameObject.transform.localPosition = new Vector3(nick_x + lblPlayerName[i].relativeSize.x * 30f + 10f, y, z);
					btnChangeNick[i].gameObject.SetActive(true);
				} else {
					bgPlayer[i].spriteName = "bg_ranking_list02";
				}
				bgPlayer[i].gameObject.SetActive( true );
			}
			
			for (int i = 0; i < 6; i++) {
				string ridid = jd[i]["ridid"].ToString();
				// A ridid longer than 4 chars picks a ranking_btn_p sprite from its text after
				// index 4, with "_e" when ridev is "1"; e.g. "ABCD7" with ridev 1 gives
				// "ranking_btn_p7_e". Otherwise chrid picks a ranking_btn_c sprite the same way,
				// defaulting to "ranking_btn_c1".
				if( ridid.Length > 4 ) {
					string eridlv = string.Empty;
					if( jd[i]["ridev"].ToString() == "1" ) {
						eridlv = "_e";
					}
					string btnSpriteName = string.Format("ranking_btn_p{0}{1}", ridid.Substring(4), eridlv);
					
					btnSprite[i].spriteName = btnSpriteName;
				} else {
					string chrid = jd[i]["chrid"].ToString();
					if( chrid.Length > 4 ) {
						string btnSpriteName = string.Format("ranking_btn_c{0}", chrid.Substring(4));
						btnSprite[i].spriteName = btnSpriteName;
					} else {
						btnSprite[i].spriteName = "ranking_btn_c1";
					}
				}
				btnSprite[i].gameObject.transform.localScale = new Vector3(73, 72, 1);
				btnPlayer[i].gameObject.SetActive(true);
			}
			
			for (int i = 0; i< 6; i++) {
				// Removing before adding keeps one handler per button when getData runs more than
				// once.
				UIEventListener.Get(btnPlayer[i].gameObject).onClick -= this.OnSelectBtnPlayer;
				UIEventListener.Get(btnPlayer[i].gameObject).onClick += this.OnSelectBtnPlayer;
				UIEventListener.Get(btnChangeNick[i].gameObject).onClick -= this.OnSelectBtnChangeNick;
				UIEventListener.Get(btnChangeNick[i].gameObject).onClick += this.OnSelectBtnChangeNick;
			}
			
			dataGetOK = 1;
		}
		// Reached after a timeout, an error or success, but not after the key checks end the
		// coroutine early.
		netLoadingPanel.SetActive(false);
	}

	void OnSelectBtnPlayer(GameObject go) {
		// Finds the clicked row by its grandparent object: GameObject.ToString gives "name
		// (UnityEngine.GameObject)", so "myWRPanel1" maps to row 0, up to "myWRPanel6" for row 5.
		GameObject temobj = go.transform.parent.parent.gameObject;
		for( int i = 0 ; i < 6 ; ++i ) {
			string btnname = string.Format("myWRPanel{0} (UnityEngine.GameObject)", i+1);
			if( temobj.ToString() == btnname ) {
				string eChrid = jd[i]["chrid"].ToString();
				string eRidid = jd[i]["ridid"].ToString();
				string ePt1id = jd[i]["pt1id"].ToString();
				string eChrLv = jd[i]["chrlv"].ToString();
				string eRidLv = jd[i]["ridlv"].ToString();
				string eRidEv = jd[i]["ridev"].ToString();
				string ePt2id = jd[i]["pt2id"].ToString();
				string eRuneData = jd[i]["rune"].ToString();
				// Preview data in fixed order: chrid, ridid, pt1id, chrlv, ridlv, ridev, pt2id,
				// rune; wrPreviewPanel.Open receives it with the shown name, score and distance.
				List <string> elist = new List<string>(){ string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
				elist[0] = string.Format("{0}",eChrid);
				elist[1] = string.Format("{0}",eRidid);
				elist[2] = string.Format("{0}",ePt1id);
				elist[3] = string.Format("{0}",eChrLv);
				elist[4] = string.Format("{0}",eRidLv);
				elist[5] = string.Format("{0}",eRidEv);
				elist[6] = string.Format("{0}",ePt2id);
				elist[7] = string.Format("{0}",eRuneData);

				wrPreviewPanel.Open( lblPlayerName[i].text, elist, jd[i]["score"].ToString(), jd[i]["dist"].ToString() ); 
			}
		}
	}

	void OnSelectBtnChangeNick(GameObject go) {
		// Every nick button opens the same input; only the player's row has one visible.
		inputNick.Open();
	}

	public void setNickData() {
		// Shows the loading panel before the request; mySetNickData does not hide it.
		netLoadingPanel.SetActive(true);
		nickDataPostOK = false;
		float temTimer = 0.0f;

		StartCoroutine( mySetNickData(temTimer) );
	}

	IEnumerator mySetNickData(float temTimer) {
		WWWForm form = new WWWForm();
		// Uses only the input field text, unlike mySetData, and sends "Player" when it is empty.
		string mynick = inputNick.inputNickName.text;
		if( mynick == string.Empty ) {
			mynick = "Player";
		}
		form.AddField( "nick", mynick );

		string url = string.Format("http://203.0.113.10:3080/nick/{0}", SystemInfo.deviceUniqueIdentifier);
		WWW www = new WWW(url, form);
		while(!www.isDone && www.error == null && temTimer < 0.5f ) {
			temTimer += Time.deltaTime;
			yield return new WaitForSeconds(0.3f);
		}

		if(www.error != null) {
			Debug.Log (www.error);
		}
		nickDataPostOK = true;
	}
}
