/*
 * Fills one high-score row: setPlayer writes name and score, setStt writes the rank as "#n", and
 * SetColor tints every label; the rank label is optional and skipped when unset.
 */
using UnityEngine;
using EvmeTo;

public class HiScorePlayer : MonoBehaviour {
	public LabelGui sttLabel;
	public LabelGui nameLabel;
	public LabelGui scoreLabel;
	public int stt = 1;

	public void setPlayer(string name, int score) {
		nameLabel.setText (name);
		nameLabel.Build ();
		scoreLabel.setText ("" + score);
		scoreLabel.Build ();
	}

	public void setStt(int stt) {
		if (sttLabel != null) {
			sttLabel.setText ("#" + stt);
			sttLabel.Build ();
		}
	}

	public void SetColor(Color color) {
		if (sttLabel != null) {
			sttLabel.setColor (color);
		}
		nameLabel.setColor (color);
		scoreLabel.setColor (color);
	}
}
