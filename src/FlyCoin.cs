/*
 * Scales a winged coin uniformly in x and y; scaleVec.z keeps its default of zero since only x and
 * y are set.
 */
using UnityEngine;

public class FlyCoin : MonoBehaviour {
	public Animation[] wingAnimations;
	
	private float _defaultScale;
	
	private Transform _transform;
	private Vector3 scaleVec;
	
	void Awake () {
		_transform = gameObject.transform;
	}
	
	public void Scale(float scale_p) {
		scaleVec.x = scale_p;
		scaleVec.y = scale_p;
		_transform.localScale = scaleVec;
	}
}
