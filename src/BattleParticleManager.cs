/*
 * Moves one of six particle systems, assigned in the scene, to a requested position and plays it,
 * returning that same system so the caller can keep working with it. Every getter goes through
 * Play, so each effect is a single shared instance: two requests in a row reposition the same
 * system instead of creating a second one.
 */
using UnityEngine;

/// <summary>
/// Plays the battle's particle effects at a position.
/// </summary>
public class BattleParticleManager : MonoBehaviour
{
	public ParticleSystem meleeHitParticles;
	public ParticleSystem healParticles;
	public ParticleSystem bloodlustParticles;
	public ParticleSystem fireballHitParticles;
	public ParticleSystem spawnMinionsSpawnerParticles;
	public ParticleSystem spawnMinionsMinionParticles;

	public ParticleSystem GetMeleeHitParticles(Vector3 position)
	{
		return Play(meleeHitParticles, position);
	}

	public ParticleSystem GetHealParticles(Vector3 position)
	{
		return Play(healParticles, position);
	}

	public ParticleSystem GetBloodlustParticles(Vector3 position)
	{
		return Play(bloodlustParticles, position);
	}

	public ParticleSystem GetFireballHitParticles(Vector3 position)
	{
		return Play(fireballHitParticles, position);
	}

	public ParticleSystem GetSpawnMinionsSpawnerParticles(Vector3 position)
	{
		return Play(spawnMinionsSpawnerParticles, position);
	}

	public ParticleSystem GetSpawnMinionsMinionParticles(Vector3 position)
	{
		return Play(spawnMinionsMinionParticles, position);
	}

	/// <summary>
	/// Returns the passed system itself, not a copy. The position is set before Play so emission
	/// starts at the new place.
	/// </summary>
	ParticleSystem Play(ParticleSystem particles, Vector3 position)
	{
		particles.transform.position = position;
		particles.Play();

		return particles;
	}
}
