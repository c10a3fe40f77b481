/*
 * Each Shake call sets a strength and restarts the countdown. Update counts down by battle time
 * and moves the target to a random offset within plus or minus that strength, restoring the
 * position saved in Start when the time runs out.
 */
using UnityEngine;

/// <summary>
/// Shakes the target around its resting place for a short while of battle time.
/// </summary>
public class BattleCameraShaker : MonoBehaviour
{
	public Transform shakeTarget;
	public float bigStrength = 20f;
	public float smallStrength = 10f;
	public float tinyStrength = 4f;
	public float duration = 0.3f;

	Vector3 restPosition;
	float strength;
	float remainingSeconds;

	void Start()
	{
		restPosition = shakeTarget.localPosition;
	}

	public void Shake_Big()
	{
		Shake(bigStrength);
	}

	public void Shake_Small()
	{
		Shake(smallStrength);
	}

	public void Shake_Tiny()
	{
		Shake(tinyStrength);
	}

	void Shake(float newStrength)
	{
		strength = newStrength;
		remainingSeconds = duration;
	}

	void Update()
	{
		if(remainingSeconds > 0f)
		{
			remainingSeconds -= Services.BattleTime.tpf;

			Vector3 offset = new Vector3(Random.Range(-strength, strength), Random.Range(-strength, strength), 0f);
			// The last frame lands exactly on rest: with duration 0.3 and tpf 0.2, the second
			// frame sees -0.1 and restores the rest position.
			shakeTarget.localPosition = remainingSeconds > 0f ? restPosition + offset : restPosition;
		}
	}
}
