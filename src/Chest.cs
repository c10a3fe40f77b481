/*
 * Models a reward chest from creation through its timed unlock to payout. Create sets the size and
 * quest definitions. StartUnlock sets a deadline hoursToOpen ahead of the local clock, and IsOpen,
 * GetSecondsToOpen and GetGemsToOpenNow read that deadline against DateTime.Now. OpenChest first
 * rolls gold, gems and a card dictionary, then adds them to the player's currencies and card
 * collection, so the rolled amounts stay readable afterward. Save and Load persist the opening
 * flag, the deadline and the two definition ids under keys prefixed by a caller-given tag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BrivaVia;
using BrivaVia.Lantelin;
using BrivaVia.Lantelin.Currency;
using BrivaVia.Lantelin.Saver;
using UnityEngine.Analytics;

public class Chest {

    /// <summary>
    /// Deadline for opening: MaxValue until StartUnlock, and only read while IsOpening is true.
    /// </summary>
    DateTime openTime = DateTime.MaxValue;

    #region Life cycle

    /// <summary>
    /// Private, so outside code must go through Create.
    /// </summary>
    private Chest () {
	}

    public static Chest Create(ChestSizeDefinition size, ChestQuesticityDefinition questicity) {
        return new Chest{
            Size = size,
            Questicity = questicity
        };
    }
	
	#endregion

    public void StartUnlock() {
        openTime = DateTime.Now.AddHours(Size.hoursToOpen);
        IsOpening = true;
    }

    public void OpenChest() {
        CreateChestContent();
        GrantChestContent();
    }

    void CreateChestContent() {
        // Random.Range with ints excludes the upper bound, hence +1 so the maximum can be rolled;
        // the defaults 10 and 14 give 10 to 14 gold.
        GoldInChest = UnityEngine.Random.Range(Size.goldMin, Size.goldMax+1);
        GemsInChest = UnityEngine.Random.Range(Size.gemsMin, Size.gemsMax+1);
        CardsInChest = new Dictionary<GainCardDefinition, int>();
        int chestCardTypes = UnityEngine.Random.Range(Size.numberOfCardsTypeMin, Size.numberOfCardsTypeMax+1);
        int chestCards = UnityEngine.Random.Range(Size.numberOfCardsMin, Size.numberOfCardsMax+1);
        // The booster scales the card total by 1.5. For example, 7 cards become 10.5, which
        // Mathf.RoundToInt turns into 10 because it rounds halves to even.
        if (Player.Profile.ChestBoosterBought) {
            chestCards = Mathf.RoundToInt(chestCards * 1.5f);
        }

        // Each card type gets a random weight from 1 to 100, later normalised to split chestCards
        // among the types.
        int[] originalPercentageCardTypes = new int[chestCardTypes];
        int totalPercentage = 0;
        for (int j = 0; j < chestCardTypes; j++) {
            originalPercentageCardTypes[j] = UnityEngine.Random.Range(1, 101);
            totalPercentage += originalPercentageCardTypes[j];
        }

        int[] percentageCardTypes = new int[chestCardTypes];
        for (int j = 0; j < chestCardTypes; j++) {
            float percentage = (float) originalPercentageCardTypes[j] / (float) totalPercentage;
            // Each type gets its share, but at least 1, so the counts can sum to something other
            // than chestCards; weights 30 and 70 with 10 cards give 3 and 7.
            percentageCardTypes[j] = Mathf.Max(1, Mathf.RoundToInt(percentage * chestCards));
        }

        WeightedRandom<GainCardDefinition> wr = new WeightedRandom<GainCardDefinition>();
        foreach (var card in Questicity.availableCards) {
            // Every available card gets the same weight of 1, so picks are uniform.
            float output = 1;
            wr.AddWeight(card, output);
        }

        for (int j = 0; j < chestCardTypes; j++) {
            GainCardDefinition card = wr.Next();
            // Draws again until it gets a card not yet chosen, which keeps the card types
            // distinct.
            while (CardsInChest.ContainsKey(card)) {
                card = wr.Next();
            }
            CardsInChest.Add(card, percentageCardTypes[j]);
        }
    }

    void GrantChestContent() {
        Gold.Amount += GoldInChest;
        Gems.Amount += GemsInChest;
        foreach (var card in CardsInChest.Keys) {
            Player.Cards.AddCardToCollection(card.id, CardsInChest[card], false);
        }
        // Saved once, after all the cards are added.
        Player.Cards.Save();

        // Gold and gems are reported as separate Unity Analytics custom events.
        Analytics.CustomEvent("Gold.Source.Chest", new Dictionary<string, object> {
            { "Amount", GoldInChest }
        });

        Analytics.CustomEvent("Gems.Source.Chest", new Dictionary<string, object> {
            { "Amount", GemsInChest }
        });
    }

    public ChestSizeDefinition Size { get; set; }

    public ChestQuesticityDefinition Questicity { get; set; }

    public int GoldInChest { get; private set; }

    public int GemsInChest { get; private set; }

    public Dictionary<GainCardDefinition, int> CardsInChest { get; private set; }

    public bool IsOpening { get; private set; }

    /// <summary>
    /// True only while opening and once the countdown has reached zero.
    /// </summary>
    public bool IsOpen {
        get {
            if (IsOpening) {
                return GetSecondsToOpen == 0;
            }
            return false;
        }
    }

    public int GetSecondsToOpen {
        get {
            if (IsOpening) {
                // Remaining whole seconds, clamped at 0 after the deadline. When the chest is not
                // opening, int.MaxValue keeps IsOpen false.
                return Mathf.Max(0, (int) openTime.Subtract(DateTime.Now).TotalSeconds);
            } else {
                return int.MaxValue;
            }
        }
    }

    public int GetGemsToOpenNow {
        get {
            if (IsOpening) {
                // For example, 601 seconds is about 10.02 minutes, and 10.02 / 5 rounds up to 3
                // gems.
                float minutesToOpen = GetSecondsToOpen / 60f;
                // Each 5 minutes are 1 gem
                return Mathf.CeilToInt(minutesToOpen / 5f);
            } else {
                // Before unlocking, the price covers the full duration at 12 gems an hour, so 3
                // hours cost 36.
                return Mathf.CeilToInt(Size.hoursToOpen * 12);
            }
        }
    }

    public void Save(string tag) {
        Game.Save<bool>(IsOpening, tag + "_isOpening");
        // ToBinary packs the deadline into a long, which Load turns back into a date with
        // FromBinary.
        Game.Save<long>(openTime.ToBinary(), tag + "_openTime");
        Game.Save<int>(Size.id, tag + "_sizeID");
        Game.Save<int>(Questicity.questNumber, tag + "_questNumber");
    }

    public static Chest Load(string tag) {
        var sizeID = Game.Load<int>(tag + "_sizeID");
        var questNumber = Game.Load<int>(tag + "_questNumber");
        // The definitions are resolved by id through ChestFactory, and the stored opening state is
        // then written over the new chest.
        Chest chest = ChestFactory.Instance.CreateChest(sizeID, questNumber);
	    chest.IsOpening = Game.Load<bool>(tag + "_isOpening");
        chest.openTime = DateTime.FromBinary(Game.Load<long>(tag + "_openTime"));
        return chest;
    }
}
