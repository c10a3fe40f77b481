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

		// Parameters only steer transitions between states, and this stand-in has none.
		public void SetTrigger(string name) { }
		public void SetBool(string name, bool value) { }
		public void SetInteger(string name, int value) { }
		public void SetFloat(string name, float value) { }

		void Update() { state.Advance(Time.deltaTime * speed, gameObject, false); }
	}
}
