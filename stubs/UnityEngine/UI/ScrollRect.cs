// Stand-in for the Unity engine's scroll view (UnityEngine.UI.ScrollRect): remembers its scroll position, 0 to 1 each way.
namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
		public Vector2 normalizedPosition = new Vector2(0f, 1f);

		public float horizontalNormalizedPosition
		{
			get { return normalizedPosition.x; }
			set { normalizedPosition.x = value; }
		}

		public float verticalNormalizedPosition
		{
			get { return normalizedPosition.y; }
			set { normalizedPosition.y = value; }
		}
	}
}
