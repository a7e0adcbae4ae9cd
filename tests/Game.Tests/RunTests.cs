using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// A run from the lobby's start button to the result and back, through the host program: each test
// starts from a prefs file it writes (a later launch: the tutorial and the newbie guide done, today's
// reward taken) unless it is about the first launch, types what a user types and reads what show
// prints. The engine's Random is seeded so the map blocks and items are the same every run.
public class RunTests : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "run-" + Guid.NewGuid().ToString("N") + ".json");

	public void Dispose() { HostRun.Delete(prefs); }

	// A later launch's prefs: the given ints and strings on top of the ones every later launch has.
	void Prefs(params (string key, object value)[] values)
	{
		HostRun.WritePrefs(prefs, [("360CheckBox", 1), ("xinshouyindao_view", -1), ("LoadSignedDay", 99991231),
			("type", "CHAR1"), ("unlockChars0", "CHAR1"), .. values]);
	}

	static HostRun Lobby(string prefsPath, int seed = 1) { return HostRun.InLobby(prefsPath, seed); }

	// The start button loads the map, the intro plays and the run begins; a tap jumps the first gap,
	// coins and the booster count up on the HUD until a fall ends the run. Without rubies the revive
	// is refused; the result shows the distance, score and coins. Playing again from the result, an
	// earlier fall scores less and the record stays; the next map is refused without rubies; the
	// lobby holds the coins of both runs, and so does the next launch.
	[Fact]
	public void NormalRunEndsInTheResultAndPaysItsCoins()
	{
		Prefs(("money", 100), ("gold", 0));
		using (HostRun host = Lobby(prefs))
		{
			Assert.Contains("label menu/leftMoney/lblValue: 100", host.Run("show"));
			host.Run("click btnStartNormalInMain");
			Assert.Contains("run: intro", host.WaitFor("run: intro", 8f));
			Assert.Contains("run: play", host.WaitFor("run: play", 8f));
			string gap = host.WaitFor("ground: 111111__", 2f);
			Assert.Contains("run: play  player x 125 y 240 on the ground", gap);
			Assert.Contains("label gameui/distanceLabel: 7m", gap);
			Assert.Contains("label gameui/scoreLabel: 11", gap);
			Assert.Contains("label gameui/feverNumberLabel: 1%", gap);

			host.Run("press touchBtn");
			host.Run("release touchBtn");
			Assert.Contains("in the air", host.Run("show"));
			host.Run("wait 1");
			string booster = host.Run("show");
			Assert.Contains("items: booster, magnet", booster);
			Assert.Contains("label gameui/distanceLabel: 17m", booster);
			Assert.Contains("label gameui/scoreLabel: 22", booster);
			Assert.Contains("label gameui/feverNumberLabel: 2%", booster);

			string revive = host.WaitFor("popups: popupRivie", 8f);
			Assert.Contains("dead", revive);
			Assert.Contains("label popupRivie/lblConditionScore: 创造新纪录！", revive);
			Assert.Contains("label popupRivie/lblRemainCount: 剩余复活次数：5", revive);
			Assert.Contains("label UISystemPopup/lblTitle: 宝石不足", host.Run("click btnRivie") + host.Run("show"));
			host.Run("click UISystemPopup/btnCancel");
			host.Run("click popupRivie/btnClose");
			string result = host.WaitFor("popups: popupResult, popupBestScore", 10f);
			Assert.Contains("popups: popupResult, popupBestScore", result);
			Assert.Contains("label popupResult/lblDistance: 71m", result);
			Assert.Contains("label popupResult/lblScore: 94分", result);
			Assert.Contains("label popupResult/lblTotalScore: 7,274", result);
			Assert.Contains("label popupResult/lblGetCoin: +14", result);

			host.Run("click popupBestScore/btnOk");
			host.Run("click popupResult/btnLevelUp");
			Assert.Contains("run: play", host.WaitFor("run: play", 14f));
			string again = host.WaitFor("popups: popupRivie", 8f);
			Assert.Contains("label gameui/distanceLabel: 14m", again);
			Assert.Contains("label popupRivie/lblConditionScore: 距离最高纪录还差5,793分！", again);
			host.Run("click popupRivie/btnClose");
			host.Run("wait 6");
			string second = host.Run("show");
			Assert.Contains("popups: popupResult\n", second);
			Assert.Contains("label popupResult/lblBestScore: 7,274", second);
			Assert.Contains("label popupResult/lblTotalScore: 1,481", second);
			Assert.Contains("label popupResult/lblGetCoin: +2", second);
			Assert.Contains("label UISystemPopup/lblTitle: 宝石不足", host.Run("click btn_next") + host.Run("show"));
			host.Run("click UISystemPopup/btnCancel");

			host.Run("click returnBtn");
			host.Run("wait 2");
			string lobby = host.Run("show");
			Assert.Contains("screen: menu", lobby);
			Assert.Contains("label menu/leftMoney/lblValue: 116", lobby);
			host.Run("quit");
		}
		using (HostRun host = Lobby(prefs))
			Assert.Contains("label menu/leftMoney/lblValue: 116", host.Run("show"));
	}

	// Rubies pay the first two revives (10, then 20): the run goes on where it ended. The third is
	// paid through the phone, which answers unpaid, so the run stays over.
	[Fact]
	public void RevivesForRubiesThenThePaidOneIsRefusedByThePhone()
	{
		Prefs(("gold", 30));
		using (HostRun host = Lobby(prefs))
		{
			host.Run("click btnStartNormalInMain");
			Assert.Contains("run: play", host.WaitFor("run: play", 14f));
			Assert.Contains("剩余复活次数：5", host.WaitFor("popups: popupRivie", 8f));
			host.Run("click btnRivie");
			string revived = host.Run("show");
			Assert.Contains("popups: none", revived);
			Assert.Contains("items: booster, magnet, ghost", revived);
			Assert.DoesNotContain("dead", revived);
			Assert.Contains("label gameui/distanceLabel: 14m", revived);

			string second = host.WaitFor("popups: popupRivie", 10f);
			Assert.Contains("label gameui/distanceLabel: 50m", second);
			Assert.Contains("剩余复活次数：4", second);
			host.Run("click btnRivie");
			Assert.Contains("popups: none", host.Run("show"));

			host.Run("wait 20");
			string third = host.WaitFor("popups: popupRivie", 10f);
			Assert.Contains("剩余复活次数：3", third);
			string paid = host.Run("click btnRivie");
			Assert.Contains("android got: buyrivive:::2", paid);
			Assert.Contains("android answered: 0:::buyrivive:::2", paid);
			host.Run("wait 1");
			string refused = host.Run("show");
			Assert.Contains("popups: popupRivie", refused);
			Assert.Contains("dead", refused);

			host.Run("click popupRivie/btnClose");
			host.WaitFor("popups: popupResult, popupBestScore", 10f);
			host.Run("click popupBestScore/btnOk");
			host.Run("click returnBtn");
			host.Run("wait 2");
			Assert.Contains("label menu/leftGold/lblValue: 0", host.Run("show"));
		}
	}

	// Pause with the button and with Escape freezes the run and resume goes on; restart begins the
	// run again; quit goes back to the lobby without a result.
	[Fact]
	public void PauseResumeRestartAndQuit()
	{
		Prefs(("money", 100));
		using (HostRun host = Lobby(prefs))
		{
			host.Run("click btnStartNormalInMain");
			Assert.Contains("label gameui/distanceLabel: 2m", host.WaitFor("run: play", 14f));
			host.Run("click pauseBtn");
			host.Run("wait 1");
			string paused = host.Run("show");
			Assert.Contains("popups: popupPaused", paused);
			Assert.Contains("label gameui/distanceLabel: 2m", paused);
			host.Run("click btnResume");
			host.Run("wait 0.5");
			string resumed = host.Run("show");
			Assert.Contains("popups: none", resumed);
			Assert.Contains("label gameui/distanceLabel: 7m", resumed);
			host.Run("key Escape");
			host.Run("wait 1");
			Assert.Contains("label gameui/distanceLabel: 7m", host.Run("show"));
			host.Run("key Escape");
			Assert.Contains("popups: none", host.Run("show"));

			host.Run("click pauseBtn");
			host.Run("click btnRestart");
			Assert.Contains("label gameui/distanceLabel: 0m", host.WaitFor("run: intro", 8f));
			Assert.Contains("run: play", host.WaitFor("run: play", 8f));
			host.Run("key Escape");
			host.Run("click btnGoMenu");
			host.Run("wait 2");
			string lobby = host.Run("show");
			Assert.Contains("screen: menu", lobby);
			Assert.Contains("popups: none", lobby);
			Assert.Contains("label menu/leftMoney/lblValue: 100", lobby);
		}
	}

	// The reindeer ride has three shields, a descent and the in-run item button: two taps jump twice,
	// a third held tap descends slowly over the gap until released; the item button uses its item
	// (this time the big star) and empties its gauge.
	[Fact]
	public void RideDescendsAndUsesTheInRunItem()
	{
		Prefs(("unlockVehicleCount", 1), ("vehicle", "RIDE20"), ("unlockVehicle0", "RIDE20"));
		using (HostRun host = Lobby(prefs))
		{
			Assert.Contains("label menu/lblVehicleName: 星伦", host.Run("show"));
			host.Run("click btnStartNormalInMain");
			Assert.Contains("slider gameui/sldUseItemAbillity: 1.00", host.WaitFor("run: play", 14f));
			host.Run("wait 0.2");
			Assert.Contains("items: shield", host.Run("show"));
			host.Run("press touchBtn");
			host.Run("release touchBtn");
			host.Run("wait 0.2");
			host.Run("press touchBtn");
			host.Run("release touchBtn");
			host.Run("wait 0.2");
			host.Run("press touchBtn");
			Assert.Contains("player x 125 y 540 descending", host.Run("show"));
			host.Run("wait 0.5");
			Assert.Contains("player x 125 y 515 descending", host.Run("show"));
			host.Run("release touchBtn");
			Assert.Contains("in the air", host.Run("show"));
			Assert.DoesNotContain("big star", host.WaitFor("on the ground", 2f));

			host.Run("click btnUseItemAbillity");
			string item = host.Run("show");
			Assert.Contains("big star", item);
			Assert.Contains("slider gameui/sldUseItemAbillity: 0.00", item);
		}
	}

	static void Tap(HostRun host, string button)
	{
		host.Run("press " + button);
		host.Run("release " + button);
	}

	// The attack button's first press shows the new mode's guide, the second starts it: the run has
	// its own jump and attack buttons; the attack fells the monster ahead, and running into the next
	// one ends the run.
	[Fact]
	public void AttackModeRunAttacksWithItsOwnButton()
	{
		Prefs();
		using (HostRun host = Lobby(prefs))
		{
			host.Run("click btnStartAttack");
			Assert.Contains("label UIPopupNewbieGuide/DialogueView/lbl_Meun_duihua:", host.Run("show"));
			host.Run("click btnStartAttack");
			string play = host.WaitFor("run: play", 14f);
			Assert.Contains("AttacktouchBtn1 AttacktouchBtn2", play);
			Assert.DoesNotContain(" touchBtn", play);

			host.WaitFor("ground: 111111__", 3f);
			Tap(host, "AttacktouchBtn1");
			Assert.Contains("player x 125 y 120 on the ground", host.WaitFor("ground: 333333", 6f));
			Tap(host, "AttacktouchBtn1");
			string monster = host.WaitFor("hurdle normal0_0_attack 2", 4f);
			Assert.Contains("label gameui/scoreLabel: 49", monster);
			Tap(host, "AttacktouchBtn2");
			string felled = host.Run("show");
			Assert.Contains("hurdle normal0_0_attack down", felled);
			Assert.Contains("label gameui/scoreLabel: 99", felled);
			Assert.Contains("label gameplay/targetLabel(Clone)/label: +50", felled);

			host.WaitFor("ground: 1{4,6}____1", 3f);
			Tap(host, "AttacktouchBtn1");
			string hit = host.WaitFor("dead", 6f);
			Assert.Matches("hurdle normal0_2_attack 1[0-9][0-9],630", hit);
		}
	}

	// The first launch offers the tutorial: it stops at each talk until a tap, jumps where a talk
	// asks, and ends with the reward of 20 rubies; the lobby then gives the tutorial's items.
	[Fact]
	public void TutorialRunEndsWithItsReward()
	{
		using (HostRun host = Lobby(prefs))
		{
			Assert.Contains("popups: popupTutorialStart", host.Run("show"));
			host.Run("click popupTutorialStart/btnStart");
			Assert.Contains("run: tutorial", host.WaitFor("run: tutorial", 8f));
			List<string> talks = new List<string>();
			string screen = host.Run("show");
			for (int i = 0; i < 100 && !screen.Contains("popups: UISystemPopup"); i++)
			{
				Match talk = Regex.Match(screen, "talkLabel: (.+)");
				if (talk.Success)
				{
					if (!talks.Contains(talk.Groups[1].Value)) talks.Add(talk.Groups[1].Value);
					Tap(host, "touchBtn");
				}
				host.Run("wait 0.5");
				screen = host.Run("show");
			}
			Assert.Contains("跳过怪物！", talks);
			Assert.Contains("label UISystemPopup/rewardPanel/lblItemGot: 恭喜您获得宝石！", screen);
			Assert.Contains("label UISystemPopup/rewardPanel/lblItemQuentity: +20", screen);

			host.Run("click UISystemPopup/rewardPanel/btnClose");
			host.Run("wait 3");
			string lobby = host.Run("show");
			Assert.Contains("screen: menu", lobby);
			Assert.Contains("popups: popupTutorialReward", lobby);
			host.Run("click btnReward");
			string rewarded = host.Run("show");
			Assert.Contains("popups: popupDR", rewarded);
			Assert.Contains("label menu/leftGold/lblValue: 20", rewarded);
			Assert.Contains("label menu/mainPanel/UINewShopItemSlot/lblItemNum0: 1", rewarded);
		}
	}

	// The tutorial can be skipped from its pause button: the run ends and the lobby gives the
	// tutorial's items but no rubies; the next launch offers it no more. (Declining it before it
	// starts is HostTests.EnterWith360LoginOnALaterLaunch.)
	[Fact]
	public void SkippingTheTutorial()
	{
		using (HostRun host = Lobby(prefs))
		{
			host.Run("click popupTutorialStart/btnStart");
			host.WaitFor("run: tutorial", 8f);
			host.Run("click pauseBtn");
			Assert.Contains("label UISystemPopup/lblContent: 确定跳过新手教程吗？", host.Run("show"));
			host.Run("click UISystemPopup/btnOk");
			host.Run("wait 3");
			string lobby = host.Run("show");
			Assert.Contains("screen: menu", lobby);
			Assert.Contains("popups: popupTutorialReward", lobby);
			host.Run("click btnReward");
			string skipped = host.Run("show");
			Assert.Contains("popups: popupDR", skipped);
			Assert.Contains("label menu/leftGold/lblValue: 0", skipped);
			Assert.Contains("label menu/mainPanel/UINewShopItemSlot/lblItemNum0: 1", skipped);
			host.Run("quit");
		}
		using (HostRun host = Lobby(prefs))
			Assert.DoesNotContain("popupTutorialStart", host.Run("show"));
	}

	// A ride on trial (TryOut, 30 minutes) runs with the ride's own revive: a fall into the first gap
	// goes on without the revive offer. Once its time is up the lobby takes the ride back.
	[Fact]
	public void RideOnTrialRunsWithItsRevive()
	{
		Prefs(("unlockVehicleCount", 1), ("vehicle", "RIDE22"), ("unlockVehicle0", "RIDE22"), ("tryVehicleCount", 1),
			("vehicleLevels21", 25), ("vehicleEvolutionLevels21", 1), ("RIDE22", DateTime.Now.AddMinutes(20).ToString()));
		using (HostRun host = Lobby(prefs))
		{
			Assert.Contains("label menu/lblVehicleName: 神域天马", host.Run("show"));
			host.Run("click btnStartNormalInMain");
			host.WaitFor("run: play", 14f);
			host.Run("wait 3");
			string revived = host.Run("show");
			Assert.Contains("popups: none", revived);
			Assert.DoesNotContain("dead", revived);
			Assert.Matches("label gameui/distanceLabel: [2-9][0-9]m", revived);
		}
		Prefs(("unlockVehicleCount", 1), ("vehicle", "RIDE22"), ("unlockVehicle0", "RIDE22"), ("tryVehicleCount", 1),
			("vehicleLevels21", 25), ("vehicleEvolutionLevels21", 1), ("RIDE22", DateTime.Now.AddMinutes(-1).ToString()));
		using (HostRun host = Lobby(prefs))
			Assert.Contains("label menu/lblVehicleName: 无坐骑", host.Run("show"));
	}

	// Every fourth start, three minutes after the tutorial, a start button shows the offer of a
	// locked character or ride first; closing it starts the run.
	[Fact]
	public void OfferBeforeARunStartsItWhenClosed()
	{
		Prefs(("BeginGameTime", DateTime.Now.AddMinutes(-10).ToString()));
		using (HostRun host = Lobby(prefs))
		{
			host.Run("click btnStartWrInMain");
			string offer = host.Run("show");
			Assert.Contains("screen: menu", offer);
			Assert.Contains("popups: Pop_vehicle3", offer);
			host.Run("click Pop_vehicle3/btnColose");
			Assert.Contains("run: play", host.WaitFor("run: play", 14f));
		}
	}

	// With 20 rubies the result's next-map button buys the locked map 2, pays its notice's coins and
	// starts the run there.
	[Fact]
	public void NextMapIsBoughtForRubies()
	{
		Prefs(("gold", 20), ("money", 100));
		using (HostRun host = Lobby(prefs))
		{
			host.Run("click btnStartNormalInMain");
			host.WaitFor("run: play", 14f);
			host.WaitFor("popups: popupRivie", 8f);
			host.Run("click popupRivie/btnClose");
			host.WaitFor("popups: popupResult, popupBestScore", 10f);
			host.Run("click popupBestScore/btnOk");
			host.Run("click btn_next");
			string next = host.Run("show");
			Assert.Contains("label popup_next/Next_Prompt: 森林", next);
			Assert.Contains("label popup_next/Next_Money: +1000", next);
			host.Run("click NextButton");
			Assert.Contains("run: play", host.WaitFor("run: play", 14f));
			host.Run("key Escape");
			host.Run("click btnGoMenu");
			host.Run("wait 2");
			string lobby = host.Run("show");
			Assert.Contains("label menu/leftGold/lblValue: 0", lobby);
			Assert.Contains("label menu/leftMoney/lblValue: 1,102", lobby);
		}
	}

	// Collisions: landing on a monster fells it (50 points) and bounces the player up; running into
	// it ends the run. Footholds over a gap hold a player who lands on them.
	[Fact]
	public void MonsterIsStompedFromAboveAndKillsFromTheSide()
	{
		Prefs();
		foreach (bool stomp in new[] { true, false })
			using (HostRun host = Lobby(prefs, 7))
			{
				host.Run("click btnStartNormalInMain");
				host.WaitFor("run: play", 14f);
				host.WaitFor("ground: 111111__", 3f);
				Tap(host, "touchBtn");
				host.WaitFor("ground: 333333", 6f);
				Tap(host, "touchBtn");
				string ahead = host.WaitFor("hurdle normal0_0 [6-7][0-9][0-9],630", 4f);
				Assert.Contains("label gameui/scoreLabel: 44", ahead);
				if (stomp)
				{
					Tap(host, "touchBtn");
					host.Run("wait 0.5");
					string felled = host.Run("show");
					Assert.Contains("label gameui/scoreLabel: 99", felled);
					Assert.Contains("in the air", felled);
					// On the ground again, a jump lands on the footholds over the next gap.
					host.WaitFor("on the ground", 2f);
					host.WaitFor("foothold [2-5][0-9][0-9],408", 4f);
					Tap(host, "touchBtn");
					Assert.Contains("player x 125 y 408 on the ground", host.WaitFor("y 408 on the ground", 1f));
				}
				else
				{
					string hit = host.WaitFor("dead", 2f);
					Assert.Contains("dead", hit);
					Assert.Matches("hurdle normal0_0 1[0-9][0-9],630", hit);
					Assert.Contains("label gameui/scoreLabel: 49", hit);
				}
			}
	}

	// A shield takes a monster's hit: the monster is felled once (50 points, not 100) and the player
	// runs on through it as a ghost.
	[Fact]
	public void ShieldTakesTheHitAndFellsTheMonsterOnce()
	{
		Prefs(("unlockVehicleCount", 1), ("vehicle", "RIDE20"), ("unlockVehicle0", "RIDE20"));
		using (HostRun host = Lobby(prefs, 3))
		{
			host.Run("click btnStartNormalInMain");
			host.WaitFor("run: play", 14f);
			host.WaitFor("ground: 111111__", 3f);
			Tap(host, "touchBtn");
			host.WaitFor("ground: 333333", 6f);
			Tap(host, "touchBtn");
			string ahead = host.WaitFor("hurdle normal0_0 [6-7][0-9][0-9],630", 4f);
			Assert.Contains("items: magnet, shield", ahead);
			Assert.Contains("label gameui/scoreLabel: 48", ahead);
			host.Run("wait 0.5");
			string hit = host.Run("show");
			Assert.DoesNotContain("dead", hit);
			Assert.Contains("items: magnet, shield, ghost", hit);
			Assert.Contains("label gameui/scoreLabel: 103", hit);
		}
	}
}
