/*
 * Spawns a named prefab from Resources and uses its LabelGui to show a "+N" or "+Ns" label that
 * drifts up one unit per second until it is destroyed after 0.6 seconds.
 */
using UnityEngine;

public class AScore : MonoBehaviour {
	public static AScore make(string name){
		GameObject obj = Instantiate (Resources.Load<GameObject>(name));
		return obj.GetComponent<AScore> ();
	}
	
	public void Show(int score, Vector3 sp){
		// Only x and y come from sp; z is fixed at -2.
		transform.position = new Vector3 (sp.x, sp.y, -2);
		EvmeTo.LabelGui text = gameObject.GetComponent<EvmeTo.LabelGui> ();
		text.setText ("+" + score);
		text.Build ();
		Destroy (gameObject, 0.6f);
	}

	public void ShowTime(int time){
		EvmeTo.LabelGui text = gameObject.GetComponent<EvmeTo.LabelGui> ();
		text.setText ("+" + time + "s");
		text.Build ();
		Destroy (gameObject, 0.6f);
	}

	void Update(){
		transform.position += new Vector3 (0, 1, 0) * Time.deltaTime;
	}
}
