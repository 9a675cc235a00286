/*
 * xUnit tests that build the example scene through Scene.Load, step the stub engine and assert
 * which named objects are active and where. The spawner field and the engine's lists are static
 * and shared, so tests that call Load rely on it clearing what earlier tests left; output checks
 * redirect Console.Out first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Tests {
	/// <summary>
	/// Half the visible width of the default orthographic camera: 5 × 1920 / 1080 ≈ 8.89.
	/// </summary>
	static float edge = 5f * Screen.width / Screen.height;
	static EnemySpawnController spawner;

	static void Load (MissionData.MISSION_TYPE type, string target = "", int index = 0) {
		spawner = Scene.Load(new MissionData { currentMissionType = type, targetName = target, missionIndex = index });
		Engine.Frame(0);
	}

	static GameObject[] Active (string name) {
		// Instantiate names copies with (Clone), so a "Zombie(" or "Box(" pattern counts spawned
		// copies of every matching prefab.
		return Engine.objects.Where(o => o.activeSelf && o.name.Contains(name)).ToArray();
	}

	static bool InBox (GameObject o) {
		return Math.Abs(o.transform.position.x) <= 9 && Math.Abs(o.transform.position.y) <= 2;
	}

	static void Run (float seconds, float step = 0) {
		// Each iteration is one half-second frame, so Run(200) runs 400 frames, shifting the
		// spawner by step before each.
		for (float t = 0; t < seconds; t += 0.5f) {
			spawner.transform.position = new Vector2(spawner.transform.position.x + step, 0);
			Engine.Frame(0.5f);
		}
	}

	[Fact]
	public void WavesSpawnInTheBoxAndOffScreen () {
		Load(MissionData.MISSION_TYPE.DESTROY_TARGET);
		Run(200);
		GameObject[] zombies = Active("Zombie(");
		// Exactly half the live zombies lie in the ±9 by ±2 box and half at x = edge + 6 ≈ 14.89.
		Assert.Equal(zombies.Length, 2 * zombies.Count(InBox));
		Assert.Equal(zombies.Length, 2 * zombies.Count(z => z.transform.position.x == edge + 6));
		Assert.NotEmpty(Active("runnerZombie"));
	}

	[Fact]
	public void WavesWaitWhileTommyIsInactive () {
		Load(MissionData.MISSION_TYPE.DEFENSE);
		Scripts._tommy.gameObject.SetActive(false);
		// Engine.objects never shrinks, so an unchanged count means nothing new was instantiated.
		int count = Engine.objects.Count;
		Run(30);
		Assert.Equal(count, Engine.objects.Count);
		Scripts._tommy.gameObject.SetActive(true);
		Run(1);
		Assert.True(Engine.objects.Count > count);
	}

	[Fact]
	public void ObstaclesSpawnByDistanceWithTheTarget () {
		Load(MissionData.MISSION_TYPE.DESTROY_TARGET, "GAS_BOXES");
		Run(0.5f, 10);
		Assert.Empty(Active("Box("));
		Run(0.5f, 1);
		// The spawner is at x = 11 here, so the single box stands at 11 + 8.89 + 1 ≈ 20.89; at x =
		// 10 none had appeared.
		Assert.Equal(11 + edge + 1, Active("Box(").Single().transform.position.x);
		Run(20, 11);
		Assert.Equal(41, Active("Box(").Length);
		Assert.NotEmpty(Active("gasBox"));
	}

	[Fact]
	public void DefenseRaisesTheFenceAndSendsMoreZombiesFromOffScreen () {
		Load(MissionData.MISSION_TYPE.DEFENSE);
		Assert.NotEmpty(Active("longFence"));
		for (int frame = 0; frame < 100; frame++) {
			int count = Engine.objects.Count;
			Run(0.5f);
			Assert.True(Engine.objects.Count == count || Engine.objects.Count >= count + 3);
		}
		Assert.All(Active("Zombie("), z => Assert.Equal(edge + 6, z.transform.position.x));
	}

	[Fact]
	public void GizmosDrawTheSpawnBox () {
		Load(MissionData.MISSION_TYPE.DEFENSE);
		spawner.transform.position = new Vector2(1, 0.5f);
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Engine.DrawGizmos();
		// The spawner at (1, 0.5) gives corners from (-8, -1.5) to (10, 2.5): 9 either side in x
		// and 2 in y, the same extents InBox uses.
		Assert.Equal("DrawLine (-8.00, -1.50) (-8.00, 2.50)\nDrawLine (-8.00, -1.50) (10.00, -1.50)\nDrawLine (10.00, 2.50) (10.00, -1.50)\nDrawLine (10.00, 2.50) (-8.00, 2.50)\n", output.ToString());
	}

	[Fact]
	public void EffectPlaysAndReturnsToThePool () {
		Load(MissionData.MISSION_TYPE.DEFENSE);
		GameObject prefab = new GameObject("explosion");
		prefab.SetActive(false);
		prefab.AddComponent<ParticleSystem>();
		prefab.AddComponent<FX_AutoDeactive>().explosionSound = true;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		GameObject effect = SmartPool.Spawn(prefab, new Vector2(), Quaternion.identity);
		Assert.True(effect.GetComponent<ParticleSystem>().isPlaying);
		// Routines are checked before time advances, so the second frame checks 0.15 s after the
		// spawn and the third, the first to see it inactive, 0.3 s.
		Engine.Frame(0.15f);
		Engine.Frame(0.15f);
		Assert.True(effect.activeSelf);
		Engine.Frame(0.15f);
		Assert.False(effect.activeSelf);
		// Getting the same instance back shows the deactivated effect went into the pool.
		Assert.Same(effect, SmartPool.Spawn(prefab, new Vector2(), Quaternion.identity));
		Assert.Equal("PlayOneShot explosionBomb\nPlayOneShot explosionBomb\n", output.ToString());
	}

	[Fact]
	public void ArmSetsSpritesAndHidesWeaponsWhenDead () {
		GameObject arm = new GameObject("arm");
		SpriteRenderer renderer = arm.AddComponent<SpriteRenderer>();
		TommyArmController controller = arm.AddComponent<TommyArmController>();
		controller.spriteOnHandWp = new Sprite();
		controller.spriteTwoHandWp = new Sprite();
		new GameObject("gun").transform.SetParent(arm.transform);
		// No Load here, so this frame also reaches whatever earlier tests left in the engine.
		Engine.Frame(0);
		controller.ChangeToOneHand();
		Assert.Same(controller.spriteOnHandWp, renderer.sprite);
		controller.ChangeToTwoHand();
		Assert.Same(controller.spriteTwoHandWp, renderer.sprite);
		controller.HandDead();
		Assert.False(arm.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(arm.activeSelf);
	}

	[Fact]
	public void MissionTiersAddBigThenGunZombies () {
		Load(MissionData.MISSION_TYPE.DESTROY_TARGET, "", 5);
		Run(200);
		Assert.True(Active("bigZombie(").Length > 0 && Active("gunZombie(").Length == 0);
		Load(MissionData.MISSION_TYPE.DESTROY_TARGET, "", 7);
		Run(200);
		Assert.True(Active("gunZombie(").Length > 0 && Active("bigZombie(").Length == 0);
	}

	[Fact]
	public void BossMissionPlacesTheBossAndSpawnsNoNullObstacle () {
		Load(MissionData.MISSION_TYPE.DESTROY_TARGET, "BOSS");
		Assert.True(InBox(Active("bossZombie(").Single()));
		Assert.NotEmpty(Active("rightFence"));
		Run(20, 11);
		// One box fewer than the same run with GAS_BOXES as target.
		Assert.Equal(40, Active("Box(").Length);
	}
}
