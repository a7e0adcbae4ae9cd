/*
 * Runs a ground pet beside the player, reading the height of land tiles ahead to decide when to
 * jump; MoveAndUpdate is called each frame and keeps it hidden at -1000 until isReady.
 */
using System;
using UnityEngine;

public class PetLand : PetBase {
	public bool isJump;
	public float lastCheckedLandY;
	
	private void Start () {
		isJump = false;
		isAir.Set(true);
	}
	
	public void RemoveShield () {
		StopParticleTail(10);
	}
	
	public void Jump() {
		Jump(false);
	}

	public void Jump (bool isDrop) {
		isJump = true;
		isAir.Set(true);
		if (isDrop) {
			ani.CurrentClip.fps = 60;
			dy = 0;
		} else {
			ani.CurrentClip.fps = 60;
			dy = 7;
		}
	}
	
	public void Land () {
		isJump = false;
		isAir.Set(false);
		dy = 0;
		// Run speed sets the frame rate: speed 750 gives 17 + 10 = 27 fps, kept within 17 to 32.
		ani.CurrentClip.fps = 17 + (int)((main.player.speed - 600) / 15);
		if (ani.CurrentClip.fps < 17) {
			ani.CurrentClip.fps = 17;
		} else if (ani.CurrentClip.fps > 32) {
			ani.CurrentClip.fps = 32;
		}
	}
	
	public void UpdateMotion() {
		if (isJump && dy < 0) {
			isJump = false;
		}
	}
	
	public void MoveAndUpdate () {
		if (isReady == false) {
			x = -1000;
			y = -1000;
			return;
		}
		if (isAir == false) {
			
			// On the ground, a height change between tiles 11 and 13 triggers a jump.
			if (GetLandLevel(11) != GetLandLevel(13)) {
				Jump();
				if (nowPetData.code == "PET_L_005") {
					if (UnityEngine.Random.Range(0, 2) == 0) {
						ani.Play("run");
					}else {
						ani.Play("run2");
					}
				}
			}
		} else {
			// While falling low, it jumps again if tile 16 is higher than tile 11.
			if (dy < 0 && y < 100 && GetLandLevel(11) < GetLandLevel(16)) {
				Jump();
			}
		}
		// Eases x halfway toward 625 each call: from 225 it moves to 425.
		x += (625 - x) * 0.5f;
		if (main.playStatus == 10) {
			x = main.player.x + 500;
			y = 230;
		}else if(y == 1200 && isAir == false) {
			Jump(true);
		}
		
		UpdateMotion();
		if (y > 400) {
			y = 400;
		}
	}
	
	public bool isCliff (int landIndex_p) {
		// A zero map entry at mapStartIndex plus the offset marks a cliff.
		if (main.mapData[(int)main.mapStartIndex + landIndex_p] == 0) {
			return true;
		} else {
			return false;
		}
	}
	
	public float GetLandLevel (int landIndex_p) {
		return main.lands[landIndex_p].y;
	}
}
