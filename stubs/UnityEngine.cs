// Stand-in for the Unity engine (UnityEngine): objects and components, the hierarchy, vectors,
// colours, assets, audio, input and the log. Not Unity itself: only the members that the game
// and its host call, doing the engine's work in plain .NET. The frame loop is in EngineLoop.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public string name { get; set; }

		// As in Unity, a destroyed object compares equal to null and converts to false.
		static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b) {
			return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Makes a new copy of a prefab that Resources.Load gave, awake in the scene.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			GameObject prefab = original as GameObject;
			if (prefab == null || prefab.build == null) {
				throw new ArgumentException("The Object you want to instantiate is null or no prefab.");
			}
			return EngineLoop.Load(prefab.build) as T;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj) {
				EngineLoop.doomed.Add(obj);
			}
		}

		/// <summary>
		/// Components of type T on active objects, in the order they were made.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Component {
			return EngineLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal readonly Func<GameObject> build;
		internal bool persistent;
		bool active = true;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			Attach(new Transform());
			EngineLoop.objects.Add(this);
		}

		/// <summary>
		/// A prefab: an asset outside the scene that Instantiate builds anew each time.
		/// </summary>
		internal GameObject(string name, Func<GameObject> build) {
			this.name = name;
			this.build = build;
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			active = value;
			EngineLoop.AwakePending();
		}

		/// <summary>
		/// A Transform type (RectTransform) takes the place of the object's Transform.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			if (component is Transform) {
				components.RemoveAt(0);
				components.Insert(0, component);
				component.gameObject = this;
			} else {
				Attach(component);
			}
			if (component is MonoBehaviour) {
				EngineLoop.behaviours.Add(component as MonoBehaviour);
				EngineLoop.AwakePending();
			}
			return component;
		}

		void Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>
		/// The object itself and its children, depth first, skipping inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) {
			if (activeInHierarchy) {
				found.AddRange(components.OfType<T>());
				foreach (Transform child in transform.children) {
					child.gameObject.Collect(found);
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() {
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	/// <summary>
	/// Positions add up through the parents; rotation and scale are the object's own.
	/// </summary>
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}
	}

	public class RectTransform : Transform {
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 one {
			get { return new Vector3(1f, 1f, 1f); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	/// <summary>
	/// Kept as Euler angles in degrees, each within [0, 360).
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 euler) {
			return new Quaternion { eulerAngles = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)) };
		}

		static float Wrap(float angle) {
			angle %= 360f;
			return angle < 0f ? angle + 360f : angle;
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Sprite : Object {
	}

	public class TextAsset : Object {
		public TextAsset(string text) {
			this.text = text;
		}

		public string text { get; }
	}

	public class AudioClip : Object {
	}

	/// <summary>
	/// Writes a line where a sound would start or stop.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play() {
			Console.WriteLine("sound: plays " + clip.name);
		}

		public void Stop() {
			Console.WriteLine("sound: stops " + clip.name);
		}

		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine("log: " + message);
		}
	}

	public static class Application {
		public static int targetFrameRate { get; set; } = -1;
	}

	public enum KeyCode {
		Escape
	}

	/// <summary>
	/// A key pressed or released reads as such for the one frame after the host says so.
	/// </summary>
	public static class Input {
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key) {
			return up.Contains(key);
		}
	}

	public static class Time {
		public static float time { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame {
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>
		/// The scene that the host added under this name replaces the current one at the end of the
		/// frame.
		/// </summary>
		public static void LoadScene(string sceneName) {
			EngineLoop.sceneToLoad = sceneName;
		}
	}
}
