// Stand-in for the object pool library's registry (FastPoolManager): one pool per id, each copying its prefab.
using System.Collections.Generic;
using UnityEngine;

public static class FastPoolManager
{
	static readonly Dictionary<int, FastPool> pools = new Dictionary<int, FastPool>();

	public static void RegisterPrefab(int id, GameObject prefab) { pools[id] = new FastPool(prefab); }

	// Null when there is no such pool and none may be created.
	public static FastPool GetPool(int id, GameObject prefab, bool createIfNotExists = true)
	{
		FastPool pool;
		if (!pools.TryGetValue(id, out pool) && createIfNotExists) pools[id] = pool = new FastPool(prefab);
		return pool;
	}
}
