/*
 * Sends a score as a GET query of device id, game name, mode, score and player name, runs the
 * request as a coroutine, and reports the reply text or error through RequestSuccess or
 * RequestError.
 */
using UnityEngine;
using System.Collections;

public class BRequest : MonoBehaviour {
	/// <summary>
	/// The BREQUEST_LINK environment variable, when set, replaces the built-in base URL.
	/// </summary>
	private string link = System.Environment.GetEnvironmentVariable("BREQUEST_LINK") ?? "http://203.0.113.10/d2s/d2sinapp/public/";
	private string get_send_score = "get_send_score";
	private string get_check_position = "get_check_position";
	public delegate void BRequestDelegate(string text);
	public event BRequestDelegate RequestSuccess;
	public event BRequestDelegate RequestError;
	
	public void SendRequest(string imei, string player, int score, string gameName, string gameMode){
		StartCoroutine (SendGETRequest (imei, player, score, gameName, gameMode));
	}
	
	IEnumerator SendGETRequest(string imei, string player, int score, string gameName, string gameMode){
		// Only a non-empty player name is URL-escaped; null or empty leaves player_name= with no
		// value.
		string url = link+get_send_score+ "?ime=" + imei + "&name_game=" + gameName+ "&mode_game="+ gameMode +"&score=" + score + "&player_name=" + (string.IsNullOrEmpty(player) ? player : WWW.EscapeURL(player));
		WWW www = new WWW(url);
		yield return www;
		// Each event is raised only if it has subscribers.
		if (www.error != null) {
			if(RequestError != null)
				RequestError(www.error); 
		} else {
			if(RequestSuccess != null)
				RequestSuccess(www.text);
			print(www.text);
		}
	}
}
