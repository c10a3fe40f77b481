using System.Collections.Generic;
using System.Linq;
using BrivaVia.Lantelin.Currency;
using Xunit;

public class ChestContentTest : GameTest
{
	[Fact]
	public void OpenedChestGrantsGoldGemsAndCardsWithinItsSize()
	{
		ChestSizeDefinition size = ChestFactory.Instance.sizes[2];
		int gold = Gold.Amount, gems = Gems.Amount;
		var collection = new Dictionary<int, int>(Player.Cards.CardsInCollection);

		Chest chest = ChestFactory.Instance.CreateChest(size.id, 1);
		chest.OpenChest();

		Assert.InRange(chest.GoldInChest, size.goldMin, size.goldMax);
		Assert.InRange(chest.GemsInChest, size.gemsMin, size.gemsMax);
		Assert.Equal(gold + chest.GoldInChest, Gold.Amount);
		Assert.Equal(gems + chest.GemsInChest, Gems.Amount);
		Assert.InRange(chest.CardsInChest.Count, size.numberOfCardsTypeMin, size.numberOfCardsTypeMax);
		Assert.Equal(chest.CardsInChest.Count, chest.CardsInChest.Keys.Select(c => c.id).Distinct().Count());
		foreach (var card in chest.CardsInChest)
		{
			Assert.True(card.Value >= 1);
			collection.TryGetValue(card.Key.id, out int before);
			Assert.Equal(before + card.Value, Player.Cards.CardsInCollection[card.Key.id]);
		}
	}
}
