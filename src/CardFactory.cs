/*
 * Instantiates card and enemy prefabs under a given parent and destroys them again. The last
 * factory to wake is reachable through Instance, which is cleared only when that same factory is
 * destroyed. Each Create has a matching Destroy, and the Destroy removes the whole GameObject.
 */
using UnityEngine;

/// <summary>
/// Creates and destroys card objects from their prefabs.
/// </summary>
public class CardFactory : MonoBehaviour
{
	public static CardFactory Instance { get; private set; }

	public GainCardPreview gainCardPreviewPrefab;
	public BackCard backCardPrefab;
	public EncounterCardPreview encounterCardPreviewPrefab;
	public BattleEnemy battleEnemyPrefab;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The identity check keeps an older factory that is destroyed later from clearing its
	/// successor's reference.
	/// </summary>
	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public GainCardPreview CreateGainCardPreview(Transform parent)
	{
		return Instantiate(gainCardPreviewPrefab, parent);
	}

	public void DestroyGainCardPreview(GainCardPreview preview)
	{
		Destroy(preview.gameObject);
	}

	public BackCard CreateCardBackGain(Transform parent)
	{
		// Card backs made here get the gain badge before the caller receives them. DestroyCardBack
		// is their counterpart.
		BackCard back = Instantiate(backCardPrefab, parent);
		back.UseGainBadge();
		return back;
	}

	public void DestroyCardBack(BackCard back)
	{
		Destroy(back.gameObject);
	}

	public EncounterCardPreview CreateEncounterCardPreview(Transform parent)
	{
		return Instantiate(encounterCardPreviewPrefab, parent);
	}

	public void DestroyEncounterCardPreview(EncounterCardPreview preview)
	{
		Destroy(preview.gameObject);
	}

	public BattleEnemy CreateBattleEnemy(Transform parent)
	{
		return Instantiate(battleEnemyPrefab, parent);
	}

	public void DestroyBattleEnemy(BattleEnemy enemy)
	{
		Destroy(enemy.gameObject);
	}
}
