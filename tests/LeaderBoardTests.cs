/*
 * Runs the leaderboard against a local score server: Play.Link points the game at a free port,
 * scores are seeded through the server's get_send_score request, and the board is read row by row.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class LeaderBoardTests {
	static string[] Rows () {
		return Play.Find("LeaderBoard").GetComponent<LeaderBoard>().hiScorePlayers.Where(row => row.gameObject.activeSelf)
			.Select(row => row.sttLabel.text + " " + row.nameLabel.text + " " + row.scoreLabel.text).ToArray();
	}

	static void Send (string link, string device, string name, int score, string mode) {
		new HttpClient().GetStringAsync(link + "get_send_score?ime=" + device + "&name_game=BlockPuzzle&mode_game=" + mode + "&score=" + score + "&player_name=" + name).Wait();
	}

	static void OpenFromMenu () {
		Play.Load("MainMenu");
		// The best is set after Play.Load, whose DeleteAll would wipe it, and before the board
		// opens.
		PlayerPrefs.SetInt("Classic", 400);
		Play.Click("Setting");
		Program.Wait(0.5f);
		Play.Click("Leaders");
		Program.Wait(1);
	}

	[Fact]
	public void BoardRanksYouAmongTheTopPlayers () {
		int port = Play.FreePort();
		HttpListener server = ScoreServer.Start(port);
		string link = Play.Link(port);
		Send(link, "a", "Ann", 500, "Classic");
		Send(link, "b", "Bob", 300, "Classic");
		OpenFromMenu();
		Assert.False(Play.Shown("Loading"));
		// The top row repeats the player's own place, #2 with 400 between Ann's 500 and Bob's 300.
		Assert.Equal(new[] { "#2 Tester 400", "#1 Ann 500", "#2 Tester 400", "#3 Bob 300" }, Rows());
		Assert.Equal(Color.red, Play.Find("Row2").GetComponent<HiScorePlayer>().nameLabel.color);
		Play.Click("Bomb");
		Program.Wait(0.5f);
		Assert.Equal(2, Rows().Length);
		Play.Click("Close");
		Program.Wait(1);
		Assert.False(Play.Shown("LeaderBoard"));
		server.Stop();
	}

	[Fact]
	public void NoServerShowsTheNetNotice () {
		// FreePort releases the port it found, so nothing listens there and the request fails,
		// which should bring up the net notice.
		Play.Link(Play.FreePort());
		OpenFromMenu();
		Assert.Equal("Notices/net", Play.Sprite("Text"));
		Assert.False(Play.Shown("Loading"));
	}

	[Fact]
	public void HigherServerBestIsAdoptedFromThePauseLayer () {
		int port = Play.FreePort();
		HttpListener server = ScoreServer.Start(port);
		// In this host the device id is the machine name, so the posted 900 belongs to this player
		// and should be adopted as the Bomb best.
		Send(Play.Link(port), SystemInfo.deviceUniqueIdentifier, "Tester", 900, "Bomb");
		Board.Load(1);
		Play.Click("Setting");
		Program.Wait(0.5f);
		Play.Click("Leaders");
		Program.Wait(1);
		Play.Click("Bomb");
		Program.Wait(0.5f);
		Assert.Equal("#1 Tester 900", Rows()[0]);
		Assert.Equal(900, Data.GetData("Bomb"));
		// Escape closes the board and leaves the pause layer showing beneath.
		Host.Key(KeyCode.Escape);
		Program.Wait(1);
		Assert.False(Play.Shown("LeaderBoard"));
		Assert.True(Play.Find("PauseLayer").GetComponent<PauseLayer>().isShowing);
		server.Stop();
	}
}
