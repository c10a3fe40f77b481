// Stand-in for the Unity engine's event callbacks (UnityEngine.Events.UnityAction).
namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
}
