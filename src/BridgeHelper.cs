/*
 * Static bridge to Android: static initialization fetches the current Unity activity once, and
 * each method calls a static Java method by name through that object, with the online and ad calls
 * returning a bool.
 */
using UnityEngine;

public class BridgeHelper : MonoBehaviour
{
	public interface IDialogListener {
		void DialogButtonClicked(int buttonIndex);
	}

	public static bool DEBUG = false;
	private static AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	private static AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject> ("currentActivity");

	public static void setAdVisibility(bool isBanner, bool isVisible){
		// DEBUG short-circuits only this call; the other methods always reach Java.
		if (DEBUG)
			return;
		ajo.CallStatic ("setAdVisible", new object[] { isBanner, isVisible});
	}

	public static void rate(){
		ajo.CallStatic ("rate");
	}

	public static bool showVungleAd(){
		return ajo.CallStatic<bool> ("showVungleAd");
	}

	public static bool isOnline(){
		return ajo.CallStatic<bool> ("isOnline");
	}
	
	public static void moregame(){
		ajo.CallStatic ("moregame");
	}

	public static void share(){
		ajo.CallStatic ("share");
	}
	
	/// <summary>
	/// Only the object name and the two method names are passed to Java.
	/// </summary>
	public static void showDialog(IDialogListener dialogListener, string objectName, string PositiveMethod, string NegativeMethod){
		ajo.CallStatic ("showDialog", new object[] { objectName, PositiveMethod, NegativeMethod});
	}
}
