// A plain stand-in for the Unity engine: the members that src/, stubs/ and example/ call, and Engine,
// which sends the scripts their messages as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static GameObject Instantiate (GameObject original) {
			// Unlike Unity, the copy starts at the origin with no children; other components are
			// shallow copies.
			GameObject copy = new GameObject(original.name + "(Clone)") { activeSelf = false };
			foreach (Component component in original.components.Skip(1)) {
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.SetActive(original.activeSelf);
			return copy;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; internal set; } = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			// Unity sends Awake and OnEnable at once; here, before the first Engine.Frame, they
			// wait for that Frame.
			if (Engine.began && activeSelf && component is MonoBehaviour behaviour) Engine.Enable(behaviour);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive (bool value) {
			if (value == activeSelf) return;
			activeSelf = value;
			if (!value) {
				// No OnDisable is sent and children are untouched, unlike Unity.
				Engine.routines.RemoveAll(waiting => waiting.owner.gameObject == this);
			} else if (Engine.began) {
				foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) Engine.Enable(behaviour);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		public Vector2 position;
		List<Transform> children = new List<Transform>();
		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children[index];
		}

		public void SetParent (Transform parent) {
			// Unlike Unity, the old parent keeps this child and no parent link is stored.
			parent.children.Add(this);
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume(this, routine);
		}
	}

	// Not Unity's API: Frame runs one frame, DrawGizmos one Scene view repaint, Clear unloads the scene.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour owner, IEnumerator routine, float until)> routines = new();
		internal static bool began;
		static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();

		public static void Clear () {
			objects.Clear();
			routines.Clear();
			awoken.Clear();
			started.Clear();
			began = false;
		}

		public static void Frame (float deltaTime) {
			began = true;
			foreach (MonoBehaviour behaviour in Active()) if (!awoken.Contains(behaviour)) Enable(behaviour);
			foreach (MonoBehaviour behaviour in Active()) if (started.Add(behaviour)) Send(behaviour, "Start");
			foreach (MonoBehaviour behaviour in Active()) Send(behaviour, "Update");
			foreach (var waiting in routines.ToList()) {
				if (Time.time >= waiting.until && routines.Remove(waiting)) Resume(waiting.owner, waiting.routine);
			}
			Time.time += deltaTime;
		}

		public static void DrawGizmos () {
			foreach (MonoBehaviour behaviour in Active()) Send(behaviour, "OnDrawGizmos");
		}

		internal static void Enable (MonoBehaviour behaviour) {
			if (awoken.Add(behaviour)) Send(behaviour, "Awake");
			Send(behaviour, "OnEnable");
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			// Only WaitForSeconds sets a delay; any other yielded value is treated as zero
			// seconds.
			if (routine.MoveNext()) routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		static List<MonoBehaviour> Active () {
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Send (MonoBehaviour behaviour, string message) {
			behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
		}
	}

	public static class Time {
		public static float time { get; internal set; }
	}

	public static class Random {
		static System.Random generator = new System.Random();
		public static int seed { set { generator = new System.Random(value); } }

		public static float Range (float min, float max) {
			return min + (max - min) * (generator.Next(0x1000001) / (float)0x1000000);
		}

		public static int Range (int min, int max) {
			return generator.Next(min, max);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public override string ToString () {
			return FormattableString.Invariant($"({x:F2}, {y:F2})");
		}
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public struct Color {
		public float r, g, b, a;
		public static Color red = new Color { r = 1, a = 1 };
	}

	public class Camera : Component {
		public float orthographicSize = 5;
		/// <summary>
		/// Unity finds the MainCamera tag and gives null without one; this takes the first Camera
		/// and throws if none.
		/// </summary>
		public static Camera main { get { return Engine.objects.Select(o => o.GetComponent<Camera>()).First(c => c != null); } }
	}

	public static class Screen {
		public static int width = 1920, height = 1080;
	}

	public static class Gizmos {
		public static Color color;

		public static void DrawLine (Vector2 from, Vector2 to) {
			Console.WriteLine("DrawLine " + from + " " + to);
		}
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine("PlayOneShot " + clip.name);
		}
	}
}
