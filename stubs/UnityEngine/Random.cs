// Stand-in for the Unity engine's random numbers (UnityEngine.Random), drawn from one seedable System.Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed) { generator = new System.Random(seed); }

		// In [0, 1], both ends included.
		public static float value { get { return (float)(generator.Next() / (double)(int.MaxValue - 1)); } }

		// The upper bound is excluded.
		public static int Range(int min, int max) { return min < max ? generator.Next(min, max) : min; }

		// Both bounds included.
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}
}
