/*
 * Drives a hovering enemy and its warning bubbles. After Init parks everything and StartHovering
 * sets isStart, Update runs three steps each frame. SetPosition bobs the enemy and slides it left
 * as main.distance grows. CheckMap scans newly reached hurdle map entries, shows a talk object in
 * the matching row for each 401 entry and plays the alarm. CheckRemoveTalk hides each talk once
 * its timer runs out.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class Devil : FieldObject{
	public bool isStart;
	public GameObject train;
	/// <summary>
	/// Parallel to talkRemoveTime by index. A removal time of 0 means that slot has no pending
	/// hide.
	/// </summary>
	public FieldObject[] talks = new FieldObject[10];
	public float[] talkRemoveTime = new float[10];
	/// <summary>
	/// Incremented before use, so from 0 the first warning uses slot 1. It wraps to 0 after the
	/// last slot.
	/// </summary>
	public int talkIndex;

	private float _rx;
	private float _ry;
	
	private float _trx;
	private float _try;
	
	private string _status;

	private int[] _removeStacks;




	public void Init(){
		nextStartIndex = 0;
		isStart = false;
		
		x = -1000;
		y = -1000;
		RenderPosition();
		
		_removeStacks = new int[5];

		// Every talks entry must be assigned. Each one is parked at x 13000 with its row height
		// set, e.g. i=2 gives y 310.
		for(int i=0; i<talks.Length; i++){
			talks[i].x = 13000;
			talks[i].y = 70 + i*120;
			talks[i].RenderPosition();
		}
	}

	void Update(){
		// Frames are skipped only while time is stopped and playStatus is 20.
		if(Time.timeScale == 0 && main.playStatus == 20){
			return;
		}
		
		if(isStart && main.player != null){
			SetPosition();
			CheckMap();
			CheckRemoveTalk();
		}
	}

	private int CheckRemoveTalk_i;
	private void CheckRemoveTalk(){
		for(CheckRemoveTalk_i=0; CheckRemoveTalk_i<talkRemoveTime.Length; CheckRemoveTalk_i++){
			// A slot is hidden only when its timer is set and has passed. Resetting it to 0 stops
			// it from firing again.
			if(talkRemoveTime[CheckRemoveTalk_i] > 0 && Time.time > talkRemoveTime[CheckRemoveTalk_i]){
				talkRemoveTime[CheckRemoveTalk_i] = 0;
				talks[CheckRemoveTalk_i].x = 13000;
				talks[CheckRemoveTalk_i].RenderPosition();
			}
		}
	}
	
	private float _distance;

	private void SetPosition(){
		y = 500 +  MathDatas.Sin( (int)(Time.time * 120) ) * 70;
		
		// Past 800000 the x position falls by 950 per 200000 of distance, with no clamp. For
		// example, a distance of 900000 gives 1500 - 0.5*950 = 1025.
		_distance = (float)main.distance - 800000f;
		if(_distance > 0){
			x = 1500 - (_distance / 200000f) * 950f;
		}
		else{
			x = 1500;
		}
		
		RenderPosition();
	}
	
	public void StartHovering(){
		isStart = true;
		_status = "hovering";
	}
	
	public void GrapTrain(){
		train.SetActive(true);
	}

	private IEnumerator PlaySoundAlarm(){
		yield return new WaitForSeconds(0.5f);
		SoundManager.GetInstance().alarm.PlaySound(true);
	}

	/// <summary>
	/// The status changes only from "hovering" to "ready". Any other status is left as it is.
	/// </summary>
	public void Ready(string type_p){
		if(_status == "hovering"){
			_status = "ready";
		}
		else{
		
		}
	}
	
	/// <summary>
	/// This index persists across frames, so each map entry is examined once. The scan resumes
	/// where it last stopped.
	/// </summary>
	private int nextStartIndex;
	private int checkmapI;
	private float[] hurdleVal;
	
	private void CheckMap(){
		// The scan needs a non-negative start and more than mapStartIndex+35 entries, so the loop
		// below stays inside the list.
		if(main.mapHurdleData == null || 
		   main.mapHurdleData.Count < 35 ||
		   main.mapHurdleData.Count <= main.mapStartIndex + 35 ||
		   main.mapStartIndex < 0
		   ){
			return;
		}
		
		// Nothing advances while the player dashes. Entries passed during the dash are all scanned
		// on the first frame after it ends.
		if(main.player.isDash == false && main.mapHurdleData.Count > 10){
			for(nextStartIndex=nextStartIndex; nextStartIndex<(main.mapStartIndex + 35); nextStartIndex++){
				hurdleVal = (float[])main.mapHurdleData[nextStartIndex];
				if(hurdleVal != null && hurdleVal[0] > 0){
					if(hurdleVal[0] < 100){
					}
					else if(hurdleVal[0] < 300){
					
					}
					else if(hurdleVal[0] < 400){
					}
					else if(hurdleVal[0] < 500){
						// Only value 401 triggers anything. Entry [1] picks the row, e.g. row 2
						// gives y = 90 + 240 = 330.
						if(hurdleVal[0] == 401){
							if(hurdleVal[1] > -1){
								// A warning appears only when playStatus is 20 and hurdle lock-on
								// is off.
								if( main.playStatus == 20 &&
									main.itemStatusManager.isHurdleLockOn == false
								){
									talkIndex++;
								
									if(talkIndex >= talks.Length){
										talkIndex = 0;
									}
									
									talks[talkIndex].x = 1050;
									talks[talkIndex].y = 90 + hurdleVal[1]*120;
									talks[talkIndex].RenderPosition();
									
									// CheckRemoveTalk hides this bubble 0.8 seconds later.
									talkRemoveTime[talkIndex] = Time.time + 0.8f;
								
									SoundManager.GetInstance().alarm.PlaySound(true);
								}
							}
						}
					}
				}
			}
		}
	}
	
}
