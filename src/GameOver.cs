/*
 * Instantiates the game-over prefab. Start wires its buttons by array index, and Show writes the
 * score and shows the new-best mark when isNew is set. Home reloads MainMenu and Replay reloads
 * GameScreen.
 */
using UnityEngine;
using EvmeTo;

/// <summary>
/// The game-over screen; the play screen sets isNew before it is shown.
/// </summary>
public class GameOver : MonoBehaviour, PKButton.IPKButtonListener {
	/// <summary>
	/// Static, so its value outlives the screen and stays set until something changes it.
	/// </summary>
	public static bool isNew = false;
	public PKButton[] pkButtons;
	public LabelGui scoreLabel;
	public GameObject newBest;

	public static GameOver make() {
		GameObject go = Instantiate(Resources.Load<GameObject>("GameOver"));
		return go.GetComponent<GameOver>();
	}

	void Start () {
		for (int i = 0; i < pkButtons.Length; i++) {
			pkButtons[i].addPKButtonListener(this);
			pkButtons[i].buttonIndex = i;
		}
	}

	public void Show(int score) {
		scoreLabel.setText("" + score);
		scoreLabel.Build();
		newBest.SetActive(isNew);
	}

	public void PKButton_Clicked(int buttonIndex) {
		switch (buttonIndex) {
		case 0://home
			Application.LoadLevel("MainMenu");
			break;
		case 1://replay
			Application.LoadLevel("GameScreen");
			break;
		}
	}
}
