// Stand-in for the Unity engine's sound asset (UnityEngine.AudioClip): a name and a length in seconds, no samples.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}
}
