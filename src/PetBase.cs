/*
 * Shared base for pets: holds the current pet data, the tail particle systems addressed by index,
 * and Xint counters of revives and shields that Init zeroes along with isReady.
 */
using UnityEngine;

public class PetBase : FieldObject {
	public PetData nowPetData;
	
	public ParticleSystem[] particleTails;
	
	public Xbool isReady = false;
	public Xint reviveFromLeftFallNum = 0;
	public Xint reviveFromDownFallNum = 0;
	public Xint addShieldNum = 0;
	
	public Xint reviveNum = 0;
	
	public void Init () {
		isReady = false;
		reviveFromLeftFallNum = 0;
		reviveFromDownFallNum = 0;
		addShieldNum = 0;
	}
	
	public void ChangeAnimation (string petId) {
		PlayerInfo Pin = PlayerInfo.GetInstance();
		PetData petData_t = Pin.GetPetData(petId);
		
		// ResourceManager swaps the sprite on ani for the pet data found by id.
		ResourceManager.GetInstance().GetPetSprite(petData_t, ani);
	}
	
	public void PlayParticleTail(int index_p) {
		particleTails[index_p].gameObject.SetActive(true);
		particleTails[index_p].Play();
	}
	
	/// <summary>
	/// Stopping also deactivates the object, so PlayParticleTail reactivates it before playing.
	/// </summary>
	public void StopParticleTail(int index_p) {
		particleTails[index_p].Stop();
		particleTails[index_p].gameObject.SetActive(false);
	}
	
	public void StopAllParticleTails () {
		for(int i = 0; i < particleTails.Length; i++) {
			StopParticleTail(i);
		}
	}
}
