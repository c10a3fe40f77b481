/*
 * Rebuilds a list of text rows describing a gain card's level attributes, reusing rows made on
 * earlier calls. Refresh resets the used count and adds rows for each attribute group the card's
 * flags enable. It then hides any rows left over from a longer earlier list. Each row reads its
 * values through a function of the level, so the upgrade preview can ask the same function for
 * level + 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Lists the level attributes of a card, one Text row each, made as child objects when needed.
/// An upgradable card shows each value with the next level's value after it.
/// </summary>
public class GainCardDescriptionAttributeManager : MonoBehaviour
{
	/// <summary>
	/// Rows are only ever added or hidden here, never destroyed. usedRows counts the rows filled
	/// during the current Refresh.
	/// </summary>
	private List<Text> rows = new List<Text>();
	private int usedRows;

	public void Refresh(GainCardDefinition card, int level, bool upgradable)
	{
		usedRows = 0;

		if (card.damages)
			AddRow("伤害", l => card.GetImpactDamage(l), level, upgradable, "");
		// Crit chance is shown as a percentage, so 0.25 becomes 25%.
		if (card.crit)
			AddRow("暴击几率", l => card.GetCritChance(l) * 100f, level, upgradable, "%");
		if (card.stuns)
			AddRow("眩晕", l => card.GetStunDuration(l), level, upgradable, "秒");
		if (card.slows)
		{
			AddRow("减速", l => card.GetSlowDuration(l), level, upgradable, "秒");
			AddRow("减速倍数", l => card.GetSlowSpeedMultiplier(l), level, upgradable, "x");
		}
		if (card.cripples)
		{
			AddRow("致残", l => card.GetCrippleDuration(l), level, upgradable, "秒");
			AddRow("致残伤害倍数", l => card.GetCrippleDmgMultiplier(l), level, upgradable, "x");
		}
		if (card.dot)
		{
			AddRow("持续伤害", l => card.GetDOTDmgPerTick(l), level, upgradable, "");
			AddRow("持续伤害间隔", l => card.GetDOTTickDuration(l), level, upgradable, "秒");
			AddRow("持续时间", l => card.GetDOTDuration(l), level, upgradable, "秒");
		}
		if (card.impactHealsPlayer)
			AddRow("治疗", l => card.GetImpactPlayerHealAmount(l), level, upgradable, "");
		// Healing over time is listed only when the card also deals damage over time.
		if (card.dot && card.dotHealsPlayer)
			AddRow("持续治疗", l => card.GetDOTPlayerHealAmount(l), level, upgradable, "");

		for (int i = usedRows; i < rows.Count; i++)
			rows[i].gameObject.SetActive(false);
	}

	private void AddRow(string label, Func<int, float> valueAt, int level, bool upgradable, string unit)
	{
		// A new row is made only when every existing row is in use. It is parented with
		// worldPositionStays false so it takes the layout's local space.
		if (usedRows == rows.Count)
		{
			GameObject row = new GameObject("Attribute" + usedRows);
			row.transform.SetParent(transform, false);
			rows.Add(row.AddComponent<Text>());
		}

		string text = label + " " + Format(valueAt(level), unit);
		if (upgradable)
			text += " → " + Format(valueAt(level + 1), unit);

		rows[usedRows].text = text;
		rows[usedRows].gameObject.SetActive(true);
		usedRows++;
	}

	private static string Format(float value, string unit)
	{
		// Invariant culture with "0.##" gives at most two decimals with a dot. For example, 1.5
		// with unit x reads x1.5, and 2 with 秒 reads 2秒.
		string number = value.ToString("0.##", CultureInfo.InvariantCulture);
		return unit == "x" ? "x" + number : number + unit;
	}
}
