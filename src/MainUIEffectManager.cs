/*
 * Runs menu snow from a front and a back particle emitter: while SceneManager status is "menu" the
 * emitters are active and the front one emits in five-second on and off cycles, and elsewhere both
 * are deactivated. InitSnowRenderer picks a snow material from the saved map choice and resumes or
 * stops snow by performance level, using PauseSnow, ResumeSnow and RemoveAllSnow.
 */
using UnityEngine;

public class MainUIEffectManager : MonoBehaviour {
    
	/// <summary>
	/// Each instance that wakes overwrites this, so the last one wins.
	/// </summary>
	private static MainUIEffectManager instance;
	
	public ParticleEmitter snowEmitter;
	public ParticleEmitter snowEmitter_back;
	
	public ParticleRenderer snowRenderer;
	public ParticleRenderer snowRenderer_back;
	
	public Material[] snowMats;
	
	private Vector3 _newWorldVelocity;
	private Vector3 _newWorldVelocity_back;

	private int _bigSnowCount = 0;
	
	public static MainUIEffectManager GetInstance() {
		return instance;
    }

	void Awake() {
		instance=this;
    }
    
	void Update () {
		if(SceneManager.GetInstance().status=="menu") {
			if(!snowEmitter.gameObject.activeSelf) {
				snowEmitter.gameObject.SetActive(true);
				snowEmitter_back.gameObject.SetActive(true);
		    }
			UpdateEmitter();
		}else{
			snowEmitter.gameObject.SetActive(false);
			snowEmitter_back.gameObject.SetActive(false);
		}        
	}   
	float openEmitTimer = 0;
	float closeEmitTimer = 0;
	/// <summary>
	/// Only at performance level 3: map n from "mapSelect" uses snowMats[n-1] with its column
	/// count, a stored 0 counts as map 1, and any map outside 1 to 5 falls back to the first
	/// material. At other levels snow gets zero lifetime and existing flakes are cleared.
	/// </summary>
	public void InitSnowRenderer() {
		openEmitTimer = 0;
		closeEmitTimer = 0;
		if(Options.staticPerformanceLevel==3) {
			int mapLevel=PlayerPrefs.GetInt("mapSelect");
			if(mapLevel==0){
				mapLevel=1;
			}
			switch(mapLevel-1) {
			case 0:
				snowRenderer.material=snowMats[0];
				snowRenderer.uvAnimationXTile=5;
				snowRenderer_back.material=snowMats[0];
				snowRenderer_back.uvAnimationXTile=5;
				break;
			case 1:
				snowRenderer.material=snowMats[1];
				snowRenderer.uvAnimationXTile=5;
				snowRenderer_back.material=snowMats[1];
				snowRenderer_back.uvAnimationXTile=5;
				break;
			case 2:
				snowRenderer.material=snowMats[2];
				snowRenderer.uvAnimationXTile=11;
				snowRenderer_back.material=snowMats[2];
				snowRenderer_back.uvAnimationXTile=11;
				break;
			case 3:
				snowRenderer.material=snowMats[3];
				snowRenderer.uvAnimationXTile=1;
				snowRenderer_back.material=snowMats[3];
				snowRenderer_back.uvAnimationXTile=1;
				break;
			case 4:
				snowRenderer.material=snowMats[4];
				snowRenderer.uvAnimationXTile=11;
				snowRenderer_back.material=snowMats[4];
				snowRenderer_back.uvAnimationXTile=11;
				break;
			default:
				snowRenderer.material=snowMats[0];
				snowRenderer.uvAnimationXTile=5;
				snowRenderer_back.material=snowMats[0];
				snowRenderer_back.uvAnimationXTile=5;
				break;
			}
			ResumeSnow();
		} else {
			PauseSnow();
			RemoveAllSnow();
		}
    }
    /// <summary>
    /// Front emitter only: about 5 seconds emitting, then 5 seconds off, then openEmitTimer resets
    /// and emitting starts again, which also resets closeEmitTimer.
    /// </summary>
    private void UpdateEmitter()
    {
		if(Options.staticPerformanceLevel==3) {
			if(openEmitTimer < 5.0f) {
				openEmitTimer += Time.deltaTime;
				closeEmitTimer = 0;
				snowEmitter.emit = true;
			}else if(closeEmitTimer < 5.0f) {
				closeEmitTimer += Time.deltaTime;
				snowEmitter.emit = false;
			}else{
				openEmitTimer = 0;
			}
		}
    }
	
	public void RemoveAllSnow() {
		snowEmitter.ClearParticles();
        snowEmitter_back.ClearParticles();   
    }
	
	/// <summary>
	/// Zero energy gives new particles no lifetime, so emission stays invisible until ResumeSnow.
	/// </summary>
	public void PauseSnow() {
		snowEmitter.minEnergy=0;
		snowEmitter.maxEnergy=0;
		snowEmitter_back.minEnergy=0;
		snowEmitter_back.maxEnergy=0;
    }

	/// <summary>
	/// Below level 3 the energies are left unchanged.
	/// </summary>
	public void ResumeSnow() {		
		if(Options.staticPerformanceLevel==3) {
			snowEmitter.minEnergy=5;
			snowEmitter.maxEnergy=5;
			snowEmitter_back.minEnergy=4;
			snowEmitter_back.maxEnergy=8;
		}
	}
}
