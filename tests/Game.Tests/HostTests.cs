/*
 * Each test gets its own temporary prefs path and deletes it, together with the server state file
 * kept beside it, when it is disposed. A test drives a HostRun with click, key, wait and quit
 * commands and asserts on the text that the commands and show print. Only the later-launch test
 * uses two runs in sequence, and the second run reads the prefs file the first one left behind.
 */
using System;
using System.IO;
using Xunit;

// The start of the game through the host program: each test starts on scene_loading and types what
// a user types, reading what show prints.
public class HostTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so the random name gives every test its own prefs
	/// file.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), "host-" + Guid.NewGuid().ToString("N") + ".json");

	public void Dispose() { HostRun.Delete(prefs); }

	[Fact]
	public void EnterTheGame()
	{
		using (HostRun host = new HostRun(prefs))
		{
			// The click's output and the following show are joined so that one assertion checks
			// the checkbox state after the tap.
			Assert.Contains("checkbox LoadScene/btnCheckBox: [ ]", host.Run("click btnCheckBox") + host.Run("show"));
			// With the box unticked, start and login are both refused with a message to the
			// Android side, and the scene stays on scene_loading.
			Assert.Contains("android got: notcheckbox", host.Run("click btnStartGame"));
			Assert.Contains("android got: notcheckbox", host.Run("click btnLogin360"));
			Assert.Contains("scene: scene_loading", host.Run("show"));
			host.Run("click btnCheckBox");
			host.Run("click btnLable");
			Assert.Contains("popups: popupXieYi", host.Run("show"));
			host.Run("click popupXieYi/btnClose");

			// A first launch has no prefs file, so the lobby comes up offering the tutorial.
			host.Run("click btnStartGame");
			Assert.Contains("label LoadScene/loadingProgressText: 0%", host.Run("show"));
			host.Run("wait 0.1");
			Assert.Contains("label title/loadingGuidMessageLabel:", host.Run("show"));
			host.Run("wait 1");
			string lobby = host.Run("show");
			Assert.Contains("screen: menu  page: PAGE_MAIN", lobby);
			Assert.Contains("popups: popupTutorialStart", lobby);
		}
	}

	[Fact]
	public void EnterWith360LoginOnALaterLaunch()
	{
		// The first run cancels the tutorial, takes the reward and quits before the second run
		// loads the same prefs path.
		using (HostRun first = new HostRun(prefs))
		{
			first.Lobby();
			first.Run("click popupTutorialStart/btnCancel");
			first.Run("click btnReward");
			first.Run("quit");
		}
		using (HostRun host = new HostRun(prefs))
		{
			string login = host.Run("click btnLogin360");
			Assert.Contains("android got: login360", login);
			Assert.Contains("android answered: login360:::2", login);
			host.Run("wait 1");
			string lobby = host.Run("show");
			Assert.Contains("screen: menu", lobby);
			// The trailing newline requires popupDR to end the popups line.
			Assert.Contains("popups: popupDR\n", lobby);
		}
	}

	[Fact]
	public void LeaveTheGame()
	{
		using (HostRun host = new HostRun(prefs))
		{
			host.Run("key Escape");
			Assert.Contains("popups: popupGameExit", host.Run("show"));
			host.Run("click btnNo");
			Assert.Contains("popups: none", host.Run("show"));

			host.Lobby();
			host.Run("click btnExitGame");
			Assert.Contains("label UISystemPopup/lblContent: 确定要退出游戏吗？", host.Run("show"));
			host.Run("click UISystemPopup/btnCancel");
			Assert.DoesNotContain("UISystemPopup", host.Run("show"));
			host.Run("key Escape");
			Assert.Contains("label UISystemPopup/lblContent: 确定要退出游戏吗？", host.Run("show"));
			// The quit may only be printed during the wait, so both outputs are searched.
			Assert.Contains("the application quit", host.Run("click btnOk") + host.Run("wait 1"));
		}
	}

	[Fact]
	public void MoveAroundTheLobby()
	{
		using (HostRun host = new HostRun(prefs))
		{
			host.Lobby();
			host.Run("click goShopInMainBtn");
			string shop = host.Run("show");
			Assert.Contains("page: PAGE_SHOP", shop);
			Assert.Contains("checkbox menu/shopPanel/UIShopPanel/itemSlots0: [x]", shop);
			host.Run("click goMainInShopBtn");
			Assert.Contains("page: PAGE_MAIN", host.Run("show"));

			// These buttons switch the main panel between the quick shop and the map list, and
			// each one hides the other view.
			host.Run("click btnRankPageWr");
			string quickShop = host.Run("show");
			Assert.Contains("label menu/mainPanel/mainPanelShop/lblItemName:", quickShop);
			Assert.DoesNotContain("listGrid/maps0", quickShop);
			host.Run("click btnRankPageWeekly");
			string maps = host.Run("show");
			Assert.Contains("label menu/mainPanel/UIMapManager/listGrid/maps0/", maps);
			Assert.DoesNotContain("mainPanelShop", maps);
		}
	}
}
