/*
 * Implements a pooled animated effect. Init resets position, color, scale and rotation, then
 * starts the named clip. MoveAndUpdate must be called from the effect manager's search loop,
 * because it removes itself through RemoveNowSearchingObject. It does so when it drifts past x
 * -400 or its animation stops. Until then it either scrolls with the travelled distance or follows
 * a tracked object at a fixed offset.
 */
using UnityEngine;

public class Effect : FieldObject{
	private float _startX;
	private float _startDistance;
	
	private FieldObject _trackingObject;
	private int _trackingDX;
	private int _trackingDY;



	public void Init(string type_p, float startX_p, float startY_p, float startDistance_p, float depth_p){
		_startX = startX_p;
		_startDistance = startDistance_p;
		
		x = startX_p;
		y = startY_p;
		z = depth_p;
		
		dx = 0;
		dy = 0;
		
		_trackingObject = null;
		
		colorR = 1;
		colorG = 1;
		colorB = 1;
		colorA = 1;
		
		RenderColor();
		
		ResetScale();
		
		rotation = 0;
		RenderRotation();
		
		ani.Play(type_p);
	}
	
	public void MoveAndUpdate(float nowDistance_p){
		// The base x drifts by dx units per second independently of scrolling.
		_startX = _startX + dx * Time.deltaTime;
		
		// This checks the x from the previous update, before the new x is computed below.
		if(x < -400){
			main.effectFieldManager.RemoveNowSearchingObject();
		}
		else{
			if(_trackingObject != null){
				x = _trackingObject.x + _trackingDX;
				y = _trackingObject.y + _trackingDY;
			}
			else{
				// The effect scrolls left by the distance covered since spawn. For example,
				// spawned at 800 with distance 1000, it sits at x 500 when the distance reaches
				// 1300.
				x = _startX - (nowDistance_p - _startDistance);
			}
		
			// remove effect
			if(ani.Playing == false){
				main.effectFieldManager.RemoveNowSearchingObject();
			}
		}
		
	}


	/// <summary>
	/// The dx and dy parameters hide the inherited velocity fields. They set only the tracking
	/// offset.
	/// </summary>
	public void SetTrackObject(FieldObject fo, int dx, int dy, float downDepth){
		_trackingObject = fo;
		_trackingDX = dx;
		_trackingDY = dy;
		
		// A positive downDepth places the effect relative to the tracked object's depth. Otherwise
		// it uses a fixed depth of 200.
		if(downDepth > 0){
			z = fo.z + downDepth;
		}
		else{
			z = 200;
		}
	}
}
