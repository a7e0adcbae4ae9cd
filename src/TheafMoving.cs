/*
 * Stops this object's animation, or removes the loading screen.
 */
using UnityEngine;

public class TheafMoving : MonoBehaviour 
{
	public void StopComing()
	{
		animation.Stop();
	}

    public void EndLoading()
    {
        LoadingCameraManager.GetInstance().RemoveLoadingScreen();
    }
}
