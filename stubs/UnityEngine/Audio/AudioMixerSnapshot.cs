// Stand-in for the Unity engine's audio mixer snapshot (UnityEngine.Audio.AudioMixerSnapshot): remembers which one is current.
namespace UnityEngine.Audio
{
	public class AudioMixerSnapshot : Object
	{
		public static AudioMixerSnapshot Current { get; private set; }

		public void TransitionTo(float timeToReach) { Current = this; }
	}
}
