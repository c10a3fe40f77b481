/*
 * Fills a panel with an encounter card preview, the texts of one response action and a reward
 * summary built from a ShowInfoRequest. Show first hides any previous preview, so only one preview
 * lives under cardHolder at a time. Hide destroys that preview through CardFactory. Reward amounts
 * are scaled by the current quest number from Player.Adventure.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows an encounter card with an action's label and description and what the draw or the action
/// gave.
/// </summary>
public class CardShownPanel : MonoBehaviour
{
	/// <summary>
	/// The rewards to show beside the card.
	/// </summary>
	public class ShowInfoRequest
	{
		public bool ShowGold { get; set; }
		public int GoldAmount { get; set; }
		public bool ShowGems { get; set; }
		public int GemsAmount { get; set; }
		public bool ShowCardUnlocked { get; set; }
		/// <summary>
		/// The action whose other rewards are shown, at the amounts AdventureDirector applies.
		/// </summary>
		public EncounterResponseAction RewardAction { get; private set; }

		/// <summary>
		/// An empty request has no flags set and no reward action, so GetRewardsText returns an
		/// empty string for it.
		/// </summary>
		public static ShowInfoRequest Clean()
		{
			return new ShowInfoRequest();
		}

		/// <summary>
		/// Gold and gems show only when the action is a reward action and flags that currency, but
		/// the amounts are scaled either way. Example: goldAmount 4 in quest 3 gives 4 × (1 + 2 ×
		/// 0.5) = 8. ShowCardUnlocked stays false.
		/// </summary>
		public static ShowInfoRequest FromRewardAction(EncounterResponseAction action)
		{
			int quest = Player.Adventure.QuestNumber;
			ShowInfoRequest info = new ShowInfoRequest();
			info.RewardAction = action;
			info.ShowGold = action.rewardAction && action.rewardGold;
			info.GoldAmount = Calculations.GetEncounterGoldRewardInQuest(action.goldAmount, quest);
			info.ShowGems = action.rewardAction && action.rewardGems;
			info.GemsAmount = Calculations.GetEncounterGemsRewardInQuest(action.gemsAmount, quest);
			return info;
		}
	}

	public Transform cardHolder;
	public Text nameText;
	public Text labelText;
	public Text descriptionText;
	public Text rewardsText;

	EncounterCardPreview preview;

	public void Show(EncounterCardDefinition card, EncounterResponseAction action, ShowInfoRequest info)
	{
		// Clearing first keeps repeated Show calls from stacking previews.
		Hide();
		preview = CardFactory.Instance.CreateEncounterCardPreview(cardHolder);
		// Set before Definition, so the card refreshes once without its question mark.
		preview.Encountered = true;
		preview.Definition = card;
		
		nameText.text = card.name;
		labelText.text = action.label;
		descriptionText.text = action.description;
		rewardsText.text = GetRewardsText(info);
	}

	public void Hide()
	{
		if (preview != null)
		{
			CardFactory.Instance.DestroyEncounterCardPreview(preview);
			preview = null;
		}
	}

	string GetRewardsText(ShowInfoRequest info)
	{
		List<string> lines = new List<string>();
		EncounterResponseAction a = info.RewardAction;
		
		if (info.ShowGold) lines.Add("金币 +" + info.GoldAmount);
		if (info.ShowGems) lines.Add("宝石 +" + info.GemsAmount);
		
		// Heal, damage, curse, bless and card loss are listed only for reward actions. Curse and
		// bless show the scaled per-day amount but the unscaled duration.
		if (a != null && a.rewardAction)
		{
			int quest = Player.Adventure.QuestNumber;
			if (a.rewardHeal) lines.Add("生命 +" + Calculations.GetEncounterHealDmgInQuest(a.healAmount, quest));
			if (a.rewardDamage) lines.Add("生命 -" + Calculations.GetEncounterHealDmgInQuest(a.damageAmount, quest));
			if (a.curse) lines.Add("诅咒 每天 -" + Calculations.GetEncounterHealDmgInQuest(a.curseDamage, quest) + ", " + a.curseDuration + " 天");
			if (a.bless) lines.Add("祝福 每天 +" + Calculations.GetEncounterHealDmgInQuest(a.blessHeal, quest) + ", " + a.blessDuration + " 天");
			if (a.stealCards) lines.Add("失去卡牌 " + a.stealAmount);
		}
		// This line needs the flag and a reward action, and it reads cardToUnlock's name, so that
		// field must be set whenever ShowCardUnlocked is.
		if (info.ShowCardUnlocked && a != null) lines.Add("解锁卡牌 " + a.cardToUnlock.name);
		// Karma is listed whether or not the action is a reward action.
		if (a != null && a.affectsKarma) lines.Add("业力 " + a.karmaValue);
		
		return string.Join("\n", lines);
	}
}
