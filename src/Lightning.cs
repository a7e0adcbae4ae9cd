/*
 * Positions a lightning bolt with two clouds from spawn data and scrolls it with the run distance.
 */
using UnityEngine;

public class Lightning : FieldObject {
	private float _startX;
	private float _startDistance;
	private float _ds;

	public bool isChecked;
	public tk2dAnimatedSprite lightning;
	public tk2dAnimatedSprite cloud0;
	public tk2dAnimatedSprite cloud1;
	
	public float sizeScale;
	public float rotate;
	
	void Start () {
	}
	
	public void Init (float startX_p, float startDistance_p, float[] datas_p) {
		_startX = startX_p;
		// datas_p[1] picks a row, 120 units apart from 90: a value of 2 gives y 330; datas_p[2] is
		// the rotation and datas_p[3] the bolt's x stretch.
		y = 90f + (float)datas_p[1] * 120;
		rotate = (float)datas_p[2];
		sizeScale = (float)datas_p[3];
		
		_startDistance = startDistance_p;
		isChecked = false;
		_ds = -0.02f;
	}
	
	public void MoveAndUpdate (float nowDistance_p) {
		x = _startX - (nowDistance_p - _startDistance);
		this.transform.localRotation = new Quaternion(0,0,0,0);
		this.cloud0.transform.localRotation = new Quaternion(0,0,0,0);
		this.cloud1.transform.localRotation = new Quaternion(0,0,0,0);

		lightning.transform.localScale = new Vector3(sizeScale,1f,1f);
		
		// The clouds are counter-rotated by the same angle and set 100 units per unit of sizeScale
		// to each side, so a scale of 1.5 puts them at -150 and 150.
		this.transform.Rotate(new Vector3(0, 0, rotate));
		this.cloud0.transform.Rotate(new Vector3(0, 0, -rotate));
		this.cloud1.transform.Rotate(new Vector3(0, 0, -rotate));
		
		this.cloud0.transform.localPosition = new Vector3(-100f * sizeScale, 0, 0);
		this.cloud1.transform.localPosition = new Vector3(100f * sizeScale, 0, 0);
	}
}
