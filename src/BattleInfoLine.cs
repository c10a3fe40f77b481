using UnityEngine;

/// <summary>
/// The battle scene's info line; nothing in the game drives it yet.
/// </summary>
public class BattleInfoLine : MonoBehaviour
{
}
