/*
 * A serializable pairing of a prefab with an integer probability.
 */
using System;
using UnityEngine;

[Serializable]
public class ElementSpawnProbability {
	public GameObject prefabZombie;
	public int probability;
}
