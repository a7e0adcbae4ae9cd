// Stands in for the game's two scene files (scene_loading, scene_play): for each scene, the objects it
// holds at load, in the order they start, and the few facts of the scene the code relies on that the
// fill rules of SceneBuilder cannot know (array lengths, shared objects, components the code reads
// through GetComponent or .animation, where a screen's widgets sit, templates the code clones).
// Keys are "Class.field" (the field's owner) or "Class" (every object of that class).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Hosting;

namespace UnityPlayer
{
	static class SceneTable
	{
		public sealed class Obj
		{
			public string Path;
			public Type[] Types;
			public bool Active = true;
		}

		public sealed class Scene
		{
			public Obj[] Objects;
			// Links the scene sets that are not fields of a class (checkbox receivers), given the
			// scene's object of a table or popup class.
			public Action<Func<Type, Component>> Wire;
		}

		static Obj O(string path, params Type[] types) { return new Obj { Path = path, Types = types }; }
		static Obj O(Type type) { return new Obj { Path = type.Name, Types = new[] { type } }; }
		static Obj Off(string path, params Type[] types) { return new Obj { Path = path, Types = types, Active = false }; }

		// One object the scene names by two fields: the second takes the place of the first's blank.
		static GameObject Move(GameObject blank, GameObject go)
		{
			go.transform.parent = blank.transform.parent;
			UnityEngine.Object.DestroyImmediate(blank);
			return go;
		}

