/*
 * A board cell component that can be made a bomb with a countdown shown on its second child's
 * label, or eaten, which hides both children and spawns a shrinking copy. setBomb resets the count
 * to 10. Each checkBombExplosive call on an active bomb cell lowers it and returns true once it
 * reaches zero. addBombEffect then plays a sound, blinks the first child and spawns a short-lived
 * explosion object.
 */
using UnityEngine;
using EvmeTo;

public class Cell : MonoBehaviour {

	public bool CanEat{get; set;}
	public bool IsBomb{ get; set; }

	LabelGui numberLabel ;
	int number;

	void Start () {
		// Child 1 holds the countdown label, and child 0 is shown and hidden along with it.
		numberLabel = gameObject.transform.GetChild (1).gameObject.GetComponent<LabelGui> ();
	}
	
	public void setDrawable(Sprite sprite){
		gameObject.GetComponent<SpriteRenderer> ().sprite = sprite;
	}

	public void Eat(){
		IsBomb = false;
		gameObject.transform.GetChild (0).gameObject.SetActive(false);
		gameObject.transform.GetChild (1).gameObject.SetActive(false);
		number = 10;
		// A separate copy carries the shrink animation and then destroys itself, so this cell's
		// own scale is left untouched.
		GameObject cellObject = Instantiate(Resources.Load<GameObject>("Cell"));
		cellObject.transform.position = gameObject.transform.position;

		cellObject.GetComponent<SpriteRenderer> ().sprite = gameObject.GetComponent<SpriteRenderer> ().sprite;

		cellObject.AddComponent<Actor>().addAction(new ActionSequence(new EvmeTo.Action[] {
			new ActionScaleTo(0f,0f,.3f,Interpolation.swingIn),
			new ActionRunnable(delegate{
			Destroy(cellObject);	
		})
		}));
	}

	public void setBomb(){
		IsBomb = true;
		gameObject.transform.GetChild (0).gameObject.SetActive(true);
		gameObject.transform.GetChild (1).gameObject.SetActive(true);
		number = 10;
		// setBomb can run before Start has cached the label, so it is looked up here instead.
		if (numberLabel == null) {
		    numberLabel = gameObject.transform.GetChild (1).gameObject.GetComponent<LabelGui> ();
		}
		numberLabel.setText (string.Empty + number);
		numberLabel.Build ();
	}


	public bool checkBombExplosive(){
		if (gameObject.activeSelf && IsBomb) {
			number--;
			numberLabel.setText (string.Empty + number);
			numberLabel.Build ();
			// After setBomb sets the count to 10, the tenth call shows 0 and returns true.
			if (number == 0) {
				return true;
			}
		}
		return false;
	}

	public void addBombEffect(){
		SoundManager.PlaySound ("boom");
		gameObject.transform.GetChild (0).gameObject.AddComponent<Actor> ().addAction ( new ActionSequence(new EvmeTo.Action[] {
			new ActionScaleTo(0f,0f,0f),
			new ActionDelay(0.05f),
			new ActionScaleTo(1.0f, 1.0f, 0f),
			new ActionDelay(0.05f),
			new ActionScaleTo(0.0f, 0.0f, 0f),
			new ActionDelay(0.05f),
			new ActionScaleTo(1.0f, 1.0f, 0f),
			new ActionDelay(0.05f),
			new ActionScaleTo(0.0f, 0.0f, 0f),
			new ActionDelay(0.05f),
			new ActionScaleTo(1.0f, 1.0f, 0f),
			new ActionDelay(0.05f),
			new ActionScaleTo(0.0f, 0.0f, 0f),
			new ActionRunnable (delegate{
				gameObject.transform.GetChild (1).gameObject.SetActive(false);
				GameObject bombEffect = Instantiate(Resources.Load<GameObject>("BombEffect"));
				// The -0.3 z offset moves the effect toward a camera looking down +z, so it draws
				// over the cell, and it is destroyed after 0.5 seconds.
				bombEffect.transform.position = gameObject.transform.position + new Vector3(0f, 0f, -0.3f);

				Destroy(bombEffect, 0.5f);
			})
			}));
	}
}
