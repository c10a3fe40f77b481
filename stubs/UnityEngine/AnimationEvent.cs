// Stand-in for the Unity engine's animation event (UnityEngine.AnimationEvent): at its time in a clip, the named method is called.
namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;
		public string functionName;

		public AnimationEvent() { }

		public AnimationEvent(float time, string functionName)
		{
			this.time = time;
			this.functionName = functionName;
		}
	}
}
