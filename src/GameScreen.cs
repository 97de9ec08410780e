/*
 * Runs the in-game HUD around the block board: it keeps the score, the stored best and, in mode 3,
 * a countdown clock. Start loads the best score for the static BlockLayer.mode. Update ticks the
 * clock and routes the Escape key. The board calls back to add score and time and to report game
 * over, which is where a new best is saved. Pausing and each modal stop the clock by clearing
 * isTime, and closing them sets it again only in mode 3.
 */
using UnityEngine;
using EvmeTo;

public class GameScreen : MonoBehaviour, PKButton.IPKButtonListener, BInputField.IBInputFieldListener, BlockLayer.IBlockLayerListener, PauseLayer.IPauseLayerListener {
	public PauseLayer pauseLayer;
	public PKButton settingButton;
	public BlockLayer blockLayer;
	public LabelGui bestLabel;
	public LabelGui scoreLabel;
	public LabelGui timeLabel;
	/// <summary>
	/// True only while the mode 3 countdown should tick; the pause layer, the exit prompt and game
	/// over clear it.
	/// </summary>
	bool isTime = false;
	int m_score = 0;
	/// <summary>
	/// Seconds left in mode 3; it starts at 60 and grows with time the board awards.
	/// </summary>
	float m_time = 60.0f;
	public BInputField bInputField;
	public Notice notice;
	bool isGameOver = false;
	LeaderBoard leaderBoard = null;

	public AudioSource BgMusic;
	public AudioSource soundTimer;

	void Start () {
		settingButton.addPKButtonListener(this);
		blockLayer.addBlockLayerListener(this);
		bInputField.addBInputFieldListener(this);
		pauseLayer.addPauseLayerListener(this);
		int best = 0;
		// Modes 1 and 2 hide the clock panel, while mode 3 shows it and starts the countdown.
		switch (BlockLayer.mode) {
			case 1:best = Data.GetData(Data.KEY_CLASSIC);timeLabel.gameObject.transform.parent.gameObject.SetActive(false);break;
			case 2:best = Data.GetData(Data.KEY_BOMB);timeLabel.gameObject.transform.parent.gameObject.SetActive(false);break;
			case 3:best = Data.GetData(Data.KEY_TIME);timeLabel.gameObject.transform.parent.gameObject.SetActive(true);isTime = true;break;
		}
		bestLabel.setText("" + best);
		bestLabel.Build();
		if(SoundManager.MusicEnabled){
			BgMusic.Play();
		}else{
			BgMusic.Pause();
		}
	}

	void Update () {
		if(isTime && m_time > 0){
			// The timer sound runs in the last ten seconds and stops if added time lifts the clock
			// above ten. For example, 8.4 plus 5 gives 13.4, and the next frame pauses the sound.
			if(SoundManager.SoundEnabled && m_time <= 10 && !soundTimer.isPlaying){
				soundTimer.PlayScheduled(1);
			}else if(m_time > 10 && soundTimer.isPlaying){
				soundTimer.Pause();
			}
			m_time -= Time.deltaTime;
			// Clamping to zero makes the outer check fail from the next frame, so the loss, toast
			// and game-over panel fire once.
			if(m_time <= 0){
				m_time = 0;
				blockLayer.LoseGameOver();
				Toast.make().Show(Toast.Toast_Time, () => {
					GameOver.make().Show(m_score);
				});
			}
			timeLabel.setText("" + Mathf.RoundToInt(m_time));
			timeLabel.Build();
		}
		// Order matters: the input field, leaderboard, notice and pause layer close topmost first.
		// Only when none is open does Escape leave or prompt.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(bInputField.gameObject.activeSelf){
				bInputField.gameObject.SetActive(false);
			}else if(leaderBoard != null && leaderBoard.isShowing){
				leaderBoard.Hide();
			}else if(notice.gameObject.activeSelf){
				notice.gameObject.SetActive(false);
				// Closing the exit prompt resumes the clock only when the pause layer is not still
				// open behind it.
				if(!pauseLayer.isShowing && BlockLayer.mode == 3){
					isTime = true;
				}
			}else if(pauseLayer.isShowing){
				pauseLayer.Hide();
			}else if(isGameOver){
				Application.LoadLevel("MainMenu");
			}else{
				if(BlockLayer.mode == 3){
					soundTimer.Pause();
					isTime = false;
				}
				notice.gameObject.SetActive(true);
				notice.Show(Notice.Notice_Exit, () => {
					Application.LoadLevel("MainMenu");
				}, () => {
					if(BlockLayer.mode == 3){
						isTime = true;
					}
					notice.gameObject.SetActive(false);
				}, true);
			}
		}
	}

	public void PKButton_Clicked(int buttonIndex){
		// The only button wired here is settings, so any click stops the clock and timer sound
		// until PauseLayer_Hidden.
		isTime = false;
		soundTimer.Pause();
		pauseLayer.Show();
	}

	public int BlockLayer_GetScore() {
		return m_score;
	}

	public void BlockLayer_AddScoreAndTime(int score, int time) {
		m_score += score;
		// Time is added in every mode but only counts down in mode 3.
		m_time += time;
		scoreLabel.setText("" + m_score);
		scoreLabel.Build();
	}

	public void BlockLayer_GameOver() {
		BridgeHelper.setAdVisibility(false, true);
		BgMusic.Pause();
		isGameOver = true;
		// Disabling the collider keeps the settings button from opening the pause layer over the
		// result.
		settingButton.gameObject.GetComponent<Collider2D>().enabled = false;
		GameOver.isNew = false;
		int best = 0;
		// Only a score above the stored best for the mode is saved and sets GameOver.isNew; a tie
		// does not count.
		switch (BlockLayer.mode) {
			case 1:
				best = Data.GetData(Data.KEY_CLASSIC);
				if(m_score > best) {
					Data.SaveData(Data.KEY_CLASSIC, m_score);
					GameOver.isNew = true;
				}
				break;
			case 2:
				best = Data.GetData(Data.KEY_BOMB);
				if(m_score > best) {
					Data.SaveData(Data.KEY_BOMB, m_score);
					GameOver.isNew = true;
				}
				break;
			case 3:
				best = Data.GetData(Data.KEY_TIME);
				if(m_score > best) {
					Data.SaveData(Data.KEY_TIME, m_score);
					GameOver.isNew = true;
				}
				isTime = false;
				soundTimer.Pause();
				break;
		}
	}

	public void BInputField_Cancel() {
		bInputField.gameObject.SetActive(false);
	}

	public void BInputField_Ok(string text) {
		PlayerPrefs.SetString(Data.KEY_NAME, text);
		PlayerPrefs.Save();
		bInputField.gameObject.SetActive(false);
	}

	public void PauseLayer_Hidden() {
		if(BlockLayer.mode == 3){
			isTime = true;
		}
	}

	public void PauseLayer_ShowInput() {
		bInputField.gameObject.SetActive(true);
	}

	/// <summary>
	/// The pause has already stopped the clock, so neither choice here touches it.
	/// </summary>
	public void PauseLayer_Home() {
		notice.gameObject.SetActive(true);
		notice.Show(Notice.Notice_Exit, () => {
			Application.LoadLevel("MainMenu");
		}, () => {
			notice.gameObject.SetActive(false);
		}, true);
	}

	public void PauseLayer_ShowLeaderBoard() {
		// Kept so that Escape can close the leaderboard.
		leaderBoard = LeaderBoard.make();
		leaderBoard.Show();
	}

	public void PauseLayer_ChangeMusic() {
		if(SoundManager.MusicEnabled){
			BgMusic.Play();
		}else{
			BgMusic.Pause();
		}
	}
}
