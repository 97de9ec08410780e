/*
 * Drives the game from standard input. It registers the scene builders, loads MainMenu and steps
 * two frames, then reads one command per line, turns the words after the command into floats and
 * runs the command through Host. One more frame follows each command. Click, Drag and Wait step
 * frames of their own, so each press, move and release reaches the game in a separate frame. When
 * input ends, Host.Quit is called.
 */
using System;
using System.Globalization;
using UnityEngine;
using EvmeTo;

/// <summary>
/// The start: loads MainMenu, then runs the commands typed on standard input, each for at least
/// one frame; the end of input saves PlayerPrefs and quits.
/// </summary>
public static class Program {
	/// <summary>
	/// Each simulated frame advances time by one thirtieth of a second, so Wait(1) steps about 30
	/// frames.
	/// </summary>
	public const float FRAME = 1 / 30f;

	public static void Main () {
		Scenes.Register();
		Application.LoadLevel("MainMenu");
		Host.Frame(FRAME);
		Host.Frame(FRAME);
		string line;
		while ((line = Console.ReadLine()) != null) {
			// A split count of 2 keeps everything after the first space as one string, so "type
			// hello world" passes "hello world" whole to Host.Type.
			string[] words = line.Trim().Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : string.Empty;
			// Each word of the rest is read as a float in the invariant culture, and a word that
			// doesn't parse becomes 0. The array holds only as many entries as there are words, so
			// click needs two numbers and drag needs four.
			float[] n = Array.ConvertAll(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries), w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0);
			switch (words[0]) {
			case "click":
				Click(n[0], n[1]);
				break;
			case "drag":
				Drag(n[0], n[1], n[2], n[3]);
				break;
			case "key":
				// ignoreCase lets "escape" match KeyCode.Escape; a name that matches no KeyCode
				// makes Enum.Parse throw.
				Host.Key(Enum.Parse<KeyCode>(rest, true));
				break;
			case "type":
				Host.Type(rest);
				break;
			case "wait":
				Wait(n[0]);
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("commands: click X Y, drag X1 Y1 X2 Y2, key escape, type TEXT, wait SECONDS, show");
				break;
			}
			// Every command, an unknown one included, is followed by one more frame.
			Host.Frame(FRAME);
		}
		Host.Quit();
	}

	public static void Click (float x, float y) {
		Host.Press(x, y);
		Host.Frame(FRAME);
		Host.Release(x, y);
		Host.Frame(FRAME);
	}

	public static void Drag (float x1, float y1, float x2, float y2) {
		Host.Press(x1, y1);
		Host.Frame(FRAME);
		// The five moves put the pointer at 1/5 through 5/5 of the way. For example, drag 0 0 1 0
		// moves to x 0.2, 0.4, 0.6, 0.8 and 1.0, one frame each, so the last Move already lands on
		// the release point.
		for (int k = 1; k <= 5; k++) {
			Host.Move(x1 + (x2 - x1) * k / 5, y1 + (y2 - y1) * k / 5);
			Host.Frame(FRAME);
		}
		Host.Release(x2, y2);
		Host.Frame(FRAME);
	}

	public static void Wait (float seconds) {
		// Whole frames are stepped until their summed time reaches seconds; 0 or a negative value
		// steps none.
		for (float t = 0; t < seconds; t += FRAME) {
			Host.Frame(FRAME);
		}
	}

	static void Show () {
		foreach (GameObject obj in Host.objects) {
			LabelGui label = obj.GetComponent<LabelGui>();
			SpriteRenderer renderer = obj.GetComponent<SpriteRenderer>();
			Collider2D collider = obj.GetComponent<Collider2D>();
			bool button = collider != null && collider.enabled;
			// Skips inactive objects and the per-character Glyph children of labels, whose text is
			// printed on the label's own line. Also skips objects with no label, no sprite and no
			// enabled collider.
			if (!obj.activeInHierarchy || obj.name == "Glyph" || (label == null && renderer?.sprite == null && !button)) {
				continue;
			}
			// Prints the name and the world position to two decimals, then the quoted label text,
			// the sprite name and "button" where each applies.
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} @ {1:0.00},{2:0.00}{3}{4}{5}", obj.name, obj.transform.position.x, obj.transform.position.y,
				label != null ? " \"" + label.text + "\"" : "", renderer?.sprite != null ? " sprite=" + renderer.sprite.name : "", button ? " button" : ""));
		}
	}
}
