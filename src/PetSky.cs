/*
 * Drives a flying pet each frame while the game is unpaused: it parks the pet off-screen until it
 * is ready, pins x at 360 and bobs y around 530 with a steadily advancing sine phase. SetTargetY
 * sets the direction and speed in dy and queues a one-time animation speed change. After three
 * seconds without a target, MoveAndUpdate picks a new random one.
 */
using UnityEngine;

public class PetSky : PetBase
{
    public float		targetY;

    private bool		_isTargeting;
    private float		_nonTargetTime;
    private bool		_isMotionUpdated;
    private int flyYPosSource;


    public PetSky()
    {}

    private void Start()
    {
        targetY				    	= y;
        _isMotionUpdated			= false;
        _isTargeting				= false;
        _nonTargetTime				= Time.time;
        flyYPosSource = 0;
    }
    public void MoveAndUpdate()
    {
        if ( Time.timeScale > 0 )
        {
            if (isReady == false)
            {
                x = -1000;
                y = -1000;
                return;
            }
            y						+= dy;
            // This flag makes the fps change happen once per SetTargetY call: falling or still
            // plays at 20 fps, rising plays at 30 fps.
            if ( !_isMotionUpdated )
            {
                _isMotionUpdated	= true;
                if ( ani != null && ani.CurrentClip != null )
                {
                    if ( dy < 0 )
                    {
                        ani.CurrentClip.fps = 20f;
                    }
                    else if ( dy > 0 )
                    {
                        ani.CurrentClip.fps = 30f;
                    }
                    else
                    {
                        ani.CurrentClip.fps = 20f;
                    }
                }
            }

            x = 360f;
            flyYPosSource += 4;
            y = 530 + MathDatas.Sin(flyYPosSource) * 50;

            if ( !_isTargeting && _nonTargetTime + 3f < Time.time )
            {
                // The integer overload of Random.Range excludes its maximum, so targets run from
                // 600 to 759.
                SetTargetY( Random.Range( 600, 760 ), 1f );
            }
        }
    }
    
    public void RemoveShield()
    {
        StopParticleTail(10);
    }
    
    public void SetTargetY( float y_p, float speed_p )
    {
	    targetY					= y_p;
	    _isMotionUpdated		= false;

	    if ( targetY < y )
	    {
		    dy					= -speed_p;
		    _isTargeting		= true;
	    }
	    else if ( targetY > y )
	    {
		    dy					= speed_p;
		    _isTargeting		= true;
	    }
	    else
	    {
		    // Only an exact match clears targeting and restarts the three-second idle timer.
		    dy					= 0f;
		    _isTargeting		= false;
		    _nonTargetTime		= Time.time;
	    }
    }
}
