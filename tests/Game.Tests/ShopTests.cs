using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// The shop, the currencies, the paid packs and the lottery through the host program: each test
// launches the game on a second day of play (tutorial done, today's sign-in taken) with the coins
// and rubies it writes into the PlayerPrefs file, and types what a user types.
public class ShopTests : IDisposable
{
	const string Boosts = "menu/mainPanel/UINewShopItemSlot/";
	const string Maps = "menu/mainPanel/UIMapManager/listGrid/";
	const string Shop = "menu/shopPanel/UIShopPanel/";

	readonly string prefs = Path.Combine(Path.GetTempPath(), "shop-" + Guid.NewGuid().ToString("N") + ".json");

	public void Dispose() { HostRun.Delete(prefs); }

	HostRun Launch(int money, int gold, params (string key, object value)[] values)
	{
		HostRun.WritePrefs(prefs, [("LoadSignedDay", 99999999), ("money", money), ("gold", gold), .. values]);
		return HostRun.InLobby(prefs);
	}

	// Ticking a boost not owned buys one, unticking refunds it, slot n and n+4 exclude each
	// other, the relay boost needs a second character. The tap lands on the item strip, which finds
	// the box under the finger.
	[Fact]
	public void ChooseBoostItems()
	{
		using (HostRun host = Launch(3000, 0))
		{
			string tick = host.Run("click Checkbox1") + host.Run("show");
			Assert.Contains("checkbox " + Boosts + "Checkbox1: [x]", tick);
			Assert.Contains(Boosts + "moneyViewer/lblValue: 2,900", tick);
			string swap = host.Run("click Checkbox5") + host.Run("show");
			Assert.Contains("checkbox " + Boosts + "Checkbox1: [ ]", swap);
			Assert.Contains("checkbox " + Boosts + "Checkbox5: [x]", swap);
			Assert.Contains(Boosts + "moneyViewer/lblValue: 2,600", swap);
			string untick = host.Run("click Checkbox5") + host.Run("show");
			Assert.Contains("checkbox " + Boosts + "Checkbox5: [ ]", untick);
			Assert.Contains(Boosts + "moneyViewer/lblValue: 3,000", untick);
			string relay = host.Run("click Checkbox3") + host.Run("show");
			Assert.Contains("checkbox " + Boosts + "Checkbox3: [ ]", relay);
			Assert.Contains("使用接力跑需要另一名角色。", relay);
		}
	}

	// Only owned maps are selected; the next map is bought for 20 rubies, its popup
	// grants the bonus coins and leads into a run there.
	[Fact]
	public void SelectAndUnlockAMap()
	{
		using (HostRun host = Launch(3000, 30))
		{
			host.Run("click " + Maps + "maps1/btnSelect");
			Assert.Contains("sprite " + Maps + "maps0/background: map_background_1", host.Run("show"));
			string bought = host.Run("click " + Maps + "maps1/pnlPrice") + host.Run("show");
			Assert.Contains("label menu/leftGold/lblValue: 10", bought);
			Assert.Contains("label popup_next/Next_Money: +1000", bought);
			host.Run("click " + Maps + "maps0/btnSelect");
			string picked = host.Run("show");
			Assert.Contains("sprite " + Maps + "maps0/background: map_background_1", picked);
			Assert.Contains("sprite " + Maps + "maps1/background: map_background_2", picked);
			host.Run("click NextButton");
			Assert.Contains("screen: gameplay", host.Run("wait 1") + host.Run("show"));
			host.Run("quit");
		}
		using (HostRun host = new HostRun(prefs))
		{
			string lobby = host.Lobby();
			Assert.Contains("label menu/leftMoney/lblValue: 4,000", lobby);
			Assert.Contains("sprite " + Maps + "maps1/background: map_background_1", lobby);
			Assert.Contains(Maps + "maps2/pnlPrice", lobby);
		}
	}

	// With two maps owned, the saved first map shows selected when the list is filled.
	[Fact]
	public void MapListShowsTheSavedSelection()
	{
		using (HostRun host = Launch(0, 0, ("isUnlockedMap", 2), ("mapSelect", 1)))
			Assert.Contains("sprite " + Maps + "maps0/background: map_background_1", host.Run("show"));
	}

	// Boosts one or ten at a time, and the lucky potion at the price the shop shows, also
	// with a double-score boost (2000 coins) bought on the boost strip.
	[Fact]
	public void BuyBoostsAndTheLuckyPotionInTheShop()
	{
		using (HostRun host = Launch(20000, 0))
		{
			host.Run("click Checkbox8");
			host.Run("click goShopInMainBtn");
			host.Run("click itemSlots2");
			host.Run("click btnBuyItem");
			host.Run("click " + Shop + "cbxAmount10");
			string ten = host.Run("click btnBuyItem") + host.Run("show");
			Assert.Contains(Shop + "itemNums2: 11", ten);
			Assert.Contains(Shop + "viewerMoney/lblValue: 16,900", ten);
			string potion = host.Run("click itemSlots6") + host.Run("show");
			int price = int.Parse(Regex.Match(potion, "lblItemMoney: ([0-9,]+)").Groups[1].Value.Replace(",", ""));
			string bought = host.Run("click btnBuyItem") + host.Run("show");
			Assert.Contains(Shop + "viewerMoney/lblValue: " + (16900 - price).ToString("N0"), bought);
		}
	}

