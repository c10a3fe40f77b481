// Stand-in for the Unity engine's state-machine animator (UnityEngine.Animator): a state plays the clip registered under its name.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
		readonly AnimationState state = new AnimationState(new AnimationClip());

		public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
		{
			state.clip = AnimationClipLibrary.GetOrEmpty(stateName);
			state.normalizedTime = normalizedTime;
			state.Begin();
		}

		void Update() { state.Advance(Time.deltaTime * speed, gameObject, false); }
	}
}
