/*
 * Spawns a toast prefab, shows a named sprite on it, animates it in and out, then destroys it and
 * notifies the caller.
 */
using UnityEngine;
using System;
using EvmeTo;

public class Toast : MonoBehaviour {

	public const String Toast_Bomb = "bomb";
	public const String Toast_Out = "out";
	public const String Toast_Time = "time";

	public static Toast make() {
		GameObject go =  Instantiate(Resources.Load<GameObject>("Toast"));
		return go.GetComponent<Toast>();
	}
	public void Show(String toastname,ToastDelegate toastDelegate) {
		gameObject.GetComponent<SpriteRenderer>().sprite =  Resources.Load<Sprite>("Toasts/" + toastname);
		Actor actor = gameObject.GetComponent<Actor>();
		// Enters over 0.5s, holds 1.5s, then exits to x 7.2 in 0.2s; the callback fires only after
		// the whole sequence.
		actor.addAction(new ActionSequence(
			new ActionMoveTo(0,0,0.5F, Interpolation.exp10Out), 
			new ActionDelay(1.5F),
			new ActionMoveTo(7.2F,0,0.2F, Interpolation.exp10In),
			new ActionRunnable(()=>{ 
				Destroy(gameObject);
				toastDelegate();
			})
		));
	}

	public delegate void ToastDelegate();
}
