using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

// Rankings, profile, settings and the newbie guide through the host program: each test starts on
// scene_loading (a later launch: the tutorial, the day's sign-in and the notices done) and types
// what a user types, reading what show prints.
public class SocialTests : IDisposable
{
	const string World = "popupWorldRank/wrpcm/wrPanel/wrPnl/";

	readonly string prefs = Path.Combine(Path.GetTempPath(), "social-" + Guid.NewGuid().ToString("N") + ".json");

	public void Dispose() { HostRun.Delete(prefs); }

	// A later launch with these PlayerPrefs ints or strings over the usual ones (and the run's random
	// draws from seed).
	HostRun Launch(params (string, object)[] values) { return Launch(null, values); }

	HostRun Launch(int? seed, params (string, object)[] values)
	{
		HostRun.WritePrefs(prefs, [("LoadSignedDay", 99991231), ("isFirstPlayGame", 1), ("Newfeature", 2), ("xinshouyindao_view", -1), .. values]);
		return HostRun.InLobby(prefs, seed);
	}

	static string Prefs(string path) { return File.ReadAllText(path); }

	[Fact]
	public void ViewTheWorldAndFriendRankings()
	{
		using (HostRun host = Launch(("recordScore", 1234), ("recordDistance", 5670)))
		{
			host.Run("click btnOpenInvite");
			host.Run("wait 2");
			string world = host.Run("show");
			Assert.Contains("checkbox popupWorldRank/cb_wr: [x]", world);
			Assert.Contains(World + "myWRPanel1/lblPlayerName0: Player", world);
			Assert.Contains(World + "myWRPanel1/lblPlayerScore0: 1,234", world);
			Assert.Contains(World + "myWRPanel6/lblRank4562: 1", world);
			Assert.Contains(World + "myWRPanel6/btnChangeNick5", world);

			Friends(host, "[{\"qid\":\"2\",\"nick\":\"Bo\",\"score\":\"900\",\"phone\":\"\",\"rank\":2,\"avatar\":\"\"},"
				+ "{\"qid\":\"1\",\"nick\":\"Al\",\"score\":\"5000\",\"phone\":\"\",\"rank\":1,\"avatar\":\"\"}]");
			Assert.Contains("android answered: friendlist:::0:::", host.Run("click cb_fr"));
			host.Run("wait 1.5");
			string friends = host.Run("show");
			Assert.Contains("checkbox popupWorldRank/cb_wr: [ ]", friends);
			Assert.DoesNotContain(World, friends);
			Assert.Contains("frListPnl/myListGrid/row/lblNick: Al", friends);
			Assert.Contains("frListPnl/myListGrid/row/lblScore: 5,000", friends);
			Assert.Contains("frListPnl/myListGrid/row1/lblNick: Bo", friends);
			// The player's own row, with the best score the game sent, ranked among them.
			Assert.Contains("frListPnl/myListGrid/row2/lblNick: 我", friends);
		}
	}

	[Fact]
	public void ChangeTheRankingNicknameAndViewAProfile()
	{
		using (HostRun host = Launch(("recordScore", 1234), ("recordDistance", 5670)))
		{
			host.Run("click btnOpenInvite");
			host.Run("wait 2");
			host.Run("click btnChangeNick5");
			host.Run("type inputNickName Runner");
			host.Run("click " + World + "inputNick/btnOK");
			host.Run("wait 2");
			string renamed = host.Run("show");
			Assert.Contains(World + "myWRPanel1/lblPlayerName0: Runner", renamed);
			Assert.DoesNotContain(World + "inputNick/btnOK", renamed);

			host.Run("click btnPlayer0");
			string profile = host.Run("show");
			Assert.Contains(World + "wrPreviewPanel/lblName: Runner", profile);
			Assert.Contains(World + "wrPreviewPanel/lblBestScore: 1,234", profile);
			Assert.Contains(World + "wrPreviewPanel/lblBestDistance: 567", profile);
			host.Run("click " + World + "wrPreviewPanel/btnClose");
			Assert.DoesNotContain("wrPreviewPanel", host.Run("show"));

			// An empty name is kept empty and sent as "Player".
			host.Run("click btnChangeNick5");
			host.Run("type inputNickName");
			host.Run("click " + World + "inputNick/btnOK");
			host.Run("wait 2");
			Assert.Contains(World + "myWRPanel1/lblPlayerName0: Player", host.Run("show"));
			host.Run("quit");
		}
		Assert.Contains("\"UsingPlayerNick\": \"\"", Prefs(prefs));
	}