		public static readonly Dictionary<string, Scene> Scenes = new Dictionary<string, Scene>
		{
			{
				"scene_loading", new Scene
				{
					Objects = new[]
					{
						O(typeof(LoadScene)), O(typeof(wrui.UIConnector)), O(typeof(NetworkManager)), O(typeof(AndroidManager)),
					},
				}
			},
			{
				// Screens are switched by SceneManager.title/menu/gameplay/gameui; the lobby's parts sit
				// under menu, Main is the gameplay object. Starts run in this order: the ones UIManager
				// and the first GoMenu read come before SceneManager, which switches menu off.
				"scene_play", new Scene
				{
					Objects = new[]
					{
						O("title"), O("menu"), O("gameui"), O("netLoadingPanel"),
						O("menu/mainPanel", typeof(Animation)), O("menu/shopPanel", typeof(Animation)),
						O("menu/mainPanel/rankPageObject_weekely"), O("menu/mainPanel/rankPageObject_wr"),
						O("menu/mainPanel/UIMapManager", typeof(UIMapManager)),
						// The quick shop (the second tab of the main page) starts hidden; its Start reads the
						// shop data GoMenu loads.
						Off("menu/mainPanel/mainPanelShop", typeof(UIMainShopManager)),
						O("menu/mainPanel/UINewShopItemSlot", typeof(UINewShopItemSlot)),
						O("menu/shopPanel/UIShopPanel", typeof(UIShopPanel)),
						O(typeof(Options)), O(typeof(NetWorkADManager)), O(typeof(UIPopupNewbieGuide)),
						O(typeof(PlayerInfo)), O(typeof(ShopDatas)), O(typeof(SoundManager)),
						O("UISystemPopup", typeof(UISystemPopup), typeof(Camera)),
						O(typeof(LoadingCameraManager)), O(typeof(CameraManager)), O(typeof(PlayUIPositionManager)),
						O(typeof(ResourceManager)), O("menu/TryOut", typeof(TryOut)), O(typeof(AdvancedMissionManager)),
						O(typeof(EffectManager)), O(typeof(MainUIEffectManager)), O(typeof(PrefabManager)),
						O(typeof(MapDataStrChamp)), O("menu/PrivilegeGiftManager", typeof(PrivilegeGiftManager)), O(typeof(AndroidManager)),
						O("gameui/UICharAbilityDisplayer", typeof(UICharAbilityDisplayer)),
						O("gameplay", typeof(Main)), O(typeof(MathDatas)),
						O(typeof(UIManager)), O(typeof(SceneManager)),
						// The help window: PlayerInfo's version window (shown once after an update); closing
						// it shows the new-feature notice (its version_newfeature).
						Off("popupHelp", typeof(UIPopupHelp)),
					},
					Wire = get =>
					{
						// The boost checkboxes Checkbox1..8 lie under the item strip's drag collider, which
						// takes the tap; UINewShopItemSlot finds the box under the finger by name when
						// the drag ends. The result and ranking tabs report to their popup's OnActivate.
						UINewShopItemSlot slot = (UINewShopItemSlot)get(typeof(UINewShopItemSlot));
						slot.itemDragPanelContents.draggablePanel = slot.itemDraggablePanel;
						Covers.Clear();
						for (int i = 0; i < slot.checkBox.Count; i++)
						{
							slot.checkBox[i].name = "Checkbox" + (i + 1);
							Covers[slot.checkBox[i].gameObject] = slot.itemDragPanelContents.gameObject;
						}
						UIPopupResult result = (UIPopupResult)get(typeof(UIPopupResult));
						foreach (UICheckbox tab in new[] { result.cb_wr, result.cb_mission, result.cb_fr, result.cb_Event })
							tab.eventReceiver = result.gameObject;
						Social(get);
						UIPopupWorldRank_360 rank = (UIPopupWorldRank_360)get(typeof(UIPopupWorldRank_360));
						rank.cb_wr.eventReceiver = rank.cb_fr.eventReceiver = rank.gameObject;
						// The coin and ruby counters of the character and ride popups.
						UIPopupChangeCharcater chars = (UIPopupChangeCharcater)get(typeof(UIPopupChangeCharcater));
						UIPopupChangeVehicle rides = (UIPopupChangeVehicle)get(typeof(UIPopupChangeVehicle));
						chars.viewerMoney.type = rides.viewerMoney.type = "MONEY";
						chars.viewerGold.type = rides.viewerGold.type = "GOLD";
						// The coin and ruby viewers of the lobby, the shop pages and the lottery.
						UIManager ui = (UIManager)get(typeof(UIManager));
						UIShopPanel shop = (UIShopPanel)get(typeof(UIShopPanel));
						UIMainShopManager quick = (UIMainShopManager)get(typeof(UIMainShopManager));
						UIPopupDrawLottery lottery = (UIPopupDrawLottery)get(typeof(UIPopupDrawLottery));
						foreach (UIMoneyViewer v in new[] { ui.leftMoney, slot.moneyViewer, shop.viewerMoney, quick.viewerMoney, lottery.viewerMoney })
							v.type = "MONEY";
						foreach (UIMoneyViewer v in new[] { ui.leftGold, shop.viewerGold, quick.viewerGold, lottery.viewerGold })
							v.type = "GOLD";
						// The shop's CP and premium slots sit in their category panels, which the shop shows and hides;
						// its category tabs are one radio group, the normal one first.
						Into(shop.pnlCategories[1], shop.itemSlots_cp, shop.itemNums_cp, shop.itemAmounts_cp);
						Into(shop.pnlCategories[2], shop.itemSlots_premium, shop.itemNums_premium, shop.itemAmounts_premium);
						foreach (UICheckbox tab in new[] { shop.cbxCateNormal, shop.cbxCateCpmarket, shop.cbxCatePremiumMarket })
							tab.radioButtonRoot = shop.transform;
						shop.cbxCateCpmarket.isChecked = shop.cbxCatePremiumMarket.isChecked = false;
						// The lottery's cards card1..8 hold a face and a back (the pick button); turning
						// a card shows one and hides the other.
						for (int i = 0; i < lottery.objCard.Count; i++)
						{
							GameObject card = lottery.objCard[i], face = lottery.cardFace[i], back = lottery.btnCard[i].gameObject;
							card.name = "card" + (i + 1);
							face.transform.parent = back.transform.parent = card.transform;
							Engine.SetClipActive(card.animation.GetClip("card_rotation_toBack"), face, false);
							Engine.SetClipActive(card.animation.GetClip("card_rotation_toBack"), back, true);
							Engine.SetClipActive(card.animation.GetClip("card_rotation_toFace"), back, false);
							Engine.SetClipActive(card.animation.GetClip("card_rotation_toFace"), face, true);
						}
						// Map rows are numbered from 1. The unlock popup's texts and bonus coins for maps
						// 2-5 are the scene's own values, which the first commit does not hold: the map
						// names of UIMapSlotScript.OnClickUnlock and round amounts stand in for them.
						UIMapManager maps = (UIMapManager)get(typeof(UIMapManager));
						for (int i = 0; i < maps.maps.Count; i++) maps.maps[i].mapSelectNum = i + 1;
						UIPopup_unlock_next next = (UIPopup_unlock_next)get(typeof(UIPopup_unlock_next));
						next.prompt = new[] { "森林", "城堡", "沙漠", "火山" };
						next.Money = new[] { "1000", "2000", "3000", "4000" };
						// The task popup's tabs (with their check marks) are one radio group and open on the
						// mission tab.
						foreach (UICheckbox tab in new[] { ui.popup_task.cbxCateOptions, ui.popup_task.cbxCateRecords })
						{
							tab.radioButtonRoot = ui.popup_task.transform;
							GameObject mark = new GameObject("checkSprite");
							mark.transform.parent = tab.transform;
							tab.checkSprite = mark.AddComponent<UISprite>();
						}
						ui.popup_task.cbxCateRecords.startsChecked = false;
						// Its mission list and achievements are its two pages.
						Into(ui.popup_task.gameObject, ui.popup_task.popup_mission, ui.popup_task.popup_Achievement);
						// The marathon's five map rows sit in its popup, map i+1 in row i, and each row's take
						// buttons are the popup's bonus buttons of that map.
						UIPopupMarathon marathon = (UIPopupMarathon)get(typeof(UIPopupMarathon));
						for (int i = 0; i < marathon.m_MarathonMaps.Length; i++)
						{
							UIPopupMarathonMap map = marathon.m_MarathonMaps[i];
							map.m_MapIndex = i + 1;
							map.transform.parent = marathon.transform;
							map.gameObject.SetActive(true);
							map.m_BtnTake1 = Move(map.m_BtnTake1, marathon.m_BtnBonus20[i].gameObject);
							map.m_BtnTake2 = Move(map.m_BtnTake2, marathon.m_BtnBonus40[i].gameObject);
						}
						// The events viewer: each tab's widgets sit in its panel pnlCate0..5.
						UIPopupEventsViewer events = (UIPopupEventsViewer)get(typeof(UIPopupEventsViewer));
						object[][] tabs =
						{
							new object[] { events.lblCate0Info0, events.lblCate0Info1, events.attendanceSlots },
							new object[] { events.lblEventInfo, events.distanceSlots, events.pnlNowPosition, events.pnlNowPoaitionInfo, events.charSlot, events.vehicleSlot,
								events.lblNowDistance, events.topPlayerFace, events.lblTopPlayerName, events.lblTopPlayerDistance, events.btnGoURL },
							new object[] { events.lblCate2Info0, events.lblCate2Info1, events.btnCate2Link, events.moonlightrunSlots, events.moonlightrunSlots2 },
							new object[] { events.imageCate3Content, events.btnCate3Link },
							new object[] { events.lblCate4Info0, events.lblCate4Info1, events.lblCate4needStarNum, events.pnlCate4Ok, events.btnCate4Reward, events.btnCate4Link,
								events.image4reward0, events.image4reward1, events.image4reward2, events.image4reward3 },
							new object[] { events.lblCate5Info0, events.lblCate5Info1, events.pnlCate5Covers, events.cate5AwardSlots, events.btnCate5Link },
						};
						for (int i = 0; i < tabs.Length; i++) Into(events.pnlCate[i], tabs[i]);
						// Its category boxes are one radio group, as are the currency shop's tabs (rubies first).
						foreach (UICheckbox tab in events.cbxCate) tab.radioButtonRoot = events.transform;
						UISystemPopup system = (UISystemPopup)get(typeof(UISystemPopup));
						foreach (UICheckbox tab in new[] { system.btnGoShoesShop, system.btnGoGoldShop, system.btnGoMoneyShop })
							tab.radioButtonRoot = system.shopPanel.transform;
						system.btnGoShoesShop.isChecked = system.btnGoMoneyShop.isChecked = false;
						// The kill-count window reads today's kills in its Awake at load (a run saves them) and
						// is hidden until opened.
						get(typeof(UIPopupKillMonster)).gameObject.AddComponent<HiddenAfterAwake>();
						// The offers shown before a run: a locked character or ride each.
						string[][] offers = { new[] { "1", "CHAR2" }, new[] { "1", "CHAR3" }, new[] { "2", "RIDE6" }, new[] { "2", "RIDE16" } };
						for (int i = 0; i < ui.Pop_vehicle.Length; i++)
						{
							ui.Pop_vehicle[i].character_vehicle = offers[i][0];
							ui.Pop_vehicle[i].code = offers[i][1];
						}
					},
				}
			},
		};

