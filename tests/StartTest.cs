/*
 * These tests run Program.Main as a console host fed "show" then "quit", capture the printed menu,
 * and check that prefs are written under the "program" folder of the test's saves. They also check
 * that a cloned Player does not replace the first one.
 */
using System;
using System.IO;
using Xunit;

public class StartTest : GameTest
{
	[Fact]
	public void ShowThenQuitOnFreshSavesPrintsTheMainMenu()
	{
		// The real console streams are restored in finally, so later tests get them back even if
		// Main throws.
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
	public void ASecondPlayerGoesAndTheFirstStays()
	{
		Player first = Player.Instance;
		// After one engine step, both the instance and its cards must still be the first Player's.
		UnityEngine.Object.Instantiate(first.gameObject);
		UnityEngine.Engine.Step();
		Assert.Same(first, Player.Instance);
		Assert.Same(first.cards, Player.Cards);
	}
}
