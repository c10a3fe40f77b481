// Stand-in for the Unity engine's playing clip state (UnityEngine.AnimationState); also runs the Animator's state.
using System;

namespace UnityEngine
{
	public class AnimationState
	{
		public float time;
		public float speed = 1f;
		internal bool playing;
		bool[] fired = new bool[0];

		internal AnimationState(AnimationClip clip) { this.clip = clip; }

		public AnimationClip clip { get; internal set; }
		public string name { get { return clip.name; } }
		public float length { get { return clip.length; } }

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		/// <summary>
		/// Starts from the current time: events before it count as passed, one at it fires on the next update.
		/// </summary>
		internal void Begin()
		{
			playing = true;
			fired = new bool[clip.events.Length];
			for (int i = 0; i < fired.Length; i++) fired[i] = clip.events[i].time < time;
		}

		/// <summary>
		/// Moves on by dt and fires every event reached and not yet fired in this play; at the length the clip ends.
		/// </summary>
		internal void Advance(float dt, GameObject target, bool rewindAtEnd)
		{
			if (!playing) return;
			time = Math.Min(time + dt * speed, length);
			bool[] thisPlay = fired;
			for (int i = 0; i < thisPlay.Length; i++)
			{
				if (fired != thisPlay || !playing) return;
				if (thisPlay[i] || clip.events[i].time > time) continue;
				thisPlay[i] = true;
				target.SendMessage(clip.events[i].functionName);
			}
			if (fired == thisPlay && playing && time >= length)
			{
				playing = false;
				if (rewindAtEnd) time = 0f;
			}
		}
	}
}