		// Puts widgets (objects, components or arrays of them) in a panel.
		static void Into(GameObject panel, params object[] widgets)
		{
			foreach (object w in widgets)
				foreach (object o in w as IEnumerable ?? new[] { w })
					(o as GameObject ?? ((Component)o).gameObject).transform.parent = panel.transform;
		}

		// Hides its object at load, after the Awake of the components made before it.
		sealed class HiddenAfterAwake : MonoBehaviour
		{
			void Awake() { gameObject.SetActive(false); }
		}

		// Objects lying over others under the finger (set by Wire): a tap on the key reaches the value.
		public static readonly Dictionary<GameObject, GameObject> Covers = new Dictionary<GameObject, GameObject>();

		// Where blank children of a class (or of one field) go, by the name of a table object.
		public static readonly Dictionary<string, string> Places = new Dictionary<string, string>();

		static readonly string[] TitleFields = { "btnLogin", "btnGuest", "pnlAgreement", "cbxAgreement0", "cbxAgreement1", "btnSkipPreDownload", "loadingGuidMessageLabel", "lblVersion", "lblPolicy1", "lblPolicy2" };

		static readonly string[] HudFields =
		{
			"distanceLabel", "scoreLabel", "speedGauge", "feverGauge", "bonus", "pnlBigStarEvent", "lblBigStarEvent", "speedup",
			"feverNumberLabel", "lblBonus", "lblBonusMultiple", "pauseBtn", "noticeRolling", "usingItems", "usingItems_back",
			"usingItemsSprite", "usingSkills", "usingSkills_back", "sldSkills", "sldUseItemAbillity", "btnUseItemAbillity",
			"pnlUseItemAbillity_gauge", "pnlUseItemAbillity_back", "pnlUseItemAbillity", "pnlMissionInfo", "lblMissionTitle",
			"lblMissionTitle_sub", "lblMissionTitle2", "missionInfoPanel", "missionPanelBack", "missionCharName",
			"missionCharName_sub", "playingRuneStone", "effFeverTime", "effFeverTime_super", "effFeverTime_magic", "effRudolphReady", "lblFps",
		};

		// Fields that name one object of the scene under another name: both take the object named here.
		public static readonly Dictionary<string, string> Aliases = new Dictionary<string, string>
		{
			{ "SceneManager.MenuPop_vehicle", "Pop_vehicle" }, { "UIPopupResult.Pop_vehicle", "Pop_vehicle" },
			{ "UIManager.panel", "mapListPanel" }, { "UIMapManager.panel", "mapListPanel" },
			{ "PlayerInfo.version_window", "popupHelp" }, { "UIPopupHelp.version_newfeature", "popupnewfeature" },
			// The rune-stone and breeding results (the run's result screen is popupResult).
			{ "UIPopupFindRuneStone.popupResult", "popupRuneStoneResult" }, { "UIPopupRuneStoneBack.popupResult", "popupRuneStoneResult" },
			{ "UIPopupHybridizationPlace.popupResult", "popupHybridResult" },
			// The system popup's currency shop, not the lobby's shop page (menu/shopPanel).
			{ "UISystemPopup.shopPanel", "currencyShop" },
		};

