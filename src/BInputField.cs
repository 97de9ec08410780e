/*
 * Collects the characters from Input.inputString every frame into text and redraws the label. The
 * Ok and Cancel buttons report to the one listener set by addBInputFieldListener, and Ok passes
 * the text on only when it isn't empty.
 */
using UnityEngine;
using EvmeTo;

/// <summary>
/// The name dialog: takes typed text ('\b' deletes) and hands it on with Ok; Cancel hands on
/// nothing.
/// </summary>
public class BInputField : MonoBehaviour, PKButton.IPKButtonListener {
	public LabelGui label;
	public PKButton[] pkButtons;
	IBInputFieldListener bInputFieldListener;
	string text = string.Empty;

	public interface IBInputFieldListener {
		void BInputField_Cancel();

		void BInputField_Ok(string text);
	}

	public void addBInputFieldListener(IBInputFieldListener bInputFieldListener) {
		// Setting a listener replaces any earlier one.
		this.bInputFieldListener = bInputFieldListener;
	}

	void Start () {
		for (int i = 0; i < pkButtons.Length; i++) {
			pkButtons[i].addPKButtonListener(this);
			// buttonIndex is the array position, so pkButtons[0] must be Ok and pkButtons[1]
			// Cancel.
			pkButtons[i].buttonIndex = i;
		}
	}

	void OnEnable () {
		text = string.Empty;
		label.setText(text);
		label.Build();
	}

	void Update () {
		if (Input.inputString.Length == 0) {
			return;
		}
		// Characters apply in order, so typing "ab" then a backspace leaves "a". A backspace on
		// empty text does nothing.
		foreach (char c in Input.inputString) {
			if (c != '\b') {
				text += c;
			} else if (text.Length > 0) {
				text = text.Substring(0, text.Length - 1);
			}
		}
		label.setText(text);
		label.Build();
	}

	public void PKButton_Clicked(int buttonIndex) {
		switch (buttonIndex) {
		case 0://ok
			// An empty name gives no callback, so the dialog stays open as it is.
			if (text != string.Empty && bInputFieldListener != null) {
				bInputFieldListener.BInputField_Ok(text);
			}
			break;
		case 1://cancel
			if (bInputFieldListener != null) {
				bInputFieldListener.BInputField_Cancel();
			}
			break;
		}
	}
}
