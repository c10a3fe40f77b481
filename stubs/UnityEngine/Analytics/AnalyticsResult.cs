// Stand-in for the Unity engine's analytics answer (UnityEngine.Analytics.AnalyticsResult).
namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok
	}
}
