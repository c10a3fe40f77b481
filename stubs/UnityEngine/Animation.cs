// Stand-in for the Unity engine's legacy clip player (UnityEngine.Animation): plays registered clips; at its end a clip stops and rewinds.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public bool isPlaying { get { return states.Values.Any(s => s.playing); } }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state))
				{
					state = new AnimationState(clip != null && clip.name == name ? clip : AnimationClipLibrary.GetOrEmpty(name));
					states[name] = state;
				}
				return state;
			}
		}

		public bool Play() { return clip != null && Play(clip.name); }

		// A clip already playing goes on from where it is; the others stop.
		public bool Play(string name)
		{
			AnimationState state = this[name];
			foreach (AnimationState other in states.Values) if (other != state) Rewind(other);
			if (!state.playing) state.Begin();
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState state in states.Values) Rewind(state);
		}

		static void Rewind(AnimationState state)
		{
			state.playing = false;
			state.time = 0f;
		}

		void Update()
		{
			foreach (AnimationState state in states.Values.ToList()) state.Advance(Time.deltaTime, gameObject, true);
		}
	}
}
