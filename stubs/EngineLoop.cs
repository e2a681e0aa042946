// Stand-in for the Unity engine's player loop: MonoBehaviour's Awake, Start and Update,
// coroutines, Destroy and scene loading, run on simulated time in fixed frames of 1/60 s. The
// host adds its scenes, prefabs and key presses here, and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		internal MethodInfo Find(string method) {
			for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (info != null) {
					return info;
				}
			}
			return null;
		}

		internal object Call(MethodInfo method) {
			return method == null ? null : method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal bool Running {
			get { return !destroyed && enabled && gameObject.activeInHierarchy; }
		}

		/// <summary>
		/// Runs the method up to its first yield at once, then on as the engine's frames allow.
		/// </summary>
		public void StartCoroutine(string methodName) {
			// Runs the body even when the owner's object is inactive, unlike Unity, which refuses
			// to start a coroutine on an inactive object; here such a routine stops only when
			// ResumeAll next reaches it.
			EngineLoop.Resume(new EngineLoop.Routine { owner = this, body = (IEnumerator)Call(Find(methodName)) });
		}
	}

	public static class EngineLoop {
		internal const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static string sceneToLoad;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<Routine> routines = new List<Routine>();
		static long frame;
		static int loading;

		internal class Routine {
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal object wait;
			internal float resumeAt;
			internal long since;
		}

		public static void AddScene(string name, Action build) {
			scenes[name] = build;
		}

		public static void AddPrefab(string name, Func<GameObject> build) {
			Resources.prefabs[name] = new GameObject(name, build);
		}

		/// <summary>
		/// Escape reads as pressed (or released) in the next frame.
		/// </summary>
		public static void PressKey(KeyCode key) {
			Input.down.Add(key);
		}

		public static void ReleaseKey(KeyCode key) {
			Input.up.Add(key);
		}

		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++) {
				RunFrame();
			}
		}

		public static void RunFrame() {
			frame++;
			Time.time = frame * FrameTime;
			foreach (MonoBehaviour behaviour in behaviours.ToArray()) {
				if (!behaviour.started && behaviour.Running) {
					behaviour.started = true;
					Safely(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours.ToArray()) {
				if (behaviour.started && behaviour.Running) {
					Safely(behaviour, "Update");
				}
			}
			ResumeAll(r => !(r.wait is WaitForEndOfFrame) && r.since < frame && Time.time >= r.resumeAt);
			DestroyDoomed();
			ResumeAll(r => r.wait is WaitForEndOfFrame);
			DestroyDoomed();
			Input.down.Clear();
			Input.up.Clear();
			if (sceneToLoad != null) {
				LoadScene();
			}
		}

		static void Safely(MonoBehaviour behaviour, string method) {
			try {
				behaviour.Call(behaviour.Find(method));
			} catch (Exception e) {
				Console.WriteLine("exception: " + e);
			}
		}

		static void ResumeAll(Predicate<Routine> due) {
			List<Routine> waiting = routines;
			routines = new List<Routine>();
			foreach (Routine routine in waiting) {
				// A routine whose owner is disabled, inactive or destroyed is dropped for good
				// rather than kept waiting; Unity also ends coroutines when the object is
				// deactivated, but keeps them running when only the behaviour is disabled.
				if (!routine.owner.Running) {
					continue;
				}
				if (due(routine)) {
					Resume(routine);
				} else {
					routines.Add(routine);
				}
			}
		}

		internal static void Resume(Routine routine) {
			try {
				if (!routine.body.MoveNext()) {
					return;
				}
			} catch (Exception e) {
				Console.WriteLine("exception: " + e);
				return;
			}
			routine.wait = routine.body.Current;
			WaitForSeconds delay = routine.wait as WaitForSeconds;
			routine.resumeAt = Time.time + (delay == null ? 0f : delay.seconds);
			routine.since = frame;
			routines.Add(routine);
		}

		/// <summary>
		/// Builds objects with Awake held back, then wakes the active ones.
		/// </summary>
		internal static GameObject Load(Func<GameObject> build) {
			loading++;
			try {
				return build();
			} finally {
				loading--;
				AwakePending();
			}
		}

		internal static void AwakePending() {
			if (loading > 0) {
				return;
			}
			foreach (MonoBehaviour behaviour in behaviours.ToArray()) {
				if (!behaviour.awoken && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy) {
					behaviour.awoken = true;
					Safely(behaviour, "Awake");
				}
			}
		}

		static void DestroyDoomed() {
			foreach (Object obj in doomed.ToArray()) {
				GameObject gameObject = obj as GameObject;
				if (gameObject != null) {
					gameObject.transform.parent = null;
					Remove(gameObject);
				} else {
					obj.destroyed = true;
				}
			}
			doomed.Clear();
		}

		static void Remove(GameObject gameObject) {
			gameObject.destroyed = true;
			objects.Remove(gameObject);
			foreach (Component component in gameObject.components) {
				component.destroyed = true;
				behaviours.Remove(component as MonoBehaviour);
			}
			foreach (Transform child in gameObject.transform.children) {
				Remove(child.gameObject);
			}
		}

		static void LoadScene() {
			string name = sceneToLoad;
			sceneToLoad = null;
			foreach (GameObject gameObject in objects.ToArray()) {
				if (!gameObject.persistent) {
					Remove(gameObject);
				}
			}
			routines.RemoveAll(r => r.owner.destroyed);
			Action build;
			if (scenes.TryGetValue(name, out build)) {
				Load(() => { build(); return null; });
			} else {
				Debug.Log("Scene '" + name + "' couldn't be loaded: the host added no scene by that name");
			}
		}
	}
}
