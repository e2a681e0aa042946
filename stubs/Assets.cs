// Stand-in for the Unity engine's asset and data services: Resources (files from the Resources/
// folder beside the program, and the prefabs the host adds), JsonUtility (handing on to
// System.Text.Json) and PlayerPrefs (kept in a small file beside the program).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	public static class Resources {
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static Object Load(string path) {
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object {
			return Load(path, typeof(T)) as T;
		}

		/// <summary>
		/// A prefab the host added, a TextAsset from a .json file or a Sprite from a .png file;
		/// null when there is nothing of that type at the path.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) {
			GameObject prefab;
			if (prefabs.TryGetValue(path, out prefab) && systemTypeInstance.IsInstanceOfType(prefab)) {
				return prefab;
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".json") && systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) {
				return new TextAsset(File.ReadAllText(file + ".json")) { name = Path.GetFileName(path) };
			}
			if (File.Exists(file + ".png") && systemTypeInstance.IsAssignableFrom(typeof(Sprite))) {
				return new Sprite { name = Path.GetFileName(path) };
			}
			return null;
		}
	}

	public static class JsonUtility {
		/// <summary>
		/// Fills public fields and [SerializeField] private fields by name, as Unity does; keys
		/// that are missing leave the field at its default.
		/// </summary>
		public static T FromJson<T>(string json) {
			using (JsonDocument document = JsonDocument.Parse(json)) {
				return (T)Read(document.RootElement, typeof(T));
			}
		}

		static object Read(JsonElement element, Type type) {
			if (element.ValueKind == JsonValueKind.Null) {
				return null;
			}
			if (type == typeof(string)) {
				return element.GetString();
			}
			if (type == typeof(int)) {
				return element.GetInt32();
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement item in element.EnumerateArray()) {
					list.Add(Read(item, type.GetGenericArguments()[0]));
				}
				return list;
			}
			object result = Activator.CreateInstance(type, true);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				JsonElement value;
				if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute)) && element.TryGetProperty(field.Name, out value)) {
					field.SetValue(result, Read(value, field.FieldType));
				}
			}
			return result;
		}
	}

	public static class PlayerPrefs {
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int>();
					if (File.Exists(file)) {
						foreach (string line in File.ReadAllLines(file)) {
							string[] pair = line.Split('=');
							values[pair[0]] = int.Parse(pair[1]);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue) {
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Values[key] = value;
			File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}
}
