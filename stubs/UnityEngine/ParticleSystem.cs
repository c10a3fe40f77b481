// Stand-in for the Unity engine's particle effect (UnityEngine.ParticleSystem): it is playing or stopped, nothing is drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