	[Fact]
	public void ChangeSettingsAndViewRecordsAndCredits()
	{
		using (HostRun host = Launch(("recordScore", 1234), ("recordDistance", 5670), ("recordPlayCount", 3)))
		{
			host.Run("click btnOpenEtc");
			string options = host.Run("show");
			Assert.Contains("checkbox popupEtc/pnlCateOptions/cbxOptionSound: [x]", options);
			Assert.Contains("checkbox popupEtc/pnlCateOptions/cbxOptionPerformanceLevel: [ ]", options);
			Assert.DoesNotContain("pnlCateRecords", options);
			host.Run("click cbxOptionSound");
			host.Run("click cbxOptionPerformanceLevel");

			host.Run("click popupEtc/cbxCateRecords");
			string records = host.Run("show");
			Assert.Contains("checkbox popupEtc/cbxCateOptions: [ ]", records);
			Assert.Contains("label popupEtc/pnlCateRecords/lblScore: 1,234", records);
			Assert.Contains("label popupEtc/pnlCateRecords/lblDistance: 567m", records);
			Assert.Contains("label popupEtc/pnlCateRecords/lblPlayCount: 3局", records);
			Assert.DoesNotContain("pnlCateOptions", records);

			host.Run("click popupEtc/cbxCateOptions");
			host.Run("click btnOpenCredit");
			host.Run("wait 1");
			Assert.Contains("label popupCredit/CompanyInfo: ", host.Run("show"));
			host.Run("wait 15");
			Assert.DoesNotContain("popupCredit", host.Run("show"));
			host.Run("quit");
		}
		using (HostRun host = new HostRun(prefs))
		{
			host.Lobby();
			host.Run("click btnOpenEtc");
			string options = host.Run("show");
			Assert.Contains("checkbox popupEtc/pnlCateOptions/cbxOptionSound: [ ]", options);
			Assert.Contains("checkbox popupEtc/pnlCateOptions/cbxOptionMusic: [x]", options);
			Assert.Contains("checkbox popupEtc/pnlCateOptions/cbxOptionPerformanceLevel: [x]", options);
		}
	}

	// A run beating the best score: the new record is shared (a screenshot handed to the Android side,
	// channel Local), and the result's tabs show the world ranking with the new score, then the 360
	// friends (asked with the best score).
	[Fact]
	public void ShareANewRecordAndSeeTheRankingsOnTheResult()
	{
		using (HostRun host = Launch(1))
		{
			host.Run("click btnStartNormalInMain");
			host.WaitFor("popups: popupRivie", 40f);
			host.Run("click popupRivie/btnClose");
			string best = host.WaitFor("popupBestScore", 20f);
			const string Total = "label popupBestScore/lblTotalScore: ";
			string total = best.Split('\n').First(l => l.StartsWith(Total)).Substring(Total.Length);
			string shared = host.Run("click btnShare");
			Assert.Contains("android got: screenshot", shared);
			Assert.Contains("android answered: screenshot", shared);

			host.Run("click popupBestScore/btnOk");
			host.Run("click popupResult/cb_wr");
			host.Run("wait 2");
			string world = host.Run("show");
			Assert.Contains("checkbox popupResult/cb_mission: [ ]", world);
			Assert.DoesNotContain("missionPnl", world);
			Assert.Contains("popupResult/wrPnl/wrPanel/wrPnl/myWRPanel1/lblPlayerScore0: " + total, world);
			Assert.Contains("android got: friendlist:::" + total.Replace(",", ""), host.Run("click popupResult/cb_fr"));
			Assert.DoesNotContain("popupResult/wrPnl/", host.Run("show"));
		}
	}

