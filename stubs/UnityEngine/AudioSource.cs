// Stand-in for the Unity engine's sound player (UnityEngine.AudioSource): nothing is heard; isPlaying lasts the clip's length.
using System;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		float playedSeconds;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			playedSeconds = 0f;
			isPlaying = clip != null;
		}

		public void Stop()
		{
			playedSeconds = 0f;
			isPlaying = false;
		}

		public void Pause() { isPlaying = false; }

		/// <summary>
		/// The one-shot clip is ignored here, while Unity plays it alongside the source's own clip.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) { }

		void OnEnable()
		{
			if (playOnAwake) Play();
		}

		void OnDisable() { Stop(); }

		void Update()
		{
			if (!isPlaying || loop) return;
			playedSeconds += Time.deltaTime * Math.Abs(pitch);
			if (clip == null || playedSeconds >= clip.length) Stop();
		}
	}
}
