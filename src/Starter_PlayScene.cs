using UnityEngine;

/// <summary>
/// Start of scene_play. ResourceManager.Update calls StartMain on the scene's first frame: the
/// title signs in to the game server (NetworkManager.SendKakaoLogin, what the title's btnLogin
/// does; the reply hides the title's login buttons) and hands over to the lobby through
/// SceneManager.InitData, the offline stand-in for the server's init.
/// </summary>
public class Starter_PlayScene {

	private static Starter_PlayScene instance;

	public static Starter_PlayScene GetInstance() {
		if (instance == null) {
			instance = new Starter_PlayScene();
		}
		return instance;
	}

	public void StartMain() {
		NetworkManager.GetInstance().SendKakaoLogin();
		SceneManager.GetInstance().InitData();
	}
}
