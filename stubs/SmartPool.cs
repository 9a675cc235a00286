// A small working replacement for the SmartPool asset: Spawn reuses a despawned instance of the prefab,
// or instantiates a new one; Despawn deactivates an instance and keeps it for the next Spawn.
using System.Collections.Generic;
using UnityEngine;

public static class SmartPool {
	static Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
	static List<GameObject> despawned = new List<GameObject>();

	public static GameObject Spawn (GameObject prefab, Vector2 position, Quaternion rotation) {
		GameObject instance = despawned.Find(kept => prefabOf[kept] == prefab);
		if (instance != null) {
			despawned.Remove(instance);
		} else {
			instance = Object.Instantiate(prefab);
			prefabOf[instance] = prefab;
		}
		instance.transform.position = position;
		instance.SetActive(true);
		return instance;
	}

	public static void Despawn (GameObject instance) {
		instance.SetActive(false);
		despawned.Add(instance);
	}
}
