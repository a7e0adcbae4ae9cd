using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

// The parts reached through the game server: rune stones, breeding and the championship settings.
// Each test starts a later launch (tutorial, guide and today's reward done; coins, rubies and two
// rides on the phone) on scene_loading and types what a user types.
public class JoinsTests : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "joins-" + Guid.NewGuid().ToString("N") + ".json");

	public JoinsTests()
	{
		HostRun.WritePrefs(prefs, ("xinshouyindao_view", -1), ("xinshouyindao_btn", -1), ("Newfeature", 2), ("money", 50000), ("gold", 100),
			("360CheckBox", 1), ("unlockCharsCount", 1), ("unlockVehicleCount", 2),
			("unlockChars0", "CHAR1"), ("type", "CHAR1"), ("unlockVehicle0", "RIDE1"), ("unlockVehicle1", "RIDE2"));
	}

	public void Dispose() { HostRun.Delete(prefs); }

	static string Buttons(string shown)
	{
		return shown.Split('\n').First(l => l.StartsWith("buttons: "));
	}

	// Shop -> rune stone bag -> explore: send the character to the open zone, finish it early for
	// rubies, collect the stone found.
	[Fact]
	public void ExploreARuneStoneZone()
	{
		using (HostRun host = HostRun.InLobby(prefs))
		{
			host.Run("click goShopInMainBtn");
			host.Run("click btnRuneStone");
			host.Run("click btnGoExplore");
			host.Run("click popupFindRuneStone/runeStoneFieldSlots0/btnSetChar");
			host.Run("wait 0.1");
			host.Run("click popupSelectChar/0");
			host.Run("click btnAccept");
			Assert.Contains("runeStoneFieldSlots0/pnlLeftTime/lblLeftTime: 59分", host.Run("show"));

			host.Run("click popupFindRuneStone/runeStoneFieldSlots0/btnSelect");
			Assert.Contains("label UISystemPopup/lblContent: 立即完成探索需要", host.Run("show"));
			host.Run("click UISystemPopup/btnOk");
			Assert.Contains("runeStoneFieldSlots0/pnlLeftTime/lblLeftTime: 探索完成！", host.Run("show"));

			host.Run("click popupFindRuneStone/runeStoneFieldSlots0/btnSelect");
			string result = host.Run("show");
			Assert.Contains("popups: popupFindRuneStone, popupRuneStoneResult", result);
			Assert.Contains("label popupRuneStoneResult/lblName: 恭喜您获得", result);
		}
	}

	// Buy two stones, reinforce one with the other (the result adds what the preview shows), equip
	// it: the stone info then offers to take it off, which takes it off.
	[Fact]
	public void BuyReinforceAndEquipRuneStones()
	{
		using (HostRun host = HostRun.InLobby(prefs))
		{
			host.Run("click goShopInMainBtn");
			host.Run("click btnRuneStone");
			host.Run("click btnBuyRuneStone0");
			string bought = host.Run("show");
			Assert.Contains("label popupRuneStoneResult/lblName: 恭喜您获得", bought);
			Assert.Contains("label popupRuneStoneBack/pnlList/slots0/lblLevel: [FFFFFF]Lv.1", bought);
			host.Run("click popupRuneStoneResult/btnClose");
			host.Run("click btnBuyRuneStone0");
			host.Run("click popupRuneStoneResult/btnClose");

			host.Run("click btnGoReinforcement");
			host.Run("click btnSelectedRuneStone_target");
			host.Run("wait 0.1");
			host.Run("click popupRuneStoneBack/pnlList/slots0/btnClick");
			host.Run("click popupRuneStoneBack/pnlSelectRuneStone/0");
			host.Run("wait 0.1");
			host.Run("click popupRuneStoneBack/pnlList/slots0/btnClick");
			Assert.Contains("slider popupRuneStoneBack/pnlSelectRuneStone/barPreview_after: 0.60", host.Run("show"));
			host.Run("click btnStartReinforcement");
			host.Run("wait 2");
			Assert.Contains("label popupRuneStoneInfo/lblRuneStoneExp: 60%", host.Run("show"));

			host.Run("click popupRuneStoneInfo/0");
			host.Run("click popupRuneStoneInfo/btnClose");
			host.Run("click popupRuneStoneBack/pnlSelectRuneStone/runeStoneSlot_target/btnClick");
			Assert.DoesNotContain("btnTakeOff", Buttons(host.Run("show")));
			host.Run("click popupRuneStoneBack/btnCloseSub");
			host.Run("wait 0.1");
			host.Run("click popupRuneStoneBack/pnlList/slots0/btnClick");
			Assert.Contains(" btnTakeOff ", Buttons(host.Run("show")));
			host.Run("click btnTakeOff");
			host.Run("wait 0.1");
			host.Run("click popupRuneStoneBack/pnlList/slots0/btnClick");
			Assert.DoesNotContain("btnTakeOff", Buttons(host.Run("show")));
		}
	}

	// A stone bought from the game server is paid from the phone's coins, and both stay after a
	// relaunch: the server keeps its state beside the phone's.
	[Fact]
	public void ABoughtRuneStoneIsPaidAndKept()
	{
		using (HostRun host = HostRun.InLobby(prefs))
		{
			host.Run("click goShopInMainBtn");
			host.Run("click btnRuneStone");
			host.Run("click btnBuyRuneStone0");
			Assert.Contains("label menu/leftMoney/lblValue: 48,000", host.Run("show"));
		}
		using (HostRun host = HostRun.InLobby(prefs))
		{
			host.Run("click goShopInMainBtn");
			host.Run("click btnRuneStone");
			string bag = host.Run("show");
			Assert.Contains("label menu/leftMoney/lblValue: 48,000", bag);
			Assert.Contains("label popupRuneStoneBack/pnlList/slots0/lblLevel: [FFFFFF]Lv.1", bag);
		}
	}

	// A stone at level 40 is not offered for reinforcement, a power stone not even as a target, and
	// a power stone cannot be equipped.
	[Fact]
	public void MaxedStonesAreNotReinforcedAndPowerStonesNotEquipped()
	{
		using (HostRun host = HostRun.InLobby(prefs))
		{
			host.Run("click goShopInMainBtn");
			host.Run("click btnRuneStone");
			host.Run("click btnBuyRuneStone0");
			host.Run("click popupRuneStoneResult/btnClose");
			host.Run("click btnBuyRuneStone0");
			host.Run("click popupRuneStoneResult/btnClose");
			IList stones = ServerStones(host);
			Field(stones[0], "exp", 78000);
			Field(stones[1], "type", "POWER");
			// Buying a zone brings the server's stones along.
			host.Run("click btnGoExplore");
			host.Run("click popupFindRuneStone/runeStoneFieldSlots1/btnSelect");
			host.Run("click UISystemPopup/btnOk");
			host.Run("click btnRuneStoneBack");
			host.Run("wait 0.1");
			string bag = host.Run("show");
			Assert.Contains("label popupRuneStoneBack/pnlList/slots0/lblLevel: [FF0000]Lv.40", bag);
			Assert.Contains("label popupRuneStoneBack/pnlList/slots0(Clone)/lblLevel: 强化石", bag);

			host.Run("click btnGoReinforcement");
			host.Run("click btnSelectedRuneStone_target");
			host.Run("wait 0.1");
			Assert.DoesNotContain("pnlList/slots0", host.Run("show"));

			host.Run("click popupRuneStoneBack/btnCloseSub");
			host.Run("click popupRuneStoneBack/btnCloseSub");
			host.Run("wait 0.1");
			host.Run("click popupRuneStoneBack/pnlList/slots0(Clone)/btnClick");
			host.Run("click popupRuneStoneInfo/0");
			Assert.Contains("label UISystemPopup/lblContent: 强化石无法装备。", host.Run("show"));
		}
	}

	// A star rune (its kind set on the server, as a draw would) equipped on the runner adds 16% of the
	// coins' points to the same seeded run's total, shown as the rune stone bonus.
	[Fact]
	public void AnEquippedRuneStoneAddsToTheRunsTotal()
	{
		string without = RunToTheResult(false);
		Assert.Contains("label popupResult/lblRuneStoneBonus: 0分", without);
		Assert.Contains("label popupResult/lblTotalScore: 1,481", without);
		string with = RunToTheResult(true);
		Assert.Contains("label popupResult/lblScore: 11分", with);
		Assert.Contains("label popupResult/lblRuneStoneBonus: 2分", with);
		Assert.Contains("label popupResult/lblTotalScore: 1,483", with);
	}

	string RunToTheResult(bool equipped)
	{
		using (HostRun host = HostRun.InLobby(prefs))
		{
			if (equipped)
			{
				host.Run("click goShopInMainBtn");
				host.Run("click btnRuneStone");
				host.Run("click btnBuyRuneStone0");
				Field(ServerStones(host)[0], "type", "RSTB1");
				host.Run("click popupRuneStoneResult/btnClose");
				host.Run("click popupRuneStoneBack/pnlList/slots0/btnClick");
				host.Run("click popupRuneStoneInfo/0");
				host.Run("click popupRuneStoneInfo/btnClose");
				host.Run("click popupRuneStoneBack/btnCloseCancel");
			}
			host.Seed(1);
			host.Run("click btnStartNormalInMain");
			host.WaitFor("popups: .*popupRivie", 20f);
			host.Run("click popupRivie/btnClose");
			return host.WaitFor("popupBestScore", 10f);
		}
	}

	// The game server's rune stones, in the order bought (set up as a long-playing player's).
	static IList ServerStones(HostRun host)
	{
		Assembly player = host.Assemblies.First(a => a.GetName().Name == "UnityPlayer");
		object server = player.GetType("UnityPlayer.Host").GetField("server", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		object state = server.GetType().GetProperty("Player").GetValue(server);
		IDictionary stones = (IDictionary)state.GetType().GetField("runeStones").GetValue(state);
		return stones.Values.Cast<object>().ToList();
	}

	static void Field(object target, string name, object value)
	{
		target.GetType().GetField(name).SetValue(target, value);
	}

	// Vehicle popup -> breeding nests: breed Fenrir (grade C) with Unicorn (the only grade D
	// partner), finish early for rubies and collect the essence bred.
	[Fact]
	public void BreedTwoRides()
	{
		using (HostRun host = HostRun.InLobby(prefs))
		{
			host.Run("click changeVehicleBtn");
			host.Run("click btnGoHybrid");
			Assert.Contains("label popupHybridizationPlace/hybridizationPlaceSlots0/lblInfo: 每次培育3000金币", host.Run("show"));
			host.Run("click popupHybridizationPlace/hybridizationPlaceSlots0/btnSelect");
			host.Run("click btnGoSelectTarget0");
			host.Run("wait 0.5");
			host.Run("click popupHybridization/pnlList/slots0/btnSelect");
			host.Run("click btnGoSelectTarget1");
			host.Run("wait 0.5");
			string partners = host.Run("show");
			Assert.Contains("label popupHybridization/pnlList/slots0/lblInfo: Lv.0 独角兽", partners);
			Assert.DoesNotContain("芬里尔", partners);
			host.Run("click popupHybridization/pnlList/slots0/btnSelect");
			host.Run("click btnGoHybridizationPrimium");
			Assert.Contains("label UISystemPopup/lblContent: 确定花费3000金币进行培育吗？", host.Run("show"));
			host.Run("click UISystemPopup/btnOk");
			host.Run("wait 2.1");
			Assert.Contains("hybridizationPlaceSlots0/pnlLeftTime/lblLeftTime: 59分", host.Run("show"));

			host.Run("click popupHybridizationPlace/hybridizationPlaceSlots0/btnSelect");
			host.Run("click UISystemPopup/btnOk");
			Assert.Contains("hybridizationPlaceSlots0/pnlLeftTime/lblLeftTime: 培育完成！", host.Run("show"));
			host.Run("click popupHybridizationPlace/hybridizationPlaceSlots0/btnSelect");
			Assert.Contains("label popupHybridResult/lblName: 恭喜您获得[B21010]芬里尔精华[-]！", host.Run("show"));
		}
	}

	// The championship nickname is sent on submit and comes back from the server on the next
	// opening; a cancelled edit is not sent. "Join" unticked stays unticked.
	[Fact]
	public void SetTheChampionshipNickname()
	{
		using (HostRun host = HostRun.InLobby(prefs))
		{
			host.Run("click btnOpenChampSetting");
			host.Run("type iptNickname Rex");
			host.Run("click cbxOptionJoinChamp");
			host.Run("click popupChampSetting/btnCloseSubmit");
			host.Run("click btnOpenChampSetting");
			host.Run("type iptNickname Q");
			host.Run("click popupChampSetting/btnCloseCancel");
			host.Run("click btnOpenChampSetting");
			host.Run("wait 0.1");
			string setting = host.Run("show");
			Assert.Contains("label popupChampSetting/lblChecks0: R\nlabel popupChampSetting/lblChecks1: e\nlabel popupChampSetting/lblChecks2: x\n", setting);
			Assert.Contains("checkbox popupChampSetting/cbxOptionJoinChamp: [ ]", setting);
		}
	}
}
