// Stand-in for an ad network's outcome of showing an ad (UnityEngine.Advertisements.ShowResult).
namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}
}
