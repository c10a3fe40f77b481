/*
 * Keeps one audio manager across scenes. The first instance's Awake claims the static Instance and
 * survives loads, and a later copy destroys itself. Each Play method starts its assigned source,
 * which must be set or the call throws.
 */
using UnityEngine;

/// <summary>
/// Kept across scenes. One audio source per sound.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager Instance { get; private set; }

	public AudioSource drawCardAudio;
	public AudioSource musicBattleAudio;
	public AudioSource buttonTappedAudio;
	public AudioSource buttonTappedLightAudio;
	public AudioSource eventCodeRedeemedAudio;

	void Awake()
	{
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
		// Only the owning instance clears Instance, so a destroyed duplicate leaves the live one
		// in place.
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void PlayDrawCard()
	{
		drawCardAudio.Play();
	}

	public void PlayMusicBattle()
	{
		musicBattleAudio.Play();
	}

	public void PlayButtonTapped()
	{
		buttonTappedAudio.Play();
	}

	public void PlayButtonTappedLight()
	{
		buttonTappedLightAudio.Play();
	}

	public void PlayEventCodeRedeemed()
	{
		eventCodeRedeemedAudio.Play();
	}
}
