/*
 * Shows a full-screen loading overlay with its own camera, a typewriter-style caption, a random
 * tip and a progress bar, and starts the move into gameplay. Other code reaches the single
 * instance through GetInstance, opens the overlay with a StartLoadingScreen method, reports
 * progress through SetProgressBar and closes it with EndLoadingScreen. While the camera is
 * enabled, Update drives both the caption animation and a slow fake progress creep that stops once
 * real progress is reported. Before gameplay it also spends the shop items the player ticked and
 * saves the player data.
 */
using UnityEngine;
using System.Collections;

public class LoadingCameraManager : MonoBehaviour {
	/// <summary>
	/// Only the first instance to wake sets this, so later copies never replace it.
	/// </summary>
	private static LoadingCameraManager _instance;

	public Camera loadingCam;
	
	public UILabel label;

	public UILabel lblTip;
	public UILabel lblLoading;

	public tk2dAnimatedSprite crow;
	public tk2dAnimatedSprite treasure;
	
	public UISlider barLoading;
	
	public GameObject pnlTip;

	public GameObject theaf;

	
	private bool _isTextAnimation;
	/// <summary>
	/// Full caption text being revealed; Update shows its first _textAnimationLength characters.
	/// </summary>
	private string _textAnimationSrc;
	private int _textAnimationLength;

    public bool isItemDoubleScoreUsed;

	void Awake() {
		if(_instance==null) {
			_instance=this;
		} 
	}
	
	/// <summary>
	/// Keeps the caption set in the editor as the default text for StartLoadingScreen() and hides
	/// the overlay until it is asked for.
	/// </summary>
	void Start() {
		_textAnimationSrc=label.text;
		loadingCam.enabled=false;
		gameObject.SetActive(false);
	}
	
	public static LoadingCameraManager GetInstance() {
		return _instance;
	}

	public void StartLoadingScreen() {
		StartLoadingScreen(_textAnimationSrc);
	}
	
	private string _tip;
	
