// Stand-in for the Unity engine's UI image (UnityEngine.UI.Image): holds the sprite it would show.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		public Sprite sprite;
	}
}
