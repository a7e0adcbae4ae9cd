/*
 * Keeps an on-screen debug log through one static instance. Trace adds each message to a shared
 * list, rebuilds the label from the newest 25 lines, and always writes to the Unity console.
 * Holding all three mouse buttons shows or hides the debug camera and panel. The panel's buttons
 * reset player data, start, toggle the tutorial and toggle sound. Start destroys the object unless
 * usable is set, and after that Trace only writes to the console.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tracer : MonoBehaviour
{
	static Tracer _instance = null;
	public static string traceString = null;
	public static List<string> totalStrs = null;
	public static int traceLine = 0;
	public static bool isAbsoluteView = false;
	
	public SystemFontLabel traceLabel = null;
	public UIButton btnReset = null;
	public UIButton btnSkipTutorial = null;
	public UIButton btnStart = null;
	public UIButton btnSound = null;
	
	public UnityEngine.Camera cam = null;
	
	public GameObject panel = null;
	
	float _lockTime = 0;
	
	public bool usable = false;
	
	public static Tracer GetInstance()
	{
		return _instance;
	}
	
	public static void Trace(object o)
	{ 
		// A null argument throws here because ToString is called on it.
		Trace(o.ToString());
	}
	
	public static void Trace(string str)
    {
		if(_instance != null)
		{
			totalStrs.Add(str);
			
			traceString = string.Empty;
			
			// Walks back from the newest entry and prepends each one, so the text stays in time
			// order and is capped at 25 lines. The list itself keeps growing until Clear.
			for(int i = totalStrs.Count - 1, j = 0 ; i >= 0 ; i --,j ++)
			{
				if(j >= 25) break;
				traceString = totalStrs[i] + "\n" + traceString;
			}
			
			_instance.traceLabel.text = traceString;
			_instance.traceLabel.RenderText();
			
			// traceLine stops growing once traceLine times (fontSize + 10) reaches 900. With
			// fontSize 20 that is 30 lines.
			if(traceLine * (_instance.traceLabel.fontSize + 10) < 900)
			{
				traceLine++;
			}
		}
		
        Debug.Log("Tracer:" + str);
    }
	
	public static void Clear()
	{
		if(_instance != null)
		{
			traceString = string.Empty;
			_instance.traceLabel.text = string.Empty;
			_instance.traceLabel.RenderText();
			traceLine = 0;
			totalStrs.Clear();
		}
	}
	
	void Awake()
	{
		// Only the first Tracer sets up the shared state. Later copies still hide their camera and
		// panel and wire their own buttons.
		if(_instance == null)
		{
			_instance = this;
			traceString = string.Empty;
			traceLine = 0;
			isAbsoluteView = false;
			totalStrs = new List<string>();
		}
		
		cam.enabled = false;
		panel.SetActive(false);
		
		// Buttons
		UIEventListener.Get(btnReset.gameObject).onClick -= OnBtnReset;
		// Removing the handler just before adding it keeps a single subscription if this code runs
		// again on the same button.
		UIEventListener.Get(btnReset.gameObject).onClick += OnBtnReset;
		
		UIEventListener.Get(btnStart.gameObject).onClick -= OnBtnStart;
		UIEventListener.Get(btnStart.gameObject).onClick += OnBtnStart;
		
		UIEventListener.Get(btnSkipTutorial.gameObject).onClick -= OnBtnSkipTutorial;
		UIEventListener.Get(btnSkipTutorial.gameObject).onClick += OnBtnSkipTutorial;
		
		UIEventListener.Get(btnSound.gameObject).onClick -= OnBtnSound;
		UIEventListener.Get(btnSound.gameObject).onClick += OnBtnSound;
	}
	
	void Update()
	{
		if(_instance != null)
		{
			if( Input.GetMouseButton(0)
				&& Input.GetMouseButton(1)
				&& Input.GetMouseButton(2)
				&& Time.fixedTime > _lockTime) // 3 Button
			{
				cam.enabled = !cam.enabled;
				panel.SetActive(cam.enabled);
				// The one-second lock stops the view from flipping every frame while the buttons
				// stay held.
				_lockTime = Time.fixedTime + 1.0f;
			}
		}
	}
	
	void Start()
	{
		// Start runs after Awake, so the buttons are already wired when the object is removed.
		// Clearing _instance stops Trace from touching the destroyed label.
		if(!usable)
		{
			gameObject.SetActive(false);
			DestroyImmediate(gameObject);
			_instance = null;
		}
	}
	
	void OnBtnReset(GameObject go)
	{
		PlayerInfo.GetInstance().Init();
		PlayerInfo.GetInstance().SaveLocalDatas();
		UIManager.GetInstance().RefreshAllInformations();
	}
	
	void OnBtnStart(GameObject go)
	{
		SceneManager.GetInstance().OnClickAbsStart(go);
	}
	
	void OnBtnSkipTutorial(GameObject go)
	{
		// A tutorialStep of 0 calls CompleteTutorial. Any other value is reset to 0 and saved.
		if(0 == PlayerInfo.GetInstance().tutorialStep)
		{
			PlayerInfo.GetInstance().CompleteTutorial();
		}
		else
		{
			PlayerInfo.GetInstance().tutorialStep = 0;
			PlayerInfo.GetInstance().SaveLocalDatas();
		}
	}
	
	void OnBtnSound(GameObject go)
	{
		// Only the music volume is checked. At 0, both volumes go to 1, and otherwise both go to
		// 0.
		if(0 == Options.GetInstance().GetBGMVol())
		{
			Options.GetInstance().SetBGMVol(1);
			Options.GetInstance().SetSoundVol(1);
		}
		else
		{
			Options.GetInstance().SetBGMVol(0);
			Options.GetInstance().SetSoundVol(0);
		}
	}
}