		// Lengths of arrays and lists the code indexes with fixed numbers.
		public static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
		{
			{ "SceneManager.MenuPop_vehicle", 4 }, { "UIManager.Pop_vehicle", 4 }, { "UIPopupResult.Pop_vehicle", 4 },
			{ "WorldRankingPanel.lblRank123", 3 }, { "WorldRankingPanel.lblRank456", 3 }, { "WorldRankingPanel.lblPlayerName", 6 },
			{ "WorldRankingPanel.lblPlayerScore", 6 }, { "WorldRankingPanel.btnPlayer", 6 }, { "WorldRankingPanel.btnChangeNick", 6 },
			{ "WorldRankingPanel.btnSprite", 6 }, { "WorldRankingPanel.bgPlayer", 6 },
			{ "UIManager.usingItems", 5 }, { "UIManager.usingItems_back", 5 }, { "UIManager.usingItemsSprite", 4 },
			{ "UIManager.usingSkills", 3 }, { "UIManager.usingSkills_back", 3 }, { "UIManager.sldSkills", 3 },
			{ "UIMapManager.maps", 5 }, { "UIMapManager.new_map_tips", 5 },
			{ "UINewShopItemSlot.checkBox", 8 }, { "UINewShopItemSlot.background", 8 }, { "UINewShopItemSlot.lblItemNum", 8 },
			{ "UIShopPanel.itemSlots", 7 }, { "UIShopPanel.itemSlots_premium", 9 }, { "UIShopPanel.pnlCategories", 3 },
			{ "UIMainShopManager.itemSlots", 7 }, { "UISystemPopup.btns", 6 },
			{ "UIPopupDrawLottery.objCard", 8 }, { "UIPopupDrawLottery.btnCard", 8 }, { "UIPopupDrawLottery.cardFace", 8 },
			{ "UIPopupDrawLottery.item", 8 }, { "UIPopupDrawLottery.itemNumber", 8 }, { "UIPopupDrawLottery.lblItemName", 8 },
			{ "UIPopupDrawLottery.objLight", 8 }, { "UIPopupDrawLottery.itemTry", 8 },
			{ "UIPopupNewbieGuide.TriggerEventBtn", 14 }, { "UIPopupNewbieGuide.TriggerEventView", 13 },
			{ "UIPopupNewbieGuide.PetBtn", 2 }, { "UIPopupNewbieGuide.PetView", 2 },
			{ "UIPopupDailyReward.day", 7 }, { "UIPopupDailyReward.daySign", 7 },
			{ "UIPopupResult.missionSlots", 3 }, { "UIPopupMission.missionSlots", 3 },
			{ "UIPopupMarathon.m_BtnBonus20", 5 }, { "UIPopupMarathon.m_BtnBonus40", 5 }, { "UIPopupMarathon.m_MarathonMaps", 5 },
			{ "UIPopupWREvent.RewardRes", 2 },
			{ "UIPopupKillMonster.m_Days", 4 }, { "UIPopupKillMonster.m_Days_Finish", 4 }, { "UIPopupKillMonster.m_Days_MKNum", 4 },
			// The events viewer: six event tabs and panels, four big-star rewards, four award weeks of
			// three lines each.
			{ "UIPopupEventsViewer.cbxCate", 6 }, { "UIPopupEventsViewer.pnlCate", 6 }, { "UIPopupEventsViewer.btnCate4Reward", 4 },
			{ "UIPopupEventsViewer.pnlCate5Covers", 4 }, { "UIPopupEventsViewer.cate5AwardSlots", 4 },
			{ "UIPopupEventAwardSlot.lblAwardInfo", 3 }, { "UIPopupEventAwardSlot.lblAwardReward", 3 },
			// The run: 17 tiles cover the screen (PetLand reads lands[16]).
			{ "Main.lands", 17 }, { "FlyCoin.wingAnimations", 2 },
			{ "Vehicle.decos", 3 }, { "Devil.talks", 10 }, { "EffectManager.snowMats", 5 }, { "MainUIEffectManager.snowMats", 5 },
			{ "UIPopupFindRuneStone.runeStoneFieldSlots", 4 }, { "UIPopupFindRuneStone_Book.slots", 3 },
			{ "RuneStoneBookSlot.pnlIcons", 3 }, { "RuneStoneBookSlot.pnlSelect", 3 }, { "RuneStoneBookSlot.lblInfos", 3 },
			{ "UIPopupRuneStoneBack.btnSelectedRuneStone_materials", 4 }, { "UIPopupRuneStoneBack.runeStoneSlotMaterials", 4 },
			{ "UIPopupHybridizationPlace.hybridizationPlaceSlots", 4 },
			// The character, vehicle and pet popups: a page of three cards, six relay cards, the pet
			// detail's ability panels.
			{ "UIPopupChangeCharcater.characterSlots", 3 }, { "UIPopupChangeVehicle.vehicleSlots", 3 },
			{ "UIPopupChangeRelayCharacter.characterSlots", 6 }, { "UIPopupChangePet.pnlAbillities", 6 },
		};

		// Fields the code clones with Instantiate: kept under the inactive "Prefabs" holder. (Main's
		// player_src and vehicle_src are scene objects: the clones copy their bodies, set up in Awake;
		// so is itemStatusManager_ori, whose clones sit beside it and run coroutines.)
		public static readonly HashSet<string> Templates = new HashSet<string>
		{
			"Main.advPanels",
			"FieldObjectManager.targetObject", "FieldLabelManager.targetLabel", "PrefabManager.flyCoin",
			"UIPopupChangePet.slotPrefab", "UIPopupAchievement.miss_Slot",
		};

