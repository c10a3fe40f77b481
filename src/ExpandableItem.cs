using UnityEngine;

/// <summary>
/// A shop section whose content is shown only while expanded.
/// </summary>
public class ExpandableItem : MonoBehaviour
{
	public GameObject content;
	public bool expanded;

	void Awake()
	{
		content.SetActive(expanded);
	}

	public void ToggleExpand(bool expand)
	{
		expanded = expand;
		content.SetActive(expand);
	}
}
