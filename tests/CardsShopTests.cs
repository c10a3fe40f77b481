/*
 * Drives the main-menu screens through the harness: the card screen's swaps between deck and
 * collection, card info and upgrades, the shop's daily offers and chests, audio options, redeem
 * codes, the profile, encounter previews, the player upgrade screen and the starter pack. Tests
 * that persist state call Restart and read it back through Player, the currencies or Game.Load. A
 * greyed-out button makes Host.Tap throw InvalidOperationException, which the tests use to assert
 * that something cannot be tapped. Shared state runs through Player.Cards, Gold, Gems and keys
 * saved with Game.Save.
 */
using System;
using System.Linq;
using System.Reflection;
using BrivaVia.Lantelin.Currency;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;
using Game = BrivaVia.Lantelin.Saver.Game;

public class CardsShopTests : GameTest
{
	/// <summary>
	/// Concatenated as Deck or Collection, then a position index, then Card, these form the path of
	/// the preview clone held at that position.
	/// </summary>
	const string Deck = "GainDeckView/Pos", Collection = "CardCollectionView/Pos", Card = "/GainCardPreview(Clone)";

	static void Tap(string path, string method, params string[] args) { Host.Tap(path, method, args); }
	/// <summary>
	/// Turns the card's toggle on by calling the isOn setter through its name.
	/// </summary>
	static void Select(string card) { Tap(card + "/toggle", "set_isOn", "true"); }
	static int[] Ids(string view) { return Find<Transform>(view).GetComponentsInChildren<GainCardPreview>().Select(p => p.Definition.id).ToArray(); }
	/// <summary>
	/// Counts the face-down cards a view shows.
	/// </summary>
	static int Backs(string view) { return Find<Transform>(view).GetComponentsInChildren<BackCard>().Length; }
	/// <summary>
	/// Total copies of all cards in the collection, summed over the counts per card.
	/// </summary>
	static int Copies() { return Player.Cards.CardsInCollection.Values.Sum(); }
	/// <summary>
	/// Joins every text of the shop cards, so two calls can be compared as a snapshot of the
	/// offers.
	/// </summary>
	static string Offers() { return string.Join("|", Find<ShopCardManager>("ShopCardManager").GetComponentsInChildren<Text>().Select(t => t.text)); }

	[Fact]
	public void CardScreenSwapsACollectionCardIntoTheDeckAndCancelKeepsIt()
	{
		// Adds one copy of card 5, which is not in the deck, so it is listed in the collection.
		Player.Cards.AddCardToCollection(5, 1, true);
		Tap("ItemContainer", "GoToItem", "1");
		Assert.Equal(new[] { 1, 2, 3, 4, 6, 7 }, Ids("GainDeckView"));
		Assert.Equal(2, Backs("GainDeckView"));
		Assert.Equal(new[] { 5 }, Ids("CardCollectionView"));
		Assert.Equal(1, Backs("CardCollectionView"));

		Select(Collection + 0 + Card);
		Tap(Collection + 0 + Card, "UseTapped");
		// Cancelling the swap leaves the deck unchanged.
		Tap("CardSelectionView", "CancelTapped");
		Assert.Equal(new[] { 1, 2, 3, 4, 6, 7 }, Player.Cards.CardsInDeck);

		Select(Collection + 0 + Card);
		Tap(Collection + 0 + Card, "UseTapped");
		// Choosing deck position 1 swaps card 5 in, and card 2 goes to the collection.
		Select(Deck + 1 + Card);
		Assert.Equal(new[] { 1, 5, 3, 4, 6, 7 }, Ids("GainDeckView"));
		Assert.Equal(new[] { 2 }, Ids("CardCollectionView"));
		Assert.Empty(Engine.Errors);
		// After a restart, the saved deck keeps the swap.
		Restart();
		Assert.Equal(new[] { 1, 5, 3, 4, 6, 7 }, Player.Cards.CardsInDeck);
	}

