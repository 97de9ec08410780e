/*
 * Runs a settings panel whose buttons act by their slot in pkButtons: slots 0, 1 and 5 notify a
 * single listener, 2 opens an about panel, 3 opens a store page, 4 and 5 toggle sound and music,
 * and 6 slides the panel off. Start wires the buttons and shows each toggle's state by mirroring
 * its sprite.
 */
using UnityEngine;
using EvmeTo;

public class SettingLayer : MonoBehaviour, EvmeTo.PKButton.IPKButtonListener {
	public PKButton[] pkButtons;

	/// <summary>
	/// A second add replaces the first; with no listener, slots 0 and 1 do nothing and slot 5 still
	/// flips music.
	/// </summary>
	private ISettingLayerListener settingLayerListener;
	public void addSettingLayerListener(ISettingLayerListener settingLayerListener) {
		this.settingLayerListener = settingLayerListener;
	}

	public static SettingLayer make() {
		GameObject go = Object.Instantiate(Resources.Load<GameObject>("SettingLayer"));
		return go.GetComponent<SettingLayer>();
	}

	public void Show() {
		Actor baseActor = this.gameObject.GetComponent<Actor>();
		// Pending moves are cleared so a running slide-out cannot pull against this slide-in to
		// the origin over 0.3 seconds.
		baseActor.ClearActions ();
		baseActor.addAction (new ActionMoveTo (0f, 0f, 0.3f, Interpolation.sine));
	}

	void Start() {
		for (int i = 0; i < pkButtons.Length; i++) {
			pkButtons [i].addPKButtonListener (this);
			pkButtons [i].buttonIndex = i;
		}

		Vector3 soundScale = pkButtons [4].gameObject.transform.localScale;
		// X scale 1 means enabled and -1 mirrors the button for disabled, keeping y and z; slots 4
		// and 5 must exist.
		pkButtons [4].gameObject.transform.localScale = new Vector3 (SoundManager.SoundEnabled ? 1 : -1, soundScale.y, soundScale.z);

		Vector3 musicScale = pkButtons [5].gameObject.transform.localScale;
		pkButtons [5].gameObject.transform.localScale = new Vector3 (SoundManager.MusicEnabled ? 1 : -1, musicScale.y, musicScale.z);
	}

	public void PKButton_Clicked (int buttonIndex)
	{
		switch (buttonIndex) {
		case 0:
			if (settingLayerListener != null) {
				settingLayerListener.SettingLayer_Rename ();
			}
			break;
		case 1:
			if (settingLayerListener != null) {
				settingLayerListener.SettingLayer_ShowLeaderBoard ();
			}
			break;
		case 2:
			AboutUs.make ();
			break;
		case 3:
			Application.OpenURL("https://play.google.com/store/apps/developer?id=SampleStudio");
			break;
		case 4:
			SoundManager.SoundEnabled = !SoundManager.SoundEnabled;
			Vector3 soundScale = pkButtons [4].gameObject.transform.localScale;
			pkButtons [4].gameObject.transform.localScale = new Vector3 (SoundManager.SoundEnabled ? 1 : -1, soundScale.y, soundScale.z);
			break;
		case 5:
			SoundManager.MusicEnabled = !SoundManager.MusicEnabled;
			Vector3 musicScale = pkButtons [5].gameObject.transform.localScale;
			pkButtons [5].gameObject.transform.localScale = new Vector3 (SoundManager.MusicEnabled ? 1 : -1, musicScale.y, musicScale.z);
			if (settingLayerListener != null) {
				// Called after the flag flips, so the listener sees the new MusicEnabled value.
				settingLayerListener.SettingLayer_ChangeMusic ();
			}
			break;
		case 6:
			Actor baseActor = this.gameObject.GetComponent<Actor>();
			baseActor.ClearActions ();
			baseActor.addAction (new ActionMoveTo (-7.2f, 0f, 0.3f, Interpolation.sine));
			break;
		}
	}

	public interface ISettingLayerListener {
		void SettingLayer_Rename ();
		void SettingLayer_ShowLeaderBoard ();
		void SettingLayer_ChangeMusic ();
	}
}
