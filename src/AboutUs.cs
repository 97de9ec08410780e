/*
 * Loads the AboutUs prefab from Resources, and any click on its assigned PKButton destroys the
 * instance.
 */
using UnityEngine;

public class AboutUs : MonoBehaviour, EvmeTo.PKButton.IPKButtonListener
{
	public EvmeTo.PKButton pkButton;

	void Start(){
		pkButton.addPKButtonListener (this);
	}

	public static AboutUs make(){
		GameObject obj = Instantiate (Resources.Load<GameObject>("AboutUs"));
		return obj.GetComponent<AboutUs> ();
	}

	public void PKButton_Clicked (int buttonIndex){
		Destroy (gameObject);
	}
}
