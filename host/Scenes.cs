/*
 * Builds every scene and prefab in code. Register maps each name Host loads by to a function that
 * creates the objects, adds their components and fills the public fields that the game classes
 * read. The helpers stack: Obj places a named object under a parent, Sprite adds a renderer with a
 * loaded sprite, Button adds a fixed collider and a PKButton, and Label gives a LabelGui the
 * shared font. Objects a scene doesn't show at first are either deactivated or placed at HIDDEN,
 * and their z keeps overlays in front of the play screen.
 */
using UnityEngine;
using EvmeTo;

/// <summary>
/// The scenes and prefabs, built and wired as the editor's inspector would. The screen spans
/// x -3.6..3.6 and y -6.4..6.4; a smaller z is nearer.
/// </summary>
public static class Scenes {
	/// <summary>
	/// WIDTH and HEIGHT are the full screen, so a Layer's collider covers all of it. HIDDEN is one
	/// screen width left of centre: an overlay centred there spans x -10.8..-3.6, just off the left
	/// edge.
	/// </summary>
	const float WIDTH = 7.2f, HEIGHT = 12.8f, HIDDEN = -7.2f;

	public static void Register () {
		Host.scenes["MainMenu"] = MainMenuScene;
		Host.scenes["GameScreen"] = GameScreenScene;
		Host.prefabs["Cell"] = CellPrefab;
		Host.prefabs["Notice"] = NoticePrefab;
		Host.prefabs["Toast"] = ToastPrefab;
		Host.prefabs["AboutUs"] = AboutUsPrefab;
		Host.prefabs["SettingLayer"] = SettingLayerPrefab;
		Host.prefabs["GameOver"] = GameOverPrefab;
		Host.prefabs["LeaderBoard"] = LeaderBoardPrefab;
		Host.prefabs["BombEffect"] = () => Sprite("BombEffect", null, 0, 0, "Effects/bomb");
		Host.prefabs["AScore"] = () => Label("AScore", null, 0, 0).gameObject.AddComponent<AScore>().gameObject;
		// ATime also carries an AScore, but it starts at 1.2, 4.4, to the right of the clock,
		// which the play screen places at 0, 4.4.
		Host.prefabs["ATime"] = () => Label("ATime", null, 1.2f, 4.4f).gameObject.AddComponent<AScore>().gameObject;
	}

	/// <summary>
	/// The default z of -0.1 puts a child just in front of its parent; scene roots and the board
	/// pass 0.
	/// </summary>
	static GameObject Obj (string name, Transform parent, float x, float y, float z = -0.1f) {
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent;
		obj.transform.localPosition = new Vector3(x, y, z);
		return obj;
	}

	static GameObject Sprite (string name, Transform parent, float x, float y, string path) {
		GameObject obj = Obj(name, parent, x, y);
		obj.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(path);
		return obj;
	}

	static void Collider (GameObject obj, float width, float height) {
		obj.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
	}

	static PKButton Button (string name, Transform parent, float x, float y) {
		// A button's sprite is loaded from its own name under Buttons, so the object name and the
		// asset name have to match.
		GameObject obj = Sprite(name, parent, x, y, "Buttons/" + name);
		// Each button made here gets a 1.2 by 0.8 collider, whatever the size of its sprite.
		Collider(obj, 1.2f, 0.8f);
		return obj.AddComponent<PKButton>();
	}

	/// <summary>
	/// A column of buttons from y down.
	/// </summary>
	static PKButton[] Buttons (Transform parent, float y, params string[] names) {
		PKButton[] buttons = new PKButton[names.Length];
		for (int i = 0; i < names.Length; i++) {
			// Buttons are spaced 1.2 apart, the collider height plus 0.4. For example, y 3.6 with
			// seven names gives 3.6, 2.4, 1.2, 0, -1.2, -2.4 and -3.6.
			buttons[i] = Button(names[i], parent, 0, y - 1.2f * i);
		}
		return buttons;
	}

	static LabelGui Label (string name, Transform parent, float x, float y, string text = "") {
		LabelGui label = Obj(name, parent, x, y).AddComponent<LabelGui>();
		// The glyph table and the texture both load from the same resource path, Font.
		label.textAsset = Resources.Load<TextAsset>("Font");
		label.textureFont = Resources.Load<Texture2D>("Font");
		label.text = text;
		return label;
	}

	/// <summary>
	/// An overlay: a full-screen background that takes the clicks to what it covers.
	/// </summary>
	static GameObject Layer (string name, float x, float z) {
		// Layers have no parent, so x and z are world values. The position is set again so that z
		// replaces Sprite's default of -0.1.
		GameObject obj = Sprite(name, null, x, 0, "Backgrounds/" + name);
		obj.transform.localPosition = new Vector3(x, 0, z);
		Collider(obj, WIDTH, HEIGHT);
		return obj;
	}

