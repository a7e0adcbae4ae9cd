/*
 * Hides every mask sprite in uimask once, when the object starts.
 */
using UnityEngine;

public class UIClearCamera : MonoBehaviour {

	public UISprite[] uimask;
	// Use this for initialization
	void Start () {
		for( int i=0;i<uimask.Length;i++ )
		{
			uimask[i].gameObject.SetActive(false);
		}
	}
}
