/*
 * These tests cover the chest slots, the unlock and reward screens and the free-chest panel. Each
 * one writes save keys directly, restarts the game on those saves, taps scene objects by name
 * through Host and moves time forward with Engine.Run. Saved and SavedTime write the same
 * "Chest_N_*" and "FreeChest.*" keys the game reads at boot, so seeded saves only take effect
 * after Restart. Every test ends by checking that Engine.Errors is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrivaVia.Lantelin.Currency;
using UnityEngine;
using Xunit;
using Game = BrivaVia.Lantelin.Saver.Game;

public class ChestTests : GameTest
{
	/// <summary>
	/// The tests use slots 0 to 3, found by the object name "ChestSlot" plus the index.
	/// </summary>
	static ChestSlot Slot(int i) { return Find<ChestSlot>("ChestSlot" + i); }

	static OpenChestScreen Screen { get { return OverPanels.OpenChestScreen; } }

	/// <summary>
	/// With the default method, Tap("ChestSlot0") calls SlotTapped on that slot object.
	/// </summary>
	static void Tap(string name, string method = "SlotTapped") { Host.Tap(name, method); }

	/// <summary>A chest of quest 1 saved in a slot: locked, or unlocking with hours left (negative: time is up).</summary>
	static void Saved(int slot, int size, double hoursLeft = double.NaN)
	{
		string tag = "Chest_" + slot;
		Game.Save(true, tag);
		Game.Save(size, tag + "_sizeID");
		Game.Save(1, tag + "_questNumber");
		// A NaN hoursLeft marks the chest as locked: isOpening is false and openTime is
		// DateTime.MaxValue. For example, hoursLeft -1 stores an openTime one hour in the past, so
		// the chest is ready to open.
		Game.Save(!double.IsNaN(hoursLeft), tag + "_isOpening");
		// The time is stored with ToBinary as a long, which is why Game.Load<long> and
		// DateTime.FromBinary read it back.
		Game.Save((double.IsNaN(hoursLeft) ? DateTime.MaxValue : DateTime.Now.AddHours(hoursLeft)).ToBinary(), tag + "_openTime");
	}

	static void SavedTime(string key, double hours) { Game.Save(DateTime.Now.AddHours(hours).ToBinary(), key); }

	static void WinAdventure()
	{
		// Three seconds of engine time after Play and again after AdventureDone lets the win and
		// the chest deal finish before anything is asserted.
		Tap("AdventureManager", "Play");
		Engine.Run(3);
		Host.Tap("AdventureManager", "AdventureDone", "true");
		Engine.Run(3);
	}

	/// <summary>
	/// Each entry is the size id of the chest in slots 0 to 3, or null for an empty slot.
	/// </summary>
	static int?[] Sizes() { return Enumerable.Range(0, 4).Select(i => Slot(i).Chest?.Size.id).ToArray(); }

	[Fact]
	public void WonAdventureDealsChestIntoFirstFreeSlot()
	{
		// Slots 0 and 2 hold sizes 0 and 1, so slot 1 is the first free one, and the dealt chest
		// must be size 2 or 3, a size not already held.
		Saved(0, 0);
		Saved(2, 1);
		Restart();
		WinAdventure();

		Chest chest = Slot(1).Chest;
		Assert.InRange(chest.Size.id, 2, 3);
		Assert.Equal(1, chest.Questicity.questNumber);
		Assert.True(Slot(1).filledParticles.isPlaying);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DealerAvoidsHeldSizesAndFullSlotsKeepNone()
	{
		// Three slots hold sizes 0, 1 and 2, so the win can only put size 3 into slot 3.
		Saved(0, 0);
		Saved(1, 1);
		Saved(2, 2);
		Restart();
		WinAdventure();
		Assert.Equal(new int?[] { 0, 1, 2, 3 }, Sizes());

		// With all four slots full, a second win changes no slot, and the restart shows that
		// nothing extra was saved.
		WinAdventure();
		Assert.Equal(new int?[] { 0, 1, 2, 3 }, Sizes());
		Restart();
		Assert.Equal(new int?[] { 0, 1, 2, 3 }, Sizes());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LockedChestStartsUnlockingWithCountdownAndGemOffers()
	{
		Saved(0, 0);
		Saved(1, 1);
		Restart();
		Tap("ChestSlot0");
		Assert.True(Screen.startOpeningGO.activeInHierarchy);
		Assert.Equal("3h", Screen.unlockTimeText.text);
		Tap("OpenChestScreen", "ConfirmationTapped");

		ChestSlot slot = Slot(0);
		Assert.True(slot.Chest.IsOpening);
		// After confirming, the size 0 chest counts down from 3h and shows 36 as its open-now gem
		// price.
		Assert.Equal("2h 59m", slot.lockedTimeText.text);
		Assert.Equal("36", slot.questPriceText.text);
		// Both texts are blanked so that the next asserts only pass if the slot rewrites them
		// during the 1.1 seconds that follow.
		slot.lockedTimeText.text = slot.questPriceText.text = "";
		Engine.Run(1.1f);
		Assert.Equal("2h 59m", slot.lockedTimeText.text);
		Assert.Equal("36", slot.questPriceText.text);

		Tap("ChestSlot0");
		Assert.True(Screen.inOpeningProcessGO.activeInHierarchy);
		Assert.Equal("36", Screen.openNowPriceUnlockingText.text);
		Tap("OpenChestScreen", "Hide");

		// While slot 0 is unlocking, tapping size 1 offers only the open-now price of 72.
		// Confirming before any gems are set switches the ItemContainer to index 2 and keeps the
		// chest.
		Tap("ChestSlot1");
		Assert.True(Screen.otherIsOpeningGO.activeInHierarchy);
		Assert.Equal("72", Screen.openNowPriceLockedText.text);
		Tap("OpenChestScreen", "ConfirmationTapped");
		Assert.Equal(2, Find<ItemContainer>("ItemContainer").currectlySelectedIndex);
		Assert.NotNull(Slot(1).Chest);

		Chest unlocking = slot.Chest;
		// The balance is exactly the 36-gem price, so after paying and opening it must equal the
		// chest's own GemsInChest: 36 - 36 + GemsInChest.
		Gems.Amount = 36;
		Tap("ChestSlot0");
		Tap("OpenChestScreen", "ConfirmationTapped");
		Assert.Null(Slot(0).Chest);
		Assert.Equal(unlocking.GemsInChest, Gems.Amount);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ReadyChestOpensOnTapAndRevealsRewardsOneByOne()
	{
		// A size 2 chest whose time ran out an hour ago is ready, so its price text reads "Open".
		Saved(0, 2, -1);
		Restart();
		Assert.Equal("Open", Slot(0).questPriceText.text);
		Chest chest = Slot(0).Chest;
		int gold = Gold.Amount;
		// The collection is copied before the tap so each card's gain can be checked against its
		// count before opening.
		var collection = new Dictionary<int, int>(Player.Cards.CardsInCollection);
		Tap("ChestSlot0");

		Assert.Null(Slot(0).Chest);
		Assert.Equal(1, Player.Stats.ChestsOpened);
		Assert.Equal(gold + chest.GoldInChest, Gold.Amount);
		Assert.All(chest.CardsInChest, c => Assert.Equal(collection.GetValueOrDefault(c.Key.id) + c.Value, Player.Cards.CardsInCollection[c.Key.id]));
		ChestRewardScreen screen = OverPanels.ChestRewardScreen;
		RewardCard card = screen.rewardCard;
		// Rewards are expected in this order: gold, then gems, then one "x" count per card type in
		// the order of the dictionary's values.
		string[] counts = new[] { "+" + chest.GoldInChest, "+" + chest.GemsInChest }.Concat(chest.CardsInChest.Values.Select(v => "x" + v)).ToArray();
		Assert.Equal("" + counts.Length, screen.rewardCountText.text);
		// Each reward takes two taps. The first lowers the remaining count and hides the count
		// text, the second shows that reward's count.
		for (int i = 0; i < counts.Length; i++)
		{
			Tap("ChestRewardScreen", "ScreenTapped");
			Engine.Run(0.2f);
			Assert.Equal("" + (counts.Length - 1 - i), screen.rewardCountText.text);
			Assert.False(card.countText.gameObject.activeSelf);
			Tap("ChestRewardScreen", "ScreenTapped");
			Engine.Run(0.2f);
			Assert.True(card.countText.gameObject.activeSelf);
			Assert.Equal(counts[i], card.countText.text);
		}
		Tap("ChestRewardScreen", "ScreenTapped");
		Engine.Run(0.2f);
		Assert.False(screen.panel.activeSelf);

		// This definition always yields 4 cards of one type. With ChestBoosterBought set, that
		// single type must hold 6.
		var size = ScriptableObject.CreateInstance<ChestSizeDefinition>();
		size.numberOfCardsMin = size.numberOfCardsMax = 4;
		size.numberOfCardsTypeMin = size.numberOfCardsTypeMax = 1;
		Player.Profile.ChestBoosterBought = true;
		Chest boosted = Chest.Create(size, chest.Questicity);
		boosted.OpenChest();
		Assert.Equal(6, boosted.CardsInChest.Values.Single());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChestIsTrashedAfterWatchedAd()
	{
		Saved(0, 0);
		Restart();
		Tap("ChestSlot0");
		Tap("OpenChestScreen", "TrashTapped");
		Assert.True(Screen.trashButtonGO.activeInHierarchy);
		Tap("OpenChestScreen", "TrashConfirmTapped");

		Assert.Null(Slot(0).Chest);
		Assert.False(Screen.panel.activeSelf);
		Restart();
		Assert.Null(Slot(0).Chest);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SlotsAndUnlockTimesSurviveRestart()
	{
		var manager = Find<ChestSlotManager>("ChestSlotManager");
		manager.PutChestIntoFreeSlot(ChestFactory.Instance.CreateChest(1, 2));
		manager.PutChestIntoFreeSlot(ChestFactory.Instance.CreateChest(3, 1));
		Tap("ChestSlot1");
		Tap("OpenChestScreen", "ConfirmationTapped");
		int seconds = Slot(1).Chest.GetSecondsToOpen;

		Restart();
		Assert.Equal(new int?[] { 1, 3, null, null }, Sizes());
		Assert.Equal(2, Slot(0).Chest.Questicity.questNumber);
		Assert.False(Slot(0).Chest.IsOpening);
		Assert.True(Slot(1).Chest.IsOpening);
		// The unlock is stored as an end time, so up to 5 seconds may pass across the restart.
		Assert.InRange(Slot(1).Chest.GetSecondsToOpen, seconds - 5, seconds);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FreeChestsPanelShowsReadyChestsAndOpensThem()
	{
		var panel = Find<FreeChestsPanel>("FreeChestsPanel");
		Assert.True(panel.nextInGO.activeSelf);
		Assert.Equal("3h 59m", panel.nextInText.text);

		// Setting both free-chest timers an hour in the past makes two chests ready after the
		// restart.
		SavedTime("FreeChest.timeToReadyChest1", -1);
		SavedTime("FreeChest.timeToReadyChest2", -1);
		Restart();
		panel = Find<FreeChestsPanel>("FreeChestsPanel");
		Assert.Equal(2, panel.ChestsReadyCount);
		Assert.True(panel.openGO.activeSelf);
		Assert.False(panel.nextInGO.activeSelf);

		Tap("FreeChestsPanel", "Tapped");
		Assert.True(OverPanels.ChestRewardScreen.panel.activeSelf);
		Assert.Equal(1, Player.Stats.FreeChestsOpened);
		Assert.Equal(1, panel.ChestsReadyCount);
		Tap("FreeChestsPanel", "Tapped");
		Assert.Equal(0, panel.ChestsReadyCount);
		Assert.True(panel.nextInGO.activeSelf);
		Assert.Equal("3h 59m", panel.nextInText.text);
		// After both are opened, timer 2 lies about 8 hours ahead while the panel counts down from
		// 3h 59m.
		Assert.InRange(DateTime.FromBinary(Game.Load<long>("FreeChest.timeToReadyChest2")) - DateTime.Now, TimeSpan.FromHours(7.9), TimeSpan.FromHours(8));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OnlyOneChestUnlocksAtATime()
	{
		// Slot 0 is ready, slot 1 has 2 hours left and slot 2 is locked. Only the unlocking slot
		// 1, not the ready slot 0, keeps slot 2 from starting.
		Saved(0, 0, -1);
		Saved(1, 0, 2);
		Saved(2, 1);
		Restart();
		Tap("ChestSlot2");
		Assert.True(Screen.otherIsOpeningGO.activeInHierarchy);
		Assert.False(Screen.startOpeningGO.activeInHierarchy);

		SavedTime("Chest_1_openTime", -1);
		Restart();
		Tap("ChestSlot2");
		Assert.True(Screen.startOpeningGO.activeInHierarchy);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FreeChestGiverGrantsEachMilestoneOnceToTheLongerTimer()
	{
		// One embarked adventure grants one free chest with a 4-hour timer. The restart checks
		// that it is not granted twice. Raising ChestsOpened to 1 then grants a second chest.
		Player.Stats.AdventuresEmbarked = 1;
		Restart();
		var panel = Find<FreeChestsPanel>("FreeChestsPanel");
		Assert.Equal(1, panel.ChestsReadyCount);
		Assert.InRange(DateTime.FromBinary(Game.Load<long>("FreeChest.timeToReadyChest1")) - DateTime.Now, TimeSpan.FromHours(3.9), TimeSpan.FromHours(4));

		Restart();
		Assert.Equal(1, Find<FreeChestsPanel>("FreeChestsPanel").ChestsReadyCount);
		Player.Stats.ChestsOpened = 1;
		Restart();
		Assert.Equal(2, Find<FreeChestsPanel>("FreeChestsPanel").ChestsReadyCount);
		Assert.Empty(Engine.Errors);
	}
}
