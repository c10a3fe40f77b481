// Stand-in for the Unity engine's sprite asset (UnityEngine.Sprite): a named image reference, nothing is drawn.
namespace UnityEngine
{
	public class Sprite : Object { }
}