	static AudioSource Audio (string name, Transform parent, string clip) {
		AudioSource audio = Obj(name, parent, 0, 0).AddComponent<AudioSource>();
		audio.clip = Resources.Load<AudioClip>(clip);
		return audio;
	}

	static BInputField NameDialog () {
		// The dialog sits at z -3, in front of the pause and setting layers at -1. It starts
		// inactive, and BInputField.OnEnable empties its text each time it is switched on.
		GameObject obj = Layer("NameDialog", 0, -3);
		BInputField field = obj.AddComponent<BInputField>();
		field.label = Label("Text", obj.transform, 0, 1.5f);
		// Index 0 is Ok and index 1 is Cancel, the order BInputField.PKButton_Clicked expects.
		field.pkButtons = Buttons(obj.transform, 0, "Ok", "Cancel");
		obj.SetActive(false);
		return field;
	}

	static void MainMenuScene () {
		GameObject obj = Obj("MainMenu", null, 0, 0, 0);
		MainMenu menu = obj.AddComponent<MainMenu>();
		menu.BgMusic = Audio("BgMusic", obj.transform, "Sounds/menu");
		menu.nameLabel = Label("Name", obj.transform, 0, 4.2f);
		menu.pkButtons = new PKButton[] { Button("Setting", obj.transform, 2.8f, 5.6f), Button("Classic", obj.transform, 0, 1.6f),
			Button("Bomb", obj.transform, 0, 0.2f), Button("Time", obj.transform, 0, -1.2f) };
		// The lock marks are children of entries 2 and 3, the Bomb and Time buttons, and sit 0.4
		// to the right of each button's centre.
		menu.lockBomb = Sprite("LockBomb", menu.pkButtons[2].transform, 0.4f, 0, "Buttons/lock");
		menu.lockTime = Sprite("LockTime", menu.pkButtons[3].transform, 0.4f, 0, "Buttons/lock");
		menu.settingLayer = SettingLayer.make();
		menu.bInputField = NameDialog();
	}

	static void GameScreenScene () {
		GameObject obj = Obj("GameScreen", null, 0, 0, 0);
		GameScreen game = obj.AddComponent<GameScreen>();
		game.BgMusic = Audio("BgMusic", obj.transform, "Sounds/game");
		game.soundTimer = Audio("Timer", obj.transform, "Sounds/timer");
		game.settingButton = Button("Setting", obj.transform, 2.8f, 5.6f);
		game.bestLabel = Label("Best", obj.transform, -2.4f, 5.6f);
		game.scoreLabel = Label("Score", obj.transform, 0, 5.6f, "0");
		// The time label sits at the origin of a Clock object at 0, 4.4, so its world position is
		// the clock's.
		game.timeLabel = Label("Time", Obj("Clock", obj.transform, 0, 4.4f).transform, 0, 0, "60");
		// The board's collider spans the screen width and is 2.6 high, centred at y -4.7. That is
		// the row of slots BlockLayer drags pieces from; the cells BlockLayer adds are placed
		// above it in world space.
		GameObject board = Obj("Board", obj.transform, 0, -4.7f, 0);
		Collider(board, WIDTH, 2.6f);
		game.blockLayer = board.AddComponent<BlockLayer>();
		GameObject pause = Layer("PauseLayer", HIDDEN, -1);
		// An Actor on the same object runs actions on this layer's transform.
		pause.AddComponent<Actor>();
		game.pauseLayer = pause.AddComponent<PauseLayer>();
		// The seven buttons are spaced down from y 3.6 and take the indices 0 to 6 in this order.
		game.pauseLayer.pkButtons = Buttons(pause.transform, 3.6f, "Home", "Restart", "Rename", "Leaders", "Sound", "Music", "Resume");
		game.bInputField = NameDialog();
		game.notice = Notice.make();
		// The notice is instantiated once with the scene and switched off at once.
		game.notice.gameObject.SetActive(false);
	}

	static GameObject CellPrefab () {
		GameObject obj = Obj("Cell", null, 0, 0, 0);
		// The cell's own renderer has no sprite yet; BlockLayer.place gives it the piece's sprite
		// through setDrawable.
		obj.AddComponent<SpriteRenderer>();
		obj.AddComponent<Cell>();
		// The bomb sprite and the count label are built with every cell but start hidden.
		Sprite("Bomb", obj.transform, 0, 0, "Blocks/bomb").SetActive(false);
		Label("Count", obj.transform, 0, 0).gameObject.SetActive(false);
		return obj;
	}

