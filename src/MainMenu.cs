/*
 * Drives the main menu. It initializes Data, asks for a player name on first run and locks modes
 * behind stored best scores. It starts the game scene in the chosen mode by setting the static
 * BlockLayer.mode before loading. The setting layer's callbacks open rename, the leaderboard and
 * the music toggle.
 */
using UnityEngine;
using EvmeTo;

public class MainMenu : MonoBehaviour, PKButton.IPKButtonListener, BInputField.IBInputFieldListener, SettingLayer.ISettingLayerListener{
	public PKButton[] pkButtons;
	public SettingLayer settingLayer;
	public BInputField bInputField;
	bool isFirst = false;
	public GameObject lockBomb;
	public GameObject lockTime;
	public LabelGui nameLabel;
	public AudioSource BgMusic;

	void Awake() {
		// Awake runs before any Start in the scene, so Data is ready before scores are read.
		Data.Init();
	}

	void Start () {
		for (int i = 0; i < pkButtons.Length; i++) {
			pkButtons[i].addPKButtonListener(this);
			pkButtons[i].buttonIndex = i;
		}
		settingLayer.addSettingLayerListener(this);
		bInputField.addBInputFieldListener(this);
		string name = PlayerPrefs.GetString(Data.KEY_NAME);
		if(name == string.Empty) {
			bInputField.gameObject.SetActive(true);
			isFirst = true;
		} else {
			nameLabel.setText(name);
			nameLabel.Build();
		}
		// Bomb mode unlocks at a classic best of 8000 and time mode at a bomb best of 5000. The
		// mode buttons check whether the lock objects are active.
		if(Data.GetData(Data.KEY_CLASSIC) < 8000){
			lockBomb.SetActive(true);
		}else{
			lockBomb.SetActive(false);
		}
		if(Data.GetData(Data.KEY_BOMB) < 5000){
			lockTime.SetActive(true);
		}else{
			lockTime.SetActive(false);
		}
		if(SoundManager.MusicEnabled){
			BgMusic.Play();
		}else{
			BgMusic.Pause();
		}
		BridgeHelper.setAdVisibility(true, true);
	}

	public void PKButton_Clicked(int buttonIndex) {
		switch (buttonIndex) {
		case 0:
			settingLayer.Show();
			BridgeHelper.setAdVisibility(false, true);
			break;
		case 1:
			// GameScreen reads this static value after the scene loads.
			BlockLayer.mode = 1;
			Application.LoadLevel("GameScreen");
			break;
		case 2:
			if(lockBomb.activeSelf){
				Notice.make().Show(Notice.Notice_Bomb, null, null);
			}else{
				BlockLayer.mode = 2;
				Application.LoadLevel("GameScreen");
			}
			break;
		case 3:
			if(lockTime.activeSelf){
				Notice.make().Show(Notice.Notice_Time, null, null);
			}else{
				BlockLayer.mode = 3;
				Application.LoadLevel("GameScreen");
			}
			break;
		}
	}

	public void SettingLayer_Rename() {
		bInputField.gameObject.SetActive(true);
	}

	public void SettingLayer_ShowLeaderBoard() {
		LeaderBoard.make().Show();
	}

	public void SettingLayer_ChangeMusic() {
		if(SoundManager.MusicEnabled){
			BgMusic.Play();
		}else{
			BgMusic.Pause();
		}
	}

	public void BInputField_Cancel() {
		bInputField.gameObject.SetActive(false);
		if(isFirst) {
			// Only the first-run prompt falls back to a generated name; Random.Range with ints
			// excludes the top, giving Player50 to Player999. Later cancels keep the old name.
			string randomName = "Player" + Random.Range(50, 1000);
			PlayerPrefs.SetString(Data.KEY_NAME, randomName);
			PlayerPrefs.Save();
			nameLabel.setText(randomName);
			nameLabel.Build();
		}
	}

	public void BInputField_Ok(string text) {
		PlayerPrefs.SetString(Data.KEY_NAME, text);
		PlayerPrefs.Save();
		nameLabel.setText(text);
		nameLabel.Build();
		bInputField.gameObject.SetActive(false);
	}
}
