// The host's part: the scenes and prefabs that the Unity editor would hold, built in code and joined as the
// game's scripts expect. Art is left blank.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Apex.AI;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Host
{
	/// <summary>
	/// Replaced by each Boot; builders read assets and root sections through it.
	/// </summary>
	public static GameData Data { get; private set; }
	/// <summary>
	/// Roots made by Root&lt;T&gt; since the last ActivateRoots; each builder fills this list and
	/// ActivateRoots empties it.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();
	/// <summary>
	/// Inactive parent for the templates, so nothing under it runs or shows until it is copied.
	/// </summary>
	static Transform prefabs;
	/// <summary>
	/// Templates kept here because BuildBattle runs at every load of Battle, long after
	/// BuildPrefabs.
	/// </summary>
	static GainCardUI gainCardUIPrefab;
	static EnemyInfo enemyInfoPrefab;

	/// <summary>
	/// A fresh start of the game: loads the data, registers the AIs, clips and pools, builds the objects kept
	/// across scenes, then loads "MM" and runs the frames that start it.
	/// </summary>
	public static void Boot(string prefsFile)
	{
		// Reset first, and the static battle pause cleared, so a second Boot does not inherit
		// objects or a paused clock from an earlier run.
		Engine.Reset();
		Services.BattleTime.Pause = false;
		// Set before any object is built, so scripts that wake during the build read prefs from
		// this file.
		PlayerPrefs.FilePath = prefsFile;
		// The data file always comes from beside the executable, whatever directory the saves use.
		Data = new GameData(Path.Combine(AppContext.BaseDirectory, "Data", "game.json"));
		// Each AI entry must build to a Selector, or the cast throws here.
		foreach (var ai in Data.AIs) AIManager.Register(ai.Key, (Selector)ai.Value);
		foreach (JsonElement clip in Data.Root.GetProperty("clips").EnumerateArray())
		{
			// Each clip entry carries a name, a length and events, each event being a time and a
			// function name.
			AnimationClipLibrary.Register(clip.GetProperty("name").GetString(), clip.GetProperty("length").GetSingle(),
				clip.GetProperty("events").EnumerateArray().Select(e => new AnimationEvent(e.GetProperty("time").GetSingle(), e.GetProperty("function").GetString())).ToArray());
		}
		// Scenes are registered as builders, and LoadScene runs the matching one.
		Engine.RegisterScene("MM", BuildMM);
		Engine.RegisterScene("Adventure", BuildAdventure);
		Engine.RegisterScene("Battle", BuildBattle);
		// BuildPrefabs also makes the CardFactory root, so it must run before BuildKept, which
		// marks every listed root as kept and activates it.
		BuildPrefabs();
		BuildKept();
		SceneManager.LoadScene("MM");
		// Two frames are run so the menu scene is built and started before Program reads the first
		// command.
		Engine.Step();
		Engine.Step();
	}

	#region Helpers
	/// <summary>A root object, held inactive until the whole scene is joined, as a scene file loads.</summary>
	static T Root<T>(string name) where T : Component
	{
		var go = new GameObject(name);
		// Unity defers Awake and OnEnable for components added to an inactive object, so builders
		// can set every field before scripts see them.
		go.SetActive(false);
		roots.Add(go);
		return go.AddComponent<T>();
	}

	static T Add<T>(string name, Component parent) where T : Component
	{
		var go = new GameObject(name);
		// false keeps the local position, which the layout helpers set, instead of keeping the
		// world position.
		go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}

	static void ActivateRoots()
	{
		// Activated in creation order; the list is then emptied so the next scene's builder starts
		// clean.
		foreach (GameObject go in roots) go.SetActive(true);
		roots.Clear();
	}

	/// <summary>Moves a screen's other children under its panel and hides the panel, so a hidden screen shows nothing.</summary>
	static void Panel(Component screen, string field = "panel")
	{
		// Read by reflection, so the screen type needs a public field of that name holding a
		// GameObject, or this line throws.
		var panel = (GameObject)screen.GetType().GetField(field).GetValue(screen);
		foreach (Transform child in screen.transform)
		{
			if (child.gameObject != panel) child.SetParent(panel.transform, false);
		}
		panel.SetActive(false);
	}

	/// <summary>An animation on the object itself, so that its events reach the object's scripts.</summary>
	static T OnSelf<T>(Component owner, T autoFilled) where T : Component
	{
		// The field arrives holding a component on another object. That object is destroyed at
		// once and a new component is added to the owner; the caller must store the return value
		// back into the field.
		Object.DestroyImmediate(autoFilled.gameObject);
		return owner.gameObject.AddComponent<T>();
	}

	/// <summary>Empty places named prefix + index under a parent, laid out by place.</summary>
	static Transform[] Positions(Component parent, string prefix, int count, Func<int, Vector3> place)
	{
		// Index i gives both the name and the place; prefix "Pos" with count 3 gives Pos0, Pos1
		// and Pos2.
		return Enumerable.Range(0, count).Select(i =>
		{
			Transform t = Add<Transform>(prefix + i, parent);
			t.localPosition = place(i);
			return t;
		}).ToArray();
	}

	/// <summary>
	/// Spaces places 160 units apart along x; index 3 sits at x = 480.
	/// </summary>
	static Vector3 InRow(int i) { return new Vector3(i * 160f, 0f, 0f); }

	/// <summary>A static text of the scene, such as a title.</summary>
	static void Label(Component parent, string text)
	{
		// Show reports this text under the nearest ancestor that has a script from the game's
		// assembly.
		Add<Text>("Label", parent).text = text;
	}

	static UpgradeCardScreenProperty Property(string name, Component parent)
	{
		var p = Add<UpgradeCardScreenProperty>(name, parent);
		// Starts inactive, so Show lists it only once the screen turns it on.
		p.gameObject.SetActive(false);
		return p;
	}
	#endregion

	#region Prefabs and kept objects
	static void BuildPrefabs()
	{
		prefabs = new GameObject("Prefabs").transform;
		prefabs.gameObject.SetActive(false);
		// Kept across scene loads, so the templates survive the menu, adventure and battle
		// rebuilds.
		Object.DontDestroyOnLoad(prefabs.gameObject);

		var preview = Add<GainCardPreview>("GainCardPreview", prefabs);
		preview.cardUI = Add<GainCardUI>("GainCardUI", preview);
		// Texts move under their button and bar so that hiding either also hides its text.
		preview.cardUI.infoButtonText.transform.SetParent(preview.cardUI.infoButton.transform, false);
		preview.cardUI.progressText.transform.SetParent(preview.cardUI.progressBar.transform, false);
		preview.buttonTapped = preview.gameObject.AddComponent<ButtonTapped>();
		// Listeners are wired in code here, in place of the links a scene file would hold.
		preview.toggle.onValueChanged.AddListener(preview.CardTapped);

		var back = Add<BackCard>("BackCard", prefabs);
		var encounter = Add<EncounterCardPreview>("EncounterCardPreview", prefabs);
		encounter.gameObject.AddComponent<Button>();

		var enemy = Add<BattleEnemy>("BattleEnemy", prefabs);
		enemy.anim = OnSelf(enemy, enemy.anim);
		enemy.effectManager = Add<EffectManager>("EffectManager", enemy);
		// Four effect spots start hidden. Their texts and images are made in the same order, so
		// index i of each array belongs to spot i.
		var spots = Enumerable.Range(0, 4).Select(i => new GameObject("Effect" + i)).ToArray();
		foreach (GameObject spot in spots)
		{
			spot.transform.SetParent(enemy.effectManager.transform, false);
			spot.SetActive(false);
		}
		enemy.effectManager.effectGOs = spots;
		enemy.effectManager.effectDurationTexts = spots.Select(s => Add<Text>("Seconds", s.transform)).ToArray();
		enemy.effectManager.effectImages = spots.Select(s => Add<Image>("Image", s.transform)).ToArray();

		enemyInfoPrefab = Add<EnemyInfo>("EnemyInfo", prefabs);
		// Gives each ability object a visible text so Show can report which abilities are on.
		Label(enemyInfoPrefab.abilityGO_heal.transform, "治疗");
		Label(enemyInfoPrefab.abilityGO_bloodlust.transform, "嗜血");
		Label(enemyInfoPrefab.abilityGO_fireball.transform, "火球");
		Label(enemyInfoPrefab.abilityGO_spawnsMinions.transform, "召唤");
		gainCardUIPrefab = Add<GainCardUI>("GainCardUI", prefabs);
		// Registered under each type's poolID, so spawns with that id copy these templates.
		FastPoolManager.RegisterPrefab(CritMiniLabel.poolID, Add<CritMiniLabel>("CritMiniLabel", prefabs).gameObject);
		FastPoolManager.RegisterPrefab(InfoMiniLabel.poolID, Add<InfoMiniLabel>("InfoMiniLabel", prefabs).gameObject);

		// A root, so it lands in roots; BuildKept marks it kept and activates it with the other
		// roots.
		var factory = Root<CardFactory>("CardFactory");
		factory.gainCardPreviewPrefab = preview;
		factory.backCardPrefab = back;
		factory.encounterCardPreviewPrefab = encounter;
		factory.battleEnemyPrefab = enemy;
	}

	static void BuildKept()
	{
		var player = Root<Player>("Player");
		player.options = player.gameObject.AddComponent<Options>();
		player.cards = player.gameObject.AddComponent<PlayerCards>();
		player.quests = player.gameObject.AddComponent<PlayerQuests>();
		player.adventureAvatar = player.gameObject.AddComponent<AdventureAvatar>();
		player.adventure = player.gameObject.AddComponent<Adventure>();
		player.stats = player.gameObject.AddComponent<PlayerStats>();
		player.karma = player.gameObject.AddComponent<PlayerKarma>();
		player.profile = player.gameObject.AddComponent<PlayerProfile>();
		// Takes the first GainCardsManager asset; All gives dictionary order, so the data is
		// expected to hold one.
		player.cards.gainCardsManager = Data.All<GainCardsManager>()[0];
		player.cards.startingDeck = Data.Root.GetProperty("startingDeck").EnumerateArray().Select(e => e.GetInt32()).ToArray();
		// Sorted by questNumber so array order follows quest order.
		player.quests.quests = Data.All<QuestDefinition>().OrderBy(q => q.questNumber).ToArray();

		var ui = Root<ImmortalUI>("ImmortalUI");
		ui.gainCardDescription = Add<GainCardDescription>("GainCardDescription", ui);
		ui.gainCardDescription.attributeManager = Add<GainCardDescriptionAttributeManager>("Attributes", ui.gainCardDescription);
		ui.gainCardDescription.upgradeButton.onClick.AddListener(ui.gainCardDescription.UpgradeTapped);
		// Called after the panel's content is added, so that content moves under the hidden panel.
		Panel(ui.gainCardDescription);
		ui.encounterCardDescription = Add<EncounterCardDescription>("EncounterCardDescription", ui);
		Panel(ui.encounterCardDescription);
		ui.revivePanel = Add<RevivePanel>("RevivePanel", ui);
		Panel(ui.revivePanel);

		Root<AdventureManager>("AdventureManager");
		Root<AudioManager>("AudioManager");
		Root<Fader>("Fader");
		Root<InAppMerchant>("InAppMerchant");
		var chests = Root<ChestFactory>("ChestFactory");
		// Sizes are sorted by id; questicities keep dictionary order.
		chests.sizes = Data.All<ChestSizeDefinition>().OrderBy(s => s.id).ToArray();
		chests.questicities = Data.All<ChestQuesticityDefinition>();
		// Every root made so far, including CardFactory from BuildPrefabs, survives loads. All are
		// then activated together.
		foreach (GameObject go in roots) Object.DontDestroyOnLoad(go);
		ActivateRoots();
	}
	#endregion

	#region Main menu
	static void BuildMM()
	{
		var mm = Root<MMManager>("MMManager");
		var pages = Root<ItemContainer>("ItemContainer");
		var home = Add<Transform>("HomeScreen", pages);
		var cards = Add<CardScreen>("CardScreen", pages);
		var shop = Add<ShopScreen>("ShopScreen", pages);
		var options = Add<OptionsScreen>("OptionsScreen", pages);
		pages.items = new List<Transform> { home, cards.transform, shop.transform, options.transform };
		// Pages sit 1000 units apart; the shop at index 2 is at x = 2000, matching the
		// containerIndex values set below.
		for (int i = 0; i < pages.items.Count; i++) pages.items[i].localPosition = new Vector3(i * 1000f, 0f, 0f);

		// Home: chest slots and free chests.
		var slots = Add<ChestSlotManager>("ChestSlotManager", home);
		slots.slots = Enumerable.Range(0, 4).Select(i => Add<ChestSlot>("ChestSlot" + i, slots)).ToArray();
		// Each slot's empty text is set here so Show has something to list for an empty slot.
		foreach (ChestSlot slot in slots.slots) slot.emptySlotText.text = "空";
		var freeChests = Add<FreeChestsPanel>("FreeChestsPanel", home);
		freeChests.timer = freeChests.gameObject.AddComponent<FreeChestTimer>();
		freeChests.nextInText.transform.SetParent(freeChests.nextInGO.transform, false);
		Label(freeChests.openGO.transform, "打开");
		Add<FreeChestGiver>("FreeChestGiver", home).freeChests = freeChests;
		mm.chestSlotManager = slots;

		// Cards.
		Label(cards, "卡牌");
		cards.container = pages;
		cards.containerIndex = 1;
		// Lets every card toggle in the group be off, so no card need be selected.
		cards.group.allowSwitchOff = true;
		cards.gainDeckView = Add<GainDeckView>("GainDeckView", cards);
		cards.gainDeckView.cardScreen = cards;
		cards.gainDeckView.cardPositions = Positions(cards.gainDeckView, "Pos", 8, InRow);
		cards.cardCollectionView = Add<CardCollectionView>("CardCollectionView", cards);
		cards.cardCollectionView.cardScreen = cards;
		// One place per defined gain card. This reads Player.Cards, so BuildKept must have run
		// first, which Boot ensures.
		cards.cardCollectionView.cardPositions = Positions(cards.cardCollectionView, "Pos", Player.Cards.gainCardsManager.gainCards.Length, InRow);
		cards.cardSelectionView = Add<CardSelectionView>("CardSelectionView", cards);
		cards.cardSelectionView.cardScreen = cards;
		// The selection view starts hidden until a card is chosen.
		cards.cardSelectionView.gameObject.SetActive(false);
		var badge = Add<CardsBadge>("CardsBadge", pages);
		badge.badgeText.transform.SetParent(badge.badgeGO.transform, false);
		// Moves the badge from the manager's object to the pages, so it shows alongside the menu
		// pages.
		mm.shopBadge.transform.SetParent(pages.transform, false);
		Label(mm.shopBadge.transform, "商店 !");

		// Shop.
		Label(shop, "商店");
		shop.container = pages;
		shop.containerIndex = 2;
		shop.shopCardManager = Add<ShopCardManager>("ShopCardManager", shop);
		BuyCardPanel buyPanel = shop.shopCardManager.buyCardPanel = Add<BuyCardPanel>("BuyCardPanel", shop);
		buyPanel.buy1Button.onClick.AddListener(buyPanel.BuyTapped_1);
		buyPanel.buy100Button.onClick.AddListener(buyPanel.BuyTapped_100);
		// Listeners are wired before Panel, which moves the buttons under the hidden panel.
		Panel(buyPanel);
		var chestPanel = Add<ShopChestPanel>("ShopChestPanel", shop);
		chestPanel.openNowButton.onClick.AddListener(chestPanel.OpenNowTapped);
		Panel(chestPanel);
		JsonElement shopChests = Data.Root.GetProperty("shopChests");
		// Each shop chest reads its size asset by name and its gem price from "shopChests".
		shop.shopChestNefrit = ShopChest("ShopChestNefrit", shop, chestPanel, shopChests.GetProperty("nefrit"));
		shop.shopChestCrystal = ShopChest("ShopChestCrystal", shop, chestPanel, shopChests.GetProperty("crystal"));
		shop.shopChestBooster = Add<ShopChestBooster>("ShopChestBooster", shop);
		Label(shop.shopChestBooster.offerGO.transform, "宝箱加成");
		Label(shop.shopChestBooster.boughtGO.transform, "宝箱加成 ✓");
		shop.shopGemsManager = Add<ShopGemsManager>("ShopGemsManager", shop);
		shop.shopStarterPack = Add<ShopStarterPack>("ShopStarterPack", shop);
		ShopStarterPack pack = shop.shopStarterPack;
		pack.exItem = Add<ExpandableItem>("StarterPackItem", pack);
		// The labels move into the expandable item's content, so they show only while it is open.
		foreach (Text label in new[] { pack.timeLabel, pack.goldLabel, pack.gemsLabel }) label.transform.SetParent(pack.exItem.content.transform, false);
		mm.shopScreen = shop;

		// Options.
		Label(options, "选项");
		options.musicToggle.onValueChanged.AddListener(options.MusicChanged);
		options.soundToggle.onValueChanged.AddListener(options.SoundsChanged);
		// One snapshot per music/sound combination; for example, onoff is music on and sounds off.
		options.onon = Snapshot("MusicOnSoundsOn");
		options.offoff = Snapshot("MusicOffSoundsOff");
		options.onoff = Snapshot("MusicOnSoundsOff");
		options.offon = Snapshot("MusicOffSoundsOn");

		// Screens over the menu.
		var over = Root<OverPanels>("OverPanels");
		// Both overlays start hidden until a screen above the menu opens.
		over.overPanel.SetActive(false);
		over.overTopBarPanel.SetActive(false);
		over.openChestScreen = Add<OpenChestScreen>("OpenChestScreen", over);
		OpenChestScreen open = over.openChestScreen;
		// Each text moves under the state object it describes, so switching states shows only the
		// matching texts.
		open.unlockTimeText.transform.SetParent(open.startOpeningGO.transform, false);
		open.unlockingTimeText.transform.SetParent(open.inOpeningProcessGO.transform, false);
		open.openNowPriceUnlockingText.transform.SetParent(open.inOpeningProcessGO.transform, false);
		open.openNowPriceLockedText.transform.SetParent(open.otherIsOpeningGO.transform, false);
		open.trashButtonGO.transform.SetParent(open.trashInfoGO.transform, false);
		open.trashInfoText.transform.SetParent(open.trashInfoGO.transform, false);
		// The trash info starts hidden, with its button inside it.
		open.trashInfoGO.SetActive(false);
		Panel(over.openChestScreen);
		over.chestRewardScreen = Add<ChestRewardScreen>("ChestRewardScreen", over);
		var reward = over.chestRewardScreen.rewardCard = Add<RewardCard>("RewardCard", over.chestRewardScreen);
		reward.anim = OnSelf(reward, reward.anim);
		// The clip comes from those registered in Boot from the data's "clips".
		reward.anim.clip = AnimationClipLibrary.Get("RewardCardShow");
		reward.manaCost.transform.SetParent(reward.manaGO.transform, false);
		reward.gameObject.SetActive(false);
		Panel(over.chestRewardScreen);
		over.upgradeCardScreen = Add<UpgradeCardScreen>("UpgradeCardScreen", over);
		over.upgradeCardScreen.levelProperty = Property("Level", over.upgradeCardScreen);
		over.upgradeCardScreen.damageProperty = Property("Damage", over.upgradeCardScreen);
		Panel(over.upgradeCardScreen);
		var playerScreen = Add<UpgradePlayerScreen>("UpgradePlayerScreen", over);
		playerScreen.levelProperty = Property("Level", playerScreen);
		playerScreen.healthProperty = Property("Health", playerScreen);
		Panel(playerScreen);
		var profile = mm.profileScreen = Add<ProfileScreen>("ProfileScreen", over);
		// One toggle portrait is made per sprite below, so the counts always match.
		mm.portraitSprites = Enumerable.Range(0, 6).Select(i => new Sprite { name = "Portrait" + i }).ToArray();
		// Sharing one ToggleGroup keeps a single portrait selected at a time.
		var portraitGroup = profile.portraitGrid.gameObject.AddComponent<ToggleGroup>();
		for (int i = 0; i < mm.portraitSprites.Length; i++)
		{
			var portrait = Add<Portrait>("Portrait" + i, profile.portraitGrid);
			Toggle toggle = portrait.gameObject.AddComponent<Toggle>();
			toggle.group = portraitGroup;
			toggle.onValueChanged.AddListener(portrait.ToggleChanged);
		}
		profile.nameField.textComponent = Add<Text>("Text", profile.nameField);
		// Both move under the panel, so the panel hides them once it goes inactive.
		profile.nameField.transform.SetParent(profile.panel.transform, false);
		profile.portraitGrid.SetParent(profile.panel.transform, false);
		// ProfileScreen finds its portraits in Start among active objects, so the panel hides only after that.
		profile.panel.AddComponent<HiddenAfterStart>();
		ActivateRoots();
	}

	static ShopChest ShopChest(string name, ShopScreen shop, ShopChestPanel panel, JsonElement data)
	{
		var chest = Add<ShopChest>(name, shop);
		// Throws if the named asset is missing or is not a ChestSizeDefinition.
		chest.size = Data.Get<ChestSizeDefinition>(data.GetProperty("size").GetString());
		chest.gemsPrice = data.GetProperty("gemsPrice").GetInt32();
		chest.chestPanel = panel;
		return chest;
	}

	static AudioMixerSnapshot Snapshot(string name)
	{
		// Bare named snapshots, not tied to any mixer.
		return new AudioMixerSnapshot { name = name };
	}
	#endregion

	#region Adventure
	static void BuildAdventure()
	{
		var director = Root<AdventureDirector>("AdventureDirector");
		director.dealCardsState = Add<DealCardsState>("DealCardsState", director);
		// The deal state gets its panel at once; the other states get theirs below, after their
		// labels and sub-objects are added.
		Panel(director.dealCardsState);
		director.readyToDrawEnounterState = State<ReadyToDrawEncounterState>(director);
		director.cardShownState = State<CardShownState>(director);
		director.cardShownState.cardShownPanel = Add<CardShownPanel>("CardShownPanel", director.cardShownState);
		director.drawLuckState = State<DrawLuckState>(director);
		director.readyToDrawGainState = State<ReadyToDrawGainState>(director);
		director.gainCardShownState = State<GainCardShownState>(director);
		// The hand hangs under the director, not under its state, so Panel does not move it into
		// that state's hidden panel.
		director.gainCardShownState.hand = Add<GainCardHand>("GainCardHand", director);
		Label(director.readyToDrawGainState, "抽取卡牌");
		Label(director.readyToDrawEnounterState, "抽取遭遇卡");
		// Panel runs last for each state so that labels and sub-objects added above end up inside
		// the panel.
		foreach (Component state in new Component[] { director.cardShownState, director.drawLuckState, director.readyToDrawGainState, director.gainCardShownState, director.readyToDrawEnounterState })
		{
			Panel(state);
		}
		// Each scene builds its own, since scene roots are not kept across loads.
		Root<BloodSplatter>("BloodSplatter");
		ActivateRoots();
	}

	static T State<T>(AdventureDirector director) where T : Component
	{
		// Named after its type, e.g. "DrawLuckState".
		T state = Add<T>(typeof(T).Name, director);
		// The state type needs a public field named "director", or GetField returns null and this
		// throws.
		typeof(T).GetField("director").SetValue(state, director);
		return state;
	}
	#endregion

	#region Battle
	static void BuildBattle()
	{
		var manager = Root<BattleManager>("BattleManager");
		manager.battleInit = Add<BattleInit>("BattleInit", manager);
		manager.manaManager = Add<ManaManager>("ManaManager", manager);
		manager.dealer = Add<GainCardDealer>("GainCardDealer", manager);
		// Uses the template made by BuildPrefabs, which outlives every Battle load.
		manager.dealer.cardUIPrefab = gainCardUIPrefab;
		manager.enemyDeck = Add<EnemyDeck>("EnemyDeck", manager);
		// Slots 0-3 are the back row, 4-7 the front row.
		manager.enemyDeck.cardHolders = Positions(manager.enemyDeck, "Slot", 8, i => new Vector3(i % 4 * 200f, i < 4 ? 300f : 0f, 0f));
		manager.cardHolder = Add<CardHolder>("CardHolder", manager);
		manager.overPanels = Add<BattleOverPanels>("BattleOverPanels", manager);
		manager.overPanels.overPanel.SetActive(false);
		manager.projectileManager = Add<ProjectileManager>("ProjectileManager", manager);
		manager.particleManager = Add<BattleParticleManager>("BattleParticleManager", manager);
		manager.infoLine = Add<BattleInfoLine>("BattleInfoLine", manager);
		manager.detector = Add<TouchDetector>("TouchDetector", manager);
		manager.cameraShaker = Add<BattleCameraShaker>("BattleCameraShaker", manager);
		var description = manager.detector.enemyDescription = Add<EnemyDescription>("EnemyDescription", manager);
		// The enemy pages sit inside the description, so Panel below moves them under its hidden
		// panel.
		description.container = Add<ItemContainer>("EnemyPages", description);
		description.enemyInfoPrefab = enemyInfoPrefab;
		Panel(description);
		Root<BloodSplatter>("BloodSplatter");
		ActivateRoots();
	}
	#endregion
}

/// <summary>Hides its object at its Start, after the Starts of the objects above it have run.</summary>
public class HiddenAfterStart : MonoBehaviour
{
	void Start()
	{
		// Turning off in Start rather than Awake lets the Starts above it run first, while it is
		// still active.
		gameObject.SetActive(false);
	}
}
