/*
 * Drives the sign-in, mission, achievement, tutorial-reward, privilege-code, marathon,
 * kill-monster, weekly-ranking, advert and event-page flows through HostRun, asserting on the text
 * that show and click print. Each test writes its own prefs file through WritePrefs, except the
 * first-launch one, which writes none. It then opens one or more HostRun sessions on that file.
 * Where a later session or a direct file read checks what was kept, the earlier session sends quit
 * or the prefs are rewritten before it. Dispose deletes the file after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using Xunit;

// Rewards, missions and events through the host program: each test starts on scene_loading (most
// from a prefs file it writes: the tutorial done, today signed in, the counters a job needs) and
// types what a user types, reading what show prints.
public class RewardsTests : IDisposable
{
	/// <summary>
	/// The GUID gives every test instance its own file, so tests never share saved state; xUnit
	/// builds a new instance for each test.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), "rewards-" + Guid.NewGuid().ToString("N") + ".json");

	public void Dispose() { HostRun.Delete(prefs); }

	/// <summary>
	/// Gives the day offset days from today as an eight-digit year-month-day integer, so Day(-1) is
	/// yesterday's, the form these tests store in LoadSignedDay.
	/// </summary>
	static int Day(int offset) { return int.Parse(DateTime.Today.AddDays(offset).ToString("yyyyMMdd")); }

	// A later launch: the tutorial and the first-play notices done, today signed in, then the values given.
	void WritePrefs(params (string key, object value)[] values)
	{
		// The two fixed pairs come first and the caller's pairs are spread after them;
		// WritePrefs() with no arguments writes only these two.
		HostRun.WritePrefs(prefs, [("Newfeature", 2), ("isFirstPlayGame", 1), .. values]);
	}

	// ------------------------------------------------------------------ daily sign-in

	[Fact]
	public void ClaimTheDailySignInReward()
	{
		// Yesterday as the last signed day leaves today's sign-in owed, so the lobby opens popupDR
		// on arrival.
		WritePrefs(("LoadSignedDay", Day(-1)));
		using (HostRun host = new HostRun(prefs))
		{
			// The trailing newline ensures popupDR is the only popup listed.
			Assert.Contains("popups: popupDR\n", host.Lobby());
			host.Run("click popupDR/btnClose");
			// The wait gives the reward time to reach the coin label before show reads it.
			host.Run("wait 2");
			string signed = host.Run("show");
			Assert.Contains("label menu/leftMoney/lblValue: 1,288", signed);
			Assert.DoesNotContain("popupDR", signed);
			host.Run("quit");
		}
		// A fresh launch on the same file must not offer today's sign-in a second time.
		using (HostRun host = new HostRun(prefs))
			Assert.DoesNotContain("popupDR", host.Lobby());
	}

	[Fact]
	public void TheSignInStreakCountsDaysAndTheSecondCycleUsesTheSecondTable()
	{
		// A streak of 3 with yesterday signed makes today's claim the pet reward shown below.
		WritePrefs(("LoadSignedDay", Day(-1)), ("ContinuousSignedDays", 3));
		using (HostRun host = new HostRun(prefs))
		{
			Assert.Contains("popups: popupDR\n", host.Lobby());
			host.Run("click popupDR/btnClose");
			host.Run("wait 3.5");
			string pet = host.Run("show");
			Assert.Contains("label menu/popupDetail/nowPetSlot/lblName: [042D6D]超稀有宠物4[-]", pet);
			Assert.Contains("label menu/lblPetLandName: 超稀有宠物4", pet);
			host.Run("click btnPopupClose");
			// The outputs of wait and show are joined, so the popup list counts wherever it is
			// printed.
			Assert.Contains("popups: popup_task, popup_task/popupMission\n", host.Run("wait 0.1") + host.Run("show"));
		}
		// A player who has that pet already gets 2500 coins, then the task list.
		WritePrefs(("LoadSignedDay", Day(-1)), ("ContinuousSignedDays", 3), ("unlockPetscountPET_S_004", 1), ("unlockPetsSuperRare3", "PET_S_004"));
		using (HostRun host = new HostRun(prefs))
		{
			host.Lobby();
			host.Run("click popupDR/btnClose");
			host.Run("wait 2");
			string money = host.Run("show");
			Assert.Contains("label menu/leftMoney/lblValue: 2,500", money);
			Assert.Contains("popups: popup_task, popup_task/popupMission\n", money);
		}
		// NotFirst7Days marks the second cycle, which opens popupDR2 rather than popupDR and pays
		// rubies.
		WritePrefs(("LoadSignedDay", Day(-1)), ("ContinuousSignedDays", 6), ("NotFirst7Days", 1));
		using (HostRun host = new HostRun(prefs))
		{
			Assert.Contains("popups: popupDR2\n", host.Lobby());
			host.Run("click popupDR2/btnClose");
			host.Run("wait 2");
			Assert.Contains("label menu/leftGold/lblValue: 30", host.Run("show"));
			host.Run("quit");
		}
		// After quit, the file on disk itself is read to check that the streak was reset to 0.
		Assert.Contains("\"ContinuousSignedDays\": 0", File.ReadAllText(prefs));
	}

	// ------------------------------------------------------------------ missions and achievements (41, 42)

	[Fact]
	public void ClaimAMissionRewardOnceAndOnlyWhenDone()
	{
		// H_current 1 completes the first mission only, so slot 0 reads 1/1 and slot 1 refuses its
		// reward.
		WritePrefs(("H_current", 1));
		using (HostRun host = new HostRun(prefs))
		{
			host.Lobby();
			host.Run("click btnOpenMission");
			Assert.Contains("label popup_task/popupMission/missionSlots0/lblProgressValue: 1/1", host.Run("show"));
			// A refused click prints "not clickable" instead of acting.
			Assert.Contains("not clickable", host.Run("click popup_task/popupMission/missionSlots1/btnReward"));

			host.Run("click popup_task/popupMission/missionSlots0/btnReward");
			string reward = host.Run("show");
			Assert.Contains("label UISystemPopup/rewardPanel/lblItemQuentity: +10", reward);
			Assert.Contains("label menu/leftGold/lblValue: 10", reward);
			Assert.Contains("label popup_task/popupMission/missionSlots0/lblInfo: 单局得[FFE648]5000[-]分以上", reward);
			host.Run("click UISystemPopup/rewardPanel/btnClose");
			// A second claim of the same mission is refused.
			Assert.Contains("not clickable", host.Run("click popup_task/popupMission/missionSlots0/btnReward"));
		}
	}

	[Fact]
	public void ClaimAnAchievementRewardOnceAndOnlyWhenReached()
	{
		// MT25 at 60 meets the goal behind AchievementList2 but not the one behind
		// AchievementList1.
		WritePrefs(("MT25", 60));
		using (HostRun host = new HostRun(prefs))
		{
			host.Lobby();
			host.Run("click btnOpenMission");
			host.Run("click cbxCateRecords");
			Assert.Contains("not clickable", host.Run("click popup_task/popup_Achievement/RootObj/AchievementList1/btnReward"));
			host.Run("click popup_task/popup_Achievement/RootObj/AchievementList2/btnReward");
			string claimed = host.Run("show");
			Assert.Contains("label menu/achReward/lblNumber: +5", claimed);
			Assert.Contains("label menu/leftGold/lblValue: 5", claimed);
			// The counter shows one of the 30 achievements claimed.
			Assert.Contains("label popup_task/labNumber: (1/30)", claimed);
			host.Run("click menu/achReward/btnClose");
			Assert.Contains("not clickable", host.Run("click popup_task/popup_Achievement/RootObj/AchievementList2/btnReward"));
			host.Run("quit");
		}
		// After a relaunch the claim stays spent and the gold stays at 5.
		using (HostRun host = new HostRun(prefs))
		{
			host.Lobby();
			host.Run("click btnOpenMission");
			host.Run("click cbxCateRecords");
			Assert.Contains("not clickable", host.Run("click popup_task/popup_Achievement/RootObj/AchievementList2/btnReward"));
			Assert.Contains("label menu/leftGold/lblValue: 5", host.Run("show"));
		}
	}

	// ------------------------------------------------------------------ tutorial reward, privilege code (43, 44)

	[Fact]
	public void ClaimTheTutorialRewardAfterSkippingIt()
	{
		// No prefs are written, so this is a first launch and the tutorial offer appears.
		using (HostRun host = new HostRun(prefs))
		{
			host.Lobby();
			host.Run("click popupTutorialStart/btnCancel");
			Assert.Contains("popups: popupTutorialReward", host.Run("show"));
			host.Run("click btnReward");
			string lobby = host.Run("show");
			// Each of the four item slots holds one item after the reward.
			for (int i = 0; i < 4; i++)
				Assert.Contains("label menu/mainPanel/UINewShopItemSlot/lblItemNum" + i + ": 1", lobby);
			Assert.Contains("popups: popupDR\n", lobby);
		}
	}

	[Fact]
	public void RedeemAPrivilegeCodeAndRefuseAWrongOrUsedOne()
	{
		WritePrefs();
		using (HostRun host = new HostRun(prefs))
		{
			host.Lobby();
			host.Run("click btnPrivilegeGift");
			// A code that is not on the list is refused with the error popup.
			host.Run("type inputPrivilegeGift 123456");
			host.Run("click btnOK_inputPanel");
			Assert.Contains("label UISystemPopup/lblContent: 特权码输入错误", host.Run("show"));
			host.Run("click UISystemPopup/btnOk");

			// A code of the code's own permanent list.
			host.Run("type inputPrivilegeGift 893144");
			host.Run("click btnOK_inputPanel");
			// Accepting a listed code first opens a preview of its gift, and nothing is paid until
			// btnOK_giftPanel.
			Assert.Contains("label menu/PrivilegeGiftManager/PopupPrivilegeGift/pg_money: 10000", host.Run("show"));
			host.Run("click btnOK_giftPanel");
			string granted = host.Run("show");
			Assert.Contains("label menu/leftMoney/lblValue: 10,000", granted);
			Assert.Contains("label menu/leftGold/lblValue: 30", granted);

			// The same code entered again in the same session is refused, and the coins stay at
			// 10,000.
			host.Run("click btnPrivilegeGift");
			host.Run("type inputPrivilegeGift 893144");
			host.Run("click btnOK_inputPanel");
			string used = host.Run("show");
			Assert.Contains("label UISystemPopup/lblContent: 特权码输入错误", used);
			Assert.Contains("label menu/leftMoney/lblValue: 10,000", used);
		}
	}

	// ------------------------------------------------------------------ marathon, kill-monster (45, 46)

	[Fact]
	public void ClaimMarathonBonusesOnlyForDistancesReached()
	{
		// The whole weeks since a fixed start day: the cast applies to TotalDays before the
		// integer division, so 20 days gives week 2. Storing this week here keeps the saved
		// distances.
		int week = (int)(DateTime.Now - new DateTime(2015, 2, 9)).TotalDays / 7;
		// MapSelectDistanceIndex2 appears in row m_MarathonMaps1, and at 25000m the 401 bonus is
		// out of reach.
		WritePrefs(("weekIndexCleanData", week), ("weekCleanData", 1), ("MapSelectDistanceIndex1", 40000), ("MapSelectDistanceIndex2", 25000));
		using (HostRun host = OpenMarathon())
		{
			Assert.Contains("label popupMarathon/m_MarathonMaps1/m_MapDistanceLabel: 25000m", host.Run("show"));
			Assert.Contains("not clickable", host.Run("click m_BtnBonus401"));

			host.Run("click m_BtnBonus200");
			string bonus = host.Run("show");
			Assert.Contains("label popupMarathon/m_BonusTip/m_BonusTipLabel: 恭喜您获得 | 20000金币", bonus);
			Assert.Contains("label popupMarathon/m_MarathonMaps0/m_PointLabel1: 已领取", bonus);
			host.Run("click m_BtnCloseTip");
			host.Run("click m_BtnBonus400");
			host.Run("click m_BtnCloseTip");
			string both = host.Run("show");
			// The 200 bonus paid 20,000 coins and the 400 bonus paid 20 rubies.
			Assert.Contains("label menu/leftMoney/lblValue: 20,000", both);
			Assert.Contains("label menu/leftGold/lblValue: 20", both);
			Assert.Contains("not clickable", host.Run("click m_BtnBonus200"));
		}
		// The first opening in a new week clears last week's distances before the rows are drawn.
		WritePrefs(("weekIndexCleanData", week - 1), ("weekCleanData", 1), ("MapSelectDistanceIndex2", 25000));
		using (HostRun host = OpenMarathon())
		{
			Assert.Contains("label popupMarathon/m_MarathonMaps1/m_MapDistanceLabel: 0m", host.Run("show"));
			Assert.Contains("not clickable", host.Run("click m_BtnBonus201"));
		}
	}

	/// <summary>
	/// The caller owns the returned session and disposes it through its using block.
	/// </summary>
	HostRun OpenMarathon()
	{
		HostRun host = new HostRun(prefs);
		host.Lobby();
		host.Run("click btn_activity");
		host.Run("click btnMarathon");
		return host;
	}

	[Fact]
	public void ViewTheKillMonsterEvent()
	{
		// The reset key joins the year, month and day without padding, so a one-digit month or day
		// adds only one digit. It marks today's reset as already done, so the 650 stored kills are
		// kept.
		WritePrefs(("monster_k_3", 650), ("mkKillFinishDay", 1), ("mkResetNum" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day, 1));
		using (HostRun host = new HostRun(prefs))
		{
			host.Lobby();
			// A run left from its pause menu keeps the kills saved earlier today, the view unopened.
			host.Run("click btnStartNormalInMain");
			// A run must be under way before the pause menu can send the player back to the lobby.
			host.WaitFor("run: play", 14f);
			host.Run("click pauseBtn");
			host.Run("click btnGoMenu");
			host.Run("wait 2");
			host.Run("click btn_activity");
			host.Run("click btnKillMonster");
			string view = host.Run("show");
			Assert.Contains("popups: popupEvent, popupMonsterKill", view);
			// The view shows 600 of 600 although 650 kills are stored.
			Assert.Contains("label popupMonsterKill/m_MonsterKillNumLabel1: 600", view);
			Assert.Contains("label popupMonsterKill/m_MonsterKillNumLabel2: /600", view);
			host.Run("click popupMonsterKill/m_BtnClose");
			Assert.DoesNotContain("popupMonsterKill", host.Run("show"));
		}
	}

	// ------------------------------------------------------------------ weekly ranking prize, advert, event page (47, 48, 50)

	[Fact]
	public void ClaimTheWeeklyRankingPrizeOnce()
	{
		WritePrefs();
		using (HostRun host = new HostRun(prefs))
		{
			// Last week's world ranking: six players ahead of this phone, which comes seventh.
			string phone = host.StartOutput.Substring(host.StartOutput.LastIndexOf(":::") + 3).Trim();
			using (HttpClient http = new HttpClient())
				for (int i = 0; i <= 6; i++)
				{
					// The scores fall from 1000 by 100: i=6 posts 400, the seventh best, under the
					// phone's id, and i from 0 to 5 post under other ids.
					FormUrlEncodedContent record = new FormUrlEncodedContent(new Dictionary<string, string> { { "nick", "p" + i }, { "score", (1000 - i * 100).ToString() } });
					// .Result blocks until the server answers, and EnsureSuccessStatusCode throws
					// on an error status, which fails the test before the lobby opens.
					http.PostAsync(host.ServerUrl + "score/" + (i < 6 ? "other" + i : phone), record).Result.EnsureSuccessStatusCode();
				}
			host.Lobby();
			host.Run("click btn_activity");
			Assert.Contains("label popupEvent/Real_reward/RewardText: 虚拟物品奖励", host.Run("show"));
			host.Run("click btnRealreward");
			string prize = host.Run("show");
			Assert.Contains("label Reward2/RankingText: 恭喜您在本周排行榜活动中获得 | 第[fbd8c2]7[-]名", prize);
			Assert.Contains("label menu/leftGold/lblValue: 50", prize);
			Assert.Contains("not clickable", host.Run("click btnRealreward"));
			host.Run("quit");
		}
		// After a relaunch the prize stays claimed, and the gold stays at 50.
		using (HostRun host = new HostRun(prefs))
		{
			host.Lobby();
			host.Run("click btn_activity");
			Assert.Contains("not clickable", host.Run("click btnRealreward"));
			Assert.Contains("label menu/leftGold/lblValue: 50", host.Run("show"));
		}
	}

	[Fact]
	public void ViewAnAdvertOnlyWhenOneIsOffered()
	{
		WritePrefs();
		using (HostRun host = new HostRun(prefs))
		{
			host.Lobby();
			host.Run("click btn_activity");
			host.Run("click btnAD");
			// Without an offer, btnAD opens no advert.
			Assert.DoesNotContain("menu_AD", host.Run("show"));
		}
		using (HostRun host = new HostRun(prefs))
		{
			// The offer is made before Lobby, so the launch opens menu_AD straight away.
			host.OfferAd();
			Assert.Contains("popups: menu_AD\n", host.Lobby());
			host.Run("click menu_AD/btnClose");
			host.Run("click btn_activity");
			host.Run("click btnAD");
			Assert.Contains("popups: menu_AD, popupEvent", host.Run("show"));
		}
	}

	[Fact]
	public void TheEventPageAndViewerHaveNoEventWithoutTheServer()
	{
		WritePrefs();
		using (HostRun host = new HostRun(prefs))
		{
			// Nor does the lobby offer the events viewer: the server has sent no events.
			Assert.DoesNotContain("btnSpecialProduct", host.Lobby());
			host.Run("click btnOpenEtc");
			host.Run("click btnEvent");
			Assert.Contains("label UISystemPopup/lblContent: 当前没有活动哦。", host.Run("show"));
		}
	}
}