	/// <summary>
	/// Outside the tutorial, each ticked item with stock left is taken from boughtItems and marked
	/// in readyItems, and each unticked item is cleared; items 3 and 6 also need a non-empty
	/// relayReadyCharacter. Checkbox indices do not follow item order: item 1 uses checkBox[3],
	/// item 2 uses checkBox[1] and item 3 uses checkBox[2]. A ticked item with no stock keeps its
	/// earlier readyItems value.
	/// </summary>
	public void StartLoadingScreenWithGoGame(string text_p) {
		if(PlayerInfo.GetInstance().tutorialStep>0) {
            #region check used items before game
            PlayerInfo playerInfo = PlayerInfo.GetInstance();
            if (playerInfo.boughtItems[0] > 0 && UINewShopItemSlot.GetInstance().checkBox[0].isChecked) { playerInfo.boughtItems[0]--; playerInfo.readyItems[0] = 1; }
            if (!UINewShopItemSlot.GetInstance().checkBox[0].isChecked) { playerInfo.readyItems[0] = 0; }
            if (playerInfo.boughtItems[1] > 0 && UINewShopItemSlot.GetInstance().checkBox[3].isChecked) { playerInfo.boughtItems[1]--; playerInfo.readyItems[1] = 1; }
            if (!UINewShopItemSlot.GetInstance().checkBox[3].isChecked) { playerInfo.readyItems[1] = 0; }
            if (playerInfo.boughtItems[2] > 0 && UINewShopItemSlot.GetInstance().checkBox[1].isChecked) { playerInfo.boughtItems[2]--; playerInfo.readyItems[2] = 1; }
            if (!UINewShopItemSlot.GetInstance().checkBox[1].isChecked) { playerInfo.readyItems[2] = 0; }
            if (playerInfo.boughtItems[3] > 0 && playerInfo.relayReadyCharacter != string.Empty && UINewShopItemSlot.GetInstance().checkBox[2].isChecked) { playerInfo.boughtItems[3]--; playerInfo.readyItems[3] = 1; }
            if (!UINewShopItemSlot.GetInstance().checkBox[2].isChecked) { playerInfo.readyItems[3] = 0; }
            if (playerInfo.boughtItems[4] > 0 && UINewShopItemSlot.GetInstance().checkBox[4].isChecked) { playerInfo.boughtItems[4]--; playerInfo.readyItems[4] = 1; }
            if (!UINewShopItemSlot.GetInstance().checkBox[4].isChecked) { playerInfo.readyItems[4] = 0; }
            if (playerInfo.boughtItems[5] > 0 && UINewShopItemSlot.GetInstance().checkBox[5].isChecked) { playerInfo.boughtItems[5]--; playerInfo.readyItems[5] = 1; }
            if (!UINewShopItemSlot.GetInstance().checkBox[5].isChecked) { playerInfo.readyItems[5] = 0; }
            if (playerInfo.boughtItems[6] > 0 && playerInfo.relayReadyCharacter != string.Empty && UINewShopItemSlot.GetInstance().checkBox[6].isChecked) { playerInfo.boughtItems[6]--; playerInfo.readyItems[6] = 1; }
            if (!UINewShopItemSlot.GetInstance().checkBox[6].isChecked) { playerInfo.readyItems[6] = 0; }
            if (playerInfo.boughtItems[7] > 0 && UINewShopItemSlot.GetInstance().checkBox[7].isChecked){playerInfo.boughtItems[7]--; playerInfo.readyItems[7] = 1; isItemDoubleScoreUsed = true; }
            if (!UINewShopItemSlot.GetInstance().checkBox[7].isChecked) { playerInfo.readyItems[7] = 0; isItemDoubleScoreUsed = false; }
            playerInfo.SaveLocalDatas();
			#endregion
			// The scene change comes one second later, while the overlay below is shown at once.
			SceneManager.GetInstance().Invoke("GoGame", 1f);
		} else {
			// Coroutines only run on an active object, so the overlay is activated before the 0.8
			// second delayed GoGame starts.
			if(!gameObject.activeSelf) gameObject.SetActive(true);
			StartCoroutine(GoGame());
		}
		// Shows the overlay without the crow and resets the bar to 0%, which also makes the bar
		// visible.
		myStartLoadingScreen(text_p);
		SetProgressBar(0f);
	}
	IEnumerator GoGame () {
		yield return new WaitForSeconds (0.8f);
		SceneManager.GetInstance().GoGame();
	}
	public string GetTip() {
		return TextDatas.strTipList[UnityEngine.Random.Range(0, TextDatas.strTipList.Length)];
	}
	public void StartLoadingScreen(string text_p) {
		// The enabled camera doubles as the "already showing" flag, so repeated calls neither pick
		// a new tip nor restart the caption.
		if(!loadingCam.enabled) {
			loadingCam.enabled=true;
			SetText(text_p);
			gameObject.SetActive(true);
			lblTip.text = GetTip();
			SoundManager.StopBGM();
			barLoading.gameObject.SetActive(false);
			crow.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Same as StartLoadingScreen(string) except that the crow sprite is hidden.
	/// </summary>
	private void myStartLoadingScreen(string text_p) {
		if(!loadingCam.enabled) {
			loadingCam.enabled=true;
			SetText(text_p);
			gameObject.SetActive(true);
			lblTip.text = GetTip (); 
			SoundManager.StopBGM();
			barLoading.gameObject.SetActive(false);
			crow.gameObject.SetActive(false);
		}
	}

	#region wait 'PrecacheAssets' function for caching
	/// <summary>
	/// Does nothing unless the overlay is open; otherwise the overlay closes after a one second
	/// delay.
	/// </summary>
	public void EndLoadingScreen() {
		if(loadingCam.enabled)
			StartCoroutine(StartRemoveLoadingScene());
	}
	private IEnumerator StartRemoveLoadingScene() {
		yield return new WaitForSeconds(1f);
		GetInstance().RemoveLoadingScreen();
	}

	private float _absoluteProgressValue;

	/// <summary>
	/// Takes a percent on a 0 to 100 scale: 45.7 shows "45%" and a slider value of 0.457. Any value
	/// above zero sets the fake progress to 0.2, which stops the creep in Update; a zero on a newly
	/// shown bar restarts the creep from 0.
	/// </summary>
	public void SetProgressBar(float percent_p) {
		if(!barLoading.gameObject.activeSelf) {
			_absoluteProgressValue=0f;
			barLoading.gameObject.SetActive(true);
		}

		if(percent_p>0f) {
			_absoluteProgressValue=0.2f;
		}
		
		lblLoading.text=((int)(percent_p)).ToString()+"%";
		barLoading.sliderValue=percent_p / 100f;
	}

	public void RemoveLoadingScreen() {
		loadingCam.enabled=false;
		gameObject.SetActive(false);
	}
	#endregion
	
	public void SetText(string text_p) {
		SetText(text_p, true);
	}
	
	/// <summary>
	/// With animation the label is cleared and Update reveals text_p one character at a time,
	/// starting at length 1.
	/// </summary>
	public void SetText(string text_p, bool isAnimation_p) {
		_isTextAnimation=isAnimation_p;
		if(!_isTextAnimation) {
			label.text=text_p;
		} else {
			label.text=string.Empty;
			_textAnimationSrc=text_p;
			_textAnimationLength=1;
		}
	}
	
	private float _delayTargetTime;
	
	/// <summary>
	/// Runs every third frame while the overlay is open and any pause has passed. For "Loading",
	/// lengths 1 to 7 are shown in turn; when the counter passes 7 it returns to 1 and the next
	/// reveal waits 0.7 seconds.
	/// </summary>
	void Update() {
		if(loadingCam.enabled && Time.frameCount % 3==0 && Time.realtimeSinceStartup>_delayTargetTime) {
			label.text=_textAnimationSrc.Substring(0, _textAnimationLength);
			_textAnimationLength++;
			if(_textAnimationLength>_textAnimationSrc.Length) {
				_textAnimationLength=1;
				_delayTargetTime=Time.realtimeSinceStartup+0.7f;
			}
			
			// Fake progress adds up to 0.03 per tick until it reaches 0.2, so the bar moves before
			// real progress arrives; the caption pause above holds it too.
			if(barLoading.gameObject.activeSelf && _absoluteProgressValue<0.2f) {
				_absoluteProgressValue+=UnityEngine.Random.value * 0.03f;
				barLoading.sliderValue=_absoluteProgressValue;
				lblLoading.text= Mathf.RoundToInt(_absoluteProgressValue * 100f).ToString() + "%"; 
			}
		}
	}
}
