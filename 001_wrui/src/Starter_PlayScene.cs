using UnityEngine;

/// <summary>
/// Start of scene_play. ResourceManager.Update calls StartMain on the scene's first frame; with no
/// server to sign in to, the title hands over to the lobby through SceneManager.InitData.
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
		SceneManager.GetInstance().InitData();
	}
}