	// The ruby packs go to the Android side; unpaid grants nothing, paid grants the pack.
	[Fact]
	public void BuyRubies()
	{
		using (HostRun host = Launch(0, 30))
		{
			host.Run("click menu/leftGold/btnShopLink");
			string unpaid = host.Run("click btns1") + host.Run("show");
			Assert.Contains("android answered: 0:::buyruby:::120", unpaid);
			Assert.Contains("label UISystemPopup/currencyShop/lblMyGold: 30", unpaid);
			host.Pay();
			string paid = host.Run("click btns1") + host.Run("show");
			Assert.Contains("android answered: 9:::buyruby:::120", paid);
			Assert.Contains("label UISystemPopup/currencyShop/lblMyGold: 150", paid);
		}
	}

	// A coin pack costs rubies.
	[Fact]
	public void ExchangeRubiesForCoins()
	{
		using (HostRun host = Launch(0, 30))
		{
			host.Run("click menu/leftMoney/btnShopLink");
			string bought = host.Run("click btns1") + host.Run("show");
			Assert.Contains("label UISystemPopup/currencyShop/lblMyGold: 10", bought);
			Assert.Contains("label UISystemPopup/currencyShop/lblMyMoney: 12,000", bought);
		}
	}

	// The big gift pack, unpaid then paid: 10000 coins, 100 rubies, 5 of each potion.
	[Fact]
	public void BuyTheBigGiftPack()
	{
		using (HostRun host = Launch(0, 0))
		{
			host.Run("click btnOpenGift");
			Assert.Contains("android answered: 0:::buydalibao", host.Run("click popup_biggift/btnBuy"));
			Assert.Contains("label menu/leftMoney/lblValue: 0", host.Run("show"));
			host.Pay();
			host.Run("click btnOpenGift");
			Assert.Contains("android answered: 9:::buydalibao", host.Run("click popup_biggift/btnBuy"));
			string paid = host.Run("show");
			Assert.Contains("label menu/leftMoney/lblValue: 10,000", paid);
			Assert.Contains("label menu/leftGold/lblValue: 100", paid);
			for (int i = 4; i < 8; i++) Assert.Contains(Boosts + "lblItemNum" + i + ": 5", paid);
		}
	}

	// The first-purchase pack, unpaid then paid: 5 of boosts 1-4 and the ride RIDE3 at
	// level 25; its button goes.
	[Fact]
	public void BuyTheFirstPurchasePack()
	{
		using (HostRun host = Launch(0, 0))
		{
			host.Run("click btnShouChongLibao");
			Assert.Contains("android answered: 0:::shouchonglibao", host.Run("click popup_firstBigGift/btnBuy"));
			Assert.Contains("label menu/lblVehicleName: 无坐骑", host.Run("show"));
			host.Pay();
			host.Run("click btnShouChongLibao");
			Assert.Contains("android answered: 9:::shouchonglibao", host.Run("click popup_firstBigGift/btnBuy"));
			string paid = host.Run("show");
			Assert.Contains("label menu/lblVehicleLevel: Lv.25", paid);
			Assert.DoesNotContain("btnShouChongLibao", paid);
			for (int i = 0; i < 4; i++) Assert.Contains(Boosts + "lblItemNum" + i + ": 5", paid);
		}
	}

	// A coin draw costs 5000 and gives one pick; this pick draws a pet, shown in the pet
	// detail. A ruby draw costs 20 and gives three picks.
	[Fact]
	public void DrawTheLottery()
	{
		using (HostRun host = Launch(20000, 100))
		{
			host.Run("click btnOpenDrawLottery");
			host.Run("click popupDrawLottery/btnBuy");
			Assert.Contains("popupDrawLottery/viewerMoney/lblValue: 15,000", host.Run("wait 2") + host.Run("show"));
			host.Seed(35);
			host.Run("click btnCard1");
			string pick = host.Run("wait 4") + host.Run("show");
			Assert.Contains("label popupDrawLottery/lblItemName1: 召唤符", pick);
			Assert.Contains("label menu/popupDetail/lblPetInfo: 陆地宠物", pick);
			host.Run("click btnPopupClose");
			string rubies = host.Run("click popupDrawLottery/btnBuyX5") + host.Run("show");
			Assert.Contains("popupDrawLottery/viewerGold/lblValue: 80", rubies);
			Assert.Contains("popupDrawLottery/lblTip: 还可以抽奖3次", rubies);
		}
	}

