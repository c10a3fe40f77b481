// Stand-in for the Unity engine's light (UnityEngine.Light): its settings only, nothing is lit.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
		public float range = 10f;
	}
}
