/*
 * Builds a chest by finding the size definition with the matching id and the questicity definition
 * for the quest number, then passes both to Chest.Create.
 */
using System;
using UnityEngine;

/// <summary>
/// Makes chests from a size id and a quest number.
/// </summary>
public class ChestFactory : MonoBehaviour
{
	public static ChestFactory Instance { get; private set; }

	public ChestSizeDefinition[] sizes;
	public ChestQuesticityDefinition[] questicities;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public Chest CreateChest(int sizeId, int questNumber)
	{
		// Array.Find gives null when no entry matches, and that null is passed on unchanged.
		ChestSizeDefinition size = Array.Find(sizes, s => s.id == sizeId);
		ChestQuesticityDefinition questicity = Array.Find(questicities, q => q.questNumber == questNumber);
		return Chest.Create(size, questicity);
	}
}
