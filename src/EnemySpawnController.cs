/*
 * Builds two weighted prefab pools in Start and then spawns from them in Update through SmartPool.
 * Enemies come in timed batches and obstacles each time this object travels far enough along x.
 * Start fills the pools by repeating each prefab as many times as its probability. It then adds
 * mission-specific entries from MissionManager.missionData and may place a boss and turn on
 * fences. Update re-seeds Random from the clock before each spawn round.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawnController : MonoBehaviour {
	public Transform centerSpawn;
	/// <summary>
	/// Offsets added to centerSpawn's position, with x the lower and y the upper bound, for this
	/// axis and the horizontal one below.
	/// </summary>
	public Vector2 limitVertical = new Vector2(-2f, 2f);
	public Vector2 limitHorizontal = new Vector2(-9f, 9f);
	public float distanceSpawnItems = 10f;
	public List<ElementSpawnProbability> listZombies;
	public List<ElementSpawnProbability> listObstacles;
	/// <summary>
	/// Range in seconds between enemy batches, drawn again after each batch.
	/// </summary>
	public Vector2 limitTimeSpawn = new Vector2(2f, 7f);
	/// <summary>
	/// Batch size uses integer Random.Range, which excludes its upper bound, so the defaults give 1
	/// to 4.
	/// </summary>
	public int MaxSpawn = 5, MinSpawn = 1;

	/// <summary>
	/// Each prefab appears once per unit of weight, so a uniform index pick favours heavier
	/// entries.
	/// </summary>
	List<GameObject> validateListZombies;
	List<GameObject> validateListObstacles;
	float timeWaitSpawn;
	float timeStartSpawn;

	public GameObject bigZombie, gunZombie, bossZombie;
	public GameObject redBox, gasBox, machine;
	public GameObject longFence, rightFence;

	/// <summary>
	/// World x of this object when the last obstacle was spawned.
	/// </summary>
	float lastSpawn;

	// Use this for initialization
	void Start () {
		validateListZombies = new List<GameObject>();
		validateListObstacles = new List<GameObject>();

		// Example: probabilities 3 and 1 give [A, A, A, B], so A is drawn three times in four. A
		// probability of zero or less adds nothing.
		for(int i=0; i<listZombies.Count; i++) {
			for(int j=0; j<listZombies[i].probability; j++) {
				validateListZombies.Add(listZombies[i].prefabZombie);
			}
		}

		for(int i=0; i<listObstacles.Count; i++) {
			for(int j=0; j<listObstacles[i].probability; j++) {
				validateListObstacles.Add(listObstacles[i].prefabZombie);
			}
		}

		if (MissionManager.missionData.currentMissionType == MissionData.MISSION_TYPE.DESTROY_TARGET) {
			ElementSpawnProbability element = new ElementSpawnProbability();
			element.probability = 1;
			if (MissionManager.missionData.targetName == "GAS_BOXES") {
				element.prefabZombie = gasBox;
			} else if (MissionManager.missionData.targetName == "RED_BOXES") {
				element.prefabZombie = redBox;
			} else if (MissionManager.missionData.targetName == "GREEN_COINS") {
				element.prefabZombie = machine;
			}
			// Adds one entry with weight 1, only when targetName names one of the three targets.
			if (element.prefabZombie != null) validateListObstacles.Add(element.prefabZombie);
		}

		ElementSpawnProbability elementSpawn = new ElementSpawnProbability();
		elementSpawn.probability = 2;
		// Later missions add one extra zombie type with weight 2: the gun zombie above index 6,
		// the big zombie at index 5 or 6.
		if (MissionManager.missionData.missionIndex > 6) {
			elementSpawn.prefabZombie = gunZombie;
			for(int j=0; j<elementSpawn.probability; j++) {
				validateListZombies.Add (elementSpawn.prefabZombie);
			}
		} else if (MissionManager.missionData.missionIndex > 4) {
			elementSpawn.prefabZombie = bigZombie;
			for(int j=0; j<elementSpawn.probability; j++) {
				validateListZombies.Add (elementSpawn.prefabZombie);
			}
		}

		if (MissionManager.missionData.currentMissionType == MissionData.MISSION_TYPE.DEFENSE) {
			longFence.SetActive(true);
		}

		lastSpawn = transform.position.x;

		// Boss missions place one boss at a random point in the spawn box at once. The target
		// branch above added no obstacle for this name.
		if (MissionManager.missionData.currentMissionType == MissionData.MISSION_TYPE.DESTROY_TARGET && 
			MissionManager.missionData.targetName == "BOSS") {
			float x = UnityEngine.Random.Range (centerSpawn.position.x + limitHorizontal.x, centerSpawn.position.x + limitHorizontal.y);
			float y = UnityEngine.Random.Range (centerSpawn.position.y + limitVertical.x, centerSpawn.position.y + limitVertical.y);
			SmartPool.Spawn(bossZombie, new Vector2(x, y), Quaternion.identity);
			rightFence.SetActive(true);
		}
	}

	void OnEnable() {
		timeWaitSpawn = UnityEngine.Random.Range (limitTimeSpawn.x, limitTimeSpawn.y);
	}

	// Update is called once per frame
	void Update () {
		// timeStartSpawn starts at zero and OnEnable sets timeWaitSpawn, so the first batch fires
		// once Time.time passes that wait. Nothing spawns while the player object is inactive.
		if(Time.time > timeStartSpawn + timeWaitSpawn && Scripts._tommy.gameObject.activeSelf) {
			UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;

			int count;
			if (MissionManager.missionData.currentMissionType != MissionData.MISSION_TYPE.DEFENSE) { 
				count = UnityEngine.Random.Range(MinSpawn, MaxSpawn);
			} else {
				count = UnityEngine.Random.Range(MinSpawn + 2, MaxSpawn + 2);
			}
			// Outside defense, each pass spawns two enemies: one inside the box and one off
			// screen. In defense only the off-screen one spawns, and the batch size is shifted up
			// by 2, which gives 3 to 6 with the defaults.
			for(int i=0; i<count; i++) {
				if (MissionManager.missionData.currentMissionType != MissionData.MISSION_TYPE.DEFENSE) {
					float x = UnityEngine.Random.Range (centerSpawn.position.x + limitHorizontal.x, centerSpawn.position.x + limitHorizontal.y);
					float y = UnityEngine.Random.Range (centerSpawn.position.y + limitVertical.x, centerSpawn.position.y + limitVertical.y);
					SmartPool.Spawn(validateListZombies[UnityEngine.Random.Range(0, validateListZombies.Count)], new Vector2(x, y), Quaternion.identity);
				}

				float yOffSpawn = UnityEngine.Random.Range (centerSpawn.position.y + limitVertical.x, centerSpawn.position.y + limitVertical.y);
				// This is half the visible width right of centerSpawn (orthographicSize times the
				// aspect ratio) plus 6 units. With size 5 at 1920 by 1080 that is about 8.9 + 6 =
				// 14.9.
				float xOffSpawn = (centerSpawn.position.x + (Camera.main.orthographicSize * Screen.width / Screen.height)) + 6;
				SmartPool.Spawn(validateListZombies[UnityEngine.Random.Range(0, validateListZombies.Count)], new Vector2(xOffSpawn, yOffSpawn), Quaternion.identity);
			}

			timeWaitSpawn = UnityEngine.Random.Range (limitTimeSpawn.x, limitTimeSpawn.y);
			timeStartSpawn = Time.time;
		}

		// Only rightward travel counts. Once it exceeds distanceSpawnItems, one obstacle spawns 1
		// unit past that edge and the mark resets.
		if(transform.position.x - lastSpawn > distanceSpawnItems) {
			UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;

			lastSpawn = transform.position.x;

			float yOffSpawn = UnityEngine.Random.Range (centerSpawn.position.y + limitVertical.x, centerSpawn.position.y + limitVertical.y);
			float xOffSpawn = (centerSpawn.position.x + (Camera.main.orthographicSize * Screen.width / Screen.height)) + 1;

			SmartPool.Spawn(validateListObstacles[UnityEngine.Random.Range(0, validateListObstacles.Count)], new Vector2(xOffSpawn, yOffSpawn), Quaternion.identity);
		}
	}

	/// <summary>
	/// Outlines the spawn box in red in the editor: left, bottom, right and top edges.
	/// </summary>
	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawLine(new Vector2(centerSpawn.position.x + limitHorizontal.x, centerSpawn.position.y + limitVertical.x), 
			new Vector2(centerSpawn.position.x + limitHorizontal.x, centerSpawn.position.y + limitVertical.y));
		Gizmos.DrawLine(new Vector2(centerSpawn.position.x + limitHorizontal.x, centerSpawn.position.y + limitVertical.x), 
			new Vector2(centerSpawn.position.x + limitHorizontal.y, centerSpawn.position.y + limitVertical.x));
		Gizmos.DrawLine(new Vector2(centerSpawn.position.x + limitHorizontal.y, centerSpawn.position.y + limitVertical.y), 
			new Vector2(centerSpawn.position.x + limitHorizontal.y, centerSpawn.position.y + limitVertical.x));
		Gizmos.DrawLine(new Vector2(centerSpawn.position.x + limitHorizontal.y, centerSpawn.position.y + limitVertical.y), 
			new Vector2(centerSpawn.position.x + limitHorizontal.x, centerSpawn.position.y + limitVertical.y));
	}
}
