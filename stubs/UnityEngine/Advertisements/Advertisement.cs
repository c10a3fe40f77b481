// Stand-in for an ad network (UnityEngine.Advertisements.Advertisement), not rebuilt: always ready, and every ad "finishes" at once.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady(string placementId = null) { return true; }

		public static void Show(string placementId = null, ShowOptions options = null)
		{
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
