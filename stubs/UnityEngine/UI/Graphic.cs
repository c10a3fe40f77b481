// Stand-in for the Unity engine's UI drawable base (UnityEngine.UI.Graphic): a color and the object's RectTransform.
namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}
}
