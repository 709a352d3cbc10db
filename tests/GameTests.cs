/*
 * Plays the game end to end: each test gives a list of commands to a new Host through Play, which
 * captures all console output, including ad, sound and quit lines, and returns it as lines. Panel
 * keeps the lines of one panel and SpikesOut pulls the spike names from a game line, while saved
 * counts are checked by reading PlayerPrefs directly. The constructor deletes the prefs file and
 * xUnit builds a new instance for each test, so stats start at zero unless a test calls Play more
 * than once.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays the game through Host's commands, from an empty PlayerPrefs file.
public class GameTests {
	public GameTests() {
		// File.Delete does not throw when the file is missing, so a first run needs no check.
		File.Delete(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
	}

	// A new scene run on the commands: what it printed, a line each.
	static string[] Play(params string[] commands) {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// With no commands the reader is empty and Run prints only the opening frame, which is how
		// Play() reads saved stats.
		new Host().Run(new StringReader(string.Join("\n", commands)));
		// RemoveEmptyEntries drops the empty piece after the last newline.
		return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	static string[] Panel(string[] lines, string panel) {
		return lines.Where(l => l.StartsWith(panel + ":")).ToArray();
	}

	static string[] SpikesOut(string line) {
		return line.Split("spikes out:")[1].Split(' ', StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void StartShowsStatsOfEarlierRuns() {
		// The first run starts from the deleted file; the second Host reads the file that the
		// first run left behind after one game scoring 1.
		Assert.Equal("menu: played 0, best 0, sound SoundOnButton", Play("play", "tap", "hit Left", "hit ObstacleTop")[0]);
		Assert.Equal("menu: played 1, best 1, sound SoundOnButton", Play()[0]);
	}

	[Fact]
	public void PlayOpensAResetRound() {
		string[] game = Panel(Play("play", "tap", "hit Left", "hit ObstacleTop", "home", "play", "hit Right"), "game");
		// game[^2] is the line after the second play; the line after "hit Right" must match it, so
		// a wall hit before the first tap changes nothing.
		Assert.StartsWith("game: score 0, bird Bird1 Nothing,", game[^2]);
		Assert.Empty(SpikesOut(game[^2]));
		Assert.Equal(game[^2], game[^1]);
	}

	[Fact]
	public void FirstTapStartsARoundLaterTapsFlap() {
		// The game lines come, in order, after play, the first tap, the second tap and 15 frames
		// of waiting.
		string[] game = Panel(Play("play", "tap", "tap", "wait 0.3"), "game");
		Assert.Equal("game: score 0, bird Bird1 Nothing, velocity (-5, 10), background (1, 1, 1), spikes out: LeftSpike1 RightSpike1", game[1]);
		Assert.StartsWith("game: score 0, bird Bird2 Nothing, velocity (-5, 10),", game[2]);
		Assert.StartsWith("game: score 0, bird Bird1", game[3]);
		Assert.Equal(1, PlayerPrefs.GetInt("GamesPlayed", 0));
	}

	[Fact]
	public void WallFlipsPushesScoresAndRecolours() {
		string last = Play("play", "tap", "hit Left")[^1];
		Assert.StartsWith("game: score 1, bird Bird1 Horizontally, velocity (0, 10), background (", last);
		Assert.DoesNotContain("background (1, 1, 1)", last);
		Assert.InRange(SpikesOut(last).Length, 1, 3);
		Assert.All(SpikesOut(last), s => Assert.StartsWith("RightSpike", s));
	}

	[Fact]
	public void SpikeEndsTheRound() {
		string[] lines = Play("play", "tap", "hit Left", "hit RightSpike3");
		Assert.Contains("sound BirdDie, volume 1", lines);
		Assert.Contains("AdColony video YOUR_ADCOLONY_ZONE_ID", lines);
		Assert.Equal("over: score 1, best 1, played 1, sound Textures/ButtonSoundOn", lines[^1]);
	}

	[Fact]
	public void ReplayStartsANewRound() {
		string[] lines = Play("play", "tap", "hit Left", "hit ObstacleBottom", "replay", "tap");
		Assert.Contains("Chartboost interstitial Default, cached", lines);
		Assert.StartsWith("game: score 0, bird Bird1 Nothing,", lines[^1]);
		Assert.Equal(new[] { "LeftSpike1", "RightSpike1" }, SpikesOut(lines[^1]));
		Assert.Equal(2, PlayerPrefs.GetInt("GamesPlayed", 0));
	}

	[Fact]
	public void HomeShowsTheNewStats() {
		string[] lines = Play("play", "tap", "hit Right", "hit LeftSpike1", "home");
		Assert.Contains("Chartboost interstitial Default, cached", lines);
		Assert.Equal("menu: played 1, best 1, sound SoundOnButton", lines[^1]);
	}

	[Fact]
	public void SoundButtonsMuteAndUnmute() {
		string[] menu = Play("sound", "sound");
		// menu[0] is the opening frame, before any click.
		Assert.Equal(new[] { "sound ButtonClick, volume 1", "menu: played 0, best 0, sound SoundOffButton", "menu: played 0, best 0, sound SoundOnButton" }, menu[1..]);
		string[] lines = Play("play", "tap", "hit ObstacleTop", "sound", "replay", "tap", "hit ObstacleTop", "sound");
		Assert.Contains("sound ButtonClick, volume 0", lines);
		// Split("ButtonSound")[1] keeps the end of the texture path, "On" or "Off"; these names
		// print only if matching files are in Resources beside the test binary.
		Assert.Equal(new[] { "On", "Off", "Off", "On" }, Panel(lines, "over").Select(l => l.Split("ButtonSound")[1]));
	}

	[Fact]
	public void MoreFunShowsMoreApps() {
		Assert.Contains("Chartboost more apps Default, cached", Play("more"));
	}

	[Fact]
	public void FeedbackOpensTheMarket() {
		Assert.Contains("open market://details?id=com.dordavan.spikeybird", Play("feedback"));
	}

	[Fact]
	public void BackQuits() {
		// Run stops once Application.quit is set, so "play" is never read.
		string[] lines = Play("back", "play");
		Assert.Contains("quit", lines);
		Assert.Empty(Panel(lines, "game"));
	}

	[Fact]
	public void HighScoreIsKeptOnlyWhenBeaten() {
		string[] lines = Play("play", "tap", "hit Left", "hit Right", "hit ObstacleTop", "replay", "tap", "hit Left", "hit ObstacleTop");
		Assert.Equal("over: score 1, best 2, played 2, sound Textures/ButtonSoundOn", lines[^1]);
	}

	[Fact]
	public void OnlySpikesAndObstaclesEndARoundAndTapsOrHitsAfterDoNotCount() {
		string[] lines = Play("play", "tap", "hit Score", "hit Bird", "hit ObstacleBottom", "tap", "hit Left", "hit ObstacleTop");
		string[] game = Panel(lines, "game");
		// The game lines follow play, tap, hit Score, hit Bird, hit ObstacleBottom and three more
		// commands; hits on Score and Bird change nothing, and the last three lines must equal the
		// one after the obstacle.
		Assert.Equal(game[1], game[3]);
		Assert.NotEqual(game[3], game[4]);
		Assert.Equal(new[] { game[4], game[4], game[4] }, game[5..]);
		Assert.Single(lines, "sound BirdDie, volume 1");
		Assert.Equal(1, PlayerPrefs.GetInt("GamesPlayed", 0));
	}

	[Fact]
	public void WallsPutSpikesOutOnTheSideAhead() {
		string[] game = Panel(Play("play", "tap", "hit Left", "hit Right", "hit Left"), "game");
		// s[..4] cuts each name to "Left" or "Righ"; game[2..] skips the lines after play and the
		// first tap.
		string[][] sides = game[2..].Select(l => SpikesOut(l).Select(s => s[..4]).Distinct().ToArray()).ToArray();
		Assert.Equal(new[] { new[] { "Righ" }, new[] { "Left" }, new[] { "Righ" } }, sides);
		Assert.StartsWith("game: score 2, bird Bird1 Nothing, velocity (-5, 10),", game[3]);
	}
}
