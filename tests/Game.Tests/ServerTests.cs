using System;
using System.Threading;
using GameServer;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

// The sign-in through the game server: NetworkManager asks EpiServer, EpiServer asks the stand-in
// server, and the replies come back to NetworkManager's handlers.
public class ServerTests : IDisposable
{
	readonly LocalGameServer server = new LocalGameServer();
	readonly SceneManager scene;

	public ServerTests()
	{
		Engine.Reset();
		server.Start();
		EpiServer.serverUrl = server.Url;
		NetworkManager.isLogined = false;

		new GameObject("NetworkManager").AddComponent<NetworkManager>();
		GameObject sceneGo = new GameObject("SceneManager");
		scene = sceneGo.AddComponent<SceneManager>();
		sceneGo.SetActive(false);
		scene.btnLogin = new GameObject("btnLogin").AddComponent<UIButton>();
		scene.btnGuest = new GameObject("btnGuest").AddComponent<UIButton>();
		scene.loadingGuidMessageLabel = new GameObject("loadingGuidMessageLabel").AddComponent<UILabel>();
		scene.btnLogin.gameObject.SetActive(false);
		scene.btnGuest.gameObject.SetActive(false);
		Engine.Frame();
	}

	public void Dispose()
	{
		Engine.Reset();
		server.Stop();
	}

	void FramesUntil(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			Engine.Frame();
			Thread.Sleep(2);
		}
	}

	// check -> start -> platform sign-in -> auth: the login buttons go away and the player is
	// signed in as the server's user.
	[Fact]
	public void ServerCheckSignsThePlayerIn()
	{
		NetworkManager.GetInstance().ServerCheck();
		FramesUntil(() => NetworkManager.isLogined);

		Assert.True(NetworkManager.isLogined);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, server.Player.userId);
		Assert.Equal(server.Player.userId, epi.GAME_DATA.localUser.userID);
		Assert.False(scene.btnLogin.gameObject.activeSelf);
	}

	// The server refuses a client older than it accepts: the error reply reaches
	// NetworkManager.OnServerReqError, which shows the login buttons again.
	[Fact]
	public void RefusedSignInShowsTheLoginButtonsAgain()
	{
		EpiServer.instance._clientVer = "0.9";
		NetworkManager.GetInstance().ServerCheck();
		FramesUntil(() => scene.btnLogin.gameObject.activeSelf);

		Assert.True(scene.btnLogin.gameObject.activeSelf);
		Assert.True(scene.btnGuest.gameObject.activeSelf);
		Assert.False(NetworkManager.isLogined);
	}
}
