using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

// The slips whose mend a job's result rests on. The event panel is driven through the
// host; the run's scoring, fever and item odds through the game's own objects, joined as Main joins
// them, on the engine stand-in.
public class SlipsTests : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "slips-" + Guid.NewGuid().ToString("N") + ".json");

	public void Dispose() { HostRun.Delete(prefs); }

	// The week's ranking event pays place 21 with code 100, two double-score cards; the kill event
	// lists each day's kill target.
	[Fact]
	public void EventPanelPaysTheRankRewardAndShowsTheKillTargets()
	{
		File.WriteAllText(prefs, "{\"ints\":{\"tutorialStep\":1,\"xinshouyindao_btn\":1,\"xinshouyindao_view\":1}}");
		using (HostRun host = new HostRun(prefs))
		using (HttpClient http = new HttpClient())
		{
			// Twenty other players posted better scores this week than this phone did.
			string duid = Regex.Match(host.StartOutput, "whoareyou:::[^:]*:::[^:]*:::(\\w+)").Groups[1].Value;
			string url = (string)host.Assemblies.First(a => a.GetName().Name == "Game").GetType("EpiServer").GetField("serverUrl").GetValue(null);
			for (int i = 0; i <= 20; i++)
			{
				Dictionary<string, string> record = new Dictionary<string, string> { { "nick", "p" + i }, { "score", (5000 - i).ToString() } };
				http.PostAsync(url + "score/" + (i < 20 ? "rival" + i : duid), new FormUrlEncodedContent(record)).Result.Dispose();
			}

			host.Lobby();
			host.Run("click btn_activity");
			host.Run("click btnRealreward");
			string reward = host.Run("show");
			Assert.Contains("label Reward2/RewardNumber: +2", reward);
			Assert.Contains("label menu/mainPanel/UINewShopItemSlot/lblItemNum7: 2\n", reward);

			host.Run("click btnKillMonster");
			Assert.Contains("label popupMonsterKill/m_Days_MKNum0: 500\n", host.Run("show"));
		}
	}

	static T Field<T>(string name) where T : FieldObject
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		T fo = go.AddComponent<T>();
		fo.bodies = new List<BoxCollider>();
		fo.ani = go.AddComponent<tk2dAnimatedSprite>();
		go.SetActive(true);
		return fo;
	}

	// A run as Main holds it: the player, the item status, the pools a kill draws on, the managers
	// the score and fever report to.
	static Main NewRun()
	{
		Engine.Reset();
		PlayerInfo pi = new GameObject("PlayerInfo").AddComponent<PlayerInfo>();
		pi.tutorialStep = 1;
		pi.nowPlayingChar = "CHAR1";
		pi.nowPlayingVehicle = pi.pet = pi.pet2 = string.Empty;
		new GameObject("LoadingCameraManager").AddComponent<LoadingCameraManager>();
		new GameObject("AdvancedMissionManager").AddComponent<AdvancedMissionManager>().SetTodayMissionData();
		EffectManager effects = new GameObject("EffectManager").AddComponent<EffectManager>();
		effects.snowEmitter = effects.snowEmitter_back = new GameObject("snow").AddComponent<ParticleEmitter>();
		new GameObject("CameraManager").AddComponent<CameraManager>();
		UIManager ui = new GameObject("UIManager").AddComponent<UIManager>();
		ui.scoreLabel = new GameObject("scoreLabel").AddComponent<UILabel>();
		SoundManager sm = new GameObject("SoundManager").AddComponent<SoundManager>();
		sm.press = sm.allkill = sm.feverStart = sm.feverStart_super = sm.booster = sm.magnet = new GameObject("sound").AddComponent<SoundObject>();

		Main main = new GameObject("Main").AddComponent<Main>();
		main.player = Field<Player>("player");
		main.player.x = 450;
		main.player.y = 241;
		main.player.vehicle = string.Empty;
		main.player.nowCharType = "CHAR1";
		main.startedGameData = pi;
		main.allKillEffect = main.bgObjects[0] = Field<FieldObject>("bg");
		main.petLand = Field<PetLand>("petLand");
		main.petSky = Field<PetSky>("petSky");
		main.effectFieldManager = new GameObject("effects").AddComponent<FieldObjectManager>();
		main.effectFieldManager.targetObject = Field<Effect>("effect");
		main.labelFieldManager = new GameObject("labels").AddComponent<FieldLabelManager>();
		main.labelFieldManager.targetLabel = new GameObject("label").AddComponent<FieldLabel>();
		main.labelFieldManager.targetLabel.label = main.labelFieldManager.targetLabel.label2 = new GameObject("text").AddComponent<UILabel>();
		// Main keeps the run's item status in a private list it fills in GameStart.
		ItemStatusManager items = new GameObject("ItemStatusManager").AddComponent<ItemStatusManager>();
		typeof(Main).GetField("itemStatusManagerList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, new List<ItemStatusManager> { items });
		items.effBomb = items.effBooster = items.effBooster_last = items.effBooster_pet = items.effBooster_pet2 = items.effMagnet = items.effShield = Field<FieldObject>("eff");
		items.Init();
		main.playStatus = PlayStatusEnum.IN_PLAY;
		main.distance = 0f;
		main.feverMax = 800f;
		GameData.ResetDataSet();
		GameData.Reset();
		return main;
	}

	// An all-kill pops a monster standing on the runner once: one score, one map-3 kill; a spring
	// under an all-kill is no kill. The run's total then counts the distance at 10 points a metre,
	// times the map's bonus.
	[Fact]
	public void AllKillScoresEachMonsterOnceAndTheTotalCountsTheDistance()
	{
		Main main = NewRun();
		PlayerPrefs.SetInt("mapSelect", 3);
		ActivityMonsterKill.GameMode = 2;
		ActivityMonsterKill.m_MonsterKillInMap3 = 0;
		try
		{
			Hurdle tornado = Field<Hurdle>("tornado");
			tornado.Init(main.player.x, 0, "tornado");
			tornado.InitScore(50);
			tornado.y = main.player.y;
			Hurdle spring = Field<Hurdle>("spring");
			spring.Init(main.player.x + 300, 0, "spring");
			main.isAllKilling.Set(true);
			for (int frame = 0; frame < 3; frame++)
			{
				tornado.MoveAndUpdate(0, main.hurdle1fFieldManager);
				spring.MoveAndUpdate(0, main.hurdle1fFieldManager);
			}
			Assert.Equal(50, GameData.GetScore());
			Assert.Equal(1, ActivityMonsterKill.m_MonsterKillInMap3);

			GameData.SetDistance(500);
			Assert.Equal(5050, GameData.GetNowScore());
			Assert.Equal(7575, GameData.GetTotalScoreWithClassBonus());
		}
		finally
		{
			ActivityMonsterKill.GameMode = 0;
		}
	}

	// In the attack mode a monster that the runner lands on while the attack reaches it is killed
	// by the attack alone: one score, and the runner lives.
	[Fact]
	public void AttackKillsAMonsterOnceAndSparesTheRunner()
	{
		Main main = NewRun();
		Player.GameType = 1;
		Player.AttackDistance = 200;
		// A seed with which the kill drops no wing coin, as the run here has no coin field.
		Engine.RandomSeed = 2;
		try
		{
			Hurdle monster = Field<Hurdle>("monster");
			monster.animations = new Animation[0];
			monster.Init(main.player.x, 0, "normal0_0_attack");
			monster.InitScore(50);
			monster.y = main.player.y;
			monster.MoveAndUpdate(0, main.hurdle1fFieldManager);
			Assert.Equal(50, GameData.GetScore());
			Assert.False(main.player.isDied);
		}
		finally
		{
			Player.GameType = 0;
			Player.AttackDistance = 0;
			Engine.RandomSeed = null;
		}
	}

	// The first fever of a run rolls a super fever at the first tier, 10%.
	[Fact]
	public void FirstFeverRollsTheFirstSuperFeverTier()
	{
		Main main = NewRun();
		new GameObject("MapDataStrChamp").AddComponent<MapDataStrChamp>();
		main.mapDataList = new GameObject("MapDataList").AddComponent<MapDataList>();
		main.mapDataList.setMapDatas();
		main.lands = new Land[0];
		main.mapData = new List<int>();
		main.mapMiddleData = new List<int>();
		main.mapFootHoldData = new List<float>();
		main.mapItemData = new List<int[]>();
		main.mapHurdleData = new List<float[]>();
		main.mapSpeedData = new List<float>();
		main.isUseFieldItem = new List<bool>();
		Engine.RandomSeed = 13;
		int super = 0;
		for (int i = 0; i < 1000; i++)
		{
			GameData.number_fever = 0;
			main.itemStatusManager.StartFever();
			if (main.itemStatusManager.isSuperFever == true) super++;
		}
		Engine.RandomSeed = null;
		Assert.InRange(super, 75, 125);
	}

	// A booster pet and a bomb pet of the same multiple raise the chance of their item alike.
	[Fact]
	public void PetsOfOneMultipleRaiseTheirItemAlike()
	{
		Main main = NewRun();
		// Far enough into the run that no item of the box is swapped for another.
		main.distance = 200000f;
		PlayerInfo pi = PlayerInfo.GetInstance();
		// The maps' random item box, item 11.
		Coin box = Field<Coin>("box");
		Engine.RandomSeed = 7;
		int[] got = new int[2];
		string[] pets = { "PET_P_005", "PET_P_004" };
		string[] items = { "booster", "bomb" };
		for (int p = 0; p < 2; p++)
		{
			pi.petData = pi.GetPetData(pets[p]);
			for (int i = 0; i < 2000; i++)
			{
				box.Init(11, 800, 300, 0);
				if (box.ani.CurrentClip.name == items[p]) got[p]++;
			}
		}
		Engine.RandomSeed = null;
		pi.petData = null;
		Assert.InRange(got[0] - got[1], -100, 100);
	}
}
