using UnityEngine;

/// <summary>
/// The game's 2D camera: the resolution the screen is laid out for (CameraManager switches it
/// between 16:9 and 4:3) and the engine camera that draws it (used for touch rays), by default the
/// Camera on this object.
/// </summary>
public class c_tk2dGameCamera : MonoBehaviour
{
	public Vector2 forceResolution = new Vector2(1136f, 640f);
	public Camera mainCamera;

	void Awake()
	{
		if (mainCamera == null)
		{
			mainCamera = camera;
		}
	}
}
