/*
 * Runs the pre-game intro as a step machine advanced by ManageIntroStory, which does nothing until
 * Init clears isLock. Steps 0 to 5 keep the player in place while the devil is set up, moves past
 * the train and leaves to the right. Step 6 then ends the intro by switching Main to status 20 and
 * starting the run. On every call the method also fills Main's object pools toward random targets
 * chosen in Init. Pools other than coins grow only after the coin pool reaches its target.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;

public class IntroManager : MonoBehaviour {
	
    public bool isLock = true;
	private float _statusTimer;
	private int _delayFrame;
	private int _introStep;
	public Transform train;
	public Main main;
	private float _devilStopY;
	private float _limitTime;
	private float _devilHoveringStandardY;

	private int[] _limitPreMakeNums = new int[3];


	private float _tmpCurveX;
	private float _tmpCurveY;
	
	/// <summary>
	/// Must run before ManageIntroStory; it unlocks the step machine and resets the step and frame
	/// counters.
	/// </summary>
	public void Init() {
		
		isLock = false;
		main = Main.GetInstance();
		_statusTimer = Time.time;
		_introStep = 0;
		_delayFrame = 0 ;
		_devilHoveringStandardY = -999;

		Main.GetInstance().player.speed = 300;

		CameraManager.GetInstance().StartWideEffect();
		train.localPosition = new Vector3(-1000, -1000, 499);

		Main.GetInstance().isRunLock = false;
		
		// init limit number
		_limitPreMakeNums[0] = Random.Range(200, 210);
        _limitPreMakeNums[1] = Random.Range(70, 80);               
		_limitPreMakeNums[2] = Random.Range(10, 15);               
	}
	
	
	public void ManageIntroStory() {
		
		if (isLock) {
			return;
		}
		
		Main main = Main.GetInstance();
		
		switch (_introStep) {
			case 0:
                // Reset on every step-0 call, so step 4's five-second cap counts from the last
                // frame of step 0.
                _limitTime = Time.time + 5f;
				
				_delayFrame ++;
				main.player.speed = 0;
				main.player.x = -250;
				main.player.RenderPosition();
				train.transform.localPosition = new Vector3(520, 290, train.transform.localPosition.z); 
				
				// Step 0 lasts 81 calls; dx becomes (500 - (-250)) * 2 = 1500 units per second,
				// since x was pinned to -250.
				if (_delayFrame > 80) {
					_statusTimer = Time.time;
					_introStep = 1;
					main.devil.dx = (500 - main.devil.x) * 2f;
				} else {
					main.devil.x = -250;
					main.devil.y = 205;
					main.devil.RenderPosition();
					main.devil.train.SetActive(false); // invisible
				}
				break;

			case 1:
				main.player.speed = 0;

				// With the train at x 520, the devil must pass 620 before step 2.
				if (train.transform.localPosition.x + 100 < main.devil.x) {
					_statusTimer = Time.time;
					_introStep = 2;
				} else {
					main.devil.x += main.devil.dx * Time.deltaTime;
					main.devil.RenderPosition();
				}

				break;

			// Runs for a single call, moving the train off screen before the devil heads on toward
			// the player.
			case 2:
					main.player.speed = 0;
					_statusTimer = Time.time;
					_introStep = 3;
					
					main.devil.x += 50 * Time.deltaTime;
					main.devil.RenderPosition();

					train.localPosition = new Vector3(-1000, -1000, train.transform.localPosition.z); 

				break;
			
			case 3  :
                main.player.speed = 0;
				
				if (main.player.x + 300 < main.devil.x) {
					_statusTimer = Time.time;
					_introStep = 4;					
					train.transform.localRotation = new Quaternion(0,0,0,0);
				} else {
					main.devil.x += main.devil.dx * Time.deltaTime;
					main.devil.RenderPosition();
				}
				
			break;

			case 4  :

				main.player.speed = 0;
				main.player.x += 600*Time.deltaTime;
				// The player walks at 600 units per second until within 500 of the devil or until
				// the time cap passes; the devil then doubles its speed.
				if (main.player.x + 500 > main.devil.x || Time.time > _limitTime ) {
					_statusTimer = Time.time;
					_introStep = 5;
					main.devil.dx *= 2f ;
				} else {
					main.devil.RenderPosition();
					TrainFallowDevil();					
				}

				
				break;

			case 5  :
				main.player.speed = 750;
				// The devil leaves once past x 1500 while the player runs at 750.
				if (1500 < main.devil.x) {
					_statusTimer = Time.time;
					_introStep = 6;
				} else {
					main.devil.x += main.devil.dx*Time.deltaTime;
					main.devil.RenderPosition();				
					TrainFallowDevil();					
				}
				break;

			case 6  :
				_statusTimer = Time.time;
				// EndIntroAndStartGame sets the step back to 0.
				EndIntroAndStartGame();

				break;

			case 7  :

				break;
				
		    case 8:

                break;

		}
        
		
		
		// Keeps the walking player from moving past x 450.
		if (main.player.x > 450) {
			main.player.x = 450;
		}
		
		
		
		// manage instance
		if (main.coinFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[0]) {
			main.coinFieldManager.CreateNewObject(5);
		} else {
			
			// At performance level 3 effects fill toward 70 to 79 in batches of five; otherwise
			// toward 10 to 14, one per call.
			if (Options.staticPerformanceLevel == 3) {
				if (main.effectFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[1]) {
					main.effectFieldManager.CreateNewObject(5);
				}
			} else {
				if (main.effectFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[2]) {
					main.effectFieldManager.CreateNewObject(1);
				}
			}
			
			
			// Each hazard pool shares the 10 to 14 target and grows by one per call.
			if (main.hurdle1fFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[2]) {
				main.hurdle1fFieldManager.CreateNewObject(1);
			}
			if (main.hurdle2fFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[2]) {
				main.hurdle2fFieldManager.CreateNewObject(1);
			}
			if (main.tornadoFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[2]) {
				main.tornadoFieldManager.CreateNewObject(1);
			}
			if (main.fireballFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[2]) {
				main.fireballFieldManager.CreateNewObject(1);
			}
			if (main.icevoltFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[2]) {
				main.icevoltFieldManager.CreateNewObject(1);
			}
			if (main.cloudFieldManager.GetReadyObjectsNum() < _limitPreMakeNums[2]) {
				main.cloudFieldManager.CreateNewObject(1);
			}
		}
	}
	
	

	private void EndIntroAndStartGame() {
		// Restores normal time flow before switching Main to status 20, the game status.
		Time.timeScale = 1;
		Main main = Main.GetInstance();
		
		SoundManager.GetInstance().bgm_play.PlayBGM();
		
		_introStep = 0;	
	
		main.ChangeStatus(20);
		main.player.speed = 730;
		main.player.baseX = (Xfloat)125.0f;
		main.player.Play("run");
		
		CameraManager.GetInstance().EndWideEffect();
		
		// find hovering devil
		main.devil.StartHovering();

		
		// items check
		main.CheckStartItems();
			
		// pet
		main.petLand.Jump();


		// rollingFrame
		if (main.rollingMessage != null) {
			// The rolling notice is shown only when a message exists, with surrounding whitespace
			// trimmed.
			UIManager.GetInstance().noticeRolling.StartNotice(main.rollingMessage.Trim());
		}

		UIManager.GetInstance().PlayNowCharacterInGame( );
	}
	
	private void TrainFallowPlayer() {
		Main main = Main.GetInstance();
		
		// Half the clip's frame count, forced to at least 1 so the modulo below never divides by
		// zero.
		int flameMax = main.player.ani.CurrentClip.frames.Length/2;
		if (flameMax == 0) flameMax = 1;
		int twiceFlame = main.player.ani.previousFrame % flameMax;
		
		twiceFlame -= 3;
		float cx = 0;
		// With 12 frames, flameMax is 6; previousFrame 8 gives 8 % 6 - 3 = -1, and since 8 > 6, cy
		// = -10 + (-0.5) = -10.5.
		float cy = -10 - twiceFlame*0.5f;
		if (main.player.ani.previousFrame > flameMax) {
			cy = -10 + twiceFlame*0.5f;
		}
		
		
		train.localPosition = new Vector3(main.player.transform.localPosition.x + cx, main.player.transform.localPosition.y + cy, 499); 
	}


	private void TrainFallowDevil() {
		Main main = Main.GetInstance();
    }
}
