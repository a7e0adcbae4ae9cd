/*
 * Keeps a scene singleton that runs timed per-object effects and drives two legacy snow particle
 * emitters and the background music volume. Effects live in three parallel lists (target, type,
 * end time); StartEffect adds or extends an entry, and Update, only while Main's playStatus is 20,
 * walks the lists to animate and expire entries. Update then applies wind or big-snow changes and
 * adjusts the music volume. Snow runs only when Options.staticPerformanceLevel is 3:
 * InitSnowRenderer picks materials by stage and resumes snow, or pauses and clears it.
 * RefreshSnowEmitterSpeed only stores a new velocity, which UpdateEmitter applies on the next game
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;


public class EffectManager : MonoBehaviour {

	/// <summary>
	/// The only type UpdateEffect animates; entries of other types are not removed by UpdateEffect
	/// and stay until EndAllEffects.
	/// </summary>
	public const string TYPE_FLASH			= "type_flash";
    private static EffectManager instance;
    
    /// <summary>
    /// Index i in each of the three lists describes the same effect, so every add and remove must
    /// touch all three.
    /// </summary>
    private List<FieldObject> _targets;
    private List<string> _effectTypes;
    private List<float> _endTimes;
    
    
    public ParticleEmitter snowEmitter;
	public ParticleEmitter snowEmitter_back;
	public ParticleRenderer snowRenderer;
	public ParticleRenderer snowRenderer_back;
	public Material[] snowMats;
	private Vector3 _newWorldVelocity, _newWorldVelocity_back;
	/// <summary>
	/// Set by RefreshSnowEmitterSpeed and cleared by UpdateEmitter once the stored velocities are
	/// applied.
	/// </summary>
	private bool _isNewSpeed;
	private float _lastSpeed;
	/// <summary>
	/// Counts remaining UpdateEmitter calls of a big snow wave; zero means no wave.
	/// </summary>
	private int _bigSnowCount;
	
	public static EffectManager GetInstance() {
		return instance;
	}

	void Awake () {
		// GetInstance returns null until this Awake has run.
		instance = this;
		
		_targets		= new List<FieldObject>();
		_effectTypes	= new List<string>();
		_endTimes		= new List<float>();
	}
	
	
	public void EndAllEffects() {
		while (_targets.Count > 0) {
			// Flash targets get their colour reset so none stays tinted after the entry is
			// dropped.
			if (_effectTypes[0] == TYPE_FLASH) {
				_targets[0].ResetColor();
			}
			
			_targets.RemoveAt(0);
			_effectTypes.RemoveAt(0);
			_endTimes.RemoveAt(0);
		}
	}

	void Update () {
		
		if (Main.GetInstance().playStatus == 20 ) {// PLAY_STATUS_GAME
			
			// manage reserved effect
			if (_targets.Count > 0) {
				// Iterating backward lets UpdateEffect remove index i, which only shifts entries
				// already visited.
				for (int i = _targets.Count - 1; i >= 0; i--) {
					UpdateEffect(i);
				}
			}
			
			if (!snowEmitter.gameObject.activeSelf) {
				snowEmitter.gameObject.SetActive(true);
				snowEmitter_back.gameObject.SetActive(true);
			}
			// update effect emitter
			UpdateEmitter();
			
			UpdateZeroSound();
		} else  {
			snowEmitter.gameObject.SetActive(false);  
			snowEmitter_back.gameObject.SetActive(false);
		}
		
	}
	
	
	// effect functions -----------------------------------------------------------
	
	private void UpdateEffect(int index_p) {
		FieldObject	target		= _targets[index_p];
		string		type		= _effectTypes[index_p];
		float		endTime		= _endTimes[index_p];
		
		// Despite the name, this is the time remaining until the end time, negative once expired.
		float 	passedTime		= endTime - Time.time;
		// Hundredths of a second remaining, e.g. 1.234 s gives 123; 123 % 8 = 3 is below 4, so the
		// target is tinted red.
		int 	aniLoopNum		= (int)(passedTime * 100);
		
		switch (type) {

		// flash itself for warning
		case TYPE_FLASH:
			if (passedTime < 0) {
				target.ResetColor();
				EndEffect(index_p);
				
			} else if (passedTime < 1.5f) {
				// flashing duration (4/8)
				if ((aniLoopNum % 8) < 4) {
					target.colorR = 1.0f;
					target.colorG = 0.3f;
	            	target.colorB = 0.3f;
					target.colorA = 1.0f;
					target.RenderColor();
				} else {
					target.ResetColor();
				}
				
			} else {			
				// warning duration (6/30)
				if ((aniLoopNum % 30) < 6) {
					target.colorR = 1.0f;
					target.colorG = 0.3f;
	            	target.colorB = 0.3f;
					target.colorA = 1.0f;
					target.RenderColor();
				} else {
					target.ResetColor();
				}		
			}
			
			break; // case TYPE_FLASH:
				

		default:
			break;
		}


	}
	
	
	public void StartEffect(string type_p, FieldObject target_p, float durationSec_p) {
		
		int exsitIndex = -1;	// if exist, -1 : create new
		
		for (int i = 0; i < _targets.Count; i++) {
			// A match needs both the same target and the same type; the same target with another
			// type gets its own entry.
			if ((_targets[i] == target_p) && (_effectTypes[i] == type_p)) {
				exsitIndex = i;
				break;
			}
		}
		
		
		if (exsitIndex == -1) {
			_effectTypes.Add(type_p);
			_targets.Add(target_p);			
			_endTimes.Add(Time.time + durationSec_p);			
			
		} else {
			// update end time
			_endTimes[exsitIndex] = Time.time + durationSec_p;
		}
		
	}
	
	private void EndEffect(int index_p) {
		_targets.RemoveAt(index_p);
		_effectTypes.RemoveAt(index_p);
		_endTimes.RemoveAt(index_p);
	}
	
	
	public void InitSnowRenderer() {
		if (Options.staticPerformanceLevel == 3) {
			// front snow
			switch(Main.GetInstance().GetStageNum()) {
				case 0:
					snowRenderer.material = snowMats[0];
					snowRenderer.uvAnimationXTile	= 5;
					snowRenderer_back.material = snowMats[0];
					snowRenderer_back.uvAnimationXTile	= 5;
			        break;
			
				case 1:
					snowRenderer.material = snowMats[1];
					snowRenderer.uvAnimationXTile	= 5;
					snowRenderer_back.material = snowMats[1];
					snowRenderer_back.uvAnimationXTile	= 5;
					break;
			
				case 2:
					snowRenderer.material = snowMats[2];
					snowRenderer.uvAnimationXTile	= 11;
					snowRenderer_back.material = snowMats[2];
					snowRenderer_back.uvAnimationXTile	= 11;
			        break;

				case 3:
					snowRenderer.material = snowMats[3];
					snowRenderer.uvAnimationXTile	= 1;
					snowRenderer_back.material = snowMats[3];
					snowRenderer_back.uvAnimationXTile	= 1;
			        break;

				case 4:
					snowRenderer.material = snowMats[4];
					snowRenderer.uvAnimationXTile	= 11;
					snowRenderer_back.material = snowMats[4];
					snowRenderer_back.uvAnimationXTile	= 11;
			        break;
			
				default:
					snowRenderer.material = snowMats[0];
					snowRenderer.uvAnimationXTile	= 5;
					snowRenderer_back.material = snowMats[0];
					snowRenderer_back.uvAnimationXTile	= 5;
					break;
			}
			
			ResumeSnow();
	
		} else {
			// Lower performance levels stop emission first, then clear particles already on
			// screen.
			PauseSnow();
			RemoveAllSnow();
		}
				
	}
	
	
	private void UpdateEmitter() {
		
		if (Options.staticPerformanceLevel == 3) {
			// manage wind power
			if (_isNewSpeed) {
				snowEmitter.worldVelocity = _newWorldVelocity;
				snowEmitter_back.worldVelocity = _newWorldVelocity_back;
				_isNewSpeed = false;
			}
			
			// manage big snow wave
			if (_bigSnowCount > 0) {
				_bigSnowCount--;
				// After 60 game frames at level 3 the front emitter returns to its normal size and
				// emission.
				if (_bigSnowCount == 0) {
					snowEmitter.minSize = 50;
					snowEmitter.maxSize = 70;
					snowEmitter.minEmission = 1;
					snowEmitter.maxEmission = 2;
				}
			}
		}
		
	}
	
	public void RemoveAllSnow() {
		snowEmitter.ClearParticles();
		snowEmitter_back.ClearParticles();
	}
	
	public void PauseSnow() {
		// Zero energy gives new particles no lifetime, so no snow appears while paused.
		snowEmitter.minEnergy = 0;
		snowEmitter.maxEnergy = 0;
		
		snowEmitter_back.minEnergy = 0;
		snowEmitter_back.maxEnergy = 0;
	}

	public void ResumeSnow() {
		
		if (Options.staticPerformanceLevel == 3) {
			snowEmitter.minEnergy = 4;
			snowEmitter.maxEnergy = 4;

			snowEmitter_back.minEnergy = 4;
			snowEmitter_back.maxEnergy = 8;
		}
		
	}
	
	public void RefreshSnowEmitterSpeed() {
		if (Options.staticPerformanceLevel == 3) {
			// Recomputes only when the speed changes; at speed 730 the front velocity is (-876,
			// -200, 0) and the back (-584, 40, 0).
			if (_lastSpeed != Main.GetInstance().player.speed) {
				_lastSpeed = Main.GetInstance().player.speed;
				_isNewSpeed = true;
				_newWorldVelocity = new Vector3(-Main.GetInstance().player.speed * 1.2f, -200, 0);
				_newWorldVelocity_back = new Vector3(-Main.GetInstance().player.speed * 0.8f, 40, 0);				
			}		
		}
	}
	
	public void CreateBigSnowWave() {
		_bigSnowCount = 60;
		snowEmitter.minSize = 100;
		snowEmitter.maxSize = 300;
		snowEmitter.minEmission = 20;
		snowEmitter.maxEmission = 20;
	}
	
	public void StartParticle(ParticleSystem ps_p) {
		// Any exception from Play or Stop is swallowed.
		try {
			ps_p.Play();
		} catch {}
	}

	public void StopParticle(ParticleSystem ps_p) {
		try {
			ps_p.Stop();
		} catch {}
	}
	
	
	private void UpdateZeroSound() {
		if (Main.GetInstance().itemStatusManager.isFever == true) {
			if (SoundManager.GetInstance().bgm_play.audioSource.volume > 0.2f) {
				// During fever the volume moves 80% of the way toward 0.2 each frame, e.g. 1 to
				// 0.36 to 0.232; otherwise it snaps back to 1.
				SoundManager.GetInstance().bgm_play.audioSource.volume += (0.2f - SoundManager.GetInstance().bgm_play.audioSource.volume) * 0.8f;
			}
		} else {
			if (SoundManager.GetInstance().bgm_play.audioSource.volume < 1) {
				SoundManager.GetInstance().bgm_play.audioSource.volume = 1;
			}
		}
	} 
}
