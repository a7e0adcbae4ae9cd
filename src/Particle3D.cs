/*
 * Runs a 3D particle effect that either scrolls with the field or follows another field object,
 * and is removed by the 3D effect field manager once off screen.
 */
using UnityEngine;

public class Particle3D : FieldObject {
	private float _startX;
	private float _startDistance;
	
	private FieldObject _trackingObject;
	private int _trackingDX;
	private int _trackingDY;
	
	public ParticleSystem[] particles;
	
	public void Init(string type_p, float startX_p, float startY_p, float startZ_p, float startDistance_p) {
		_startX = startX_p;
		_startDistance = startDistance_p;
		
		x = startX_p;
		y = startY_p;
		z = startZ_p;
		dx = 0;
		dy = 0;
		_trackingObject = null;
		ResetScale();
		rotation = 0;
		RenderRotation();
		
		// Only crash selects a particle; any other type starts whatever particle is already
		// assigned.
		switch(type_p) {
		case "crash":
			particle = particles[0];
			break;
		}
		EffectManager.GetInstance().StartParticle(particle);
	}
	
	public void MoveAndUpdate (float nowDistance_p) {
		
		_startX += dx * Time.deltaTime;
			
		// The bound is tested before x is recomputed, so removal uses the previous frame's x.
		if (x < -400) {
			main.effect3DFieldManager.RemoveNowSearchingObject();
			return;
		}
		
		if(_trackingObject != null) {
			x = _trackingObject.x + _trackingDX;
			y = _trackingObject.y + _trackingDY;
		}else {
			x = _startX - (nowDistance_p - _startDistance);
		}
	}
	
	public void SetTrackObject(FieldObject fo, int dx, int dy, float downDepth) {
		_trackingObject = fo;
		_trackingDX = dx;
		_trackingDY = dy;
		// A positive downDepth puts the effect that far behind the tracked object in z; otherwise
		// a fixed z of 200 is used.
		if(downDepth > 0) {
			this.z = fo.z + downDepth;
		}else {
			this.z = 200;
		}
	}
}
