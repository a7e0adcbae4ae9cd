/*
 * Serves as the base for field entities. It holds a logical position, scale, rotation, color and
 * velocity, and the Render methods copy them to the transform and sprite. Awake converts the child
 * BoxColliders into per-index hitbox offset arrays and then destroys the collider objects. Hit
 * tests therefore compare boxes built from the body_* properties, not physics. Those properties
 * scale the offsets by the current scale, use the selected body index, and can forward to a
 * delegate object instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class FieldObject : MonoBehaviour{
	private Main _main;
	private Vector3 _position;
	/// <summary>
	/// This holds the rendered position from the previous RenderPosition call, which
	/// HitTestUseLastPosX uses.
	/// </summary>
	private Vector3 _positionLast;
	private Vector3 _scale;
	private Color _color;
	private Quaternion _rotation;
	
	private Transform _transform;
	
	public float x;
	public float y;
	public float z;
	
	public float keepFramePosX;
	public float keepFramePosY;
	
	public Xfloat scaleX;
	public Xfloat scaleY;
	public float scaleZ;
	
	public float rotation;
	
	public float colorR;
	public float colorG;
	public float colorB;
	public float colorA;
	
	public string type;
	
	public float lastX;
	public float lastY;
	public float lastZ;
	
	public float marginX;
	public float marginY;
	public float marginZ;
	
	public bool isImAfterImage;
	private int _afterImageCount;
	
	public float dx;
	public float dy;
	public Xbool2 isAir = new Xbool2(false);
	public bool isParticleAutoStop = true;
	
	public tk2dAnimatedSprite ani;
	public BoxCollider body;
	public List<BoxCollider> bodies;
	public ParticleSystem particle;
	public ParticleSystem particle2;
	
	private int _bodyIndex;
	private int _bodyTotalNum;
	private float[] _body_left;
	private float[] _body_right;
	private float[] _body_top;
	private float[] _body_bottom;
	private float[] _body_centerX;
	private float[] _body_centerY;
	private FieldObject _bodyDelegateObject;
	
	void Awake(){
		
		isImAfterImage = false;
		
		_bodyIndex = 0;
		isAir.Set(false);
		
		_transform = transform;
		
		// bodies must be non-null here. Its first collider becomes body.
		if(bodies.Count > 0){
			body = bodies[0];
		}
		
		x = _transform.localPosition.x;
		y = _transform.localPosition.y;
		z = _transform.localPosition.z;
		_position = new Vector3(x, y, z);
		_positionLast = new Vector3(x, y, z);
		
		scaleX = 1;
		scaleY = 1;
		scaleZ = 1;
		_scale = new Vector3(1, 1, 1);
		
		colorR = 1;
		colorG = 1;
		colorB = 1;
		colorA = 1;
		_color = new Color(1, 1, 1, 1);
		
		rotation = 0;
		_rotation = new Quaternion(0, 0, 0, 1);
		
		dx = 0;
		dy = 0;
		
		if(body != null){
			_body_left = new float[bodies.Count];
			_body_right = new float[bodies.Count];
			_body_top = new float[bodies.Count];
			_body_bottom = new float[bodies.Count];
			_body_centerX = new float[bodies.Count];
			_body_centerY = new float[bodies.Count];
			
			for(int i=0; i<bodies.Count; i++){
				// Top is center.y + extents.y and bottom is center.y - extents.y. For example,
				// center (0,10) with extents (5,20) gives left -5, right 5, top 30 and bottom -10.
				SetBody(bodies[i].center.x - bodies[i].extents.x, bodies[i].center.x + bodies[i].extents.x,
					bodies[i].center.y + bodies[i].extents.y, bodies[i].center.y - bodies[i].extents.y,
					bodies[i].center.x, bodies[i].center.y,
					i);
				
				body.enabled = false;
				bodies[i].enabled = false;
				
				// The loop ends with _bodyTotalNum equal to bodies.Count.
				_bodyTotalNum = i + 1;
			}
		}
		else{
			_body_left = new float[1];
			_body_right = new float[1];
			_body_top = new float[1];
			_body_bottom = new float[1];
			
			_body_centerX = new float[1];
			_body_centerY = new float[1];
			
			// With no collider, a default box 20 wide and 40 tall is centered on the origin.
			SetBody(-10, 10, 20, -20, 0, 0, 0);
			_bodyTotalNum = 1;
			
			_bodyIndex = 0;
		}
		
		InitKeepFramePos();
		
		if(particle != null && isParticleAutoStop){
			// Any exception from stopping the particle system is ignored.
			try{
				particle.Stop();
			}catch{
				
			}
		}
		
		RemoveColiderBodies();
	}

	/// <summary>
	/// This destroys the GameObject holding each collider and nulls the references, so a repeat
	/// call does nothing more.
	/// </summary>
	public void RemoveColiderBodies(){
		if(body != null){
			DestroyObject(body.gameObject);
			body = null;
		}
		
		if(bodies != null){
			for(int i=0; i<bodies.Count; i++){
				if(bodies[i] != null){
					DestroyObject(bodies[i].gameObject);
					bodies[i] = null;
				}
			}
		}
	}

	public void SetSprite(tk2dAnimatedSprite sprite_p){
		ani = sprite_p;
	}
	
	public void SetPos(float x_p, float y_p){
		x = x_p;
		y = y_p;
	}
	
	public void Move(float dx_p, float dy_p){
		x = x + dx_p;
		y = y + dy_p;
	}
	
	/// <summary>
	/// This is a per-frame step that ignores delta time and applies only while isAir is true.
	/// </summary>
	public void MoveGravityDrop(float g_p){
		if(isAir == true){
			dy = dy + g_p;
			Move(0, dy);
		}
	}
	
	private float MoveGravityDropWithDeltaTime_timeD;
	private float _lastDeltaTime;
	
	public void MoveGravityDropWithDeltaTime(float g_p){
		if(isAir == true){
			MoveGravityDropWithDeltaTime_timeD = 60;
			// The frame factor is 64 at a delta of 1/60 s and 60 at 1/30 s. Gravity and movement
			// are both multiplied by delta times this factor.
			MoveGravityDropWithDeltaTime_timeD += 4 - (Time.deltaTime - 0.0166666f)/0.0166666f*4;
			
			_lastDeltaTime = Time.deltaTime;
			
			dy = dy + g_p*_lastDeltaTime * MoveGravityDropWithDeltaTime_timeD;
			Move(0, dy*_lastDeltaTime * MoveGravityDropWithDeltaTime_timeD);
		}
	}

	/// <summary>
	/// This passes only when Player.AttackDistance is positive. It then widens fo's right edge by
	/// the character's attack distance, so targets that far ahead count as hit.
	/// </summary>
	public bool AttackHitTest(FieldObject fo){
		if( 
			Player.AttackDistance > 0 &&
			body_top > fo.body_bottom &&
			body_bottom < fo.body_top &&
			body_left < fo.body_right  + PlayerInfo.GetInstance().AttackDistance(main.player.nowCharType, PlayerInfo.GetInstance().GetCharacterLevel()) &&
			body_right > fo.body_left
		){
			return true;
		}
		else{
			return false;
		}
	}

	/// <summary>
	/// The inequalities are strict, so boxes that only touch edges do not hit.
	/// </summary>
	public bool HitTest(FieldObject fo){
		if(
			body_top > fo.body_bottom &&
			body_bottom < fo.body_top &&
			body_left < fo.body_right &&
			body_right > fo.body_left
		){
			return true;
		}
		else{
			return false;
		}
	}
	
	/// <summary>
	/// The horizontal span is stretched over the movement between the last two RenderPosition
	/// calls. For example, moving from 100 to 80 gives dx_tmp 20, which extends the right edge by
	/// 20.
	/// </summary>
	public bool HitTestUseLastPosX(FieldObject fo){
		float left_tmp;
		float right_tmp;
		float dx_tmp = _positionLast.x - _position.x;
		
		if(dx_tmp > 0){
			left_tmp = body_left;
			right_tmp = body_right + dx_tmp;
		}
		else{
			left_tmp = body_left + dx_tmp;
			right_tmp = body_right;
		}
		
		if(
			body_top > fo.body_bottom &&
			body_bottom < fo.body_top &&
			left_tmp < fo.body_right &&
			right_tmp > fo.body_left
		){
			return true;
		}
		else{
			return false;
		}
	}
	
	/// <summary>
	/// The previous rendered position must be saved before overwriting it. Calling this twice
	/// without moving makes both positions equal.
	/// </summary>
	public void RenderPosition(){
		_positionLast.x = _position.x;
		_positionLast.y = _position.y;
		_positionLast.z = _position.z;
		
		_position.x = x + marginX;
		_position.y = y + marginY;
		_position.z = z + marginZ;
		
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
		
		if(Options.staticPerformanceLevel == 3){
			_color.a = colorA;
		}
		else{
			_color.a = 1;
		}
		
		if(ani != null){
			ani.color = _color;
		}
	}
	
	/// <summary>
	/// The rotation starts from identity each time, so the rotation field is an absolute angle in
	/// degrees around z, not an increment.
	/// </summary>
	public void RenderRotation(){
		_transform.localRotation = _rotation;
		_transform.Rotate(Vector3.forward, rotation);
	}
	
	/// <summary>
	/// The arrays are copied, so later SetBody calls on either object leave the other unchanged.
	/// The body index is not copied.
	/// </summary>
	public void MoveAllBodies(FieldObject fromObject_p){
		float[] arr_tmp = fromObject_p.GetBodyArray_top();
		
		_body_top = new float[arr_tmp.Length];
		for(int i=0; i<arr_tmp.Length; i++){
			_body_top[i] = arr_tmp[i];
		}
		
		arr_tmp = fromObject_p.GetBodyArray_bottom();
		
		_body_bottom = new float[arr_tmp.Length];
		for(int i=0; i<arr_tmp.Length; i++){
			_body_bottom[i] = arr_tmp[i];
		}
		
		arr_tmp = fromObject_p.GetBodyArray_left();
		
		_body_left = new float[arr_tmp.Length];
		for(int i=0; i<arr_tmp.Length; i++){
			_body_left[i] = arr_tmp[i];
		}
		
		arr_tmp = fromObject_p.GetBodyArray_right();
		
		_body_right = new float[arr_tmp.Length];
		for(int i=0; i<arr_tmp.Length; i++){
			_body_right[i] = arr_tmp[i];
		}

		arr_tmp = fromObject_p.GetBodyArray_centerX();
		
		_body_centerX = new float[arr_tmp.Length];
		for(int i=0; i<arr_tmp.Length; i++){
			_body_centerX[i] = arr_tmp[i];
		}
		
		arr_tmp = fromObject_p.GetBodyArray_centerY();
		
		_body_centerY = new float[arr_tmp.Length];
		for(int i=0; i<arr_tmp.Length; i++){
			_body_centerY[i] = arr_tmp[i];
		}
		
		_bodyTotalNum = fromObject_p.GetBodyTotalNum();
	}
	
	public float[] GetBodyArray_top(){
		return _body_top;
	}
	
	public float[] GetBodyArray_bottom(){
		return _body_bottom;
	}
	
	public float[] GetBodyArray_left(){
		return _body_left;
	}
	
	public float[] GetBodyArray_right(){
		return _body_right;
	}
	
	public float[] GetBodyArray_centerX(){
		return _body_centerX;
	}
	
	public float[] GetBodyArray_centerY(){
		return _body_centerY;
	}
	
	public int GetBodyTotalNum(){
		return _bodyTotalNum;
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

	public void RemoveFromScreen(){
		x = -1000;
		y = -1000;
		RenderPosition();
	}
	
	/// <summary>
	/// The margins are not included. For example, x 100 with an offset of -10 and scaleX 2 gives
	/// 80.
	/// </summary>
	public float body_left{
		get{
			if(_bodyDelegateObject == null){
				return x + _body_left[_bodyIndex] * scaleX;
			}
			else{
				return _bodyDelegateObject.body_left;
			}
		}
	}
	
	public float body_right{
		get{
			if(_bodyDelegateObject == null){
				return x + _body_right[_bodyIndex] * scaleX;
			}
			else{
				return _bodyDelegateObject.body_right;
			}
		}
	}
	
	public float body_top{
		get{
			if(_bodyDelegateObject == null){
				return y + _body_top[_bodyIndex] * scaleY;
			}
			else{
				return _bodyDelegateObject.body_top;
			}
		}
	}
	
	public float body_bottom{
		get{
			if(_bodyDelegateObject == null){
				return y + _body_bottom[_bodyIndex] * scaleY;
			}
			else{
				return _bodyDelegateObject.body_bottom;
			}
		}
	}
	
	public float body_center_x{
		get{
			if(_bodyDelegateObject == null){
				return x + _body_centerX[_bodyIndex] * scaleX;
			}
			else{
				return _bodyDelegateObject.body_center_x;
			}
		}
	}
	
	public float body_center_y{
		get{
			if(_bodyDelegateObject == null){
				return y + _body_centerY[_bodyIndex] * scaleY;
			}
			else{
				return _bodyDelegateObject.body_center_y;
			}
		}
	}
	
	/// <summary>
	/// index_p must be below the array lengths set in Awake or MoveAllBodies.
	/// </summary>
	public void SetBody(float left_p, float right_p, float top_p, float bottom_p, float center_x_p, float center_y_p, int index_p){
		_body_left[index_p] = left_p;
		_body_right[index_p] = right_p;
		_body_top[index_p] = top_p;
		_body_bottom[index_p] = bottom_p;
		
		_body_centerX[index_p] = center_x_p;
		_body_centerY[index_p] = center_y_p;
	}
	
	public void SetBodyDelegateObject(FieldObject delegater_p){
		_bodyDelegateObject = delegater_p;
	}
	
	public void RemoveBodyDelegateObject(){
		_bodyDelegateObject = null;
	}

	/// <summary>
	/// Visibility is toggled through alpha alone. RenderColor applies that alpha only at
	/// performance level 3.
	/// </summary>
	public void SetVisible(bool v){
		if(v){
			colorA = 1;
			RenderColor();
		}
		else{
			colorA = 0;
			RenderColor();
		}
	}
	
	public void InitKeepFramePos(){
		keepFramePosX = 0;
		keepFramePosY = 0;
	}
	
	/// <summary>
	/// Each call adds the current velocity once, until InitKeepFramePos clears the totals.
	/// </summary>
	public void KeepFramePos(){
		keepFramePosX = keepFramePosX + dx;
		keepFramePosY = keepFramePosY + dy;
	}

	/// <summary>
	/// An out-of-range index is silently ignored. With a delegate, the call is forwarded instead.
	/// </summary>
	public void SetBodyIndex(int index_p){
		if(_bodyDelegateObject == null){
			if(0 <= index_p && index_p < _bodyTotalNum){
				_bodyIndex = index_p;
			}
		}
		else{
			_bodyDelegateObject.SetBodyIndex(index_p);
		}
	}
	
	/// <summary>
	/// previousFrame is clamped into 0 to frames.Length-1 of the current clip.
	/// </summary>
	public int GetFrame(){
		if( ani == null ) return 0;
		
		if( ani.previousFrame < 0 ) return 0;
		if( ani.previousFrame >= ani.CurrentClip.frames.Length ) return ani.CurrentClip.frames.Length - 1;
		return ani.previousFrame;
	}
	
	/// <summary>
	/// Main is looked up once and cached on first access.
	/// </summary>
	public Main main{
		get{
			if(_main == null){
				_main = Main.GetInstance();
			}
			
			return _main;
		}
	}
}
