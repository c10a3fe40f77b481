// Stand-in for the Unity engine's UI text entry (UnityEngine.UI.InputField): the text typed into it.
namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public string text = string.Empty;
	}
}
