/*
 * Plays GameScreen through the host in Classic, Bomb and Time modes (1, 2 and 3), dragging seeded
 * pieces onto the 10 by 10 board and reading cells, labels and sprites; Board.Fill switches cells
 * on directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	static int Pieces () {
		return Host.objects.Count(o => o.name == "Piece");
	}

	[Fact]
	public void ClassicPlacesReturnsClearsAndDeals () {
		Board.Load(1);
		// Slot 1 holds the pair; at column 9 its target x is -3.06 + 9.5 * 0.68 = 3.4, so its
		// second block would hang off the board and the piece must return to its slot.
		Board.Drop(1, 1, 2, 0, 9);
		Assert.False(Board.Cell(0, 9).activeSelf);
		Assert.Equal(-4.7, Play.Find("Piece").transform.position.y, 2);
		Board.Drop(1, 1, 2, 0, 8);
		Assert.Equal("Blocks/1", Board.Cell(0, 9).GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("20", Play.Text("Score"));
		// With (0, 9) already set, one block at (9, 9) completes row 9 and column 9 together for
		// +410; row 0 is not full, so (0, 8) stays.
		Board.Fill((i, j) => i == 9 && j < 9 || j == 9 && i > 0 && i < 9);
		Board.Drop(0, 1, 1, 9, 9);
		Assert.Equal("430", Play.Text("Score"));
		Assert.Equal("+410", Play.Text("AScore"));
		Assert.False(Board.Cell(9, 0).activeSelf || Board.Cell(1, 9).activeSelf);
		Assert.True(Board.Cell(0, 8).activeSelf);
		// Only the corner is left; placing it at rows 2-3, columns 0-1 deals three new pieces a
		// frame later.
		Assert.Equal(1, Pieces());
		Board.Drop(2, 2, 2, 2, 0);
		Play.Frames(1);
		Assert.Equal(3, Pieces());
	}

	[Fact]
	public void NoFitLeftEndsTheGameWithANewBest () {
		Board.Load(1);
		// A checkerboard has no two neighbouring empty cells, so after the single block at (0, 0)
		// neither the pair nor the corner fits.
		Board.Fill((i, j) => (i + j) % 2 == 1);
		Board.Drop(0, 1, 1, 0, 0);
		Assert.Equal("Toasts/out", Play.Sprite("Toast"));
		Program.Wait(2.5f);
		Assert.Equal("10", Play.Text("Score"));
		Assert.True(Play.Shown("New"));
		Assert.Equal(10, Data.GetData("Classic"));
		Play.Click("Replay");
		Play.Frames(1);
		Assert.Equal("10", Play.Text("Best"));
	}

	[Fact]
	public void BombComesEveryFifthMoveAndExplodes () {
		Board.Load(2, 6);
		for (int move = 0; move < 5; move++) {
			// The test takes seed 6 to deal 3 by 3 pieces: slots 0, 1, 2, 0, 1 fill rows 0-2 and
			// then rows 3-5 up to column 5.
			Board.Drop(move % 3, 3, 3, move / 3 * 3, move % 3 * 3);
		}
		Cell bomb = Enumerable.Range(0, 100).Select(k => Board.Cell(k / 10, k % 10).GetComponent<Cell>()).Single(c => c.IsBomb);
		Assert.Equal("10", bomb.transform.GetChild(1).GetComponent<EvmeTo.LabelGui>().text);
		// Nine direct ticks leave the sixth move to set the bomb off; that move fills rows 3-5,
		// columns 6-8, and completes no line, since column 9 stays empty.
		for (int tick = 0; tick < 9; tick++) {
			bomb.checkBombExplosive();
		}
		string printed = Play.Printed(() => {
			Board.Drop(2, 3, 3, 3, 6);
			Program.Wait(0.4f);
		});
		Assert.Contains("audio: play Sound Sounds/boom", printed);
		Assert.True(Play.Shown("BombEffect"));
		Assert.Equal("Toasts/bomb", Play.Sprite("Toast"));
		Program.Wait(2.5f);
		Play.Click("Home");
		Assert.True(Play.Shown("MainMenu"));
	}

	[Fact]
	public void ClearedLineDefusesItsBombAndOthersTick () {
		Board.Load(2);
		// The bomb at (9, 0) goes with the cleared row 9, while the one at (0, 0) only ticks from
		// 10 to 9.
		Board.Fill((i, j) => i == 9 && j < 9 || i == 0 && j == 0);
		Cell defused = Board.Cell(9, 0).GetComponent<Cell>(), ticking = Board.Cell(0, 0).GetComponent<Cell>();
		defused.setBomb();
		ticking.setBomb();
		Board.Drop(0, 1, 1, 9, 9);
		Assert.False(defused.IsBomb || defused.gameObject.activeSelf);
		Assert.Equal("9", ticking.transform.GetChild(1).GetComponent<EvmeTo.LabelGui>().text);
	}

	[Fact]
	public void TimeCountsDownGainsAndEnds () {
		Board.Load(3);
		Assert.Equal("60", Play.Text("Time"));
		Board.Fill((i, j) => i == 9 && j < 9);
		// The gain makes 65 seconds, so the Timer sound is expected in the second that brings the
		// clock down to 10.
		Board.Drop(0, 1, 1, 9, 9);
		Assert.Equal("+5s", Play.Text("ATime"));
		Program.Wait(54);
		Assert.Contains("audio: play Timer", Play.Printed(() => Program.Wait(1)));
		Program.Wait(10.5f);
		Assert.Equal("0", Play.Text("Time"));
		Assert.Equal("Toasts/time", Play.Sprite("Toast"));
		Program.Wait(2.5f);
		Assert.True(Play.Shown("GameOver"));
	}

	[Fact]
	public void PauseStopsTheClockAndOffersItsButtons () {
		Board.Load(3);
		Play.Click("Setting");
		Program.Wait(2);
		Assert.Equal(0, Play.Find("PauseLayer").transform.position.x, 2);
		string time = Play.Text("Time");
		Play.Click("Sound");
		Assert.False(SoundManager.SoundEnabled);
		Play.Click("Rename");
		Assert.True(Play.Shown("NameDialog"));
		Play.Click("Cancel");
		Play.Click("Home");
		Assert.Equal("Notices/exit", Play.Sprite("Text"));
		Play.Click("No");
		// The clock must stand still while paused, whatever was clicked meanwhile.
		Assert.Equal(time, Play.Text("Time"));
		Play.Click("Resume");
		Program.Wait(1);
		Assert.NotEqual(time, Play.Text("Time"));
		Play.Click("Setting");
		Program.Wait(1);
		Play.Click("Restart");
		Assert.Equal("60", Play.Text("Time"));
	}

	[Fact]
	public void EscapeClosesTheTopmostThenAsksThenLeaves () {
		Board.Load(3);
		Play.Click("Setting");
		Program.Wait(1);
		Play.Click("Rename");
		// Host.Key holds a key for one frame only, so each press needs a frame; the presses close
		// the dialog, slide the pause layer out, then ask before leaving.
		Host.Key(KeyCode.Escape);
		Play.Frames(1);
		Assert.False(Play.Shown("NameDialog"));
		Host.Key(KeyCode.Escape);
		Program.Wait(1);
		Assert.Equal(-7.2, Play.Find("PauseLayer").transform.position.x, 2);
		Host.Key(KeyCode.Escape);
		Play.Frames(1);
		string time = Play.Text("Time");
		Program.Wait(1);
		Assert.Equal(time, Play.Text("Time"));
		Play.Click("No");
		Program.Wait(1);
		Assert.NotEqual(time, Play.Text("Time"));
		Play.Find("Board").GetComponent<BlockLayer>().LoseGameOver();
		Host.Key(KeyCode.Escape);
		Play.Frames(1);
		Assert.True(Play.Shown("MainMenu"));
	}
}
