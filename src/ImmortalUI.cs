/*
 * Holds description and revive panels that survive scene loads, reachable statically through the
 * first instance. The static getters read Instance directly, so an ImmortalUI must have woken
 * before they are used.
 */
using UnityEngine;

/// <summary>
/// UI kept across scenes. Any later copy destroys its own GameObject in Awake.
/// </summary>
public class ImmortalUI : MonoBehaviour
{
	public static ImmortalUI Instance { get; private set; }

	public GainCardDescription gainCardDescription;
	public EncounterCardDescription encounterCardDescription;
	public RevivePanel revivePanel;

	public static RevivePanel RevivePanel
	{
		get
		{
			return Instance.revivePanel;
		}
	}

	public static EncounterCardDescription EncounterCardDescription
	{
		get
		{
			return Instance.encounterCardDescription;
		}
	}

	void Awake()
	{
		// The first instance persists. A duplicate from a reloaded scene destroys itself and
		// leaves Instance unchanged.
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