	[Fact]
	public void InfoShowsTheCardAndUpgradePaysOrGoesToTheShop()
	{
		// Extra copies of card 1 make it upgradable, which the badge counts as 1.
		Player.Cards.AddCardToCollection(1, 2, true);
		Gold.Amount = 25;
		Tap("ItemContainer", "GoToItem", "1");
		CardsBadge badge = Find<CardsBadge>("CardsBadge");
		Assert.Equal("1", badge.badgeText.text);
		Select(Deck + 0 + Card);
		Tap(Deck + 0 + Card, "InfoTapped");
		Assert.Contains("GainCardDescription: 斩击 | 重击一个敌人，可能暴击。 | 20", Host.Show());
		Assert.Contains("Attributes: 伤害 2 → 2 | 暴击几率 10% → 12%", Host.Show());

		Tap("GainCardDescription", "UpgradeTapped");
		// The upgrade cost 20 gold: 25 becomes 5.
		Assert.Equal(5, Gold.Amount);
		Assert.Equal(2, Player.Cards.GetCardLevel(1));
		Assert.Contains("UpgradeCardScreen/panel/Level: 1 | 2", Host.Show());
		Assert.False(badge.badgeGO.activeSelf);
		Tap("UpgradeCardScreen", "ScreenTapped");
		Assert.False(OverPanels.UpgradeCardScreen.panel.activeSelf);

		// Turning the badge off and on again makes it recount.
		badge.gameObject.SetActive(false);
		badge.gameObject.SetActive(true);
		Player.Cards.AddCardToCollection(1, 10, true);
		Assert.Equal("1", badge.badgeText.text);
		Select(Deck + 0 + Card);
		Tap(Deck + 0 + Card, "InfoTapped");
		Tap("GainCardDescription", "UpgradeTapped");
		// With only 5 gold the upgrade changes nothing and the container switches to index 2, the
		// shop.
		Assert.Equal(new[] { 2, 5 }, new[] { Player.Cards.GetCardLevel(1), Gold.Amount });
		Assert.Equal(2, Find<ItemContainer>("ItemContainer").currectlySelectedIndex);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ShopKeepsTheDaysOffersSellsCardsAndChestsForGems()
	{
		// A fixed seed makes the day's offers the same on each run.
		UnityEngine.Random.InitState(7);
		Gold.Amount = 1000;
		Gems.Amount = 100;
		ShopScreen shop = MMManager.Instance.shopScreen;
		Tap("ItemContainer", "GoToItem", "2");
		string offers = Offers();
		Tap("ItemContainer", "GoToItem", "0");
		Tap("ItemContainer", "GoToItem", "2");
		// Leaving the shop and coming back shows the same offers.
		Assert.Equal(offers, Offers());

		int copies = Copies();
		Tap("ShopCardManager", "OfferTapped", "0");
		Tap("BuyCardPanel", "BuyTapped_1");
		Tap("BuyCardPanel", "BuyTapped_100");
		// Each copy costs 20 gold, whatever the count bought.
		Assert.Equal(1000 - 20 * (Copies() - copies), Gold.Amount);
		Assert.False(shop.shopCardManager.buyCardPanel.panel.activeSelf);
		Assert.Contains("已售罄", Offers());
		// A refresh time 25 hours in the past makes the next visit roll new offers.
		Game.Save<long>(DateTime.Now.AddHours(-25).ToBinary(), "NextTime.ShopRefresh");
		Tap("ItemContainer", "GoToItem", "0");
		Tap("ItemContainer", "GoToItem", "2");
		Assert.DoesNotContain("已售罄", Offers());

		Assert.True(shop.IsNoteworthy);
		Tap("ShopChestCrystal", "ChestTapped");
		// The crystal chest cannot be opened with these gems, and the gems stay at 100.
		Assert.Throws<InvalidOperationException>(() => Tap("ShopChestPanel", "OpenNowTapped"));
		Assert.Equal(100, Gems.Amount);
		Tap("ShopChestPanel", "Hide");
		Tap("ShopChestNefrit", "ChestTapped");
		Tap("ShopChestPanel", "OpenNowTapped");
		// Opening the nefrit chest cost 60 gems (100 becomes 40) and then added its own gem
		// reward.
		Assert.InRange(Gems.Amount, 40 + shop.shopChestNefrit.size.gemsMin, 40 + shop.shopChestNefrit.size.gemsMax);
		Assert.True(OverPanels.ChestRewardScreen.panel.activeSelf);
		Assert.False(shop.IsNoteworthy);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OptionTogglesPickTheSnapshotAndAreSaved()
	{
		Tap("musicToggle", "set_isOn", "false");
		// Each pair of toggles picks one of the mixer snapshots named after the music and sounds
		// states.
		Assert.Equal("MusicOffSoundsOn", AudioMixerSnapshot.Current.name);
		Tap("soundToggle", "set_isOn", "false");
		Assert.Equal("MusicOffSoundsOff", AudioMixerSnapshot.Current.name);
		Restart();
		Assert.False(Find<OptionsScreen>("OptionsScreen").musicToggle.isOn);
		Assert.Equal("MusicOffSoundsOff", AudioMixerSnapshot.Current.name);
		Tap("musicToggle", "set_isOn", "true");
		Assert.Equal("MusicOnSoundsOff", AudioMixerSnapshot.Current.name);
	}

	static Chest RewardChest()
	{
		// Reads the reward screen's private chest field through reflection.
		return (Chest)typeof(ChestRewardScreen).GetField("chest", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(OverPanels.ChestRewardScreen);
	}

	[Fact]
	public void RedeemTypesGrantWhatOptionsScreenSays()
	{
		Tap("OptionsScreen", "RewardRedeemableCode", "0", "7");
		Tap("OptionsScreen", "RewardRedeemableCode", "1", "9");
		Assert.Equal(new[] { 7, 9 }, new[] { Gems.Amount, Gold.Amount });
		for (int type = 2; type <= 5; type++)
		{
			Tap("OptionsScreen", "RewardRedeemableCode", "" + type, "1");
			// Types 2 to 5 give chests whose size id is the type minus 2.
			Assert.Equal(type - 2, RewardChest().Size.id);
		}
		Game.Save<bool>(true, "Shop.StarterPackMissed");
		// Type 6 clears the saved flag for a missed starter pack, and type 7 marks the chest
		// booster as bought.
		Tap("OptionsScreen", "RewardRedeemableCode", "6", "1");
		Assert.False(Game.Load<bool>("Shop.StarterPackMissed"));
		Tap("OptionsScreen", "RewardRedeemableCode", "7", "1");
		Assert.True(Player.Profile.ChestBoosterBought);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChestBoosterSectionShowsARedeemedBoosterWithoutARestart()
	{
		Tap("OptionsScreen", "RewardRedeemableCode", "7", "1");
		Tap("ItemContainer", "GoToItem", "2");
		// The shop section shows the booster as bought right after the redeem, without a restart.
		Assert.Contains("ShopChestBooster: 宝箱加成 ✓", Host.Show());
	}

	[Fact]
	public void ShopBadgeShowsAtStartOnlyWhileAShopChestIsAffordable()
	{
		Assert.DoesNotContain("商店 !", Host.Show());
		// Having exactly the nefrit price in gems is enough for the badge at start.
		Gems.Amount = MMManager.Instance.shopScreen.shopChestNefrit.gemsPrice;
		Restart();
		Assert.Contains("ItemContainer: 商店 !", Host.Show());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RedeemTypesOutsideZeroToSevenGrantNothing()
	{
		Tap("OptionsScreen", "RewardRedeemableCode", "-1", "50");
		Tap("OptionsScreen", "RewardRedeemableCode", "8", "50");
		// Types below 0 or above 7 add no currency, open no chest and set no booster.
		Assert.Equal(new[] { 0, 0 }, new[] { Gems.Amount, Gold.Amount });
		Assert.False(OverPanels.ChestRewardScreen.panel.activeSelf);
		Assert.False(Player.Profile.ChestBoosterBought);
	}

	[Fact]
	public void ProfileSavesTheChosenPortraitAndTypedName()
	{
		Tap("MMManager", "ProfileTapped");
		Assert.Contains("OverPanels/ProfileScreen: 玩家", Host.Show());
		Assert.Equal(MMManager.Instance.portraitSprites, Find<Transform>("portraitGrid").GetComponentsInChildren<Portrait>().Select(p => p.portraitImage.sprite));
		Tap("Portrait3", "Tapped");
		// The name is typed through the input field's text setter.
		Tap("nameField", "set_text", "Bob");
		Tap("ProfileScreen", "Hide");
		Assert.DoesNotContain("Portrait", Host.Show());
		Restart();
		Assert.Equal(3, Player.Profile.ProfileImageIndex);
		Tap("MMManager", "ProfileTapped");
		Assert.Contains("OverPanels/ProfileScreen: Bob", Host.Show());
		// After a restart the saved portrait's toggle is on again.
		Assert.True(Find<Toggle>("Portrait3").isOn);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EncounterPreviewTapShowsItsDescriptionAndPlayerScreenReveals()
	{
		EncounterCardDefinition card = Player.Quests.quests[0].encounterCards[0];
		EncounterCardPreview preview = CardFactory.Instance.CreateEncounterCardPreview(Find<Transform>("HomeScreen"));
		preview.Definition = card;
		Tap("EncounterCardPreview(Clone)", "CardTapped");
		// An encounter not yet met shows a placeholder description, while the enlarged copy in the
		// card holder has its question mark hidden.
		Assert.Contains("EncounterCardDescription: ？？？尚未遭遇？？？", Host.Show());
		Assert.Contains("cardHolder/EncounterCardPreview(Clone): " + card.name, Host.Show());
		Assert.False(Find<EncounterCardPreview>("cardHolder/EncounterCardPreview(Clone)").questionMark.activeSelf);
		Tap("EncounterCardDescription", "Tapped");
		// Marked as encountered, the preview shows the card's info description instead.
		preview.Encountered = true;
		Tap("EncounterCardPreview(Clone)", "CardTapped");
		Assert.Contains("EncounterCardDescription: " + card.infoDescription, Host.Show());
		Tap("EncounterCardDescription", "Tapped");
		Assert.DoesNotContain("EncounterCardDescription", Host.Show());

		var screen = Find<UpgradePlayerScreen>("UpgradePlayerScreen");
		// Shown with health going from 10 to 12, which the panel displays after a run of 4.
		screen.Show(MMManager.Instance.portraitSprites[0], 1, 2, 10, 12);
		Engine.Run(4f);
		Assert.Contains("UpgradePlayerScreen: 玩家", Host.Show());
		Assert.Contains("UpgradePlayerScreen/panel/Health: 10 | 12", Host.Show());
		Tap("UpgradePlayerScreen", "ScreenTapped");
		Engine.Run(0.5f);
		Assert.False(screen.panel.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SwapIsRefusedWhenThePendingCardIsAlreadyInTheDeck()
	{
		Tap("ItemContainer", "GoToItem", "1");
		// Taking a deck card to swap and then picking another deck card leaves the deck unchanged
		// and closes the selection view.
		Tap(Deck + 0 + Card, "UseTapped");
		Select(Deck + 1 + Card);
		Assert.Equal(new[] { 1, 2, 3, 4, 6, 7 }, Player.Cards.CardsInDeck);
		Assert.False(Find<CardScreen>("CardScreen").cardSelectionView.gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BuyButtonsBeyondTheGoldAreGreyedOutAndBuyNothing()
	{
		Gold.Amount = 30;
		Tap("ItemContainer", "GoToItem", "2");
		Tap("ShopCardManager", "OfferTapped", "0");
		int copies = Copies();
		// With 30 gold the 100-copy button is greyed out; buying one copy at 20 leaves 10, which
		// greys out the single buy too.
		Assert.Throws<InvalidOperationException>(() => Tap("BuyCardPanel", "BuyTapped_100"));
		Tap("BuyCardPanel", "BuyTapped_1");
		Assert.Throws<InvalidOperationException>(() => Tap("BuyCardPanel", "BuyTapped_1"));
		Assert.Equal(new[] { 10, copies + 1 }, new[] { Gold.Amount, Copies() });
	}

	[Fact]
	public void UpgradeOfACardWithTooFewCopiesIsGreyedOutAndChangesNothing()
	{
		Gold.Amount = 100;
		Tap("ItemContainer", "GoToItem", "1");
		Select(Deck + 0 + Card);
		Tap(Deck + 0 + Card, "InfoTapped");
		// A card with too few copies cannot be upgraded, and its toggle in the card holder cannot
		// be tapped either.
		Assert.Throws<InvalidOperationException>(() => Tap("GainCardDescription", "UpgradeTapped"));
		Assert.Throws<InvalidOperationException>(() => Select("cardHolder" + Card));
		Assert.Equal(new[] { 1, 100 }, new[] { Player.Cards.GetCardLevel(1), Gold.Amount });
		Assert.False(OverPanels.UpgradeCardScreen.panel.activeSelf);
	}

	[Fact]
	public void StarterPackIsOfferedForADayAfterTenChestsThroughTheStore()
	{
		// More than ten opened chests make the starter pack appear on the next start.
		Player.Stats.ChestsOpened = 11;
		Restart();
		Engine.Run(1.5f);
		ShopStarterPack pack = MMManager.Instance.shopScreen.shopStarterPack;
		Assert.True(pack.IsNoteworthy && MMManager.Instance.shopScreen.IsNoteworthy);
		// The countdown starts just under a full day.
		Assert.StartsWith("23:59:", pack.timeLabel.text);
		Tap("ShopStarterPack", "BuyStarterTapped");
		Tap("ShopGemsManager", "BuyTapped", "0");
		// Without a successful store purchase neither button grants anything.
		Assert.Equal(new[] { 0, 0 }, new[] { Gold.Amount, Gems.Amount });
		Stores.Store.SucceedNextPurchase = true;
		Tap("ShopStarterPack", "BuyStarterTapped");
		// A successful purchase grants 30000 gold on top of the chest's gold.
		Assert.Equal(30000, Gold.Amount - RewardChest().GoldInChest);

		Game.Save<bool>(false, "Shop.StarterPackAlreadyBought");
		// Not bought, with an end time a minute in the past: after the restart the pack is gone
		// and recorded as missed.
		Game.Save<long>(DateTime.Now.AddMinutes(-1).ToBinary(), "Shop.StarterPackEndTime");
		Restart();
		Engine.Run(1.5f);
		Assert.False(MMManager.Instance.shopScreen.shopStarterPack.IsNoteworthy);
		Assert.True(Game.Load<bool>("Shop.StarterPackMissed"));
		Assert.Empty(Engine.Errors);
	}
}
