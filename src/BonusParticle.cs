/*
 * Flies a trail-rendered object from a start point along a random heading, then steers it toward a
 * fixed target point and finally parks it off screen. StartEffect resets all flight state and arms
 * an optional delay. UpdateEffect has to be called repeatedly by the owner, since the class has no
 * Update of its own, and each call moves the object one frame. The trail stays hidden (time 0)
 * until the first moving frame, and RemoveFromScreen runs 0.3 s after the flight stops.
 */
using UnityEngine;

public class BonusParticle : MonoBehaviour {

	public TrailRenderer trailRenderer;
	public bool isBonusEffect;
	
	private bool _isDelay = false;
	
	private float _bonusAngle = 0;
	private float _deltaAngle = 0; 
	private Vector3 _bonusEffectVector = new Vector3();
	private Vector3 _bonusEffectTargetVector = new Vector3();
	private float _bonusSpeed = 0;
	
	private bool _isBonusEffectModeReturn = false;
	
	private int _limitTurnLine = 0;
	/// <summary>
    /// 启动动画
	/// </summary>
	public void StartEffect(float startX_p, float startY_p, float delayTime_p)
	{
        //关闭粒子的表演
		trailRenderer.time = 0;
		_bonusEffectVector.x = startX_p;
		_bonusEffectVector.y = startY_p;
		_bonusEffectVector.z = this.gameObject.transform.localPosition.z;
		
		
		this.gameObject.transform.localPosition = _bonusEffectVector;
		_bonusEffectTargetVector.x = 150;
		_bonusEffectTargetVector.y = 670;
		_bonusEffectTargetVector.z = _bonusEffectVector.z;
		
		isBonusEffect = true;
		// Integer Random.Range excludes its upper bound, so the speed starts at 900 to 1000 units
		// per second and the heading at 0 to 29 degrees.
		_bonusSpeed = Random.Range(900, 1001);
		
		_bonusAngle = Random.Range(0, 30);
		
        //判断奖励回去的类型
		_isBonusEffectModeReturn = false;
		// Once x passes this random threshold of 300 to 399, the object switches to homing and
		// never switches back.
		_limitTurnLine = Random.Range(300, 400);
		
		_isDelay = true;
		if(delayTime_p <= 0)
		{
			EndDelay();
		}
		else
		{
			Invoke("EndDelay", delayTime_p);
		}
	}

	/// <summary>
    /// 取消延迟 
	/// </summary>
	private void EndDelay()
	{
		_isDelay = false;
	}

	/// <summary>
    /// 改变运动轨迹
	/// </summary>
	public void UpdateEffect()
	{
        //没有在延迟且动画启动
		if(isBonusEffect && !_isDelay)
		{
			// The trail is switched on only on the first frame that moves, so nothing is drawn
			// while the delay runs.
			if(trailRenderer.time == 0.0f)
			{
				trailRenderer.time = 0.2f;
			}
			
			if(_bonusEffectVector.x > _limitTurnLine)
			{
				_isBonusEffectModeReturn = true;
			}
			
			if(_isBonusEffectModeReturn)
			{
				//计算坐标的绝对角度
			    float angle = Mathf.Atan2(_bonusEffectTargetVector.y - _bonusEffectVector.y,_bonusEffectTargetVector.x - _bonusEffectVector.x) * 57.29578F;
				
				float deltaVal = angle - _bonusAngle;
				
				
				// Shifts the target angle by 360 so the turn takes the short way. With a heading
				// of 170 and a target of -170, delta is -340, the target becomes 190, and the
				// heading moves 6 degrees up instead of 102 down.
				if(Mathf.Abs(deltaVal) >= 180)
				{
					if(deltaVal < 0)
					{
						angle = angle + 360;
					}
					else if(deltaVal > 0)
					{
						angle = angle - 360;
					}
				}
				
				
				// Closes 30% of the remaining angle on each call, so the turn rate is per frame
				// rather than per second.
				_bonusAngle += (angle - _bonusAngle) * 0.3f;
			}
			
			int bonusAngle = (int)_bonusAngle;
			float addX = MathDatas.Cos(bonusAngle) * _bonusSpeed;
			float addY = MathDatas.Sin(bonusAngle) * _bonusSpeed;
			_bonusEffectVector.x += addX * Time.deltaTime;
			_bonusEffectVector.y += addY * Time.deltaTime;
			
			this.gameObject.transform.localPosition = _bonusEffectVector;
			
			// Speed grows by 100 on each call, not scaled by deltaTime.
			_bonusSpeed += 100;
			
			//显示quanquan离目标轨迹很近的时候，消失掉
			if(_isBonusEffectModeReturn && Vector3.Distance(_bonusEffectTargetVector, _bonusEffectVector) < _bonusSpeed * Time.deltaTime)
			{
				// Arrival means the remaining distance is under one frame's travel, so a step that
				// would pass the target ends the flight at the target instead.
				this.gameObject.transform.localPosition = _bonusEffectTargetVector;
				
				Invoke("RemoveFromScreen", 0.3f);
				
				isBonusEffect = false;
			}
			else if(_bonusEffectVector.x < -150 || _bonusEffectVector.x > 1127
			   || _bonusEffectVector.y < -100 || _bonusEffectVector.y > 760)
			{
				// Leaving this box also ends the flight and snaps the object to the target, so a
				// flight that never starts homing still finishes.
				this.gameObject.transform.localPosition = _bonusEffectTargetVector;
				
				Invoke("RemoveFromScreen", 0.3f);
				
				isBonusEffect = false;
			}
		}
	}

	/// <summary>
    /// 消失
	/// </summary>
	private void RemoveFromScreen()
	{
		trailRenderer.time = 0;
		_bonusEffectVector.x = -1000;
		_bonusEffectVector.y = -1000;
		this.gameObject.transform.localPosition = _bonusEffectVector;
	}
	
}
