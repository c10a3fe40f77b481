using UnityEngine;

/// <summary>
/// The gain cards a chest of this quest can hold.
/// </summary>
[CreateAssetMenu]
public class ChestQuesticityDefinition : ScriptableObject
{
	public int questNumber;
	public GainCardDefinition[] availableCards;
}
