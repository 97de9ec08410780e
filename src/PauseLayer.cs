/*
 * Slides a pause panel in and out and turns its button clicks into calls on one listener. The
 * sound and music toggles flip the static SoundManager flags and mirror the button icon with a
 * negative x scale. Restart reloads the scene itself, and the other actions go to the listener.
 * Hide reports PauseLayer_Hidden only after its slide-out ends.
 */
using UnityEngine;
using EvmeTo;

public class PauseLayer : MonoBehaviour, PKButton.IPKButtonListener {

	public PKButton[] pkButtons;
	/// <summary>
	/// Only one listener is held; a later add replaces it.
	/// </summary>
	IPauseLayerListener pauseLayerListener;
	public bool isShowing { get; set; }

	public interface IPauseLayerListener {
		void PauseLayer_Hidden();

		void PauseLayer_ShowInput();

		void PauseLayer_Home();

		void PauseLayer_ShowLeaderBoard();

		void PauseLayer_ChangeMusic();
	}

	public delegate void PauseLayerDelegate();

	public void addPauseLayerListener(IPauseLayerListener pauseLayerListener) 
	{
		this.pauseLayerListener = pauseLayerListener;
	}

	void Start () {
		for (int i = 0; i < pkButtons.Length; i++) {
			pkButtons[i].addPKButtonListener(this);
			pkButtons[i].buttonIndex = i;
		}
		Vector3 soundScale = pkButtons [4].gameObject.transform.localScale;
		// An x scale of -1 mirrors the icon to mark the switch as off.
		pkButtons [4].gameObject.transform.localScale = new Vector3 (SoundManager.SoundEnabled ? 1 : -1, soundScale.y, soundScale.z); 
		Vector3 musicScale = pkButtons [5].gameObject.transform.localScale;
		pkButtons [5].gameObject.transform.localScale = new Vector3 (SoundManager.MusicEnabled ? 1 : -1, musicScale.y, musicScale.z); 
	}

	public void Show(){
		BridgeHelper.setAdVisibility(false, true);
		isShowing = true;
		Actor actor = gameObject.GetComponent<Actor>();
		// Clearing actions cancels a slide-out still running, so its PauseLayer_Hidden never
		// fires.
		actor.ClearActions();
		actor.addAction(new ActionMoveTo(0, 0, 0.3F, Interpolation.sine));
	}

	public void PKButton_Clicked(int buttonIndex){
		switch(buttonIndex){
		case 0:
			if(pauseLayerListener != null) {
				pauseLayerListener.PauseLayer_Home();
			}
			break;
		case 1:
			// Restart reloads the scene directly, without the listener.
			Application.LoadLevel("GameScreen");
			break;
		case 2:
			if(pauseLayerListener != null) {
				pauseLayerListener.PauseLayer_ShowInput();
			}
			break;
		case 3:
			if(pauseLayerListener != null) {
				pauseLayerListener.PauseLayer_ShowLeaderBoard();
			}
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
			// The listener starts or pauses its own background music to match the new flag.
			if(pauseLayerListener != null) {
				pauseLayerListener.PauseLayer_ChangeMusic();
			}
			break;
		case 6:
			Hide();
			break;
		}
	}

	public void Hide(){
		Actor actor = gameObject.GetComponent<Actor>();
		actor.ClearActions();
		actor.addAction(new ActionSequence(
			new ActionMoveTo(-7.2F, 0, 0.3F, Interpolation.sine),
			new ActionRunnable(() => {
				// isShowing stays true through the slide-out, so GameScreen's Escape handling
				// treats the layer as open until this runs.
				isShowing = false;
				if(pauseLayerListener != null) {
					pauseLayerListener.PauseLayer_Hidden();
				}
			})
		));
	}
}
