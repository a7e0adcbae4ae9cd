using System;
using System.IO;
using Xunit;

// The game server's events and promoted product through the host program: each test
// starts on scene_loading from a later launch (the tutorial done, today signed in), with the server
// running its events or offering its sale, and types what a user types, reading what show prints.
public class EventsTests : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "events-" + Guid.NewGuid().ToString("N") + ".json");

	public EventsTests()
	{
		HostRun.WritePrefs(prefs, ("Newfeature", 2), ("isFirstPlayGame", 1));
	}

	public void Dispose() { HostRun.Delete(prefs); }

	[Fact]
	public void ClaimTheWeeklyAwardInTheEventsViewer()
	{
		using (HostRun host = new HostRun(prefs))
		{
			host.RunEvents();
			// The first day's attendance reward, paid by the server at sign-in, reaches the phone.
			string lobby = host.Lobby();
			Assert.Contains("label menu/lblEventName: EVT_ATTENDANCE", lobby);
			Assert.Contains("label menu/leftMoney/lblValue: 1,000", lobby);
			host.Run("click btnSpecialProduct");
			host.Run("wait 2");
			// The first day is attended; days 2 and 3 show their rewards.
			Assert.Contains("label popupEventsViewer/pnlCate0/attendanceSlots0(Clone)/rewardIcon/lblQuentity: x5", host.Run("show"));
			host.Run("click cbxCate5");
			Assert.Contains("label popupEventsViewer/pnlCate5/cate5AwardSlots0/lblAwardInfo2: 其他所有玩家", host.Run("show"));
			// A player with no place in the world ranking takes the last line.
			host.Run("click btnGetReward");
			host.Run("wait 0.5");
			string claimed = host.Run("show");
			Assert.Contains("label popupEventsViewer/pnlCate5/cate5AwardSlots0/lblReceivedRewardInBtn: x5已领取", claimed);
			Assert.Contains("label menu/leftGold/lblValue: 5", claimed);
			Assert.DoesNotContain("btnGetReward", claimed);
		}
	}

	[Fact]
	public void BuyThePromotedProductOnlyWhenThePlatformPays()
	{
		using (HostRun host = new HostRun(prefs))
		{
			host.OfferSale();
			Assert.Contains("label menu/lblSpecialProductTitle: 宝石特惠", host.Lobby());
			host.Run("click btnSpecialProduct");
			Assert.Contains("label popupSaleMarket/lblAfter: 5.00", host.Run("show"));
			host.Run("click popupSaleMarket/btnBuy");
			Assert.Contains("label UISystemPopup/lblContent: 购买失败。", host.Run("show"));
		}
		using (HostRun host = new HostRun(prefs))
		{
			host.OfferSale();
			host.PayPlatform();
			host.Lobby();
			host.Run("click btnSpecialProduct");
			host.Run("click popupSaleMarket/btnBuy");
			host.Run("wait 0.5");
			string bought = host.Run("show");
			Assert.Contains("label UISystemPopup/lblContent: 购买成功，获得100宝石。", bought);
			Assert.Contains("label menu/leftGold/lblValue: 100", bought);
			Assert.DoesNotContain("btnSpecialProduct", bought);
		}
	}
}
