// Stand-in for the Unity engine's asset menu attribute on ScriptableObject types (UnityEngine.CreateAssetMenuAttribute).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string menuName { get; set; }
		public string fileName { get; set; }
		public int order { get; set; }
	}
}
