/*
 * Places the Main object each update at a base center plus offsets, and sets camera forced
 * resolutions for a 1136x640 or a 960x640 layout. It also runs three timed effects: an alternating
 * screen shake, two mask bars that ease in or out, and a one-second freeze of Time.timeScale.
 * UpdateCamera advances all three effects first and then applies the position, so an external
 * per-frame caller has to invoke it. Awake publishes the instance used by GetInstance.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	
	/// <summary>
	/// centerX is the base x for Main's local position: -595 in the 16x9 layout and -480 in 4x3.
	/// </summary>
	public float centerX;
	public float centerY;
	
	/// <summary>
	/// Shake offsets added to the center; EndEarthquake resets them to 0.
	/// </summary>
	public float centerDX;
	public float centerDY;
	
	private static CameraManager instance;
	
	public GameObject gameBackground = null;
	public GameObject rightUIPanel = null;
	
	public c_tk2dGameCamera cameraForTitle;
	public c_tk2dGameCamera cameraForMenu;
	public c_tk2dGameCamera cameraForGameUI;
	public c_tk2dGameCamera cameraForGame;
	public c_tk2dGameCamera cameraForPopup;
	public c_tk2dGameCamera cameraForLoading;
	
	public float cameraScale;
	public c_tk2dGameCamera gameCamera;
	
	private Vector3 _mainScreenPosVector;

	/// <summary>
	/// Returns null until Awake has run; if several exist, the last one to wake is returned.
	/// </summary>
	public static CameraManager GetInstance()
	{
		return instance;
	}

	void Awake () {
		instance = this;
		
		centerX = -595f;
		centerY = -320f;
		centerDX = 0f;
		centerDY = 0f;
		
		_mainScreenPosVector = new Vector3();
	}
	
	void Start () {

	}

    /// <summary>
    /// Does nothing while cameraForMenu is unassigned.
    /// </summary>
    public void SetResolutionAuto()
    {
        if (this.cameraForMenu != null)
        {
            if (Options.GetInstance().GetResolutoin4x3())
            {
                this.SetResolution4x3();
            }
            else
            {
                this.SetResolution16x9();
            }
        }
    }

    public void SetResolution16x9()
    {
        Debug.Log("CHANGE RESOLUTION : 16X9");
        
        this.centerX = -595f;
        this.cameraForGame.forceResolution = new Vector2(1136f, 640f);
        this.cameraForGameUI.forceResolution = new Vector2(1136f, 640f);
        
        // Both layouts use the same loading scale. For example, a screen 1920 pixels wide gives
        // 1920 / 1280 × 1.2 = 1.8.
        float scaleFactor = 1f;
        float screenWidth = Screen.width;
        scaleFactor = screenWidth / 1280f * 1.2f;
        this.cameraForLoading.gameObject.transform.localScale = new Vector3(scaleFactor, scaleFactor, 1f);
        
        Debug.Log("########## WIDTH : " + Screen.width.ToString() + ", SCALE : " + scaleFactor.ToString());
        
        this.cameraForPopup.forceResolution = new Vector2(1136f, 640f);

        // Moves the play UI to match the new width.
        PlayUIPositionManager.GetInstance().SetPosition16x9();
    }
    
    public void SetResolution4x3()
    {
        Debug.Log("CHANGE RESOLUTION : 4X3");
        
        this.centerX = -480f;
        this.cameraForGame.forceResolution = new Vector2(960f, 640f);
        this.cameraForGameUI.forceResolution = new Vector2(960f, 640f);
        
        float scaleFactor = 1f;
        float screenWidth = Screen.width;
        scaleFactor = screenWidth / 1280f * 1.2f;
        this.cameraForLoading.gameObject.transform.localScale = new Vector3(scaleFactor, scaleFactor, 1f);
        
        Debug.Log("########## WIDTH : " + Screen.width.ToString() + ", SCALE : " + scaleFactor.ToString());
        
        this.cameraForPopup.forceResolution = new Vector2(960f, 640f);
        
        PlayUIPositionManager.GetInstance().SetPosition4x3();
    }
    
    /// <summary>
    /// The effects run before UpdateCameraPos so that the position uses this update's offsets.
    /// </summary>
    public void UpdateCamera()
    {
        this.UpdateEarthquake();
        this.UpdateWideEffect();
        this.UpdateTimeDelay();
        
        this.UpdateCameraPos();
    }
    
    private void UpdateCameraPos()
    {
        _mainScreenPosVector.x = centerX + centerDX;
        _mainScreenPosVector.y = centerY + centerDY;
        // Keeps this object's own z, so only x and y change.
        _mainScreenPosVector.z = gameObject.transform.localPosition.z;

        Main.GetInstance().gameObject.transform.localPosition = _mainScreenPosVector;

        Main.GetInstance().UpdateBackground();
    }
    
    private float _timeStartEarthquake;
    private float _timeEndEarthquake;
    private float _timeNowEarthquake;
    private bool _isEarthquake;
    private float _valueEarthquake;
    private string _dir;
    /// <summary>
    /// Interval between shake steps. UpdateWideEffect uses the same interval for its mask steps.
    /// </summary>
    private const float TIME_DELAY_EARTHQUAKE = 0.05f;
    
    public const string EARTHQUAKE_DIR_VERTICAL = "V";
    public const string EARTHQUAKE_DIR_HORIZONTAL = "H";
    
    public void StartEarthquake()
    {
        // The default is a 0.5-second vertical shake of 5 units.
        this.StartEarthquake(0.5f, 5f, EARTHQUAKE_DIR_VERTICAL);
    }
    
    public void StartEarthquake(float sec, float val, string dir)
    {
        // Below performance level 3 the call is ignored and no state is set.
        if (Options.staticPerformanceLevel == 3)
        {
            _dir = dir;
            
            _isEarthquake = true;
            _timeStartEarthquake = Time.time;
            _timeEndEarthquake = _timeStartEarthquake + sec;
            _valueEarthquake = val;
        }
    }
    
    public void UpdateEarthquake()
    {
        if (Options.staticPerformanceLevel == 3)
        {
            if (_isEarthquake)
            {
                // Time.time does not advance while timeScale is 0, so during a freeze the clock is
                // moved forward by fixedDeltaTime on each call.
                if (Time.timeScale > 0)
                {
                    _timeNowEarthquake = Time.time;
                }
                else
                {
                    _timeNowEarthquake += Time.fixedDeltaTime;
                }
                
                // Every 0.05 seconds the offset is set and its sign flipped. For example, a value
                // of 5 gives +5, then -5, then +5.
                if (_timeStartEarthquake + TIME_DELAY_EARTHQUAKE < _timeNowEarthquake)
                {
                    _timeStartEarthquake = _timeNowEarthquake;
                    
                    if (_dir == EARTHQUAKE_DIR_VERTICAL)
                    {
                        this.centerDY = _valueEarthquake;
                    }
                    else
                    {
                        this.centerDX = _valueEarthquake;
                    }
                    _valueEarthquake *= -1f;
                }
                
                if (_timeEndEarthquake < _timeNowEarthquake)
                {
                    this.EndEarthquake();
                }
            }
        }
    }
    
    public void EndEarthquake()
    {
        this.centerDX = 0f;
        this.centerDY = 0f;
    }
    
    /// <summary>
    /// 1 eases the masks inward, -1 eases them outward, and 0 means idle.
    /// </summary>
    private int _dirWideEffect = 0;
    private float _timeStartWideEffect;
    
    public Transform mask0;
    public Transform mask1;
    
    public void StartWideEffect()
    {
        _dirWideEffect = 1;
        _timeStartWideEffect = Time.time;
    }
    
    public void UpdateWideEffect()
    {
        if (_dirWideEffect != 0 && _timeStartWideEffect + TIME_DELAY_EARTHQUAKE < Time.time)
        {
            _timeStartWideEffect = Time.time;
            
            if (_dirWideEffect > 0)
            {
                float posY = mask0.transform.localPosition.y;
                // Each step covers half the remaining distance to 270; for example, 450 goes to
                // 360 and then to 315. The x is pinned at -13.
                posY += (270f - posY)*0.5f;
                mask0.transform.localPosition = new Vector3(-13f, posY, mask0.transform.localPosition.z);
                
                float posYNeg = mask1.transform.localPosition.y;
                posYNeg += ((-270f) - posYNeg)*0.5f;
                mask1.transform.localPosition = new Vector3(-13f, posYNeg, mask1.transform.localPosition.z);
                
                if (posY < 270f)
                {
                    _dirWideEffect = 0;
                }
            }
            // This is a separate test rather than an else, so a step that finishes moving inward
            // does not also run the outward move.
            if (_dirWideEffect < 0)
            {
                float posY = mask0.transform.localPosition.y;
                // Eases toward ±450 in the same halving steps.
                posY += (450f - posY)*0.5f;
                mask0.transform.localPosition = new Vector3(-13f, posY, mask0.transform.localPosition.z);
                
                float posYNeg = mask1.transform.localPosition.y;
                posYNeg += ((-450f) - posYNeg)*0.5f;
                mask1.transform.localPosition = new Vector3(-13f, posYNeg, mask1.transform.localPosition.z);
                
                if (posY > 450f)
                {
                    _dirWideEffect = 0;
                }
            }
        }
    }
    
    /// <summary>
    /// Sets the direction to outward so the masks ease back toward ±450.
    /// </summary>
    public void EndWideEffect()
    {
        _dirWideEffect = -1;
        this.gameCamera.forceResolution.Scale(new Vector2(1f,1f));
    }
    
    private float _timeNowTimeDelay;
    private float _timeEndTimeDelay;
    private bool _isTimeDelay;
    
    /// <summary>
    /// Freezes gameplay for one second of manually counted time, because Time.time stops while
    /// timeScale is 0.
    /// </summary>
    public void StartTimeDelay()
    {
        Time.timeScale = 0;
        _isTimeDelay = true;
        _timeEndTimeDelay = Time.time + 1f;
        _timeNowTimeDelay = Time.time;
    }
    
    private void UpdateTimeDelay()
    {
        if (_isTimeDelay)
        {
            // The length depends on how often this runs: with a fixedDeltaTime of 0.02, about 50
            // calls pass before the release.
            _timeNowTimeDelay += Time.fixedDeltaTime;
            
            if (_timeEndTimeDelay < _timeNowTimeDelay)
            {
                this.ReleaseTimeDelay();
            }
        }
    }
    
    /// <summary>
    /// Always restores timeScale to 1, whatever value it had before the freeze.
    /// </summary>
    public void ReleaseTimeDelay()
    {
        _isTimeDelay = false;
        Time.timeScale = 1;
    }
}