		// The run's pools: each FieldObjectManager's template is of the class its pool hands out.
		public static readonly Dictionary<string, Type> Kinds = new Dictionary<string, Type>
		{
			{ "coinFieldManager.targetObject", typeof(Coin) }, { "hurdle1fFieldManager.targetObject", typeof(Hurdle) },
			{ "hurdle2fFieldManager.targetObject", typeof(Hurdle) }, { "tornadoFieldManager.targetObject", typeof(Hurdle) },
			{ "icevoltFieldManager.targetObject", typeof(Hurdle) }, { "cloudFieldManager.targetObject", typeof(Cloud) },
			{ "fireballFieldManager.targetObject", typeof(Fireball) }, { "effectFieldManager.targetObject", typeof(Effect) },
			{ "effect3DFieldManager.targetObject", typeof(Particle3D) },
		};

		static Bounds Box(float x, float y, float width, float height) { return new Bounds(new Vector3(x, y, 0f), new Vector3(width, height, 1f)); }

		// Hit boxes of the run's objects (their prefabs' colliders), keyed "Class.field" or "object.field".
		// y grows upward. The player's y is the centre of its base box (Hurdle.Press puts its bottom on a
		// stomped top): standing on level-1 ground y is 240, the feet at 190, and a jump lifts it about
		// 206. Boxes: 0 base (hurdles, clouds, fireballs), 1 items (coins), 2 land (the tile under the
		// right edge). A monster stands at tile y + 430: its box reaches down to the ground and up to
		// 100 above a standing player's feet, so running into it kills and a jump lands on it. An ice
		// bolt stands at tile y + 260; clouds, fireballs and coins have their pivot in their middle.
		public static readonly Dictionary<string, Bounds[]> Boxes = new Dictionary<string, Bounds[]>
		{
			{ "Main.player_src", new[] { Box(0, 0, 60, 100), Box(0, 0, 80, 120), Box(0, 0, 40, 100) } },
			{ "Main.vehicle_src", new[] { Box(0, 0, 80, 100), Box(0, 0, 100, 120), Box(0, 0, 60, 100) } },
			{ "Main.petLand", new[] { Box(0, 0, 60, 60) } }, { "Main.petSky", new[] { Box(0, 0, 60, 60) } },
			{ "coinFieldManager.targetObject", new[] { Box(0, 0, 40, 40) } },
			{ "hurdle1fFieldManager.targetObject", new[] { Box(0, -390, 60, 100) } },
			{ "hurdle2fFieldManager.targetObject", new[] { Box(40, -390, 140, 100) } },
			{ "tornadoFieldManager.targetObject", new[] { Box(0, -390, 60, 100) } },
			{ "icevoltFieldManager.targetObject", new[] { Box(0, -220, 40, 100) } },
			{ "cloudFieldManager.targetObject", new[] { Box(0, 0, 120, 60) } },
			{ "fireballFieldManager.targetObject", new[] { Box(0, 0, 60, 40) } },
		};

		// Components the scene gives objects besides the field's own class.
		public static readonly Dictionary<string, Type[]> Extras = new Dictionary<string, Type[]>
		{
			{ "UIManager.pnlMissionInfo", new[] { typeof(Animation) } }, { "UIManager.usingItems", new[] { typeof(Animation) } },
			{ "UIManager.bonus", new[] { typeof(Animation) } }, { "UIManager.speedup", new[] { typeof(Animation) } },
			{ "UISystemPopup.defaultPanel", new[] { typeof(Animation) } },
			{ "UIPopupResult", new[] { typeof(Animation) } }, { "UIPopupResult.resultTipAni", new[] { typeof(Animation) } },
			{ "UIPopupResult.wrPnl", new[] { typeof(wrPanelConnectManager) } },
			{ "UIPopupCredit.totAnim", new[] { typeof(Animation) } }, { "UIPopupDrawLottery.AllCard", new[] { typeof(Animation) } },
			{ "UIPopupDrawLottery.objCard", new[] { typeof(Animation) } }, { "AchievementReward.pnlResult", new[] { typeof(Animation) } },
			{ "UISystemPopupReward.pnlResult", new[] { typeof(Animation) } }, { "PetSlot.pnlBody", new[] { typeof(Animation) } },
			{ "Main.petSky", new[] { typeof(Animation) } }, { "CharacterPerview.displayPetSky", new[] { typeof(Animation) } },
			{ "Options.sound1", new[] { typeof(AudioSource) } }, { "Options.sound2", new[] { typeof(AudioSource) } },
			{ "Options.sound3", new[] { typeof(AudioSource) } }, { "Options.sound4", new[] { typeof(AudioSource) } },
			{ "UIPopupLevelup", new[] { typeof(AudioSource) } }, { "UIPopup_unlock_next", new[] { typeof(AudioSource) } },
			{ "UISystemPopupReward", new[] { typeof(AudioSource) } },
			{ "UIPopupRankup", new[] { typeof(Animation) } },
			{ "UINewShopItemSlot.itemDragPanelContents", new[] { typeof(BoxCollider) } }, { "UINewShopItemSlot.checkBox", new[] { typeof(BoxCollider) } },
			// The first screen's terms box: a checkbox sprite on the button that LoadScene toggles.
			{ "LoadScene.btnCheckBox", new[] { typeof(UICheckbox) } },
			// The achievement list clones its row template.
			{ "UIPopupAchievement.miss_Slot", new[] { typeof(AchievementList) } },
		};

