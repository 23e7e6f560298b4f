/*
 * Checks the level's scripts through the stub engine: each test starts from a cleared engine and a
 * new Level, advances it with Run in 0.02 s frames, and checks floating, the monster chase and
 * buzz, squeak delays, the end-game fade, the escape menu and the wind trigger.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, as the engine's state is static: its tests run one at a time.
public class GameTests {
	Level level;

	public GameTests() {
		// Engine.Reset clears objects and coroutines and sets timeScale to 1, but Time.time
		// carries on from earlier tests; Level sets the loaded level back to 1.
		Engine.Reset();
		level = new Level();
	}

	static void Run(float seconds) {
		// The frame count is rounded to the nearest whole frame: Run(0.04f) makes 2 frames,
		// Run(1.04f) makes 52 and Run(10.1f) makes 505.
		for (var frames = seconds * 50; frames > 0.5f; frames--) Engine.Frame(0.02f);
	}

	[Fact]
	public void BoxFloatsAtWaterHeight() {
		Run(1);
		Level.Enter(level.box, level.water);
		Run(7);
		Assert.Equal(2, level.box.transform.position.y, 0.02f);
	}

	[Fact]
	public void MonstersChaseAngrilyUntilThePlayerIsInLight() {
		Run(4);
		Assert.Equal("AngryBuzz AngryBuzz", Level.Buzz());
		Assert.True(level.MonsterDistance() < 1);
		level.playerState.playerInLight = true;
		Run(1);
		Assert.Equal("Buzz Buzz", Level.Buzz());
	}

	[Fact]
	public void SqueaksStopThenPlayAfterRandomDelays() {
		// Each clone gets a memberwise copy of every component of the squeak object, so its
		// scripts come along.
		var squeaks = Enumerable.Range(0, 20).Select(i => (AudioSource)Object.Instantiate(level.squeak, default, Quaternion.identity)).ToList();
		squeaks.ForEach(s => s.Play());
		Run(0.04f);
		Assert.Contains(squeaks, s => !s.isPlaying);
		Run(2);
		Assert.All(squeaks, s => Assert.True(s.isPlaying));
	}

	[Fact]
	public void GameEndsOnceInLevelZero() {
		Run(10.1f);
		Assert.Single(Engine.All<GUITexture>());
		Run(2);
		Assert.Equal(0, Application.loadedLevel);
	}

	void Escape(bool menuShows) {
		// Input.pressed is cleared after one frame, so each call is one separate press.
		Input.pressed = "Escape";
		Run(0.02f);
		Assert.Equal(menuShows, level.menu.UI.active);
		Assert.Equal(menuShows ? 0 : 1, Time.timeScale);
	}

	[Fact]
	public void MenuPausesResumesRestartsAndQuits() {
		Escape(true);
		Escape(false);
		Escape(true);
		level.menu.OnResume();
		Assert.False(level.menu.UI.active);
		level.menu.OnRestart();
		Run(0.6f);
		Assert.Equal(1, Application.loadedLevel);
		// The load destroys the old scene objects, so the player's Collider turns false through
		// Object's bool conversion.
		Assert.False(level.player);
		level.menu.OnQuit();
		Run(0.6f);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void MonstersSpawnAtZeroAndTen() {
		Run(0.02f);
		Assert.Equal(new[] { 0f, 10f }, Engine.All<ChasePlayer>().Select(m => m.transform.position.x));
	}

	[Fact]
	public void FadeRisesLoadsFallsAndCleansUp() {
		LevelLoadFade.FadeAndLoadLevel(0, Color.black, 1);
		var fade = Engine.All<GUITexture>().Single();
		Run(0.5f);
		Assert.Equal(0.5f, fade.color.a, 0.05f);
		Run(1.04f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(0.5f, fade.color.a, 0.05f);
		Run(1);
		Assert.False(fade);
		Assert.False(fade.texture);
	}

	[Fact]
	public void WindPlaysOnceForThePlayer() {
		Level.Enter(level.wind, level.water);
		Assert.False(level.wind.isPlaying);
		Level.Enter(level.wind, level.player);
		Assert.True(level.wind.isPlaying);
		Run(0.02f);
		level.wind.Stop();
		Level.Enter(level.wind, level.player);
		Assert.False(level.wind.isPlaying);
	}
}
