// The clips the host registers by name (length and events), which Animator and Animation play; not a Unity type.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class AnimationClipLibrary
	{
		static readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

		public static AnimationClip Register(string name, float length, params AnimationEvent[] events)
		{
			var clip = new AnimationClip { name = name, length = length, events = events };
			clips[name] = clip;
			return clip;
		}

		public static AnimationClip Get(string name)
		{
			AnimationClip clip;
			return name != null && clips.TryGetValue(name, out clip) ? clip : null;
		}

		// An unregistered clip plays for no time and has no events.
		internal static AnimationClip GetOrEmpty(string name)
		{
			return Get(name) ?? new AnimationClip { name = name };
		}
	}
}
