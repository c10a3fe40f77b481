using System.Collections;
using UnityEngine;

/// <summary>
/// Flies projectiles over battle time, so a paused battle holds them, and calls back with the hit
/// position (a Vector3) when they land. Enemies aim at the avatar; cards fly from the avatar.
/// </summary>
public class ProjectileManager : MonoBehaviour
{
	public Transform avatarTarget;
	public float meleeFlightTime = 0.3f;
	public float fireballFlightTime = 0.6f;
	/// <summary>
	/// A card's flight time is this divided by its projectileSpeed.
	/// </summary>
	public float cardFlightTime = 0.5f;

	public void SendEnemyMeleeProjectile(Vector3 from, System.Action<object> onHit)
	{
		StartCoroutine(Fly(null, from, avatarTarget.position, meleeFlightTime, onHit));
	}

	public void SendEnemyFireballProjectile(Vector3 from, System.Action<object> onHit)
	{
		StartCoroutine(Fly(null, from, avatarTarget.position, fireballFlightTime, onHit));
	}

	public void SendCardProjectile(GainCardDefinition card, Vector3 target, System.Action<object> onHit)
	{
		StartCoroutine(Fly(card.projectileParticlePrefab, avatarTarget.position, target, cardFlightTime / card.projectileSpeed, onHit));
	}

	/// <summary>
	/// The visual, if the prefab is set, is a copy moved along the line and removed on landing.
	/// </summary>
	IEnumerator Fly(GameObject prefab, Vector3 from, Vector3 to, float flightTime, System.Action<object> onHit)
	{
		GameObject visual = prefab != null ? Instantiate(prefab) : null;

		for(float elapsed = 0f; elapsed < flightTime; elapsed += Services.BattleTime.tpf)
		{
			if(visual != null)
			{
				visual.transform.position = Vector3.Lerp(from, to, elapsed / flightTime);
			}

			yield return null;
		}

		if(visual != null)
		{
			Destroy(visual);
		}

		onHit(to);
	}
}