		// Fields whose object the scene keeps hidden until the code shows it.
		public static readonly HashSet<string> InactiveAtLoad = new HashSet<string>
		{
			"WorldRankingPanel.inputNick", "WorldRankingPanel.wrPreviewPanel",
			"SceneManager.popupKillMonsterTip", "SceneManager.popupSummon", "UIManager.popupCover", "TryOut.popup_get_cv",
			"PrivilegeGiftManager.PopupPrivilegeGiftInput", "PrivilegeGiftManager.PopupPrivilegeGift",
			"UIPopupNewbieGuide.RootTriggerventView", "UIPopupNewbieGuide.DialogueView", "UIPopupNewbieGuide.PlayGameDialogueView",
			"UIPopupNewbieGuide.TriggerEventView", "UIPopupNewbieGuide.PetView", "UIPopupNewbieGuide.Tirggerbtn1_Arrow",
			"UIPopupMarathon.m_BonusTip", "UIPopupKillMonster.m_BonusTip", "UIPopupChangePet.popupDetail",
		};

		// Classes named UIPopup* that are always-on controllers, not windows.
		public static readonly HashSet<Type> NotPopups = new HashSet<Type> { typeof(UIPopupNewbieGuide), typeof(UIPopupMarathonMap), typeof(UIPopupEventAwardSlot) };

		// Popups whose Awake runs at load (they hide themselves, or set their static in Start, or Wire
		// hides them after it).
		public static readonly HashSet<Type> AwakeAtLoad = new HashSet<Type>
		{
			typeof(UIPopupNewbieGuide), typeof(UIPopupRivie), typeof(UIPopup_IAPconfirm), typeof(UIPopup_EventPanel), typeof(UIPopupKillMonster),
		};

		// Plug-in components whose fields the scene sets too.
		public static readonly HashSet<Type> FilledPluginTypes = new HashSet<Type> { typeof(UIDraggablePanel) };

		// The first row of a list grid (its template for more rows), by the grid's field.
		public static readonly Dictionary<string, Type> Rows = new Dictionary<string, Type>
		{
			{ "UIPopupWorldRank_360.myListGrid", typeof(MyFriendRankPanel) }, { "UIPopupResult.myListGrid", typeof(MyFriendRankPanel) },
			{ "UIPopupMessage.messageListGrid", typeof(MessagePanel) },
		};

