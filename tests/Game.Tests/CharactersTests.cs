using System;
using System.IO;
using System.Text.Json;
using Xunit;

// The lobby's character, ride and pet popups through the host program: each test starts a later
// launch (tutorial done, today's sign-in taken) from a prefs file it writes, types what a user types
// and reads what show prints and what the game saved.
public class CharactersTests : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "chars-" + Guid.NewGuid().ToString("N") + ".json");

	public void Dispose() { HostRun.Delete(prefs); }

	// A later launch with the free first pet taken, then more PlayerPrefs entries.
	HostRun Lobby(params (string key, object value)[] values)
	{
		HostRun.WritePrefs(prefs, [("LoadSignedDay", 99999999), ("FirstPet", 3), .. values]);
		return HostRun.InLobby(prefs);
	}

	string Saved(string kind, string key)
	{
		using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(prefs)))
			return doc.RootElement.GetProperty(kind).GetProperty(key).ToString();
	}

	const string Chars = "popupChangeChartacter/characterSlots";
	const string Rides = "popupChangeVehicle/vehicleSlots";
	const string Pets = "popupChangePet/slotField/slotPrefab(Clone)";

	[Fact]
	public void ChangeTheCharacter()
	{
		using (HostRun host = Lobby(("unlockCharsCount", 2), ("unlockChars0", "CHAR1"), ("unlockChars1", "CHAR3"), ("type", "CHAR1")))
		{
			host.Run("click changeCharacterBtn");
			host.Run("click btnNext");
			host.Run("click " + Chars + "2/btnSelect");
			Assert.Contains("label menu/lblCharName: 小怪物", host.Run("show"));
		}
		Assert.Equal("CHAR3", Saved("strings", "type"));
	}

	[Fact]
	public void BuyACharacter()
	{
		using (HostRun host = Lobby(("money", 20000)))
		{
			host.Run("click changeCharacterBtn");
			host.Run("click btnNext");
			host.Run("click btnNext");
			host.Run("click " + Chars + "0/btnSelect");
			string bought = host.Run("show");
			Assert.Contains("label menu/lblCharName: 精灵公主", bought);
			Assert.Contains("label popupChangeChartacter/viewerMoney/lblValue: 10,000", bought);

			// Lily is sold for real money: the Android side's unpaid answer leaves her locked.
			host.Run("click btnPrev");
			host.Run("click btnPrev");
			Assert.Contains("android answered: 0:::buychar:::CHAR10", host.Run("click " + Chars + "0/btnSelect") + host.Run("wait 0.1"));
			Assert.Contains("label " + Chars + "0/pnlPrice/lblPrice: 12.00", host.Run("show"));
			host.Pay();
			Assert.Contains("android answered: 9:::buychar:::CHAR10", host.Run("click " + Chars + "0/btnSelect") + host.Run("wait 0.1"));
			Assert.Contains("label menu/lblCharName: 龙卷风", host.Run("show"));
		}
		Assert.Equal("CHAR10", Saved("strings", "type"));
		Assert.Equal("10000", Saved("ints", "money"));
		Assert.Equal("3", Saved("ints", "unlockCharsCount"));
	}

	// The relay popup lists the owned characters but the current one, then locked ones; a tap on an
	// owned one makes it the relay runner and keeps the choice.
	[Fact]
	public void SetTheRelayCharacter()
	{
		using (HostRun host = Lobby(("unlockCharsCount", 3), ("unlockCharsLvCHAR2", 3), ("unlockCharsLvCHAR3", 7),
			("unlockChars0", "CHAR1"), ("unlockChars1", "CHAR2"), ("unlockChars2", "CHAR3"), ("type", "CHAR1"), ("relayReadyCharacter", "CHAR2")))
		{
			host.Run("click changeCharacterBtn");
			host.Run("click btnSetRelay");
			Assert.Contains("label popupChangeRelayCharacter/characterSlots1/lblLevel: Lv.7", host.Run("show"));
			host.Run("click popupChangeRelayCharacter/characterSlots1/btnSelect");
			host.Run("click popupChangeRelayCharacter/characterSlots2/btnSelect");
			host.Run("click popupChangeRelayCharacter/btnClose");
		}
		Assert.Equal("CHAR3", Saved("strings", "relayReadyCharacter"));
	}

	// Below level 15 a level costs coins, from 15 rubies.
	[Fact]
	public void LevelUpACharacterAndARide()
	{
		using (HostRun host = Lobby(("money", 20000), ("gold", 100), ("unlockVehicleCount", 1), ("vehicleLevels0", 15),
			("unlockVehicle0", "RIDE1"), ("vehicle", "RIDE1")))
		{
			host.Run("click changeCharacterBtn");
			host.Run("click btnNext");
			host.Run("click btnNext");
			host.Run("click " + Chars + "1/btnLevelUp");
			Assert.Contains("label popupLevelup/btnLevelUp/lblLevelUpNeedGold: 100", host.Run("show"));
			host.Run("click popupLevelup/btnLevelUp");
			host.Run("wait 2");
			string character = host.Run("show");
			Assert.Contains("label popupLevelup/lblTitle: 克洛伊 Lv.1", character);
			Assert.Contains("label popupChangeChartacter/viewerMoney/lblValue: 19,900", character);
			host.Run("click popupLevelup/btnClose");

			host.Run("click changeVehicleBtn");
			host.Run("click btnNext");
			host.Run("click " + Rides + "2/btnLevelUp");
			Assert.Contains("label popupLevelup/btnLevelUp/lblLevelUpNeedGold: 4", host.Run("show"));
			host.Run("click popupLevelup/btnLevelUp");
			host.Run("wait 2");
			string ride = host.Run("show");
			Assert.Contains("label popupLevelup/lblTitle: 芬里尔 Lv.16", ride);
			Assert.Contains("label popupChangeVehicle/viewerGold/lblValue: 96", ride);
		}
		Assert.Equal("1", Saved("ints", "unlockCharsLvCHAR1"));
		Assert.Equal("16", Saved("ints", "vehicleLevels0"));
	}

	// Short of coins the level-up offers the coin shop; at level 25 there is no level-up at all,
	// neither on the card nor through the paid full level-up.
	[Fact]
	public void LevelUpRefusedWhenShortOrAtTheTop()
	{
		using (HostRun host = Lobby(("money", 50), ("unlockCharsCount", 2), ("unlockCharsLvCHAR1", 25),
			("unlockChars0", "CHAR1"), ("unlockChars1", "CHAR3"), ("type", "CHAR1")))
		{
			Assert.DoesNotContain("android got", host.Run("click btnOpenFindRuneStone") + host.Run("wait 0.1"));
			host.Run("click changeCharacterBtn");
			host.Run("click btnNext");
			host.Run("click " + Chars + "2/btnLevelUp");
			host.Run("click popupLevelup/btnLevelUp");
			string refused = host.Run("show");
			Assert.Contains("label UISystemPopup/lblContent: 您的金币不足", refused);
			Assert.Contains("label popupLevelup/lblTitle: 小怪物 Lv.0", refused);
			host.Run("click UISystemPopup/btnCancel");
			host.Run("click popupLevelup/btnClose");
			host.Run("click btnNext");
			string top = host.Run("show");
			Assert.Contains("label " + Chars + "1/lblLevel: Lv.25", top);
			Assert.DoesNotContain(Chars + "1/btnLevelUp", top);
		}
		Assert.Equal("50", Saved("ints", "money"));
	}

	[Fact]
	public void MaxLevelACharacter()
	{
		using (HostRun host = Lobby(("money", 100)))
		{
			Assert.Contains("android answered: 0:::charfulllevelup:::CHAR1:::1", host.Run("click btnOpenFindRuneStone") + host.Run("wait 0.1"));
			Assert.Contains("label menu/lblCharLevel: Lv.0", host.Run("show"));
			host.Pay();
			host.Run("click btnOpenFindRuneStone");
			host.Run("wait 2");
			string paid = host.Run("show");
			Assert.Contains("label menu/lblCharLevel: Lv.25", paid);
			Assert.Contains("label popupLevelup/lblTitle: 克洛伊 Lv.25", paid);
		}
		Assert.Equal("25", Saved("ints", "unlockCharsLvCHAR1"));
	}

	// A tap on the ride in use gets off it.
	[Fact]
	public void ChangeAndDismountTheRide()
	{
		using (HostRun host = Lobby(("unlockVehicleCount", 2), ("unlockVehicle0", "RIDE5"), ("unlockVehicle1", "RIDE1"), ("vehicle", "RIDE5")))
		{
			host.Run("click changeVehicleBtn");
			host.Run("click btnNext");
			host.Run("click " + Rides + "2/btnSelect");
			Assert.Contains("label menu/lblVehicleName: 芬里尔", host.Run("show"));
			host.Run("click " + Rides + "2/btnSelect");
			Assert.Contains("label menu/lblVehicleName: 无坐骑", host.Run("show"));
		}
		Assert.Equal("", Saved("strings", "vehicle"));
	}

	[Fact]
	public void BuyARide()
	{
		using (HostRun host = Lobby(("gold", 100)))
		{
			host.Run("click changeVehicleBtn");
			host.Run("click btnNext");
			host.Run("click " + Rides + "0/btnSelect");
			string bought = host.Run("show");
			Assert.Contains("label menu/lblVehicleName: 牧神", bought);
			Assert.Contains("label popupChangeVehicle/viewerGold/lblValue: 0", bought);

			// The White Tiger is sold for real money.
			Assert.Contains("android answered: 0:::buyride:::RIDE4", host.Run("click " + Rides + "1/btnSelect") + host.Run("wait 0.1"));
			Assert.Contains("label menu/lblVehicleName: 牧神", host.Run("show"));
			host.Pay();
			host.Run("click " + Rides + "1/btnSelect");
			host.Run("wait 0.1");
			Assert.Contains("label menu/lblVehicleName: 白虎", host.Run("show"));
		}
		Assert.Equal("RIDE4", Saved("strings", "vehicle"));
		Assert.Equal("2", Saved("ints", "unlockVehicleCount"));
	}

	// A ride at level 25 evolves for real money: it starts again at level 0 of the evolved table.
	[Fact]
	public void EvolveARide()
	{
		using (HostRun host = Lobby(("unlockVehicleCount", 1), ("vehicleLevels4", 25), ("unlockVehicle0", "RIDE5"), ("vehicle", "RIDE5")))
		{
			host.Run("click changeVehicleBtn");
			host.Run("click btnNext");
			host.Run("click " + Rides + "0/btnEvolution");
			Assert.Contains("label popupEvolution/lblCost: 6.00", host.Run("show"));
			Assert.Contains("android answered: 0:::jinhua", host.Run("click popupEvolution/btnEvolution") + host.Run("wait 0.1"));
			Assert.Contains("label menu/lblVehicleLevel: Lv.25", host.Run("show"));
			host.Pay();
			host.Run("click popupEvolution/btnEvolution");
			host.Run("wait 2.5");
			string evolved = host.Run("show");
			Assert.Contains("label menu/lblVehicleLevel: Lv.0", evolved);
			Assert.Contains("label " + Rides + "0/lblLevel: Lv.0", evolved);
		}
		Assert.Equal("1", Saved("ints", "vehicleEvolutionLevels4"));
	}

	// A sky pet goes to the sky slot, a land pet to the land slot; the detail view of a pet in use
	// takes it off.
	[Fact]
	public void ChangeThePets()
	{
		using (HostRun host = Lobby(("unlockPetsLegend1", "PET_L_002"), ("unlockPetsLegend4", "PET_L_005")))
		{
			host.Run("click btnSub1");
			host.Run("click " + Pets + "/btnSelectPet");
			host.Run("click btnPopupSelect");
			host.Run("click " + Pets + "#6/btnSelectPet");
			host.Run("click btnPopupSelect");
			string both = host.Run("show");
			Assert.Contains("label menu/lblPetSkyName: 传奇宠物2", both);
			Assert.Contains("label menu/lblPetLandName: 传奇宠物5", both);
			host.Run("click " + Pets + "#6/btnSelectPet");
			host.Run("click btnPopupPetCancel");
			Assert.Contains("label menu/lblPetLandName: 无陆地宠物", host.Run("show"));
		}
		Assert.Equal("PET_L_002", Saved("strings", "pet2"));
		Assert.Equal("", Saved("strings", "pet"));
	}

	// A coin summon draws a normal or rare pet, a ruby summon a rare or better one; each shows the
	// new pet, which can be put on at once.
	[Fact]
	public void SummonPets()
	{
		using (HostRun host = Lobby(("money", 20000), ("gold", 100)))
		{
			host.Run("click btnSub1");
			host.Run("click btnBuyPet");
			host.Run("wait 2");
			string summoned = host.Run("show");
			Assert.Contains("label popupChangePet/lblMyMoney: 17,500", summoned);
			Assert.Contains("label menu/popupDetail/nowPetSlot/lblName:", summoned);
			host.Run("click btnPopupSelect");
			string lobby = host.Run("show");
			Assert.False(lobby.Contains("无天空宠物") && lobby.Contains("无陆地宠物"));

			host.Run("click btnBuyPetPremium");
			host.Run("wait 2");
			Assert.Contains("label popupChangePet/lblMyGold: 80", host.Run("show"));
		}
		Assert.Equal("17500", Saved("ints", "money"));
		Assert.Equal("80", Saved("ints", "gold"));
	}

	// Short of coins or rubies, a purchase offers the shop and takes nothing: a character, a ride,
	// a pet summon. The relay button waits for a second character.
	[Fact]
	public void PurchasesRefusedWhenShort()
	{
		using (HostRun host = Lobby(("money", 1000), ("gold", 10)))
		{
			host.Run("click changeCharacterBtn");
			Assert.DoesNotContain("btnSetRelay", host.Run("show"));
			host.Run("click " + Chars + "2/btnSelect");
			Assert.Contains("label UISystemPopup/lblContent: 您的金币不足", host.Run("show"));
			host.Run("click UISystemPopup/btnCancel");
			host.Run("click popupChangeChartacter/btnCloseCancel");

			host.Run("click changeVehicleBtn");
			host.Run("click " + Rides + "1/btnSelect");
			Assert.Contains("label UISystemPopup/lblContent: 您的宝石不足", host.Run("show"));
			host.Run("click UISystemPopup/btnCancel");
			host.Run("click popupChangeVehicle/btnCloseCancel");

			host.Run("click btnSub1");
			host.Run("click btnBuyPet");
			string pet = host.Run("show");
			Assert.Contains("label UISystemPopup/lblContent: 您的金币不足", pet);
			Assert.DoesNotContain("popupDetail", pet);
			host.Run("click UISystemPopup/btnCancel");
			host.Run("click btnBuyPetPremium");
			Assert.Contains("label UISystemPopup/lblContent: 您的宝石不足", host.Run("show"));
		}
		Assert.Equal("1000", Saved("ints", "money"));
		Assert.Equal("10", Saved("ints", "gold"));
	}
}
