using UnityEngine;

[CreateAssetMenu]
public class QuestDefinition : ScriptableObject
{
	public int questNumber = 1;
	/// <summary>
	/// Hides Object.name, so the quest's display name is separate from the asset name.
	/// </summary>
	public new string name;
	/// <summary>
	/// The quest's encounter cards in the order they are drawn.
	/// </summary>
	public EncounterCardDefinition[] encounterCards;
	/// <summary>
	/// Cards of encounterCards left out of the deck until a reward unlocks them.
	/// </summary>
	public EncounterCardDefinition[] lockedCards = new EncounterCardDefinition[0];
}
