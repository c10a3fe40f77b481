using UnityEngine;

/// <summary>
/// Adventure amounts grow by half the base with each quest after the first: base 4 gives 4, 6, 8.
/// </summary>
public static class Calculations
{
	public static int GetEncounterGoldRewardInQuest(int baseAmount, int questNumber)
	{
		return ScaleByQuest(baseAmount, questNumber);
	}

	public static int GetEncounterGemsRewardInQuest(int baseAmount, int questNumber)
	{
		return ScaleByQuest(baseAmount, questNumber);
	}

	public static int GetEncounterHealDmgInQuest(int baseAmount, int questNumber)
	{
		return ScaleByQuest(baseAmount, questNumber);
	}

	static int ScaleByQuest(int baseAmount, int questNumber)
	{
		return Mathf.RoundToInt(baseAmount * (1f + (questNumber - 1) * 0.5f));
	}
}
