/*
 * Drives the adventure scene end to end through the GameTest harness: each fact taps named objects
 * and state methods through Host, steps the Engine, then asserts on the avatar, the currencies,
 * the saves, the shown text and the active scene. The shared helpers script the fixed opening of
 * quest 1 (Play, two gain draws, the camp, a choice encounter, the ambush), so they only work when
 * called in that order. Seed makes random outcomes such as gold versus gems or the chest trap
 * repeatable. Every fact except the last two ends by requiring Engine.Errors to be empty.
 */
using System;
using System.Linq;
using BrivaVia.Lantelin.Currency;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;
using SavedGame = BrivaVia.Lantelin.Saver.Game;

public class AdventureTests : GameTest
{
	static AdventureAvatar Avatar => Player.AdventureAvatar;
	static AdventureDirector Director => Find<AdventureDirector>("AdventureDirector");
	static RevivePanel Revive => ImmortalUI.RevivePanel;
	static string Scene => Engine.ActiveScene;
	/// <summary>
	/// Counts the card views under the hand's cardsHolder, so assertions compare what is on screen
	/// and not only the avatar's hand list.
	/// </summary>
	static int HandShown => Find<GainCardHand>("GainCardHand").cardsHolder.childCount;
	/// <summary>
	/// GameObject.Find only returns active objects, so this is true only while the state's panel is
	/// showing.
	/// </summary>
	static bool Shown(string state) => GameObject.Find(state + "/panel") != null;
	static EncounterResponseAction Act(string name) => Host.Data.Get<EncounterResponseAction>(name);
	static void Tap(string obj, string method, params string[] args) => Host.Tap(obj, method, args);
	static void Card(string method, params string[] args) => Tap("CardShownState", method, args);
	static void Draw() => Tap("ReadyToDrawEncounterState", "DeckTapped");

	/// <summary>Re-seeds Random so that the next draws satisfy <paramref name="wanted"/>.</summary>
	static void Seed(Func<bool> wanted)
	{
		int s = 0;
		// Each try seeds with the next integer from 1 and runs the predicate, which consumes
		// draws; the loop stops at the first seed whose draws satisfy it.
		do Random.InitState(++s); while (!wanted());
		// Seeding again rewinds the generator, so the code under test replays exactly the draws
		// the predicate just accepted.
		Random.InitState(s);
	}

	/// <summary>Play starts the highest quest reached, so the saves are set to reach <paramref name="quest"/>.</summary>
	static void Play(int quest = 1)
	{
		// Play starts the highest saved quest, so writing Quests.Highest first is what selects the
		// quest; the run afterwards lets the scene load before callers tap.
		SavedGame.Save(quest, "Quests.Highest");
		Tap("AdventureManager", "Play");
		Engine.Run(3);
	}

	static void DrawGains(int count)
	{
		// Each gain card takes two taps: one on the deck and one to continue past the shown card.
		for (int i = 0; i < count; i++)
		{
			Tap("ReadyToDrawGainState", "DeckTapped");
			Tap("GainCardShownState", "ContinueTapped");
		}
	}

	/// <summary>Quest 1's camp: two gain cards, then a rest.</summary>
	static void ResolveCamp()
	{
		Draw();
		Card("ActionTapped");
		Card("ContinueTapped");
		DrawGains(2);
		Card("ContinueTapped");
	}

	static void GoToAmbushBattle()
	{
		// The quest 1 order is fixed: the opening gains, the camp, an encounter answered with
		// choice 1, then the ambush, whose action starts the battle.
		Play();
		DrawGains(2);
		ResolveCamp();
		Draw();
		Card("ChoiceTapped", "1");
		Card("ContinueTapped");
		Draw();
		Card("ActionTapped");
		Card("ContinueTapped");
		// Gives the Battle scene time to load, which callers check through Scene.
		Engine.Run(3);
	}

