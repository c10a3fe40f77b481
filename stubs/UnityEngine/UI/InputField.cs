// Stand-in for the Unity engine's UI text entry (UnityEngine.UI.InputField): the text typed into it, shown in its textComponent.
namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public Text textComponent;
		string value = string.Empty;

		public string text
		{
			get { return value; }
			set
			{
				this.value = value ?? string.Empty;
				if (textComponent != null) textComponent.text = this.value;
			}
		}
	}
}
