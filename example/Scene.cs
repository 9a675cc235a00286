// The start: builds the scene that Unity would load, runs it, and prints what stands in it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scene {
	static void Main (string[] args) {
		// args must hold a MISSION_TYPE name, a target name and an integer index; Enum.Parse or
		// int.Parse throws on anything else.
		EnemySpawnController spawner = Load(new MissionData { currentMissionType = Enum.Parse<MissionData.MISSION_TYPE>(args[0]), targetName = args[1], missionIndex = int.Parse(args[2]) });
		// 20 seconds at 30 frames a second, the spawner moving right as the camera following Tommy would.
		for (int frame = 0; frame < 600; frame++) {
			// Set from the frame count rather than added to, so frame 300 puts the spawner at x =
			// 30.
			spawner.transform.position = new Vector2(frame * 0.1f, 0);
			Engine.Frame(1 / 30f);
		}
		Engine.DrawGizmos();
		foreach (GameObject o in Engine.objects) {
			// Prefabs and despawned pool objects are inactive, so only live spawned objects are
			// printed.
			if (o.activeSelf) Console.WriteLine(o.name + " " + o.transform.position);
		}
	}

	public static EnemySpawnController Load (MissionData mission) {
		// Resets the engine so Load can run again, as each test does, with Awake and Start sent
		// again on the next Frame.
		Engine.Clear();
		GameObject manager = new GameObject("Manager");
		manager.AddComponent<AudioSource>();
		// Fields set here are in place before the first Engine.Frame sends Awake, which copies
		// them into the statics.
		manager.AddComponent<AudioManager>().explosionBomb = new AudioClip { name = "explosionBomb" };
		manager.AddComponent<MissionManager>().mission = mission;
		manager.AddComponent<Scripts>().tommy = new GameObject("Tommy").transform;
		new GameObject("Main Camera").AddComponent<Camera>();

		EnemySpawnController spawner = new GameObject("EnemySpawn").AddComponent<EnemySpawnController>();
		// The spawner's own transform, so moving the spawner moves the spawn centre.
		spawner.centerSpawn = spawner.transform;
		spawner.listZombies = new List<ElementSpawnProbability> { Element("walkerZombie", 3), Element("runnerZombie", 1) };
		spawner.listObstacles = new List<ElementSpawnProbability> { Element("woodBox", 1) };
		spawner.bigZombie = Prefab("bigZombie");
		spawner.gunZombie = Prefab("gunZombie");
		spawner.bossZombie = Prefab("bossZombie");
		spawner.redBox = Prefab("redBox");
		spawner.gasBox = Prefab("gasBox");
		spawner.machine = Prefab("machine");
		spawner.longFence = Prefab("longFence");
		spawner.rightFence = Prefab("rightFence");
		return spawner;
	}

	static ElementSpawnProbability Element (string name, int probability) {
		return new ElementSpawnProbability { prefabZombie = Prefab(name), probability = probability };
	}

	static GameObject Prefab (string name) {
		GameObject prefab = new GameObject(name);
		prefab.SetActive(false);
		return prefab;
	}
}
