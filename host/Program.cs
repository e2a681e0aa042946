// The start, playing the Unity engine's part: runs the frames, turns typed lines into a player's
// taps, key presses and camera sightings, and prints the screen after each.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Vuforia;

/// <summary>
/// Start must run before any command: Execute and Screen read Scenes.Navigation, which is set only
/// once the main scene has been built.
/// </summary>
public static class Program {
	const string Usage = "commands: press NAME, toggle NAME, type NAME TEXT, choose NAME N, scan TAG, back, page N";

	public static void Main() {
		Start("Splash");
		string line;
		// Reading stops at end of input; blank lines are skipped, so Execute always gets at least
		// one word.
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim().Length > 0) {
				Console.WriteLine("> " + line.Trim());
				Console.Write(Execute(line));
			}
		}
	}

	/// <summary>
	/// Loads the scene and runs frames until the main menu shows, printing each splash as it
	/// appears, then the menu.
	/// </summary>
	public static void Start(string scene) {
		// Navigation is null only before the first Start, so it doubles as the registered flag. It
		// is then cleared so the loop below waits for the new scene to set it; left set, a second
		// Start would stop at once.
		if (Scenes.Navigation == null) {
			Scenes.Register();
		}
		Scenes.Navigation = null;
		SceneManager.LoadScene(scene);
		SplashController shown = null;
		// The loop ends when BuildMain sets Navigation or after sixty seconds of Time.time,
		// whichever comes first.
		float deadline = Time.time + 60f;
		while (Scenes.Navigation == null && Time.time < deadline) {
			EngineLoop.RunFrame();
			SplashController splash = Object.FindObjectsOfType<SplashController>().FirstOrDefault();
			// A splash is printed once when it first shows; shown falls back to null on frames
			// without one, so a splash that returns after a gap prints again.
			if (splash != null && splash != shown) {
				Console.WriteLine(string.Format("== splash {0} at {1:0.00} s", splash.GetType().Name, Time.time));
			}
			shown = splash;
		}
		Console.WriteLine(string.Format("== scene SubRosa at {0:0.00} s", Time.time));
		EngineLoop.Run(1f);
		Console.Write(Screen());
	}

	/// <summary>
	/// Carries out one typed command, runs three seconds of frames and gives the screen, or
	/// gives one line saying why the command does not fit.
	/// </summary>
	public static string Execute(string line) {
		// At most three parts, so TEXT keeps its spaces: 'type PlayerName Ann Lee' gives type,
		// PlayerName and 'Ann Lee'.
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		string problem;
		// Exceptions from the command or from the listeners it fires become the one-line answer,
		// and no frames run then.
		try {
			problem = Act(words[0], words.Length > 1 ? words[1] : "", words.Length > 2 ? words[2] : "");
		} catch (Exception e) {
			problem = "exception: " + e.Message;
		}
		if (problem != null) {
			return problem + "\n";
		}
		EngineLoop.Run(3f);
		return Screen();
	}

	static string Act(string command, string name, string text) {
		int number;
		switch (command) {
		case "press":
			Button button = Find<Button>(name);
			if (button == null) {
				return "no button " + name + " on the screen";
			}
			if (!button.interactable) {
				return name + " can't be pressed now";
			}
			button.onClick.Invoke();
			return null;
		case "toggle":
			Toggle toggle = Find<Toggle>(name);
			if (toggle == null) {
				return "no toggle " + name + " on the screen";
			}
			toggle.isOn = !toggle.isOn;
			return null;
		case "type":
			InputField field = Find<InputField>(name);
			if (field == null) {
				return "no input " + name + " on the screen";
			}
			field.text = text;
			field.onEndEdit.Invoke(field.text);
			return null;
		case "choose":
			Dropdown dropdown = Find<Dropdown>(name);
			if (dropdown == null) {
				return "no dropdown " + name + " on the screen";
			}
			// N is an option index from 0 to Count - 1: with five options, 'choose House 5' is
			// refused.
			if (!int.TryParse(text, out number) || number < 0 || number >= dropdown.options.Count) {
				return "no option '" + text + "' in " + name;
			}
			dropdown.value = number;
			return null;
		case "scan":
			return VuforiaRuntime.Instance.ShowCard(name) ? null : "the camera is off or sees no card " + name;
		case "back":
			// Escape is held for exactly one frame, so a check for the press during that frame
			// sees it.
			EngineLoop.PressKey(KeyCode.Escape);
			EngineLoop.RunFrame();
			EngineLoop.ReleaseKey(KeyCode.Escape);
			return null;
		case "page":
			HorizontalScrollSnap pages = Object.FindObjectsOfType<HorizontalScrollSnap>().FirstOrDefault();
			// Pages run from 0 to maxPages inclusive: with maxPages 4, page 4 is accepted and page
			// 5 refused.
			if (pages == null || !int.TryParse(name, out number) || number < 0 || number > pages.maxPages) {
				return "no page '" + name + "' on the screen";
			}
			pages.GoToScreen(number);
			return null;
		default:
			return "unknown command '" + command + "'; " + Usage;
		}
	}

	/// <summary>
	/// The name must match exactly; a same-named object slid off screen is passed over for a
	/// visible one.
	/// </summary>
	static T Find<T>(string name) where T : Component {
		return Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.name == name && !OffScreen(c.transform));
	}

	/// <summary>
	/// A panel slid this far away can't be seen or tapped.
	/// </summary>
	static bool OffScreen(Transform transform) {
		// World position on either axis: x of -1600 is off screen, while (1400, 0) is not.
		return Math.Abs(transform.position.x) > 1500f || Math.Abs(transform.position.y) > 1500f;
	}

	/// <summary>
	/// The current screen and the persistent UI: every active text, button, toggle, input,
	/// dropdown, pictured image and page view, by name.
	/// </summary>
	public static string Screen() {
		StringBuilder screen = new StringBuilder();
		UIViewController current = Scenes.Navigation.currentController;
		screen.AppendLine("== " + current.GetType().Name);
		Print(current.gameObject, screen);
		Print(Scenes.PersistentUI.gameObject, screen);
		return screen.ToString();
	}

	static void Print(GameObject gameObject, StringBuilder screen) {
		// An inactive or off-screen object hides its whole subtree, not only its own line.
		if (!gameObject.activeSelf || OffScreen(gameObject.transform)) {
			return;
		}
		string line = Describe(gameObject);
		if (line != null) {
			screen.AppendLine("  " + line);
		}
		// A button's children are not walked: Describe already shows its label, which would
		// otherwise print again as a separate Text line.
		if (gameObject.GetComponent<Button>() == null) {
			for (int i = 0; i < gameObject.transform.childCount; i++) {
				Print(gameObject.transform.GetChild(i).gameObject, screen);
			}
		}
	}

	/// <summary>
	/// The first match wins, in the order button, text, toggle, input, dropdown, image with a
	/// sprite, page view; null for a plain container, which Print only walks.
	/// </summary>
	static string Describe(GameObject gameObject) {
		string name = gameObject.name + ": ";
		Button button = gameObject.GetComponent<Button>();
		if (button != null) {
			SREffectTarget target = gameObject.GetComponent<SREffectTarget>();
			return "[" + gameObject.name + "] " + gameObject.GetComponentInChildren<Text>().text
				+ (target != null && target.IsSelected ? " (selected)" : "") + (button.interactable ? "" : " (disabled)");
		}
		Text text = gameObject.GetComponent<Text>();
		if (text != null) {
			return name + text.text;
		}
		Toggle toggle = gameObject.GetComponent<Toggle>();
		if (toggle != null) {
			return name + (toggle.isOn ? "on" : "off");
		}
		InputField field = gameObject.GetComponent<InputField>();
		if (field != null) {
			return name + "\"" + field.text + "\"";
		}
		Dropdown dropdown = gameObject.GetComponent<Dropdown>();
		if (dropdown != null) {
			// Options A, B, C with value 1 print 'A | <B> | C'.
			return name + string.Join(" | ", dropdown.options.Select((option, i) => i == dropdown.value ? "<" + option.text + ">" : option.text));
		}
		Image image = gameObject.GetComponent<Image>();
		if (image != null && image.sprite != null) {
			return name + image.sprite.name;
		}
		HorizontalScrollSnap pages = gameObject.GetComponent<HorizontalScrollSnap>();
		if (pages != null) {
			// Page 2 of five panels prints 'page 2 of 0 to 4'.
			return name + "page " + pages.CurrentPage + " of 0 to " + pages.maxPages;
		}
		return null;
	}
}
