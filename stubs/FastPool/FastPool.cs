// Stand-in for the object pool library's pool (FastPool): hands out a new copy of its prefab.
using UnityEngine;

public class FastPool
{
	readonly GameObject prefab;

	public FastPool(GameObject prefab) { this.prefab = prefab; }

	public T FastInstantiate<T>(Transform parent) where T : Component
	{
		GameObject instance = Object.Instantiate(prefab);
		instance.transform.SetParent(parent, false);
		instance.SetActive(true);
		return instance.GetComponent<T>();
	}
}
