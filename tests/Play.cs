using System;
using System.IO;
using System.Linq;
using UnityEngine;
using EvmeTo;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as host/ builds it: scenes, frames and the pointer.
/// </summary>
static class Play {
	static Play () {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
		Scenes.Register();
	}

	public static void Load (string scene, int mode = 1) {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("Name", "Tester");
		BlockLayer.mode = mode;
		SoundManager.SoundEnabled = SoundManager.MusicEnabled = true;
		Application.LoadLevel(scene);
		Frames(2);
	}

	public static void Frames (int count) {
		for (int i = 0; i < count; i++) {
			Host.Frame(Program.FRAME);
		}
	}

	public static GameObject Find (string name) {
		return Host.objects.Last(o => o.name == name && o.activeInHierarchy);
	}

	public static bool Shown (string name) {
		return Host.objects.Any(o => o.name == name && o.activeInHierarchy);
	}

	public static void Click (string name) {
		Vector3 at = Find(name).transform.position;
		Program.Click(at.x, at.y);
	}

	public static string Text (string name) {
		return Find(name).GetComponent<LabelGui>().text;
	}

	public static string Sprite (string name) {
		return Find(name).GetComponent<SpriteRenderer>().sprite.name;
	}

	/// <summary>
	/// What the game prints while it runs.
	/// </summary>
	public static string Printed (System.Action run) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try {
			run();
		} finally {
			Console.SetOut(console);
		}
		return printed.ToString();
	}
}
