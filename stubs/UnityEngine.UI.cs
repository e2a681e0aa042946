// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): the widgets the game
// uses, holding their state and raising their events as Unity's do. Nothing is drawn; the host
// prints them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			calls.Add(call);
		}

		public void Invoke() {
			foreach (UnityAction call in calls.ToArray()) {
				call();
			}
		}
	}

	public class UnityEvent<T0> {
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) {
			calls.Add(call);
		}

		public void Invoke(T0 arg0) {
			foreach (UnityAction<T0> call in calls.ToArray()) {
				call(arg0);
			}
		}
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Graphic : MonoBehaviour {
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	}

	public class Text : Graphic {
		public string text { get; set; }
	}

	public class Image : Graphic {
		public Sprite sprite { get; set; }
	}

	public class Button : MonoBehaviour {
		public bool interactable { get; set; } = true;
		public UnityEvent onClick { get; } = new UnityEvent();
	}

	public class Toggle : MonoBehaviour {
		bool on = true;

		public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

		/// <summary>
		/// A change of value raises onValueChanged; setting the same value does not.
		/// </summary>
		public bool isOn {
			get { return on; }
			set {
				if (on != value) {
					on = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}

	public class InputField : MonoBehaviour {
		string value = "";

		public UnityEvent<string> onEndEdit { get; } = new UnityEvent<string>();

		/// <summary>
		/// Never null: null is kept as an empty text, as Unity's is.
		/// </summary>
		public string text {
			get { return value; }
			set { this.value = value ?? ""; }
		}
	}

	public class Dropdown : MonoBehaviour {
		int selected;

		public class OptionData {
			public OptionData(string text) {
				this.text = text;
			}

			public string text { get; set; }
		}

		public List<OptionData> options { get; } = new List<OptionData>();
		public UnityEvent<int> onValueChanged { get; } = new UnityEvent<int>();

		/// <summary>
		/// Kept within the options; a change raises onValueChanged.
		/// </summary>
		public int value {
			get { return selected; }
			set {
				value = Math.Max(0, Math.Min(value, options.Count - 1));
				if (selected != value) {
					selected = value;
					onValueChanged.Invoke(value);
				}
			}
		}

		public void ClearOptions() {
			options.Clear();
			selected = 0;
		}

		public void AddOptions(List<OptionData> options) {
			this.options.AddRange(options);
		}
	}
}

namespace UnityEngine.UI.Extensions {
	using UnityEngine.Events;

	/// <summary>
	/// Stand-in for the HorizontalScrollSnap of Unity UI Extensions: pages 0 to maxPages, one
	/// showing at a time.
	/// </summary>
	public class HorizontalScrollSnap : MonoBehaviour {
		public int maxPages;

		public int CurrentPage { get; private set; }

		public UnityEvent<int> onPageChanged { get; } = new UnityEvent<int>();

		/// <summary>
		/// A page outside 0 to maxPages is ignored; a change of page raises onPageChanged.
		/// </summary>
		public void GoToScreen(int screenIndex) {
			if (screenIndex >= 0 && screenIndex <= maxPages && screenIndex != CurrentPage) {
				CurrentPage = screenIndex;
				onPageChanged.Invoke(screenIndex);
			}
		}
	}
}
