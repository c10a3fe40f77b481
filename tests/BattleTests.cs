/*
 * Drives the battle scene through the same harness. Load copies an adventure's battle action with
 * seed 1, a 100-health avatar, a chosen hand and an EnemyPack; Battle then waits until dealing
 * ends and the touch detector is enabled. Enemy definitions and cards fetched through Def and Card
 * are edited in place before a battle to force behaviour. RunUntil steps the engine up to 900
 * times and then fails if its condition still does not hold. Slots run from 0 to 7 in two rows of
 * four, where slot i sits behind slot i+4, which blocks it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Apex.AI;
using BrivaVia.Lantelin.Currency;
using UnityEngine;
using Xunit;
using R = GainCardDefinition.AIM_RADIUS;

public class BattleTests : GameTest
{
	static BattleManager B { get { return BattleManager.Instance; } }
	static BattleEnemy E(int slot) { return B.enemyDeck.Enemies[slot]; }
	static EnemyDefinition Def(string name) { return Host.Data.Get<EnemyDefinition>("enemy_" + name); }
	static GainCardDefinition Card(string name) { return Host.Data.Get<GainCardDefinition>("card_" + name); }
	static EnemyPack Forest { get { return Host.Data.Get<EnemyPack>("pack_forest"); } }
	static string Scene { get { return Engine.ActiveScene; } }
	/// <summary>
	/// Zero while no BattleManager or enemy list exists, so it can be polled from before the scene
	/// loads.
	/// </summary>
	static int Dealt { get { return B == null || B.enemyDeck.Enemies == null ? 0 : B.enemyDeck.Enemies.Count(e => e != null); } }

	static void RunUntil(Func<bool> done)
	{
		// The 900-step cap turns a condition that never holds into an assertion failure instead of
		// an endless loop.
		for (int i = 0; i < 900 && !done(); i++) Engine.Step();
		Assert.True(done());
	}

	/// <summary>A pack from enemy names by slot, e.g. ",shaman,,,goblin"; a blank is an empty holder.</summary>
	static EnemyPack Pack(string slots)
	{
		var pack = ScriptableObject.CreateInstance<EnemyPack>();
		string[] names = slots.Split(',');
		// Entries are placed by position, and a blank name leaves that holder null; names gain the
		// "enemy_" prefix through Def.
		for (int i = 0; i < names.Length; i++) pack.enemies[i] = names[i] == "" ? null : Def(names[i]);
		return pack;
	}

	/// <summary>As an adventure's battle action: Play, the hand, the pack, LoadBattle; up to the scene being built.</summary>
	static void Load(EnemyPack pack, string cards)
	{
		// A fixed seed makes dealing and every random roll in the battle repeat from run to run.
		UnityEngine.Random.InitState(1);
		AdventureManager.Instance.Play();
		Engine.Run(2);
		AdventureAvatar avatar = Player.AdventureAvatar;
		avatar.MaxHealth = 100;
		avatar.Health = 100;
		// The hand list is cleared directly, so only the cards named in the argument go into
		// battle.
		avatar.GetCardsInHand().Clear();
		foreach (string card in cards.Split(',')) avatar.PutGainCardIntoHand(Card(card));
		Player.Adventure.EnemyPack = pack;
		AdventureManager.Instance.LoadBattle();
		// Returns as soon as the BattleManager exists, before any enemy is dealt.
		RunUntil(() => B != null);
	}

	/// <summary>Loads the battle and runs until it has started; beforeStart runs once the enemies are dealt.</summary>
	static void Battle(EnemyPack pack, string cards, Action beforeStart = null)
	{
		Load(pack, cards);
		// Waits until every non-null pack entry is on the table; beforeStart then runs while
		// enemies exist but input is not yet enabled.
		RunUntil(() => Dealt == pack.enemies.Count(e => e != null));
		beforeStart?.Invoke();
		RunUntil(() => B.detector.enabled);
	}

	static void Play(int card, int slot)
	{
		Host.Tap("CardHolder", "CardTapped", "" + card);
		// Waits for enough mana before tapping the slot, because a tap with too little mana plays
		// nothing.
		RunUntil(() => B.manaManager.Mana >= B.cardHolder.Selected.manaCost);
		Host.Tap("TouchDetector", "SlotTapped", "" + slot);
	}

	/// <summary>
	/// Counts the active effect icons of the enemy in that slot.
	/// </summary>
	static int Icons(int slot) { return E(slot).effectManager.effectGOs.Count(g => g.activeSelf); }

	/// <summary>Goblins that hardly act and take many hits.</summary>
	static void SturdyGoblins()
	{
		// Edits the shared goblin definition: 100 hp, 4 damage, and an attack time of 100 so
		// goblins hardly act.
		Def("goblin").hp = 100;
		Def("goblin").dmg = 4;
		Def("goblin").attackTime = 100;
	}

	[Fact]
	public void BattleDealsTheEnemiesOneByOneThenTheHandThenStarts()
	{
		EnemyPack pack = Host.Data.Get<EnemyPack>("pack_forest");
		int[] slots = Enumerable.Range(0, 8).Where(i => pack.enemies[i] != null).ToArray();
		Load(pack, "slash,poison");
		var counts = new List<int>();
		do
		{
			Engine.Step();
			// A value is recorded only when Dealt changes, so the list shows every count the
			// dealing passed through.
			if (counts.LastOrDefault() != Dealt) counts.Add(Dealt);
			// The hand must stay empty until every enemy has been dealt.
			Assert.True(B.cardHolder.transform.childCount == 0 || Dealt == slots.Length);
		}
		while (!B.detector.enabled);
		// A list of exactly 1 to n proves enemies arrive one at a time.
		Assert.Equal(Enumerable.Range(1, slots.Length), counts);
		Assert.Equal(slots.Select(i => pack.enemies[i]), slots.Select(i => E(i).Definition));
		Assert.All(slots, i => Assert.Same(B.enemyDeck.cardHolders[i], E(i).transform.parent));
		Assert.Equal(2, B.cardHolder.transform.childCount);
		// After dealing, the first card of the hand is selected.
		Assert.Same(Card("slash"), B.cardHolder.Selected);
		Engine.Run(1);
		// About one mana builds up in a run of 1 after the start.
		Assert.InRange(B.manaManager.Mana, 0.9f, 1.1f);
		Assert.All(slots, i => Assert.True(E(i).actionBar.valueCurrent > 0));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EnemiesDecideThroughTheirAIsAndAct()
	{
		// A fireball probability of 1 with 7 damage makes the firemage's hits recognisable in the
		// health log.
		Def("firemage").fireballProbability = 1;
		Def("firemage").fireballDmg = 7;
		int[] wounded = null;
		Battle(Pack("shaman,shaman,,necromancer,firemage,berserker"), "slash", () =>
		{
			E(5).GotHit(6);
			E(1).GotHit(3);
			// Slots 5 and 1 are wounded before the start, so both shamans have a wounded ally to
			// heal.
			wounded = new[] { E(5).HP, E(1).HP };
		});
		var hits = new List<int>();
		// Records each health drop of the avatar as a positive amount.
		Player.AdventureAvatar.HealthChanged += (old, health) => hits.Add(old - health);
		// Each healer takes the most wounded ally that no other healer heals.
		Assert.True(E(5).IsBeingHealed && E(1).IsBeingHealed);
		RunUntil(() => E(5).BloodlustActive);
		// Bloodlust from the berserker reaches slots 1 and 4 but not slot 0.
		Assert.Equal(new[] { true, true, false }, new[] { 1, 4, 0 }.Select(i => E(i).BloodlustActive));
		EnemyDefinition berserker = Def("berserker");
		// Bloodlust damage is the base damage times the multiplier, rounded, and never below 1.
		Assert.Equal(Mathf.Max(1, Mathf.RoundToInt(berserker.dmg * berserker.bloodlustDamageMultiplier)), E(5).Dmg);
		RunUntil(() => E(5).HP > wounded[0] && E(1).HP > wounded[1]);
		// Waits for one fireball hit of 7 and at least one other hit.
		RunUntil(() => hits.Contains(7) && hits.Any(h => h != 7));
		RunUntil(() => new[] { 2, 6, 7 }.All(i => E(i) != null));
		Engine.Run(0.2f);
		// The necromancer fills the three empty slots 2, 6 and 7 with its minions, and each
		// minion's action bar starts moving.
		Assert.All(new[] { 2, 6, 7 }, i => Assert.True(E(i).Definition == Def("necromancer").minionsDefinifion && E(i).actionBar.valueCurrent > 0));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnAbilityIsChosenOnlyByAnEnemyThatHasIt()
	{
		Def("firemage").fireballProbability = 1;
		var ai = (Selector)Host.Data.AIs[AINameMap.EnemyAI];
		Func<int, string> choice = slot =>
		{
			// Builds a fresh context per slot, runs the scanner AI on it, then asks the enemy AI
			// selector for its pick and returns the action's type name.
			var context = new EnemyContext(E(slot));
			AIManager.ExecuteAI(AINameMap.EnemyScanner, context);
			return ai.Select(context).GetType().Name;
		};
		Battle(Pack("shaman,berserker,firemage,necromancer,goblin"), "slash", () =>
		{
			// The shaman attacks while no ally is wounded.
			Assert.Equal("AttackAction", choice(0));
			// Wounding the goblin gives the shaman a heal target.
			E(4).GotHit(5);
			Assert.Equal(new[] { "HealAction", "BloodlustAction", "CastFireballAction", "SpawnMinionsAction", "AttackAction" }, Enumerable.Range(0, 5).Select(choice));
			// With every ability flag cleared, each enemy falls back to attacking.
			Def("shaman").hasAbilityHeal = Def("berserker").hasAbilityBloodlust = Def("firemage").hasAbilityFireball = Def("necromancer").hasAbilitySpawn = false;
			Assert.All(Enumerable.Range(0, 5).Select(choice), action => Assert.Equal("AttackAction", action));
		});
	}

	[Fact]
	public void SelectedCardPlaysOnTheTappedSlotWhenManaAllows()
	{
		Battle(Pack(",shaman,,,,goblin,goblin"), "slash,thunder");
		Host.Tap("CardHolder", "CardTapped", "1");
		// Tapped at once, without waiting for mana, so nothing is played and the goblin keeps full
		// hp.
		Host.Tap("TouchDetector", "SlotTapped", "5");
		Assert.Equal(Def("goblin").hp, E(5).HP);
		Play(1, 5);
		// Thunder hits the slot and its four neighbours: 4 (empty), 6 and 1 behind.
		int damage = Card("thunder").impactDamage[0];
		// Each of the three hit enemies lost the card's first damage entry.
		Assert.Equal(new[] { Def("shaman").hp, Def("goblin").hp, Def("goblin").hp }.Select(hp => hp - damage), new[] { 1, 5, 6 }.Select(i => E(i).HP));
		// Playing the card spent all the mana.
		Assert.InRange(B.manaManager.Mana, 0f, 0.1f);
		Assert.NotEqual(Vector3.zero, B.cameraShaker.shakeTarget.localPosition);
		int bar = E(5).actionBar.valueCurrent;
		Engine.Run(1);
		// The hit goblin's action bar holds still for a run of 1 while one effect icon shows.
		Assert.Equal(bar, E(5).actionBar.valueCurrent);
		Assert.Equal(1, Icons(5));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ManaGrowsWithBattleTimeUpToItsMaximum()
	{
		Battle(Pack(",goblin"), "fireball");
		int less = Card("fireball").manaCost - 1;
		Engine.Run(less);
		// The slot tap with the fireball selected but mana one short plays nothing and spends
		// nothing.
		Host.Tap("TouchDetector", "SlotTapped", "1");
		Assert.InRange(B.manaManager.Mana, less - 0.1f, less + 0.2f);
		// Pausing battle time stops mana growth.
		Services.BattleTime.Pause = true;
		Engine.Run(2);
		Assert.InRange(B.manaManager.Mana, less - 0.1f, less + 0.2f);
		Services.BattleTime.Pause = false;
		Play(0, 1);
		Assert.InRange(B.manaManager.Mana, 0f, 0.1f);
		Engine.Run(12);
		// Mana is capped at 10; the text shows 10 and the bar maps it to 100.
		Assert.Equal(10f, B.manaManager.Mana);
		Assert.Equal("10", B.manaManager.manaText.text);
		Assert.Equal(100, B.manaManager.manaBar.valueCurrent);
	}

	[Fact]
	public void TargetsFollowTheRadiusAndBlockingAndDeathFreesTheSlot()
	{
		SturdyGoblins();
		GainCardDefinition slash = Card("slash");
		// Crits and blocking are turned off so only the impact radius decides which slots take
		// damage.
		slash.crit = slash.canBeBlocked = false;
		Battle(Pack("goblin,goblin,goblin,goblin,goblin,goblin,goblin,goblin"), "slash");
		// Mana refills so fast that Play never has to wait.
		B.manaManager.manaPerSecond = 100;
		Func<R, int, int[]> hit = (radius, slot) =>
		{
			slash.impactRadius = radius;
			// Records every slot's hp (0 for an empty one) before the play; the result lists the
			// slots whose hp dropped.
			int[] before = Enumerable.Range(0, 8).Select(i => E(i) == null ? 0 : E(i).HP).ToArray();
			Play(0, slot);
			return Enumerable.Range(0, 8).Where(i => E(i) != null && E(i).HP < before[i]).ToArray();
		};
		Assert.Equal(new[] { 1 }, hit(R.SINGLE_TARGET_LOCKED, 1));
		Assert.Equal(new[] { 0, 1, 2 }, hit(R.THREE_IN_ROW_LOCKED, 1));
		Assert.Equal(new[] { 0, 1, 2, 5 }, hit(R.ADJACENT_4_LOCKED, 1));
		// From slot 3: its side neighbour 2 and slot 7 in front, the free shape staying within the
		// grid.
		Assert.Equal(new[] { 2, 3, 7 }, hit(R.ADJACENT_4_FREE, 3));
		Assert.Equal(new[] { 0, 1, 2, 4, 5, 6 }, hit(R.ADJACENT_8_LOCKED, 1));
		Assert.Equal(new[] { 6, 7 }, hit(R.TWO_BY_SIDE_FREE, 7));
		Assert.Equal(new[] { 3, 7 }, hit(R.TWO_BY_SIDE_OR_UP_FREE, 7));
		Assert.Equal(new[] { 2, 3, 6, 7 }, hit(R.SQUARE_FREE, 3));
		Assert.Equal(new[] { 1, 2, 3, 5, 6, 7 }, hit(R.SQUARE6_FREE, 7));
		slash.impactRadius = R.SINGLE_TARGET_LOCKED;
		slash.canBeBlocked = true;
		// With blocking back on, slot 0 cannot be hit while slot 4 in front of it holds a living
		// goblin.
		Assert.Empty(hit(R.SINGLE_TARGET_LOCKED, 0));
		E(4).GotHit(1000);
		E(5).GotHit(1000);
		// A dying enemy keeps its slot, and blocks, until its death clip ends.
		Assert.Empty(hit(R.SINGLE_TARGET_LOCKED, 0));
		RunUntil(() => E(4) == null && E(5) == null);
		// Slot 4 counts among the empty spots next to slot 0 once the dying goblin has gone.
		Assert.Equal(new[] { 4 }, B.enemyDeck.GetAdjacent8EmptySpots(0).Where(i => i == 4));
		// A single-target hit on an empty slot damages nothing.
		Assert.Empty(hit(R.SINGLE_TARGET_LOCKED, 4));
		Assert.Equal(new[] { 0 }, hit(R.SINGLE_TARGET_LOCKED, 0));
		// With slots 4 and 5 empty, the square from slot 4 reaches only 0 and 1.
		Assert.Equal(new[] { 0, 1 }, hit(R.SQUARE_FREE, 4));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EffectsWearOffAndDotsTick()
	{
		SturdyGoblins();
		Battle(Pack(",,,,goblin,goblin,goblin,goblin"), "poison,drain,frost,cripple,thunder,heal");
		// Mana refills at once, so all eight plays go out back to back.
		B.manaManager.manaPerSecond = 100;
		Player.AdventureAvatar.Health = 50;
		// Cards stay in the hand after a play, so a hand index can be played again.
		Play(0, 4);
		Play(0, 4);
		Play(1, 5);
		Play(1, 5);
		Play(2, 6);
		Play(3, 6);
		Play(4, 4);
		Play(5, 0);
		Engine.Run(0.3f);
		// Two stacked poisons and a stun; one drain (recast over itself), a slow and a stun.
		Assert.Equal(new[] { 3, 3, 2, 2 }, new[] { 4, 5, 6, 7 }.Select(Icons));
		// Speed 0 on the two stunned goblins, 0.6 under the slow.
		Assert.Equal(new[] { 0f, 0f, 0.6f }, new[] { 4, 5, 6 }.Select(i => E(i).SpeedModifier));
		Assert.Equal(new[] { 4, 2, 2 }, new[] { 5, 6, 7 }.Select(i => E(i).Dmg));
		// After this run every effect has worn off: no icons, speed 1 and base damage 4.
		Engine.Run(5.5f);
		Assert.All(new[] { 4, 5, 6, 7 }, i => Assert.Equal(0, Icons(i)));
		Assert.All(new[] { 4, 5, 6, 7 }, i => Assert.Equal(1f, E(i).SpeedModifier));
		Assert.All(new[] { 4, 5, 6, 7 }, i => Assert.Equal(4, E(i).Dmg));
		// Poison: 2 impacts, thunder 2, then 4 ticks each; drain: 2 impacts, frost 1, thunder 2, 3 ticks.
		Assert.Equal(new[] { 88, 92 }, new[] { E(4).HP, E(5).HP });
		// Heal card 2, drain 1 a tick.
		Assert.Equal(55, Player.AdventureAvatar.Health);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HitAndCritLabelsComeFromThePoolsAndBloodFollowsHealth()
	{
		// A crit chance of 1 forces a crit on every hit.
		Card("slash").critChance = new[] { 1f };
		Player.Cards.AddCardToCollection(1, 6, false);
		// The card is raised twice, so the damage is read from its third entry; the crit doubles
		// it.
		Player.Cards.IncreaseCardLevel(1, false);
		Player.Cards.IncreaseCardLevel(1, false);
		Battle(Pack(",,,,,goblin"), "slash");
		Play(0, 5);
		int damage = 2 * Card("slash").impactDamage[2];
		Assert.Equal(Def("goblin").hp - damage, E(5).HP);
		Transform slot = B.enemyDeck.cardHolders[5];
		// The hit label shows the damage as a negative number.
		Assert.Equal("-" + damage, slot.GetComponentInChildren<InfoMiniLabel>().text.text);
		Assert.NotNull(slot.GetComponentInChildren<CritMiniLabel>());
		var blood = Find<BloodSplatter>("BloodSplatter");
		Player.AdventureAvatar.Health = 40;
		Engine.Step();
		Assert.True(blood.bloodImage.enabled);
		// At 40 health the blood image shows at an alpha between 0.75 and 0.8, and it hides again
		// after a run of 1.
		Assert.InRange(blood.bloodImage.color.a, 0.75f, 0.8f);
		Engine.Run(1);
		Assert.False(blood.bloodImage.enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AvatarAtZeroOffersReviveAndDyingLosesTheBattle()
	{
		Gems.Amount = 100;
		Battle(Pack(",shaman,,,,goblin"), "slash");
		AdventureAvatar avatar = Player.AdventureAvatar;
		RevivePanel panel = ImmortalUI.RevivePanel;
		avatar.Health = 1;
		// Health 1 lets the first enemy hit bring the avatar to 0 and open the revive panel.
		RunUntil(() => avatar.Health == 0);
		Assert.True(Services.BattleTime.Pause);
		Assert.False(B.detector.enabled);
		Assert.True(panel.panel.activeSelf && panel.adButton.activeSelf);
		// The first gem revive costs one price step, the second costs two.
		int step = Player.Adventure.GemsRevivePriceStep;
		Assert.Equal("" + step, panel.priceText.text);
		Host.Tap("RevivePanel", "GemsTapped");
		// Each revive sets health to ReviveHealth and resumes battle time and input.
		Assert.Equal(avatar.ReviveHealth, avatar.Health);
		Assert.Equal(100 - step, Gems.Amount);
		Assert.False(Services.BattleTime.Pause);
		Assert.True(B.detector.enabled);
		avatar.Health = 0;
		Assert.Equal("" + 2 * step, panel.priceText.text);
		Host.Tap("RevivePanel", "AdTapped");
		Assert.Equal(avatar.ReviveHealth, avatar.Health);
		avatar.Health = 0;
		// The ad revive is offered only once per battle.
		Assert.False(panel.adButton.activeSelf);
		Host.Tap("RevivePanel", "DieTapped");
		// Dying unpauses time; the scene stays on Battle for a run of 1 and is back on Adventure
		// after a further 1.5.
		Assert.False(Services.BattleTime.Pause);
		Engine.Run(1);
		Assert.Equal("Battle", Scene);
		Engine.Run(1.5f);
		Assert.Equal("Adventure", Scene);
		Assert.True(Player.Adventure.ComingFromBattle);
		// The adventure learns that the avatar came back from a lost battle.
		Assert.False(Player.Adventure.BattleWon);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EnemyBrowserShowsAPagePerTypeOpensOnTheTappedOneAndPausesTheBattle()
	{
		Battle(Pack(",shaman,,,,goblin,goblin"), "slash");
		Host.Tap("TouchDetector", "EnemyInfoTapped", "5");
		EnemyDescription browser = B.detector.enemyDescription;
		Assert.True(browser.panel.activeSelf && Services.BattleTime.Pause);
		// One page per enemy type in slot order, so the two goblins share a page, and it opens on
		// the page of the tapped slot.
		Assert.Equal(new[] { Def("shaman"), Def("goblin") }, browser.container.items.Select(p => p.GetComponent<EnemyInfo>().Definition));
		Assert.Equal(1, browser.container.currectlySelectedIndex);
		Assert.Contains(Def("goblin").description, Host.Show());
		Assert.Contains("治疗", Host.Show());
		int bar = E(1).actionBar.valueCurrent;
		float mana = B.manaManager.Mana;
		Engine.Run(2);
		Host.Tap("TouchDetector", "SlotTapped", "5");
		// While the browser is open the battle stays paused: action bars and mana do not move and
		// slot taps play nothing.
		Assert.Equal(bar, E(1).actionBar.valueCurrent);
		Assert.Equal(mana, B.manaManager.Mana);
		Host.Tap("EnemyDescription", "Hide");
		Assert.False(browser.panel.activeSelf || Services.BattleTime.Pause);
		Assert.Empty(Engine.Errors);
	}
}
