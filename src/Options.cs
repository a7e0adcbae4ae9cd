/*
 * Keeps the sound, music and performance settings, loads them from PlayerPrefs and writes them
 * back after each change. Start registers the instance, applies defaults in Init, overrides them
 * with any stored values in RefreshDatas, and then enables or disables the four sound sources.
 * Setters update the field, flush to PlayerPrefs and, for music, stop or restart the last
 * background track when the volume crosses zero. The resolution and championship flags are held as
 * the strings TRUE and FALSE.
 */
using UnityEngine;

public class Options : MonoBehaviour
{
	private const string OPTION_SOUND_VOLUME = "opt_snd_vol";

	private const string OPTION_BGM_VOLUME = "opt_bgm_vol";

	private const string OPTION_PERFORMANCE_LEVEL = "opt_performance_level";

	private const string OPTION_PUSH_ENABLE = "pot_push_enable";

	private const string OPTION_RESOLUTION4x3 = "pot_resolution4x3";

	private const string OPTION_NOTJOINCHAMP = "opt_notjoinchamp";

	private static Options instance;

	/// <summary>
	/// Mirrors performanceLevel so code without the instance can read it; Init, RefreshDatas and
	/// SetPerformanceLevel update both together.
	/// </summary>
	public static int staticPerformanceLevel;
	public enum PERFORMANCE_LEVEL { LOW = 1, HIGH = 3 }

	private float sndVol;

	private float bgmVol;

	private int performanceLevel;

	private string isPushEnable;

	public string isResolution4x3;

	public string isNotJoinChamp;

	public GameObject sound1;

	public GameObject sound2;

	public GameObject sound3;

	public GameObject sound4;

	/// <summary>
	/// Returns null until Start has run on an instance.
	/// </summary>
	public static Options GetInstance()
	{
		return instance;
	}

	private void SoundControl()
	{
		// Only a volume of exactly 1 enables the four sources; any other value, including partial
		// volumes, disables them.
		if (sndVol == 1f)
		{
			sound1.GetComponent<AudioSource>().enabled = true;
			sound2.GetComponent<AudioSource>().enabled = true;
			sound3.GetComponent<AudioSource>().enabled = true;
			sound4.GetComponent<AudioSource>().enabled = true;
		}
		else
		{
			sound1.GetComponent<AudioSource>().enabled = false;
			sound2.GetComponent<AudioSource>().enabled = false;
			sound3.GetComponent<AudioSource>().enabled = false;
			sound4.GetComponent<AudioSource>().enabled = false;
		}
	}

	private void Start()
	{
		instance = this;
		Init();
		RefreshDatas();
		SoundControl();
	}

	private void Init()
	{
		sndVol = 1f;
		bgmVol = 1f;
		// The default 3 matches PERFORMANCE_LEVEL.HIGH.
		performanceLevel = 3;
		staticPerformanceLevel = 3;
		isPushEnable = "FALSE";
		isNotJoinChamp = "FALSE";
		isResolution4x3 = "TRUE";
	}

	public void RefreshDatas()
	{
		if (PlayerPrefs.HasKey("opt_snd_vol"))
		{
			sndVol = PlayerPrefs.GetFloat("opt_snd_vol");
		}
		if (PlayerPrefs.HasKey("opt_bgm_vol"))
		{
			bgmVol = PlayerPrefs.GetFloat("opt_bgm_vol");
		}
		if (PlayerPrefs.HasKey("opt_performance_level"))
		{
			performanceLevel = PlayerPrefs.GetInt("opt_performance_level");
			staticPerformanceLevel = performanceLevel;
		}
	}

	/// <summary>
	/// Only the two volumes and the performance level are written; the string flags are not stored
	/// by this method.
	/// </summary>
	public void FlushDatas()
	{
		PlayerPrefs.SetFloat("opt_snd_vol", sndVol);
		PlayerPrefs.SetFloat("opt_bgm_vol", bgmVol);
		PlayerPrefs.SetInt("opt_performance_level", performanceLevel);
	}

	public void SetSoundVol(float vol_p)
	{
		sndVol = vol_p;
		FlushDatas();
		SoundControl();
	}

	public void SetBGMVol(float vol_p)
	{
		// The old volume is compared before the assignment below, since a change from or to zero
		// decides whether to restart or stop the last track; the restart waits until the new
		// volume is stored and flushed.
		bool flag = false;
		if (bgmVol == 0f && vol_p > 0f)
		{
			flag = true;
		}
		else if (bgmVol > 0f && vol_p == 0f && SoundObject.lastBGM != null)
		{
			SoundObject.lastBGM.Stop();
		}
		bgmVol = vol_p;
		FlushDatas();
		if (flag && SoundObject.lastBGM != null)
		{
			SoundObject.lastBGM.PlayBGM();
		}
	}

	public float GetSoundVol()
	{
		return sndVol;
	}

	public float GetBGMVol()
	{
		return bgmVol;
	}

	/// <summary>
	/// Returns the new state: true when sound has just been turned on, false when it has been
	/// muted.
	/// </summary>
	public bool SetFlipMuteSound()
	{
		bool result;
		if (sndVol > 0f)
		{
			SetSoundVol(0f);
			result = false;
		}
		else
		{
			SetSoundVol(1f);
			result = true;
		}
		return result;
	}

	public bool SetFlipMuteBGM()
	{
		bool result;
		if (bgmVol > 0f)
		{
			SetBGMVol(0f);
			result = false;
		}
		else
		{
			SetBGMVol(1f);
			result = true;
		}
		return result;
	}

	public int GetPerformanceLevel()
	{
		return performanceLevel;
	}

	public void SetPerformanceLevel(int level_p)
	{
		performanceLevel = level_p;
		staticPerformanceLevel = level_p;
		FlushDatas();
	}

	public bool GetPushEnable()
	{
		// Any value other than the exact string TRUE, including null, reads as false.
		if (isPushEnable == "TRUE")
		{
			return true;
		}
		return false;
	}

	public void SetPushEnable(bool pushEnable_p)
	{
	}

	public bool GetResolutoin4x3()
	{
		if (isResolution4x3 == "TRUE")
		{
			return true;
		}
		return false;
	}

	public void SetResolution4x3(bool isResolution4x3_p)
	{
		if (isResolution4x3_p)
		{
			isResolution4x3 = "TRUE";
			// Turning the 4:3 flag on sets SHOW_CLOUD to N, and turning it off sets it to Y.
			epi.GAME_DATA.SetGameOptions("SHOW_CLOUD", "N");
		}
		else
		{
			isResolution4x3 = "FALSE";
			epi.GAME_DATA.SetGameOptions("SHOW_CLOUD", "Y");
		}
		FlushDatas();
	}

	public bool GetNotJoinChamp()
	{
		if (isNotJoinChamp == "TRUE")
		{
			return true;
		}
		return false;
	}

	public void SetNotJoinChamp(bool isNotJoinChamp_p)
	{
		if (isNotJoinChamp_p)
		{
			isNotJoinChamp = "TRUE";
		}
		else
		{
			isNotJoinChamp = "FALSE";
		}
		FlushDatas();
	}
}
