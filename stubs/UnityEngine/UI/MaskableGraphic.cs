// Stand-in for the Unity engine's maskable UI drawable (UnityEngine.UI.MaskableGraphic).
namespace UnityEngine.UI
{
	public abstract class MaskableGraphic : Graphic { }
}