	// The shop's pet egg goes through the game server; a new player's first egg is free
	// there as on the phone, and the pet is owned.
	[Fact]
	public void BuyTheFirstPetEggInTheShop()
	{
		using (HostRun host = Launch(1288, 0, ("FirstPet", 0)))
		{
			host.Run("click goShopInMainBtn");
			host.Run("click " + Shop + "itemSlots4");
			string bought = host.Run("click " + Shop + "btnBuyItem") + host.Run("wait 2") + host.Run("show");
			Assert.Contains(Shop + "viewerMoney/lblValue: 1,288", bought);
			Assert.Contains("label menu/popupDetail/nowPetSlot/lblName: [E0A571]普通宠物", bought);
		}
		Assert.Matches("\"unlockPetsNormal[0-9]+\": \"PET_N_", File.ReadAllText(prefs));
	}

	// Ten eggs, the shop's second buy of a launch with the box ticked, are checked and charged at the
	// 25,000 the shop shows (the phone checked them at 50,000).
	[Fact]
	public void BuyTenPetEggsInTheShop()
	{
		using (HostRun host = Launch(32500, 0, ("FirstPet", 3)))
		{
			host.Run("click goShopInMainBtn");
			host.Run("click " + Shop + "itemSlots4");
			host.Run("click " + Shop + "btnBuyItem");
			host.Run("click " + Shop + "cbxAmount10");
			host.Run("click " + Shop + "itemSlots4");
			string bought = host.Run("click " + Shop + "btnBuyItem") + host.Run("wait 2") + host.Run("show");
			Assert.Contains(Shop + "viewerMoney/lblValue: 7,500", bought);
			Assert.DoesNotContain("UISystemPopup", bought);
		}
	}

	// Ten eggs as a launch's first buy are ten, not one.
	[Fact]
	public void BuyTenPetEggsAsTheFirstBuy()
	{
		using (HostRun host = Launch(25000, 0, ("FirstPet", 3)))
		{
			host.Run("click goShopInMainBtn");
			host.Run("click " + Shop + "cbxAmount10");
			host.Run("click " + Shop + "itemSlots4");
			string bought = host.Run("click " + Shop + "btnBuyItem") + host.Run("wait 2") + host.Run("show");
			Assert.Contains(Shop + "viewerMoney/lblValue: 0", bought);
		}
	}

	// The shop page sells a ride's max level for rubies, priced as a character's (it was free):
	// short, the ruby shop is offered; with the rubies bought the ride reaches level 25.
	[Fact]
	public void ShopPageSellsTheRideMaxLevelForRubies()
	{
		using (HostRun host = Launch(0, 30, ("unlockVehicleCount", 1), ("vehicle", "RIDE1"), ("unlockVehicle0", "RIDE1")))
		{
			host.Run("click goShopInMainBtn");
			string refused = host.Run("click btnLevelUpVehicle") + host.Run("show");
			Assert.Contains("您的宝石不足", refused);
			Assert.Contains("label menu/lblVehicleLevel: Lv.0", refused);
			host.Pay();
			Assert.Contains("android answered: 9:::buyruby:::50", host.Run("click UISystemPopup/btnOk"));
			string bought = host.Run("click btnLevelUpVehicle") + host.Run("show");
			Assert.Contains("label menu/lblVehicleLevel: Lv.25", bought);
			Assert.Contains("label menu/leftGold/lblValue: 34", bought);
		}
	}

	// Short of coins or rubies, a boost, a coin pack, the next map and a lottery draw are refused:
	// the game offers the coin or ruby shop (whose rubies the Android side leaves unpaid).
	[Fact]
	public void RefusedWhenShort()
	{
		using (HostRun host = Launch(50, 0))
		{
			string boost = host.Run("click Checkbox1") + host.Run("show");
			Assert.Contains("checkbox " + Boosts + "Checkbox1: [ ]", boost);
			Assert.Contains("您的金币不足", boost);
			Assert.Contains("UISystemPopup/currencyShop/btns0/lblNum: 5,000", host.Run("click UISystemPopup/btnOk") + host.Run("show"));
			Assert.Contains("您的宝石不足", host.Run("click btns0") + host.Run("show"));
			Assert.Contains("android answered: 0:::buyruby:::50", host.Run("click UISystemPopup/btnOk"));
			host.Run("click btnShopOk");
			string map = host.Run("click " + Maps + "maps1/pnlPrice") + host.Run("show");
			Assert.Contains("您的宝石不足", map);
			host.Run("click UISystemPopup/btnCancel");
			host.Run("click btnOpenDrawLottery");
			Assert.Contains("您的金币不足", host.Run("click popupDrawLottery/btnBuy") + host.Run("show"));
			host.Run("click UISystemPopup/btnCancel");
			string after = host.Run("show");
			Assert.Contains("label menu/leftMoney/lblValue: 50", after);
			Assert.Contains("label menu/leftGold/lblValue: 0", after);
			Assert.Contains(Maps + "maps1/pnlPrice", after);
		}
	}
}