	// The guide from its first words to its last step: a boost for the first run, the new record, the
	// mission reward, back to the lobby, a ride to try, a character level-up and the max-level offer.
	[Fact]
	public void FollowTheNewbieGuide()
	{
		using (HostRun host = Launch(1, ("xinshouyindao_view", 0), ("money", 5000)))
		{
			Assert.Contains("label UIPopupNewbieGuide/DialogueView/lbl_Meun_duihua: ", host.Run("show"));
			host.Run("click TriggerEventDialogueBtn");
			string step1 = host.Run("show");
			Assert.DoesNotContain("DialogueView", step1);
			Assert.Contains(" TriggerEventBtn0", step1);
			host.Run("click TriggerEventBtn0");
			host.Run("wait 0.5");
			host.Run("click TriggerEventBtn1");
			Assert.Contains("checkbox menu/mainPanel/UINewShopItemSlot/Checkbox5: [x]", host.Run("show"));
			host.Run("click TriggerEventBtn2");
			host.WaitFor("popups: popupRivie", 40f);
			host.Run("click popupRivie/btnClose");
			string best = host.WaitFor("popupBestScore", 20f);
			Assert.Contains("label UIPopupNewbieGuide/PlayGameDialogueView/lbl_Play_duihua: 恭喜你创造新的纪录", best);

			host.Run("click PlayGameTriggerEventDialogueBtn");
			host.Run("click TriggerEventBtn3");
			host.Run("click PlayGameTriggerEventDialogueBtn");
			host.Run("click TriggerEventBtn4");
			Assert.Contains("label UISystemPopup/rewardPanel/lblItemGot: 恭喜您获得宝石！", host.Run("show"));
			host.Run("click TriggerEventBtn5");
			host.Run("click TriggerEventBtn6");
			host.Run("wait 2");
			Assert.Contains("screen: menu", host.Run("show"));

			host.Run("click TriggerEventBtn7");
			Assert.Contains("label menu/lblVehicleName: 神域天马", host.Run("show"));
			foreach (int step in new[] { 9, 10, 11, 12 })
			{
				host.Run("click TriggerEventDialogueBtn");
				host.Run("click TriggerEventBtn" + step);
			}
			Assert.Contains("label menu/lblCharLevel: Lv.1", host.Run("show"));
			host.Run("click TriggerEventDialogueBtn");
			host.Run("click TriggerEventBtn13");
			Assert.Contains("popup_IAPConfirm", host.Run("show"));
			host.Run("quit");
		}
		Assert.Contains("\"xinshouyindao_view\": -1", Prefs(prefs));
	}

	// A new-feature notice left open (Newfeature 1) shows again at the next launch; closing it opens
	// the day's tasks and it stays closed.
	[Fact]
	public void TheNewFeatureNoticeLeadsToTheTasks()
	{
		using (HostRun host = Launch(("Newfeature", 1)))
		{
			Assert.Contains("popups: popupnewfeature\n", host.Run("show"));
			host.Run("click popupnewfeature/btn_close");
			string tasks = host.Run("show");
			Assert.Contains("popup_task", tasks);
			Assert.DoesNotContain("popupnewfeature", tasks);
			host.Run("quit");
		}
		Assert.Contains("\"Newfeature\": 2", Prefs(prefs));
	}

	// After an update (an older saved version) the help window shows; closing it shows the new-feature
	// notice and the day's tasks.
	[Fact]
	public void AfterAnUpdateTheHelpWindowLeadsToTheNewFeatures()
	{
		using (HostRun host = Launch(("Version_gp", "1.2.0")))
		{
			Assert.Contains("popups: popupHelp\n", host.Run("show"));
			host.Run("click popupHelp/btnClose");
			string after = host.Run("show");
			Assert.Contains("popupnewfeature", after);
			Assert.Contains("popup_task", after);
		}
	}

	// The server's inbox holds two lives from friends (a test's own call): take one, then the rest.
	[Fact]
	public void ReadTheInboxAndAcceptGifts()
	{
		using (HostRun host = Launch())
		{
			Host(host, "GiveMessage", "friend1:1", "LIFE", "{from} sent you a life");
			Host(host, "GiveMessage", "friend2:2", "LIFE", "{from} sent you a life");
			host.Run("click btnOpenMessage");
			host.Run("wait 0.5");
			string inbox = host.Run("show");
			Assert.Contains("label popupMessage/messageListGrid/row/lblContent:  sent you a life", inbox);
			Assert.Contains("label popupMessage/messageListGrid/row1/lblContent:  sent you a life", inbox);

			host.Run("click popupMessage/messageListGrid/row/btnReceiveShoes");
			host.Run("click UISystemPopup/btnReceive");
			host.Run("wait 0.5");
			string one = host.Run("show");
			Assert.Contains("messageListGrid/row/lblContent", one);
			Assert.DoesNotContain("messageListGrid/row1/", one);

			host.Run("click btnReceiveAll");
			host.Run("click UISystemPopup/btnOk");
			host.Run("wait 0.5");
			string none = host.Run("show");
			Assert.Contains("popups: popupMessage\n", none);
			Assert.DoesNotContain("messageListGrid/row", none);
			Assert.DoesNotContain("btnReceiveAll", none);
		}
	}

	// A host call only a test makes.
	static void Host(HostRun host, string method, params object[] args)
	{
		Assembly player = host.Assemblies.First(a => a.GetName().Name == "UnityPlayer");
		player.GetType("UnityPlayer.Host", true).GetMethod(method).Invoke(null, args);
	}

	// The host's Android side answers the 360 friend list with these friends (a test's own call).
	static void Friends(HostRun host, string json)
	{
		Assembly player = host.Assemblies.First(a => a.GetName().Name == "UnityPlayer");
		object android = player.GetType("UnityPlayer.Host", true).GetProperty("Android").GetValue(null);
		android.GetType().GetMethod("SetFriends").Invoke(android, new object[] { json });
	}
}
