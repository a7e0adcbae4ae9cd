using UnityEngine;

/// <summary>
/// Takes a picture of the screen for sharing: UIPopupBestScore takes one before it sends
/// "screenshot" to the Android side, and the Android side asks for one with "BaiduScreenShot".
/// The picture is kept in screenShot until the next one; this engine gives a blank picture of the
/// screen's size.
/// </summary>
public class MakeScreenShot : MonoBehaviour
{
	private static MakeScreenShot _instance;

	public Texture2D screenShot;

	public static MakeScreenShot Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(MakeScreenShot)) as MakeScreenShot;
				if (_instance == null)
				{
					_instance = new GameObject("MakeScreenShot").AddComponent<MakeScreenShot>();
				}
			}
			return _instance;
		}
	}

	public void GetScreenShot()
	{
		TakeScreenShot();
	}

	public void GetScreenShotBaidu()
	{
		TakeScreenShot();
	}

	void TakeScreenShot()
	{
		// The previous picture is no longer needed once a new one is taken.
		if (screenShot != null)
		{
			DestroyImmediate(screenShot);
		}
		screenShot = new Texture2D(Screen.width, Screen.height);
	}
}
