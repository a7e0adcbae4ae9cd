/*
 * Implements a floating text label pooled by FieldLabelManager. It keeps logical position, scale
 * and color fields and pushes them to the transform and UILabel on Render calls. Each
 * MoveAndUpdate raises it 20 units per second and fades its alpha by 1 per second. It then removes
 * itself through the manager's current search index.
 */
using UnityEngine;

public class FieldLabel : MonoBehaviour{
	public UILabel label;
	public UILabel label2;
	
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
	/// The transform is cached here, so every Render method depends on Awake having run.
	/// </summary>
	void Awake(){
		_transform = transform;
		x = _transform.localPosition.x;
		y = _transform.localPosition.y;
		z = _transform.localPosition.z;
		_position = new Vector3(x, y, z);
		
		scaleX = 1;
		scaleY = 1;
		scaleZ = 1;
		_scale = new Vector3(1, 1, 1);
		
		colorR = 1;
		colorG = 1;
		colorB = 1;
		colorA = 1;
		_color = new Color(1, 1, 1, 1);
	}
	
	public void Init(string text_p, float x_p, float y_p, float distance_p, float depths_p){
		Init(text_p, x_p, y_p, distance_p, depths_p, null);
	}
	
	public void Init(string text_p, float x_p, float y_p, float distance_p, float depths_p, string subText_p){
		label.text = text_p;
		
		x = x_p;
		y = y_p;
		
		z = depths_p;
		RenderPosition();
		
		colorA = 1;
		RenderColor();
		
		// Passing a null subtext hides the second label. Otherwise it is shown with that text.
		if(subText_p == null){
			label2.gameObject.SetActive(false);
		}
		else{
			label2.gameObject.SetActive(true);
			label2.text = subText_p;
		}
	}
	
	public void MoveAndUpdate(float distance_p){
		y += 20 * Time.smoothDeltaTime;
		RenderPosition();
		
		// Starting from alpha 1, removal comes after roughly 0.99 seconds unless y passes 1300
		// first.
		colorA -= 1 * Time.smoothDeltaTime;
		RenderColor();
		
		// Removal assumes the manager's search index currently points at this label.
		if(y > 1300 || colorA <= 0.01){
			
			Main.GetInstance().labelFieldManager.RemoveNowSearchingObject();
			
		}
	}
	
	public void RenderPosition(){
		_position.x = x;
		_position.y = y;
		_position.z = z;
		
		_transform.localPosition = _position;
	}
	
	public void RenderScale(){
		_scale.x = scaleX;
		_scale.y = scaleY;
		_scale.z = scaleZ;
		
		_transform.localScale = _scale;
	}
	
	public void RenderColor(){
		_color.r = colorR;
		_color.g = colorG;
		_color.b = colorB;
		
		// Alpha is applied only at performance level 3. At other levels colorA still falls and
		// still triggers removal, but the label stays opaque.
		if(Options.staticPerformanceLevel == 3){
			_color.a = colorA;
		}
		else{
			_color.a = 1;
		}
		
		// Only the main label is tinted. label2 keeps its own color.
		label.color = _color;
	}

	public void ResetScale(){
		scaleX = 1;
		scaleY = 1;
		scaleZ = 1;
		RenderScale();
	}
	
	public void ResetColor(){
		colorR = 1;
		colorG = 1;
		colorB = 1;
		colorA = 1;
		RenderColor();
	}
}
