/*
 * Reward popup: Open activates it, binds the close button once, plays the result animation and
 * particle burst and fills the labels; OnClose hides it.
 */
using UnityEngine;

public class AchievementReward : MonoBehaviour {
	public GameObject pnlResult;
	public UIButton btnClose;
	public ParticleSystem particleBomb;
	public UILabel lblContent;
	public UILabel lblNumber;
	public UILabel lblTitle;
	// Use this for initialization
	void Start () {
		
	}
	
	public void Open(string title, string number, string conternt){
		gameObject.SetActive(true);
		UIEventListener.Get(btnClose.gameObject).onClick -= OnClose;
		UIEventListener.Get(btnClose.gameObject).onClick += OnClose;
		pnlResult.animation.Play("rewardItems");
		particleBomb.Play();
		// The NGUI colour tag around the title tints only the achievement name, not the leading
		// text.
		lblTitle.text = "获得成就:[f0ff00]"+title+"[-]";
		lblNumber.text = number;
		lblContent.text = conternt;
	}
	
	public void OnClose (GameObject go) {
		gameObject.SetActive(false);
	}
}
