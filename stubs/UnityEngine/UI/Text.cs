// Stand-in for the Unity engine's UI text (UnityEngine.UI.Text): holds the string it would show.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		public string text = string.Empty;
	}
}