		static SceneTable()
		{
			Places["UIManager"] = "menu";
			// The player's trails are scene objects beside it (not in the cloned tree): Main.Init calls
			// Sash.Init on them right after cloning the player, when only a started Sash has its points.
			Places["Player.sash0"] = Places["Player.sash1"] = "gameplay";
			foreach (string f in HudFields) Places["UIManager." + f] = "gameui";
			foreach (string f in TitleFields) Places["SceneManager." + f] = "title";
			Places["SceneManager.popupKillMonsterTip"] = "menu";
			// ".field": inside the panel the owner's field names.
			Places["SceneManager.btnPopupKillMonsterTipClose"] = ".popupKillMonsterTip";
			Places["SceneManager.popupKillMonsterTipLabel"] = ".popupKillMonsterTip";
			Places["TryOut.btn_close"] = ".popup_get_cv";
			// The currency shop's widgets sit in its panel (UISystemPopup.shopPanel).
			foreach (string f in new[] { "btns", "btnShopOk", "btnGoShoesShop", "btnGoGoldShop", "btnGoMoneyShop", "btnGoGiftShop", "btnCoupon", "lblMyGold", "lblMyMoney", "shopPanel_giftTitle", "shopPanel_hadMoneyGold" })
				Places["UISystemPopup." + f] = ".shopPanel";
			// The pet detail panel shows a pet won outside the pet popup too (lottery, daily reward,
			// privilege gift), so it is no child of the popup.
			Places["UIPopupChangePet.popupDetail"] = "menu";
			Places["UIMapManager.maps"] = ".listGrid";
			Places["UIMapManager.new_map_tips"] = ".listGrid";
			// The ranking panels: the world list inside wrPanel, the 360 friends' login and list panels
			// inside the friends' tab.
			Places["wrPanelConnectManager.wrPnl"] = ".wrPanel";
			Places["wrPanelConnectManager.errText"] = ".connectErr";
			foreach (string owner in new[] { "UIPopupWorldRank_360.", "UIPopupResult." })
			{
				Places[owner + "connect360Pnl"] = Places[owner + "frListPnl"] = ".frPnl";
				Places[owner + "myListGrid"] = ".frListPnl";
			}
			Places["UIPopupWorldRank_360.btn360Login"] = ".connect360Pnl";
			Places["UIPopupResult.missionSlots"] = ".missionPnl";
			foreach (string f in new[] { "cbxOptionSound", "cbxOptionMusic", "cbxOptionPerformanceLevel", "btnOpenCredit", "btnEvent", "lblSystemInfo" })
				Places["UIPopupEtc." + f] = ".pnlCateOptions";
			foreach (string f in new[] { "lblScore", "lblScoreSub", "lblDistance", "lblPlayCount", "lblGetMoney" })
				Places["UIPopupEtc." + f] = ".pnlCateRecords";
			foreach (string f in new[] { "inputPrivilegeGift", "btnOK_inputPanel", "btnClose_inputPanel" })
				Places["PrivilegeGiftManager." + f] = ".PopupPrivilegeGiftInput";
			foreach (string f in new[] { "btnOK_giftPanel", "pg_gold", "pg_money", "pg_item1", "pg_item2", "pg_item3", "pg_item4" })
				Places["PrivilegeGiftManager." + f] = ".PopupPrivilegeGift";
			foreach (string f in new[] { "btnRealreward", "RewardBntImage", "RewardText" })
				Places["UIPopup_EventPanel." + f] = ".Real_reward";
			foreach (string f in new[] { "m_BtnCloseTip", "m_BonusTipLabel", "m_BonusGold", "m_BonusGem" })
				Places["UIPopupMarathon." + f] = ".m_BonusTip";
			foreach (string f in new[] { "m_BtnBonusTipClose", "m_BonusTipLabel" })
				Places["UIPopupKillMonster." + f] = ".m_BonusTip";
			Places["UIPopupNewbieGuide.TriggerEventDialogueBtn"] = ".DialogueView";
			Places["UIPopupNewbieGuide.lbl_Meun_duihua"] = ".DialogueView";
			Places["UIPopupNewbieGuide.PlayGameTriggerEventDialogueBtn"] = ".PlayGameDialogueView";
			Places["UIPopupNewbieGuide.lbl_Play_duihua"] = ".PlayGameDialogueView";
			foreach (string f in new[] { "TriggerEventBtn", "TriggerEventView", "PetBtn", "PetView", "Tirggerbtn1_Arrow" })
				Places["UIPopupNewbieGuide." + f] = ".RootTriggerventView";
			// The rune-stone bag's pages: the buy and go buttons, the stone list, the reinforcement
			// target and materials.
			foreach (string f in new[] { "btnGoReinforcement", "btnGoExplore", "btnBuyRuneStone0", "btnBuyRuneStone1", "lblRuneStonePrice0", "lblRuneStonePrice1" })
				Places["UIPopupRuneStoneBack." + f] = ".pnlListAll";
			foreach (string f in new[] { "slots", "btnNext", "btnPrev" })
				Places["UIPopupRuneStoneBack." + f] = ".pnlList";
			foreach (string f in new[] { "btnSelectedRuneStone_target", "btnSelectedRuneStone_materials", "runeStoneSlot_target", "runeStoneSlotMaterials", "lblTargetRuneStoneExp",
				"barTargetRuneStoneExp", "previewSlot", "barPreview_before", "barPreview_after", "lblPreviewInfoBefore", "lblPreviewInfoAfter", "lblPreviewExp", "lblPreviewName" })
				Places["UIPopupRuneStoneBack." + f] = ".pnlSelectRuneStone";
			// The breeding popup's pages: the pair and its fee, the ride list.
			foreach (string f in new[] { "btnGoSelectTarget0", "btnGoSelectTarget1", "targetHybridSlot0", "targetHybridSlot1", "btnGoHybridization", "btnGoHybridizationPrimium", "pnlGoldPerHybrid", "pnlMoneyPerHybrid" })
				Places["UIPopupHybridization." + f] = ".pnlMenu";
			foreach (string f in new[] { "slots", "btnPagePrev", "btnPageNext" })
				Places["UIPopupHybridization." + f] = ".pnlList";
			Places["UIPopupHybridization.lblGoldPerHybrid"] = ".pnlGoldPerHybrid";
			Places["UIPopupHybridization.lblMoneyPerHybrid"] = ".pnlMoneyPerHybrid";
			// A zone's or a breeding room's countdown and instant price sit in their panels.
			foreach (string c in new[] { "RuneStoneFieldSlot.", "HybridizationPlaceSlot." })
			{
				Places[c + "lblLeftTime"] = ".pnlLeftTime";
				Places[c + "lblInstantPrice"] = ".pnlInstantComplete";
			}
			// The character and ride cards: prices in the price panel, the level-up price on its
			// button, the trial time in its panel.
			foreach (string c in new[] { "CharacterSlot", "VehicleSlot" })
			{
				Places[c + ".lblPrice"] = ".pnlPrice";
				Places[c + ".lblLevelUpPrice"] = ".btnLevelUp";
				Places[c + ".lblDC"] = ".pnlNamePanel";
			}
			Places["CharacterSlot.lblPrice_money_op"] = ".pnlPrice";
			Places["VehicleSlot.lblPriceOp"] = ".pnlPrice";
			Places["CharacterSlot.time_left"] = ".time_";
			Places["VehicleSlot.lab_Time"] = ".time_s";
			// The pet popup: the detail (summon result) view, the combine view and its list.
			foreach (string f in new[] { "btnPopupClose", "btnPopupSelect", "btnPopupPetCancel", "btnGetProduct", "lblPetInfo", "nowPetSlot", "pnlSummon",
				"pnlClass", "txtGetItem", "pnlNoAbillity", "lblSpecialAbillityInfo", "lblSpecialAbillityLeftTime", "pnlSummonTitleText",
				"pnlCombineTitleText", "pnlSummonAmount10", "pnlAbillities", "pnlTitle" })
				Places["UIPopupChangePet." + f] = ".popupDetail";
			Places["UIPopupChangePet.summonPetSlotList"] = ".pnlSummonAmount10";
			Places["UIPopupChangePet.btnPopupCloseAmount10"] = ".pnlSummonAmount10";
			foreach (string f in new[] { "btnBuyCombine", "btnCombineStart", "btnCloseCombine", "btnSelectCombinePetTarget", "btnSelectCombinePetMaterial",
				"lblCombineMoney", "lblCombineSuccessInfo", "combinePetSlotTarget", "combinePetSlotMaterial", "pnlCombinePetSlotTarget",
				"pnlCombinePetSlotMaterial", "pnlCombinePoint", "pnlCombineItem" })
				Places["UIPopupChangePet." + f] = ".pnlCombine";
			foreach (string f in new[] { "cbxUseItem0", "cbxUseItem1", "btnBuyPrimium0", "btnBuyPrimium1", "lblPrimiumPrice0", "lblPrimiumPrice1",
				"pnlOpLine0", "pnlOpLine1", "lblItemNum0", "lblItemNum1" })
				Places["UIPopupChangePet." + f] = ".pnlCombineItem";
			Places["UIPopupChangePet.btnCloseCombineList"] = ".pnlCombineList";
			// The level-up popup: the before and after stat panels, the max-level panel, the prices on
			// their buttons.
			foreach (string f in new[] { "Background", "Icon", "Name", "Time", "Unit", "BounsLbl", "Bouns", "Slider" })
			{
				Places["UIPopupLevelup.prevStatus" + f] = ".prevStatusPanel";
				Places["UIPopupLevelup.nextStatus" + f] = ".nextStatusPanel";
			}
			Places["UIPopupLevelup.prevattdis"] = Places["UIPopupLevelup.prevattdisNum"] = ".prevStatusPanel";
			Places["UIPopupLevelup.nextattdis"] = Places["UIPopupLevelup.nextattdisNum"] = ".nextStatusPanel";
			foreach (string f in new[] { "lbl_attdis", "lbl_attdisNum", "nowLVBounsLbl", "lbl_score" })
				Places["UIPopupLevelup." + f] = ".maxLVPanel";
			Places["UIPopupLevelup.lblLevelUpNeedGold"] = ".btnLevelUp";
			Places["UIPopupLevelup.lblMaxLevlUpNeedRenminbi"] = ".btnMaxLevelUp";
		}

