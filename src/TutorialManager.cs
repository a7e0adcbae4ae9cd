/*
 * Runs a scripted tutorial over a game run: when the run distance reaches the next step's trigger,
 * it shows that step's talk text, may pause the game and can queue a jump. Init must run before
 * ManageTutorialStep, which checks only the current _step each call and moves through the list in
 * order. OnTouch resumes a paused step, speeds up the text reveal and, near the end, turns every
 * touch into a jump. The text reveal and touch timers add up Time.fixedDeltaTime, so they keep
 * advancing while timeScale is 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialManager : MonoBehaviour {
	
	public int tutorialItemStep;
	public UILabel talkLabel;

	public GameObject pnlTalkBack;
	
	public bool isTutorialLock;
	
	private Main _main;
	
	private List<TutorialData> _tutorialSteps;
	
	private int _totalStep;
	
	private int _step;

	/// <summary>
	/// 0 when idle, the step type while a pausing step's text is being revealed, and 99 once that
	/// text is fully shown and a touch is awaited.
	/// </summary>
	private int _status;
	
	private int _savedStatus; 
	
	private float _touchableTime;
	
	private float _touchLimitTime;
	
	private float _touchAnimationTime;

	private bool _isTouchAnimationFlip;
	
	public tk2dAnimatedSprite finger;	

	/// <summary>
	/// NOSTOP shows text without pausing; JUMP and CONTINUE pause until a touch, and JUMP then also
	/// jumps; END finishes the tutorial.
	/// </summary>
	private const int TYPE_TALK_AND_NOSTOP = 0;
	private const int TYPE_TALK_AND_JUMP = 1;
	private const int TYPE_TALK_AND_CONTINUE = 2;
	private const int TYPE_TALK_AND_END = 10;

	private bool bComplete = false;
	private bool bStartBGM = false;

	private bool _isJumpReservation;
	
	//Normal Talk
	private string _nowTalkText;
	
	private int _nowTalkLength;
	
	/// <summary>
	/// -1 means no text is being revealed; UpdateNowTalk runs only while this is above -1.
	/// </summary>
	private float _nowTalkTime = -1.0f;
	
	private float _nowTalkDelay;
	
	void Start(){
		pnlTalkBack.SetActive(false);
		finger.gameObject.SetActive(false);
		isTutorialLock = false;
		_touchLimitTime = 0f;
		bStartBGM = false;
	}

	/// <summary>
	/// Resets state, fixes the player's start speed and position, and builds the step list. It must
	/// run before any ManageTutorialStep or OnTouch call, which index _tutorialSteps.
	/// </summary>
	public void Init(){
		bComplete = false;
		isTutorialLock = false;
		_status = 0;
		_main = Main.GetInstance();
		_main.player.speed = 710;
		_main.player.x = 125;
		_main.player.baseX = 125;
		pnlTalkBack.SetActive(false);
		_step = 0;
		tutorialItemStep = 0;
		_tutorialSteps = new List<TutorialData>();
		
		// Only the entry at _step is checked, so distances must ascend; the END entry must stay
		// last because _step never moves past it.
		_tutorialSteps.Add (new TutorialData(1001,TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_0));
		_tutorialSteps.Add (new TutorialData(2001,TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_1));
		_tutorialSteps.Add (new TutorialData(3055,TYPE_TALK_AND_JUMP, TextDatas.TUTORIAL_TALK_2));
		_tutorialSteps.Add (new TutorialData(4797,TYPE_TALK_AND_JUMP, TextDatas.TUTORIAL_TALK_3));
		_tutorialSteps.Add (new TutorialData(5237,TYPE_TALK_AND_JUMP, TextDatas.TUTORIAL_TALK_4));
		_tutorialSteps.Add (new TutorialData(6440,TYPE_TALK_AND_JUMP, TextDatas.TUTORIAL_TALK_5));
		_tutorialSteps.Add (new TutorialData(6640,TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_6));
		_tutorialSteps.Add (new TutorialData(9000,TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_7));
		_tutorialSteps.Add (new TutorialData(10000,TYPE_TALK_AND_CONTINUE, TextDatas.TUTORIAL_TALK_8));
		_tutorialSteps.Add (new TutorialData(13500,TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_9));
		_tutorialSteps.Add (new TutorialData(16500,TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_10));
		_tutorialSteps.Add (new TutorialData(18500,TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_11));
		_tutorialSteps.Add (new TutorialData(21500,TYPE_TALK_AND_NOSTOP, TextDatas.TUTORIAL_TALK_12));
		_tutorialSteps.Add (new TutorialData(23000,TYPE_TALK_AND_END, string.Empty));
		
		_totalStep = _tutorialSteps.Count;
		
		PlayerInfo playInfo = PlayerInfo.GetInstance();
		// Preloads ready item slot 3 and the relay character used during the tutorial run.
		playInfo.readyItems[3] = 1;
		playInfo.relayReadyCharacter = "CHAR10";
	}

	private void OnCancelTutorial(){
		PlayerInfo.GetInstance().CompleteTutorial();
		Time.timeScale = 1.0f;		
		Main.GetInstance().isRunLock = true;
		Main.GetInstance().SetEndGame("ranking");		
		UIManager.GetInstance().CloseAllPopups();
	}
	
	public void ManageTutorialStep(){
		if(!isTutorialLock){
			// Time.deltaTime is 0 while timeScale is 0, so a reserved jump waits until the game
			// has been resumed.
			if(_isJumpReservation && Time.deltaTime > 0){
				_main.player.Jump();
				_isJumpReservation = false;
			}

			if(_totalStep > _step && _main.distance >= _tutorialSteps[_step].distance){
				
				// Pulls the distance back to the trigger value, so a frame that overshoots to 3062
				// still starts the talk at 3055.
				_main.distance = _tutorialSteps[_step].distance;

				// The END branch returns before _step++, so every later call comes back here;
				// bComplete makes sure the reward popup opens only once.
				if(_tutorialSteps[_step].type == TYPE_TALK_AND_END){
					pnlTalkBack.SetActive(false);
					finger.gameObject.SetActive(false);
                    if (!bComplete)
                    {
                        bComplete = true;
                        UISystemPopup.OpenPopupTutorialReward("TUTORIAL");
                    }
					Time.timeScale = 1.0f;
					_main.player.x = -1000;
					_main.player.RenderPosition();
					return;
				} else if(_tutorialSteps[_step].type != TYPE_TALK_AND_NOSTOP) {
					_status = _tutorialSteps[_step].type;
					_savedStatus = _status;
					Time.timeScale = 0.0f;
				}

				StartTalk(_tutorialSteps[_step].text, true);
				_step++;
			}
			
			if(_nowTalkTime > -1f){
				UpdateNowTalk();
			}

		}else{
			// _step is always a valid index here because it stops at the END entry.
			if(_tutorialSteps[_step].type == TYPE_TALK_AND_END){
				Time.timeScale = 0f;
			}else{
				Time.timeScale = 1f;
			}
		}
		
		// fixedDeltaTime is a fixed setting that timeScale does not scale, so this counter
		// advances while the game is paused.
		_touchableTime += Time.fixedDeltaTime;

		// The finger hint shows only while a paused step waits for a touch; after every 0.5 of
		// counted time it replays, alternating the play value between 0.7 and 0.1.
		if(_touchableTime > _touchLimitTime && _status == 99){
			finger.gameObject.SetActive(true);
			_touchAnimationTime += Time.fixedDeltaTime;
			if(_touchAnimationTime > 0.5f){
				_touchAnimationTime = 0;
				finger.Play(0.7f);
				_isTouchAnimationFlip = !_isTouchAnimationFlip;
				if(_isTouchAnimationFlip){
					finger.Play(0.7f);
				}else{
					finger.Play(0.1f);
				}				
			}
		}else{
			finger.gameObject.SetActive(false);			
		}
	}
	
	public void OnTouch(bool isTouch_p){
		// Touches are ignored while locked or before _touchableTime, which StartTalk resets to 0,
		// passes _touchLimitTime.
		if(!isTutorialLock && _touchableTime > _touchLimitTime){
			if(_status == 99 && isTouch_p){
				Time.timeScale = 1f;
				// Only a JUMP step queues a jump on resume; a CONTINUE step just unpauses.
				if(_savedStatus == TYPE_TALK_AND_JUMP){
					_isJumpReservation = true;
				}

				_status = 0;
				talkLabel.text = string.Empty;
				pnlTalkBack.SetActive(false);
				finger.gameObject.SetActive(false);
			}else if(_status > 0){
				// While text is still revealing, holding a touch cuts the chunk delay to 0.001 and
				// releasing it restores 0.05.
				if(isTouch_p){
					_nowTalkDelay = 0.001f;
				}else{
					_nowTalkDelay =0.05f; 
				}
			}
			
			// After the first twelve steps have fired, any touch resumes the game, queues a jump
			// and clears the talk panel.
			if(_step >= 12 && isTouch_p){
				Time.timeScale = 1f;
				if(!_isJumpReservation){
					_isJumpReservation = true;	
				}
				
				_status = 0;
				talkLabel.text = string.Empty;
				pnlTalkBack.SetActive(false);
				finger.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// With isImmediately_p true the reveal starts from zero characters; with it false the whole
	/// text is shown and the next update finishes at once.
	/// </summary>
	private void StartTalk(string talk_p, bool isImmediately_p){
		_nowTalkText = talk_p;
		if(!isImmediately_p){
			talkLabel.text = _nowTalkText;
			_nowTalkLength = _nowTalkText.Length;
		}else{
			_nowTalkLength = 0;			
		}
		_nowTalkTime = 0;
		_nowTalkDelay = 0.05f;
		pnlTalkBack.SetActive(true);
		_touchableTime = 0;
	}
	
	/// <summary>
	/// Reveals 100 more characters each time the accumulated time passes _nowTalkDelay; a
	/// 250-character text shows 0, 100, 200, then 250, and then ends the reveal.
	/// </summary>
	private void UpdateNowTalk(){
		_nowTalkTime += Time.fixedDeltaTime;	
		if(_nowTalkTime > _nowTalkDelay){
			talkLabel.text = _nowTalkText.Substring(0, _nowTalkLength);
			if(_nowTalkLength == _nowTalkText.Length){
				// Only pausing steps have a positive _status, so only they move to the
				// wait-for-touch state 99.
				if(_status > 0){
					_status = 99;
				}
				_nowTalkTime = -1f;
			}else{
				_nowTalkLength += 100;
				if(_nowTalkLength > _nowTalkText.Length){
					_nowTalkLength = _nowTalkText.Length;
				}
				_nowTalkTime = 0;
			}
		}
	}
}
