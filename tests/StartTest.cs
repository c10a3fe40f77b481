using System;
using System.IO;
using System.Linq;
using Xunit;

public class StartTest : GameTest
{
	[Fact]
	public void ShowThenQuitOnFreshSavesPrintsTheMainMenu()
	{
		TextReader input = Console.In;
		TextWriter output = Console.Out;
		var printed = new StringWriter();
		try
		{
			Console.SetIn(new StringReader("show\nquit\n"));
			Console.SetOut(printed);
			Program.Main(new[] { "--saves", Path.Combine(saves, "program") });
		}
		finally
		{
			Console.SetIn(input);
			Console.SetOut(output);
		}
		string menu = printed.ToString();
		Assert.Contains("ChestSlotManager/ChestSlot3: 空", menu);
		Assert.Contains("FreeChestsPanel: ", menu);
		Assert.Contains("CardScreen: 卡牌", menu);
		Assert.Contains("ShopScreen: 商店", menu);
		Assert.Contains("OptionsScreen: [x] musicToggle | [x] soundToggle | 选项", menu);
		Assert.True(File.Exists(Path.Combine(saves, "program", "playerprefs.json")));
	}

	[Fact]
	public void MainMenuIsJoinedToThePlayersParts()
	{
		Assert.Equal(Host.Data.Root.GetProperty("startingDeck").EnumerateArray().Select(e => e.GetInt32()), Player.Cards.CardsInDeck);
		Assert.All(Player.Cards.CardsInDeck, id => Assert.True(Player.Cards.CardsInCollection.ContainsKey(id)));
		Assert.NotNull(Player.Quests.quests[0].encounterCards[0]);

		ChestSlotManager slots = MMManager.Instance.chestSlotManager;
		Assert.Equal(new[] { 0, 1, 2, 3 }, slots.slots.Select(s => s.SlotIndex));

		ShopScreen shop = MMManager.Instance.shopScreen;
		Assert.Same(shop, Find<ShopScreen>("ShopScreen"));
		Assert.NotNull(shop.shopChestNefrit.size);
		Assert.NotNull(shop.shopChestCrystal.size);
		Assert.Equal(0, Find<ItemContainer>("ItemContainer").currectlySelectedIndex);
		Assert.Empty(UnityEngine.Engine.Errors);
	}
}
