/*
 * Drives the main menu through the host: naming on first start, typed names that survive a save
 * and reload, mode locks set by the saved bests, the settings panel and the banner ad.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests {
	[Fact]
	public void FirstStartCancelNamesThePlayer () {
		Play.Load("MainMenu");
		// Play.Load saved the name Tester; deleting it again makes the reloaded menu treat this as
		// a first start.
		PlayerPrefs.DeleteAll();
		Application.LoadLevel("MainMenu");
		Play.Frames(2);
		Assert.True(Play.Shown("NameDialog"));
		Play.Click("Cancel");
		Assert.False(Play.Shown("NameDialog"));
		// Cancel gives a generated name, Player followed by a number from 50 to 999.
		Assert.Matches("^Player([5-9][0-9]|[1-9][0-9][0-9])$", Play.Text("Name"));
		Assert.Equal(Play.Text("Name"), PlayerPrefs.GetString("Name"));
	}

	[Fact]
	public void TypedNameNeedsOkAndSurvivesARestart () {
		Play.Load("MainMenu");
		Play.Click("Setting");
		Play.Frames(10);
		Play.Click("Rename");
		// Ok before any typing must keep the dialog open.
		Play.Click("Ok");
		Assert.True(Play.Shown("NameDialog"));
		Host.Type("Anna");
		Play.Frames(1);
		// Typed text lasts one frame; a backspace then takes Anna to Ann.
		Host.Type("\b");
		Play.Frames(1);
		Play.Click("Ok");
		Assert.False(Play.Shown("NameDialog"));
		Assert.Equal("Ann", Play.Text("Name"));
		// Quit writes the settings to the file and drops the cache, so the next read reloads them
		// as after a restart.
		Host.Quit();
		Application.LoadLevel("MainMenu");
		Play.Frames(2);
		Assert.Equal("Ann", Play.Text("Name"));
	}

	[Fact]
	public void ModesStartOrShowTheirLock () {
		Play.Load("MainMenu");
		Play.Click("Bomb");
		Assert.Equal("Notices/bomb", Play.Sprite("Text"));
		Play.Click("Yes");
		Play.Click("Time");
		Assert.Equal("Notices/time", Play.Sprite("Text"));
		Play.Click("No");
		Assert.False(Play.Shown("Notice"));
		Play.Click("Classic");
		Assert.True(Play.Shown("Board"));
		Assert.Equal(1, BlockLayer.mode);

		Play.Load("MainMenu");
		// With both bests set before the reload, both modes are expected to start instead of
		// showing their lock.
		PlayerPrefs.SetInt("Classic", 8000);
		PlayerPrefs.SetInt("Bomb", 5000);
		Application.LoadLevel("MainMenu");
		Play.Frames(2);
		Play.Click("Bomb");
		Assert.Equal(2, BlockLayer.mode);
		Application.LoadLevel("MainMenu");
		Play.Frames(2);
		Play.Click("Time");
		Assert.Equal(3, BlockLayer.mode);
		Assert.True(Play.Shown("Clock"));
	}

	[Fact]
	public void SettingsSlideFlipAndOpen () {
		Play.Load("MainMenu");
		Play.Click("Setting");
		Play.Frames(10);
		Assert.Equal(0, Play.Find("SettingLayer").transform.position.x, 2);
		Play.Click("Sound");
		Assert.False(SoundManager.SoundEnabled);
		// A scale of -1 on x mirrors the switch to show it is off.
		Assert.Equal(-1, Play.Find("Sound").transform.localScale.x);
		string printed = Play.Printed(() => Play.Click("Music"));
		Assert.False(SoundManager.MusicEnabled);
		Assert.Equal(-1, Play.Find("Music").transform.localScale.x);
		Assert.Contains("audio: pause BgMusic", printed);
		Assert.Contains("audio: play BgMusic", Play.Printed(() => Play.Click("Music")));
		Assert.Contains("url: https://", Play.Printed(() => Play.Click("More")));
		Play.Click("About");
		Assert.NotNull(Play.Find("About").GetComponent<AboutUs>());
		// A frame must pass, since destroyed objects leave the host only when a frame ends, before
		// Find lands on the other About object, which has no AboutUs.
		Play.Click("About");
		Play.Frames(1);
		Assert.Null(Play.Find("About").GetComponent<AboutUs>());
		Play.Click("Close");
		Play.Frames(10);
		Assert.Equal(-7.2, Play.Find("SettingLayer").transform.position.x, 2);
	}

	[Fact]
	public void MenuShowsTheBannerAd () {
		// The host prints each Android call as its method name followed by its arguments.
		Assert.Contains("android: setAdVisible True True", Play.Printed(() => Play.Load("MainMenu")));
	}
}
