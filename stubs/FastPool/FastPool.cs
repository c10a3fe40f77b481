// Stand-in for the object pool library's pool (FastPool): hands out inactive copies again before making new ones.
using System.Collections.Generic;
using UnityEngine;

public class FastPool
{
	readonly GameObject prefab;
	readonly Stack<GameObject> cache = new Stack<GameObject>();

	public FastPool(GameObject prefab) { this.prefab = prefab; }

	public T FastInstantiate<T>(Transform parent) where T : Component
	{
		GameObject instance = null;
		while (instance == null && cache.Count > 0) instance = cache.Pop();
		if (instance == null) instance = Object.Instantiate(prefab);
		instance.transform.SetParent(parent, false);
		instance.SetActive(true);
		return instance.GetComponent<T>();
	}

	public void FastDestroy(GameObject instance)
	{
		instance.SetActive(false);
		cache.Push(instance);
	}

	public void FastDestroy<T>(T instance) where T : Component { FastDestroy(instance.gameObject); }
}
