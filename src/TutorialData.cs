/*
 * Holds one tutorial step: its trigger distance, step type and talk text.
 */
using UnityEngine;

internal class TutorialData {

	public float distance;
	
	public int type;
	
	public string text;
	
	public TutorialData(float distance_p, int type_p, string text_p){
		distance = distance_p;
		type = type_p;
		text = text_p;
	}

}
