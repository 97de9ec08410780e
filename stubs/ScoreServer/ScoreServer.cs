// Stand-in for the game's score server, which can't be had: on 127.0.0.1:PORT, get_send_score
// keeps each device's best score and name per game and mode, and answers its rank, its best and
// the top five.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class ScoreServer {
	static readonly Dictionary<string, Dictionary<string, (string name, int score)>> boards = new Dictionary<string, Dictionary<string, (string name, int score)>> ();

	public static void Main (string[] args) {
		Start (int.Parse (args [0]));
		Thread.Sleep (Timeout.Infinite);
	}

	public static HttpListener Start (int port) {
		HttpListener listener = new HttpListener ();
		listener.Prefixes.Add ("http://127.0.0.1:" + port + "/");
		listener.Start ();
		new Thread (() => {
			while (true) {
				HttpListenerContext context;
				try {
					context = listener.GetContext ();
				} catch (HttpListenerException) {
					return;
				}
				if (context.Request.Url.AbsolutePath.EndsWith ("/get_send_score")) {
					context.Response.OutputStream.Write (Encoding.UTF8.GetBytes (Answer (context.Request.QueryString)));
				} else {
					context.Response.StatusCode = 404;
				}
				context.Response.Close ();
			}
		}) { IsBackground = true }.Start ();
		return listener;
	}

	static string Answer (NameValueCollection query) {
		lock (boards) {
			string key = query ["name_game"] + "/" + query ["mode_game"], device = query ["ime"];
			if (!boards.TryGetValue (key, out var board)) {
				boards [key] = board = new Dictionary<string, (string name, int score)> ();
			}
			int best = int.Parse (query ["score"]);
			if (board.TryGetValue (device, out var kept)) {
				best = Math.Max (best, kept.score);
			}
			board [device] = (query ["player_name"], best);
			var ranked = board.OrderByDescending (entry => entry.Value.score).ToList ();
			return JsonSerializer.Serialize (new {
				current_position = ranked.FindIndex (entry => entry.Key == device) + 1,
				score = best,
				pre_player = ranked.Take (5).Select (entry => new { player_name = entry.Value.name, score = entry.Value.score })
			});
		}
	}
}