		// The ranking, settings and guide screens.
		static void Social(Func<Type, Component> get)
		{
			// The ranking tabs are one radio group, the world tab first; the six rows of each world
			// ranking list are myWRPanel1..6 (its player buttons are found by that name).
			UIPopupWorldRank_360 rank = (UIPopupWorldRank_360)get(typeof(UIPopupWorldRank_360));
			rank.cb_wr.radioButtonRoot = rank.cb_fr.radioButtonRoot = rank.transform;
			rank.cb_fr.isChecked = false;
			WorldRankingRows(rank.wrpcm);
			// So are the result screen's tabs, the missions first.
			UIPopupResult result = (UIPopupResult)get(typeof(UIPopupResult));
			foreach (UICheckbox tab in new[] { result.cb_wr, result.cb_mission, result.cb_fr, result.cb_Event })
				tab.radioButtonRoot = result.transform;
			result.cb_wr.isChecked = result.cb_fr.isChecked = result.cb_Event.isChecked = false;
			WorldRankingRows(result.wrPnl.GetComponent<wrPanelConnectManager>());
			// The settings' two categories are one radio group, options first; the credits roll (its
			// length is not known: 15 s) plays whenever the credits open.
			UIPopupEtc etc = (UIPopupEtc)get(typeof(UIPopupEtc));
			etc.cbxCateOptions.radioButtonRoot = etc.cbxCateRecords.radioButtonRoot = etc.transform;
			etc.cbxCateRecords.isChecked = false;
			etc.popupCredit.totAnim.animation.clip = new AnimationClip { name = "credit", length = 15f };
			// The newbie guide's button of step n (TriggerEventBtn[n-1]) sits in the view that step
			// shows; the first two (stage 1) start hidden. Each pet button sits in its pet view.
			UIPopupNewbieGuide guide = (UIPopupNewbieGuide)get(typeof(UIPopupNewbieGuide));
			for (int i = 0; i < guide.TriggerEventBtn.Length; i++)
				guide.TriggerEventBtn[i].transform.parent = guide.TriggerEventView[Math.Max(0, i - 1)].transform;
			guide.TriggerEventBtn[0].gameObject.SetActive(false);
			guide.TriggerEventBtn[1].gameObject.SetActive(false);
			for (int i = 0; i < guide.PetBtn.Length; i++)
				guide.PetBtn[i].transform.parent = guide.PetView[i].transform;
		}

		// The nickname input reports a failed refresh on its ranking panel's error panel.
		static void WorldRankingRows(wrPanelConnectManager c)
		{
			WorldRankingPanel p = c.wrPnl;
			p.inputNick.wrPanel = c.wrPanel;
			p.inputNick.connectErr = c.connectErr;
			p.inputNick.errText = c.errText;
			for (int i = 0; i < 6; i++)
			{
				Transform row = new GameObject("myWRPanel" + (i + 1)).transform;
				row.parent = p.transform;
				p.bgPlayer[i].transform.parent = p.lblPlayerName[i].transform.parent = p.lblPlayerScore[i].transform.parent = row;
				p.btnChangeNick[i].transform.parent = row;
				(i < 3 ? p.lblRank123[i].transform : p.lblRank456[i - 3].transform).parent = row;
				p.btnPlayer[i].transform.parent = p.bgPlayer[i].transform;
				p.btnSprite[i].transform.parent = p.btnPlayer[i].transform;
			}
		}
	}
}
