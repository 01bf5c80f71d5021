using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads the start scene and steps frames, one typed command a line.
/// The stored values are kept in prefs.txt in the working folder between runs.
/// </summary>
public static class Program {

	public static void Main () {
		PlayerPrefs.Load("prefs.txt");
		Scenes.Register();
		Engine.Load("start");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (w.FirstOrDefault()) {
				case null: break;
				case "run": Engine.Step(int.Parse(w[1])); break;
				case "escape": Input.keysDown.Add(KeyCode.Escape); Engine.Step(); break;
				case "tilt": Input.acceleration = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), 0f, 0f); break;
				case "swipe": Swipe(w[1] == "left" ? -100f : 100f, 0f); break;
				case "touch": Input.mouseDown = true; Touch(TouchPhase.Began, 0f, 0f); Touch(TouchPhase.Ended, 0f, 0f); break;
				case "click": Click(w[1], w[2]); break;
				case "show": Show(); break;
				case "quit": Engine.quit = true; break;
				default: Console.WriteLine("commands: run N, escape, tilt X, swipe left|right, touch, click OBJECT METHOD, show, quit"); break;
			}
		}
		PlayerPrefs.Save();
	}

	/// <summary>A finger down, moved by (dx, dy) pixels and lifted, over three frames.</summary>
	public static void Swipe (float dx, float dy) {
		Touch(TouchPhase.Began, 0f, 0f);
		Touch(TouchPhase.Moved, dx, dy);
		Touch(TouchPhase.Ended, dx, dy);
	}

	static void Touch (TouchPhase phase, float dx, float dy) {
		Input.touches.Add(new Touch { phase = phase, position = new Vector2(200f + dx, 300f + dy) });
		Engine.Step();
	}

	/// <summary>What a UI button does: sends the method's name to the active object of that name.</summary>
	static void Click (string name, string method) {
		GameObject target = GameObject.Find(name);
		if (target == null) { Console.WriteLine("no active object " + name); } else { target.SendMessage(method); }
	}

	static void Show () {
		GameObject player = GameObject.Find("Playermain");
		if (player != null) {
			Console.WriteLine("score " + Playercntl.score + ", health " + player.GetComponent<Playercntl>().pbars.value.ToString("0.00") + ", coins " + Playercntl.coin + ", rider at " + player.transform.position);
		}
		Console.WriteLine(string.Join(", ", new[] { "hiscore", "totalcoin", "totallifesaver", "power1", "power2" }.Select(k => k + " " + PlayerPrefs.GetInt(k))));
		GameObject ui = GameObject.Find("UI");
		if (ui != null) {
			Console.WriteLine("panels: " + string.Join(" ", Enumerable.Range(0, ui.transform.childCount).Select(ui.transform.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.gameObject.name)));
		}
	}
}
