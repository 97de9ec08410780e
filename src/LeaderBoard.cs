/*
 * Shows an online high-score table for three modes as a sliding panel built from a Resources
 * prefab. Show slides it in and asks for the classic table, and the tab buttons ask for the bomb
 * or time table. Each request goes through RequestDatas, which sends the local best and the stored
 * player name through the attached BRequest. The success handler fills the rows from the JSON
 * reply and keeps the higher of the server and local scores. Hide slides the panel out and
 * destroys it.
 */
using UnityEngine;
using SimpleJSON;
using EvmeTo;

public class LeaderBoard : MonoBehaviour, PKButton.IPKButtonListener {

	public const string GAME_NAME = "BlockPuzzle";
	public const string MODE_CLASSIC = "Classic";
	public const string MODE_BOMB = "Bomb";
	public const string MODE_TIME = "Time";
	public PKButton[] pkButtons;
	public GameObject[] titleObjects;
	public Sprite[] titleSprites;
	public HiScorePlayer[] hiScorePlayers;
	BRequest bRequest;
	string yourname;
	/// <summary>
	/// Score, mode and name of the last request, which the success handler reads back to compare
	/// and save.
	/// </summary>
	int m_score;
	string m_mode;
	public GameObject loading;

	public bool isShowing { get; set; }

	void Start () {
		for (int i = 0; i < pkButtons.Length; i++) {
			pkButtons[i].addPKButtonListener(this);
			pkButtons[i].buttonIndex = i;
		}
		// The selected tab k uses titleSprites[k], and each unselected tab j uses titleSprites[j +
		// 3]. The active tab's button is hidden, so the classic tab starts selected.
		titleObjects[0].GetComponent<SpriteRenderer>().sprite = titleSprites[0];
		titleObjects[1].GetComponent<SpriteRenderer>().sprite = titleSprites[4];
		titleObjects[2].GetComponent<SpriteRenderer>().sprite = titleSprites[5];
		pkButtons[0].gameObject.SetActive(false);
		pkButtons[1].gameObject.SetActive(true);
		pkButtons[2].gameObject.SetActive(true);
		bRequest = gameObject.GetComponent<BRequest>();
		bRequest.RequestSuccess += BRequest_RequestSuccess;
		bRequest.RequestError += BRequest_RequestError;
	}

	private void BRequest_RequestError(string text) {
		loading.SetActive(false);
		// The loading spinner is hidden and the table keeps whatever rows it showed before.
		Notice.make().Show(Notice.Notice_Net, null, null);
	}

	private void BRequest_RequestSuccess(string text) {
		loading.SetActive(false);
		JSONNode node = JSONNode.Parse(text);
		int current_position = node ["current_position"].AsInt;
		int score = node ["score"].AsInt;
		// The higher score wins. A server score of 1200 against a local 900 is saved locally and
		// shown, while a server 700 leaves the local 900 shown.
		if (score > m_score) {
			SaveNewScore(score, m_mode);
		} else {
			score = m_score;
		}
		// Row 0 is the player with their rank, and rows 1 onward list pre_player in order, so
		// hiScorePlayers needs one more entry than that list; rows past it are hidden. A rank of 3
		// turns row 3 red.
		hiScorePlayers[0].SetColor(Color.white);
		hiScorePlayers[0].gameObject.SetActive(true);
		hiScorePlayers[0].setStt(current_position);
		hiScorePlayers[0].setPlayer(yourname, score);
		JSONNode pre_player = node ["pre_player"];
		for(int i = 0; i < pre_player.Count; i++) {
			JSONNode player = pre_player[i];
			int playerScore = player ["score"].AsInt;
			string name = player ["player_name"].Value;
			if(i + 1 == current_position) hiScorePlayers[i + 1].SetColor(Color.red);
			else hiScorePlayers[i + 1].SetColor(Color.white);
			hiScorePlayers[i + 1].gameObject.SetActive(true);
			hiScorePlayers[i + 1].setStt(i + 1);
			hiScorePlayers[i + 1].setPlayer(name, playerScore);
		}
		for(int i = pre_player.Count + 1; i < hiScorePlayers.Length; i++) hiScorePlayers[i].gameObject.SetActive(false);
	}

