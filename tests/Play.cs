using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using EvmeTo;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as host/ builds it: scenes, frames and the pointer.
/// </summary>
static class Play {
	static Play () {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
		Link(FreePort());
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

	public static int FreePort () {
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>
	/// Points BRequest at this machine.
	/// </summary>
	public static string Link (int port) {
		string link = "http://127.0.0.1:" + port + "/d2s/d2sinapp/public/";
		Environment.SetEnvironmentVariable("BREQUEST_LINK", link);
		return link;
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

/// <summary>
/// The board of GameScreen: Random.InitState(236) deals a block, a flat pair and a corner.
/// </summary>
static class Board {
	public static void Load (int mode, int seed = 236) {
		Play.Load("MainMenu");
		UnityEngine.Random.InitState(seed);
		Play.Load("GameScreen", mode);
	}

	public static GameObject Cell (int i, int j) {
		return Play.Find("Board").transform.GetChild(i * 10 + j).gameObject;
	}

	public static void Fill (System.Func<int, int, bool> where) {
		for (int k = 0; k < 100; k++) {
			if (where(k / 10, k % 10)) {
				Cell(k / 10, k % 10).SetActive(true);
			}
		}
	}

	/// <summary>
	/// Drags the piece of a slot so that its top-left block lies over cell i, j.
	/// </summary>
	public static void Drop (int slot, int rows, int cols, int i, int j) {
		Program.Drag(2.4f * slot - 2.4f, -4.7f, -3.06f + (j + (cols - 1) / 2f) * 0.68f, 3.26f - (i + (rows - 1) / 2f) * 0.68f);
	}
}