	static GameObject NoticePrefab () {
		GameObject obj = Layer("Notice", 0, -4);
		Notice notice = obj.AddComponent<Notice>();
		notice.noticeText = Obj("Text", obj.transform, 0, 1.5f);
		// The notice text is a SpriteRenderer left without a sprite here.
		notice.noticeText.AddComponent<SpriteRenderer>();
		notice.pkButtons = Buttons(obj.transform, 0, "Yes", "No");
		return obj;
	}

	static GameObject ToastPrefab () {
		// Toast starts off screen at HIDDEN, with no sprite.
		GameObject obj = Obj("Toast", null, HIDDEN, 0, -3);
		obj.AddComponent<SpriteRenderer>();
		obj.AddComponent<Actor>();
		obj.AddComponent<Toast>();
		return obj;
	}

	static GameObject AboutUsPrefab () {
		GameObject obj = Layer("About", 0, -5);
		// About's only button is its own full-screen layer, so a click anywhere on it reaches
		// AboutUs.
		obj.AddComponent<AboutUs>().pkButton = obj.AddComponent<PKButton>();
		return obj;
	}

	static GameObject SettingLayerPrefab () {
		GameObject obj = Layer("SettingLayer", HIDDEN, -1);
		obj.AddComponent<Actor>();
		obj.AddComponent<SettingLayer>().pkButtons = Buttons(obj.transform, 3.6f, "Rename", "Leaders", "About", "More", "Sound", "Music", "Close");
		return obj;
	}

	static GameObject GameOverPrefab () {
		GameObject obj = Layer("GameOver", 0, -2);
		GameOver gameOver = obj.AddComponent<GameOver>();
		gameOver.scoreLabel = Label("Score", obj.transform, 0, 2);
		gameOver.newBest = Sprite("New", obj.transform, 0, 3, "Titles/new");
		gameOver.pkButtons = Buttons(obj.transform, 0, "Home", "Replay");
		return obj;
	}

	/// <summary>
	/// Tabs Classic, Bomb and Time over their titles, Close, the loading mark, and six rows: yours,
	/// then the top five.
	/// </summary>
	static GameObject LeaderBoardPrefab () {
		GameObject obj = Layer("LeaderBoard", HIDDEN, -2);
		obj.AddComponent<Actor>();
		obj.AddComponent<BRequest>();
		LeaderBoard board = obj.AddComponent<LeaderBoard>();
		string[] modes = { LeaderBoard.MODE_CLASSIC, LeaderBoard.MODE_BOMB, LeaderBoard.MODE_TIME };
		board.pkButtons = new PKButton[4];
		board.titleObjects = new GameObject[3];
		board.titleSprites = new Sprite[6];
		for (int i = 0; i < 3; i++) {
			// Tab i sits at x -2.4, 0 or 2.4. The title object is at z -0.05 and the button at the
			// same place at -0.1, so the button is nearer.
			board.titleObjects[i] = Obj(modes[i] + "Title", obj.transform, 2.4f * i - 2.4f, 5, -0.05f);
			board.titleObjects[i].AddComponent<SpriteRenderer>();
			board.pkButtons[i] = Button(modes[i], obj.transform, 2.4f * i - 2.4f, 5);
			// titleSprites holds the three On sprites first and the three Off sprites after them,
			// so mode i's Off sprite is at index i + 3.
			board.titleSprites[i] = Resources.Load<Sprite>("Titles/" + modes[i] + "On");
			board.titleSprites[i + 3] = Resources.Load<Sprite>("Titles/" + modes[i] + "Off");
		}
		board.pkButtons[3] = Button("Close", obj.transform, 0, -5);
		board.loading = Sprite("Loading", obj.transform, 0, 0, "Icons/loading");
		board.loading.SetActive(false);
		board.hiScorePlayers = new HiScorePlayer[6];
		for (int i = 0; i < 6; i++) {
			// Rows start at y 3.4 and step 1.1 down: 3.4, 2.3, 1.2, 0.1, -1.0, -2.1.
			GameObject row = Obj("Row" + i, obj.transform, 0, 3.4f - 1.1f * i);
			board.hiScorePlayers[i] = row.AddComponent<HiScorePlayer>();
			board.hiScorePlayers[i].sttLabel = Label("Rank", row.transform, -3.2f, 0);
			board.hiScorePlayers[i].nameLabel = Label("Player", row.transform, -2, 0);
			board.hiScorePlayers[i].scoreLabel = Label("Points", row.transform, 2, 0);
			row.SetActive(false);
		}
		return obj;
	}
}