	void SaveNewScore (int score, string mode) {
		// Keys are the mode names, the same ones that Show and the tab buttons read from Data; an
		// unknown mode writes nothing but still calls Data.Save.
		switch (mode) {
		case MODE_CLASSIC:
			Data.SaveData(MODE_CLASSIC, score);
			break;
		case MODE_BOMB:
			Data.SaveData(MODE_BOMB, score);
			break;
		case MODE_TIME:
			Data.SaveData(MODE_TIME, score);
			break;
		}
		Data.Save();
	}

	public static LeaderBoard make() {
		// Each call builds a new panel, and Hide destroys it.
		GameObject g = Instantiate(Resources.Load<GameObject>("LeaderBoard"));
		return g.GetComponent<LeaderBoard>();
	}

	public void Show(){
		BridgeHelper.setAdVisibility(false, true);
		isShowing = true;
		Actor actor = gameObject.GetComponent<Actor>();
		// The request waits until the 0.5 second slide-in has finished.
		actor.addAction(new ActionSequence(
			new ActionMoveTo(0, 0, 0.5F, Interpolation.exp10Out),
			new ActionRunnable(() => {
				RequestDatas(Data.GetData(MODE_CLASSIC), GAME_NAME, MODE_CLASSIC);
			})
			));
	}

	void RequestDatas (int score, string gamename, string mode) {
		loading.SetActive(true);
		// The server receives the device id, the stored name and the local best for the mode.
		string deviceId = SystemInfo.deviceUniqueIdentifier;
		yourname = PlayerPrefs.GetString(Data.KEY_NAME);
		m_score = score;
		m_mode = mode;
		bRequest.SendRequest(deviceId, yourname, score, gamename, mode);
	}

	public void PKButton_Clicked(int buttonIndex){
		switch(buttonIndex){
		case 0:
			titleObjects[0].GetComponent<SpriteRenderer>().sprite = titleSprites[0];
			titleObjects[1].GetComponent<SpriteRenderer>().sprite = titleSprites[4];
			titleObjects[2].GetComponent<SpriteRenderer>().sprite = titleSprites[5];
			pkButtons[0].gameObject.SetActive(false);
			pkButtons[1].gameObject.SetActive(true);
			pkButtons[2].gameObject.SetActive(true);
			RequestDatas(Data.GetData(MODE_CLASSIC), GAME_NAME, MODE_CLASSIC);
			break;
		case 1:
			titleObjects[0].GetComponent<SpriteRenderer>().sprite = titleSprites[3];
			titleObjects[1].GetComponent<SpriteRenderer>().sprite = titleSprites[1];
			titleObjects[2].GetComponent<SpriteRenderer>().sprite = titleSprites[5];
			pkButtons[0].gameObject.SetActive(true);
			pkButtons[1].gameObject.SetActive(false);
			pkButtons[2].gameObject.SetActive(true);
			RequestDatas(Data.GetData(MODE_BOMB), GAME_NAME, MODE_BOMB);
			break;
		case 2:
			titleObjects[0].GetComponent<SpriteRenderer>().sprite = titleSprites[3];
			titleObjects[1].GetComponent<SpriteRenderer>().sprite = titleSprites[4];
			titleObjects[2].GetComponent<SpriteRenderer>().sprite = titleSprites[2];
			pkButtons[0].gameObject.SetActive(true);
			pkButtons[1].gameObject.SetActive(true);
			pkButtons[2].gameObject.SetActive(false);
			RequestDatas(Data.GetData(MODE_TIME), GAME_NAME, MODE_TIME);
			break;
		// Index 3 closes the panel and index 4 does nothing.
		case 3:
			Hide();
			break;
		case 4:
			break;
		}
	}
	
	public void Hide(){
		// isShowing drops at once, before the 0.3 second slide to x -7.2, and the object is
		// destroyed after the slide.
		isShowing = false;
		Actor actor = gameObject.GetComponent<Actor>();
		actor.addAction(new ActionSequence(
			new ActionMoveTo(-7.2F, 0, 0.3F, Interpolation.exp10In),
			new ActionRunnable(() => {
				Destroy(gameObject);
			})
			));
	}
}
