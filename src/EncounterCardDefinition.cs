using UnityEngine;

[CreateAssetMenu]
public class EncounterCardDefinition : ScriptableObject
{
	public int id;
	/// <summary>
	/// Hides Object.name, so the card's display name is separate from the asset name.
	/// </summary>
	public new string name;
	public string infoDescription;
	public Sprite image;
	/// <summary>
	/// Vertical image offset as a fraction of the image height.
	/// </summary>
	public float imageOffset;
	public bool flipImage;
	/// <summary>
	/// Base gold for drawing the card, scaled by the quest number.
	/// </summary>
	public int gainGoldAmount = 1;
	public EncounterResponseAction action;
}