	static void Curse(int damage)
	{
		// Both flags are set with a duration of 2, so a test can check that a reset or a revive
		// clears curse and bless together.
		Avatar.Cursed = Avatar.Blessed = true;
		Avatar.CurseDamage = damage;
		Avatar.CurseDuration = Avatar.BlessDuration = Avatar.BlessHeal = 2;
	}

	[Fact]
	public void PlayStartsTheSelectedQuestAfresh()
	{
		// Every field touched here is dirtied before Play, so each reset asserted below is visible
		// as a change.
		Avatar.MaxHealth = 5;
		Avatar.Health = 1;
		Avatar.GoldCollected = Avatar.GemsCollected = 7;
		Curse(1);
		Avatar.PutGainCardIntoHand(Player.Cards.gainCardsManager.gainCards[0]);
		int embarked = Player.Stats.AdventuresEmbarked;

		Play(2);

		Assert.Equal("Adventure", Scene);
		Assert.Equal(2, Player.Adventure.QuestNumber);
		Assert.Equal(AdventureManager.Instance.startHealth, Avatar.MaxHealth);
		Assert.Equal(Avatar.MaxHealth, Avatar.Health);
		Assert.Empty(Avatar.GetCardsInHand());
		Assert.Equal(0, Avatar.GoldCollected + Avatar.GemsCollected);
		Assert.False(Avatar.Cursed || Avatar.Blessed);
		Assert.Equal(embarked + 1, Player.Stats.AdventuresEmbarked);
		Assert.True(Shown("ReadyToDrawGainState"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TwoGainCardsComeFirstAndAnEmptyDeckEndsGainDrawing()
	{
		Play();
		Tap("ReadyToDrawGainState", "DeckTapped");
		// Single proves the first deck tap puts exactly one card into the hand.
		GainCardDefinition first = Avatar.GetCardsInHand().Single();
		Assert.True(first.isDamageDealing);
		Assert.Contains("GainCardShownState: " + first.name, Host.Show());
		Tap("GainCardShownState", "ContinueTapped");
		DrawGains(1);
		Assert.Equal(2, HandShown);
		Assert.True(Shown("ReadyToDrawEncounterState"));

		// The camp owes more cards than the deck holds: the deck runs out, then the rest follows.
		Draw();
		Card("ActionTapped");
		Card("ContinueTapped");
		// Setting the owed count to nine after the camp action asks for more cards than remain:
		// two are in hand and the deck holds six, so four draws empty it and the hand shows six.
		Director.GainCardsToDraw = 9;
		DrawGains(4);
		Assert.False(Avatar.HasCardsInDeck());
		// Once the deck is empty, the hand holds exactly the saved deck ids, compared without
		// regard to order.
		Assert.Equal(Player.Cards.CardsInDeck.OrderBy(id => id), Avatar.GetCardsInHand().Select(c => c.id).OrderBy(id => id));
		Assert.Equal(6, HandShown);
		Assert.Contains("休息", Host.Show());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EncounterCardGivesScaledGoldOrGemsAndIsRecorded()
	{
		Play(2);
		DrawGains(2);
		int gold = Gold.Amount, gems = Gems.Amount;
		// A first value of 0.1 or more yields gold; the later seed below 0.1 yields gems, the two
		// cases the random check separates.
		Seed(() => Random.value >= 0.1f);
		Draw();
		Assert.Contains("金币 +3", Host.Show());
		Card("ActionTapped");
		Card("ContinueTapped");
		// This card owes three gain cards before the next encounter draw.
		DrawGains(3);
		Seed(() => Random.value < 0.1f);
		Draw();
		Assert.Contains("宝石 +2", Host.Show());

		Assert.Equal(3, Avatar.GoldCollected);
		Assert.Equal(2, Avatar.GemsCollected);
		Assert.Equal(gold + 3, Gold.Amount);
		Assert.Equal(gems + 2, Gems.Amount);
		// Both encounter ids are appended in draw order to the saved list for quest 2.
		Assert.Equal(new[] { 201, 202 }, SavedGame.Load<System.Collections.Generic.List<int>>("Quest_2.Encountered"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChosenActionsGainCardsLuckAndRewardsApplyAndShow()
	{
		Play();
		DrawGains(2);
		Avatar.Health = 10;
		ResolveCamp();
		Assert.Equal(4, HandShown);
		// The camp rest raised health from 10 to 13.
		Assert.Equal(13, Avatar.Health);

		Draw();
		Card("ChoiceTapped", "0");
		Assert.True(Shown("DrawLuckState"));
		// A roll of 2 picks the trap outcome, which takes 3 health: 13 becomes 10.
		Seed(() => Random.Range(0, 3) == 2);
		Tap("DrawLuckState", "LuckTapped");
		Assert.Contains("陷阱！ | 宝箱是个陷阱。 | 生命 -3", Host.Show());
		Assert.Equal(10, Avatar.Health);
		Card("ContinueTapped");

		// Pulling the next quest card removes the ambush, so the following draw is the choice
		// encounter with the karma reward.
		Player.Adventure.GetNextQuestCard(); // the ambush; its battle has a test of its own
		int karma = Player.Karma.Karma;
		Draw();
		Card("ChoiceTapped", "0");
		Assert.Contains("祝福 每天 +1, 3 天\n解锁卡牌 隐秘神殿\n业力 1", Find<CardShownPanel>("CardShownPanel").rewardsText.text);
		Assert.Equal(karma + 1, Player.Karma.Karma);
		Assert.False(Player.Quests.IsEncounterCardLockedInQuest(Player.Quests.GetQuest(1), 106));
		Card("ContinueTapped");
		// Health went from 10 to 11 because the bless reward heals 1 on the new day.
		Assert.Equal(11, Avatar.Health); // the new day's bless
		Assert.True(Shown("ReadyToDrawEncounterState"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DeadlyCurseOffersReviveAtRisingGemPriceOrAdOnceElseLoses()
	{
		Play();
		DrawGains(2);
		Gems.Amount = 100;
		Curse(99);
		ResolveCamp();
		Assert.True(Shown("RevivePanel"));
		// The first gem revive costs 10; paying it leaves 90 gems, a quarter of max health and no
		// curse or bless.
		Assert.Equal("10", Revive.priceText.text);
		Tap("RevivePanel", "GemsTapped");
		Assert.Equal(90, Gems.Amount);
		Assert.Equal(Avatar.MaxHealth / 4, Avatar.Health);
		Assert.False(Avatar.Cursed || Avatar.Blessed);

		Curse(99);
		Draw();
		Card("ChoiceTapped", "1");
		Card("ContinueTapped");
		// The price has risen to 20 after one gem revive, and the ad is still offered once.
		Assert.Equal("20", Revive.priceText.text);
		Assert.True(Revive.adButton.activeSelf);
		Tap("RevivePanel", "AdTapped");
		Assert.Equal(5, Avatar.Health);

		Curse(99);
		Player.Adventure.GetNextQuestCard();
		Draw();
		Card("ChoiceTapped", "1");
		Card("ContinueTapped");
		// The ad revive did not raise the price, but the ad button is gone after its single use.
		Assert.Equal("20", Revive.priceText.text);
		Assert.False(Revive.adButton.activeSelf);
		// With no tap on the panel, running the engine ends the adventure in the "MM" scene,
		// without a quest advance and with no chest.
		Engine.Run(14);
		Assert.Equal("MM", Scene);
		Assert.Equal(1, Player.Quests.HighestQuestNumber);
		Assert.All(MMManager.Instance.chestSlotManager.slots, s => Assert.Null(s.Chest));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BattleLoadsThePackAndItsEndReturnsToTheAdventure()
	{
		GoToAmbushBattle();
		Assert.Equal("Battle", Scene);
		Assert.Same(Host.Data.Get<EnemyPack>("pack_forest"), Player.Adventure.EnemyPack);
		Assert.Equal(3, BattleManager.Instance.enemyDeck.GetComponentsInChildren<BattleEnemy>().Length);
		Tap("BattleManager", "BackTapped");
		Engine.Run(5);
		Assert.Equal("MM", Scene);

		GoToAmbushBattle();
		int gold = Gold.Amount, gems = Gems.Amount;
		// Each enemy takes enough damage to die, which wins the battle.
		foreach (BattleEnemy enemy in BattleManager.Instance.enemyDeck.GetComponentsInChildren<BattleEnemy>()) enemy.GotHit(1000);
		Engine.Run(4);
		Assert.Equal("Adventure", Scene);
		Assert.Equal(4, HandShown);
		Assert.Contains("战利品", Host.Show());
		// Winning the ambush added 8 gold and 1 gem and left the highest quest unchanged.
		Assert.Equal(gold + 8, Gold.Amount);
		Assert.Equal(gems + 1, Gems.Amount);
		Card("ContinueTapped");
		Assert.True(Shown("ReadyToDrawEncounterState"));
		Assert.Equal(1, Player.Quests.HighestQuestNumber);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NoCardLeftWinsTheQuestAndLeavesAChest()
	{
		Play();
		DrawGains(2);
		// Four cards are pulled so the next draw is the quest's last encounter card, and resolving
		// it wins the quest.
		for (int i = 0; i < 4; i++) Player.Adventure.GetNextQuestCard();
		Draw();
		Card("ActionTapped");
		Card("ContinueTapped");
		Engine.Run(4);
		Assert.Equal("MM", Scene);
		Assert.Equal(2, Player.Quests.HighestQuestNumber);
		Assert.Single(MMManager.Instance.chestSlotManager.slots, s => s.Chest != null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CurseDamagesAndBlessHealsEachDayUntilTheyRunOut()
	{
		Play(2);
		DrawGains(2);
		Draw();
		Avatar.Health = 10;
		Director.ShowResponseAction(Act("act_altar_sacrifice")); // 2 a day for 3 days
		Director.ShowResponseAction(Act("act_shrine")); // 3 a day for 2 days
		// The Select is lazy: ToArray below triggers the four days in order, each reading health
		// after the curse and the bless apply.
		var health = Enumerable.Range(0, 4).Select(_ => { Player.Adventure.TriggerNextDay(); return Avatar.Health; });
		// From 10: day 1 is -2+3 = 11, day 2 is -2+3 = 12, day 3 has only the curse, 12-2 = 10,
		// and day 4 changes nothing.
		Assert.Equal(new[] { 11, 12, 10, 10 }, health.ToArray());
		Assert.False(Avatar.Cursed || Avatar.Blessed);
	}

	[Fact]
	public void HealthStaysWithinRangeAndStealingLeavesOneCard()
	{
		Play();
		DrawGains(2);
		Draw();
		Director.ShowResponseAction(Act("act_spring"));
		// The spring heal stops at MaxHealth, and the trap below stops at 0 instead of going
		// negative.
		Assert.Equal(Avatar.MaxHealth, Avatar.Health);
		Avatar.Health = 2;
		Director.ShowResponseAction(Act("act_chest_trap"));
		Assert.Equal(0, Avatar.Health);
		Assert.True(Shown("RevivePanel"));

		var steal = ScriptableObject.CreateInstance<EncounterResponseAction>();
		// An action built in code steals three cards from a two-card hand, which must leave one
		// card.
		steal.rewardAction = steal.stealCards = true;
		steal.stealAmount = 3;
		Director.ShowResponseAction(steal);
		// One engine step lets the hand view catch up with the hand list.
		Engine.Step();
		Assert.Single(Avatar.GetCardsInHand());
		Assert.Equal(1, HandShown);
	}
}
