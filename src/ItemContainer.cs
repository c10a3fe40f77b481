using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A horizontal strip of pages. GoToItem scrolls the strip so the page is in view and tells the
/// pages which one is selected.
/// </summary>
public class ItemContainer : MonoBehaviour
{
	public List<Transform> items = new List<Transform>();
	[Tooltip("Page selected at start, unless one was selected before.")]
	public int startItemIndex;

	public int currectlySelectedIndex = -1;

	public event Action<int> ItemSelectedEvent;

	void Start()
	{
		if (currectlySelectedIndex < 0 && items.Count > 0)
			GoToItem(startItemIndex);
	}

	public void GoToItem(int index)
	{
		if (index < 0 || index >= items.Count)
			return;

		currectlySelectedIndex = index;

		Vector3 position = transform.localPosition;
		position.x = -items[index].localPosition.x;
		transform.localPosition = position;

		if (ItemSelectedEvent != null)
			ItemSelectedEvent(index);
	}
}
