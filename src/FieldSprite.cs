/*
 * Holds a sprite's position, scale and colour as plain float fields that other code edits freely,
 * and pushes them to the Transform and the tk2dSprite only when RenderPosition, RenderScale or
 * RenderColor is called. Awake seeds x, y and z from the current local position and sets scale and
 * colour to all ones, so nothing on screen changes until a render call.
 */
using UnityEngine;

public class FieldSprite : MonoBehaviour {
	public tk2dSprite ani;
	
	private Vector3 _position;
	private Vector3 _scale;
	private Color _color;
	private Transform _transform;
	
	public float x;
	public float y;
	public float z;
	
	public float scaleX;
	public float scaleY;
	public float scaleZ;
	
	public float colorR;
	public float colorG;
	public float colorB;
	public float colorA;
	
	/// <summary>
	/// Caches transform once; the Render methods write through this cached reference, so they must
	/// run after Awake.
	/// </summary>
	private void Awake () {
		_transform = transform;
		x = _transform.localPosition.x;
		y = _transform.localPosition.y;
		z = _transform.localPosition.z;
		_position = new Vector3(x, y, z);
		
		scaleX = 1.0f;
		scaleY = 1.0f;
		scaleZ = 1.0f;
		_scale = new Vector3(1.0f, 1.0f, 1.0f);
		
		colorR = 1.0f;
		colorG = 1.0f;
		colorB = 1.0f;
		colorA = 1.0f;
		_color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	}
	
	public void RenderPosition () {
		if (_transform != null) {
			_position.x = x;
			_position.y = y;
			_position.z = z;
			_transform.localPosition = _position;
		}
	}
	
	public void RenderScale () {
		_scale.x = scaleX;
		_scale.y = scaleY;
		_scale.z = scaleZ;
		_transform.localScale = _scale;
	}
	
	public void RenderColor () {
		_color.r = colorR;
		_color.g = colorG;
		_color.b = colorB;
		_color.a = colorA;
		ani.color = _color;
	}
	
	public void ResetScale () {
		scaleX = 1.0f;
		scaleY = 1.0f;
		scaleZ = 1.0f;
		RenderScale();
	}
	
	public void ResetColor () {
		colorR = 1.0f;
		colorG = 1.0f;
		colorB = 1.0f;
		colorA = 1.0f;
		RenderColor();
	}
}
