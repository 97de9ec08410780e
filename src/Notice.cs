/*
 * Shows a yes/no prompt from the Notice prefab: Show loads the message sprite Notices/<type> and
 * stores two callbacks, and clicking slot 0 or 1 runs the matching one. Unless isLeave is set, a
 * click also destroys the dialog.
 */
using UnityEngine;
using EvmeTo;

public class Notice : MonoBehaviour, EvmeTo.PKButton.IPKButtonListener {

	public const string Notice_Bomb = "bomb";
	public const string Notice_Time = "time";
	public const string Notice_Exit = "exit";
	public const string Notice_Net = "net";

	public GameObject noticeText;
	public PKButton[] pkButtons;

	public delegate void NoticeDelegate ();

	NoticeDelegate okEvent;
	NoticeDelegate cancelEvent;

	void Start() {
		// Slot order fixes meaning: the first button in the array is yes, the second is no.
		for (int i = 0; i < pkButtons.Length; i++) {
			pkButtons [i].addPKButtonListener (this);
			pkButtons [i].buttonIndex = i;
		}
	}

	public static Notice make() {
		GameObject go = Object.Instantiate(Resources.Load<GameObject>("Notice"));
		return go.GetComponent<Notice>();
	}

	public void Show(string type, NoticeDelegate positive, NoticeDelegate negative) {
		okEvent = positive;
		cancelEvent = negative;
		noticeText.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Notices/" + type);
	}

	/// <summary>
	/// Set only by the four-argument Show; the three-argument one leaves it as is, so it is false
	/// on a freshly made dialog.
	/// </summary>
	bool isLeave;
	public void Show(string type, NoticeDelegate positive, NoticeDelegate negative, bool isLeave) {
		okEvent = positive;
		cancelEvent = negative;
		this.isLeave = isLeave;
		noticeText.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Notices/" + type);
	}

	public void PKButton_Clicked (int buttonIndex)
	{
		switch (buttonIndex) {
		case 0://yes
			if (!isLeave) {
				// Destroy completes at the end of the frame, so the callback below still runs on
				// this object.
				Destroy(this.gameObject);
			}
			if (okEvent != null) {
				okEvent ();
			}
			break;
		case 1://no
			if (!isLeave) {
				Destroy(this.gameObject);
			}
			if (cancelEvent != null) {
				cancelEvent ();
			}
			break;
		}
	}
}
