/*
 * Unity asset holding one chest size's tuning. Chest treats each min and max pair as inclusive
 * bounds, and hoursToOpen sets the unlock time.
 */
using UnityEngine;
using Apex.AI;

[CreateAssetMenu]
public class ChestSizeDefinition : ScriptableObject {
    public int id;
    public string sizeName;
    public Sprite image;
    public int hoursToOpen = 3;
    public int numberOfCardsMin = 5;
    public int numberOfCardsMax = 10;
    public int numberOfCardsTypeMin = 2;
    public int numberOfCardsTypeMax = 3;
    public int goldMin = 10;
    public int goldMax = 14;
    public int gemsMin = 1;
    public int gemsMax = 2;
}
