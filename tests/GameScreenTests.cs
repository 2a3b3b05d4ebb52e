/*
 * Runs the game through GameScreen in xUnit facts and checks what the scene shows, saves and
 * plays. Each test drives frames, taps and contacts as the example program does, then reads
 * GameControl fields, component states and PlayerPrefs. The engine and PlayerPrefs are static and
 * shared across tests, so tests run one at a time. The constructor wipes PlayerPrefs and builds
 * the scene before each test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time, each on a freshly built GameScreen.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameScreenTests {

	GameControl control => GameScreen.control;
	GameObject bird => GameScreen.bird;

	/// <summary>
	/// xUnit builds a new instance for every test, so each test starts with empty prefs and a new
	/// scene.
	/// </summary>
	public GameScreenTests() {
		PlayerPrefs.DeleteAll();
		GameScreen.Load();
	}

	/// <summary>
	/// The pref is written before Load because the game reads it in Awake or Start during Load's
	/// first frame.
	/// </summary>
	static void Reload(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		GameScreen.Load();
	}

	[Fact]
	public void GameScreenOpensOnTheStartTextWithTheSavedHighScore() {
		Reload("highScore", 7);
		Assert.True(control.startGameText.activeSelf);
		Assert.False(bird.activeSelf);
		Assert.Equal("7", control.highScoreText.text);
	}

	[Fact]
	public void TheFirstTapShowsTheBirdAndTapsFlapItUntilTheGameIsOver() {
		GameScreen.Frame(true);
		Assert.False(control.startGameText.activeSelf);
		Assert.True(bird.activeSelf);
		GameScreen.Frame();
		float y = bird.transform.position.y;
		// Update runs before bodies move in the same frame, so the flap already raises y within
		// this frame.
		GameScreen.Frame(true);
		Assert.True(bird.transform.position.y > y);

		var body = bird.GetComponent<Rigidbody2D>();
		// With velocity zeroed, only a flap could make it nonzero, which proves a tap is ignored
		// once the game is over.
		body.velocity = new Vector2(0, 0);
		control.gameOver = true;
		GameScreen.Frame(true);
		Assert.Equal(0, body.velocity.y);
	}

	[Fact]
	public void AHoopMovesIntoViewEverySpawnRateSecondsAndIsParkedWhileTheBirdIsHidden() {
		var pool = GameScreen.pool;
		GameScreen.Frame(true);
		// 0.1 s is 5 frames, so the spawn falls in the last of them and not before.
		GameScreen.Wait(pool.spawnRate - 0.1f);
		Assert.All(GameScreen.PoolHoops(), h => Assert.True(GameScreen.Parked(h)));
		GameScreen.Wait(0.1f);
		var inView = Assert.Single(GameScreen.PoolHoops(), h => !GameScreen.Parked(h));
		Assert.InRange(inView.transform.localPosition.x, 50, 200);
		Assert.InRange(inView.transform.localPosition.y, -235, 290);

		// A ground contact costs a life and the pool's hoops all go back to the parked point.
		GameScreen.Contact(GameScreen.ground[0], false);
		Assert.All(GameScreen.PoolHoops(), h => Assert.True(GameScreen.Parked(h)));
	}

	[Fact]
	public void GroundAndCloudsScrollAndATilePastItsWidthJumpsRight() {
		var tile = GameScreen.ground[0].transform;
		var cloud = control.cloudHolder1.transform;
		float groundX = tile.position.x, cloudX = cloud.position.x;
		GameScreen.Wait(1);
		// After 50 frames the tile has moved by exactly one scrollSpeed, so the speed is per
		// second; the check is to 2 decimals.
		Assert.Equal(groundX + control.scrollSpeed, tile.position.x, 2);
		Assert.Equal(cloudX + control.cloudScrollSpeed, cloud.position.x, 2);

		tile.position = new Vector3(-21.4f, -5, 0);
		GameScreen.Frame();
		// One frame moves the tile by -0.06, and -21.46 stays where it is, so the jump point lies
		// between -21.46 and -21.56.
		Assert.Equal(-21.46f, tile.position.x, 2);
		tile.position = new Vector3(-21.5f, -5, 0);
		GameScreen.Frame();
		// Past that point the tile jumps right by 20.48 × 2.25 − 0.5 = 45.58, from -21.56 to
		// 24.02.
		Assert.Equal(-21.56f + 20.48f * 2.25f - 0.5f, tile.position.x, 2);
	}

	[Fact]
	public void OnlyTheBirdThroughAHoopScoresAndNothingOnceTheGameIsOver() {
		GameScreen.Frame(true);
		GameScreen.Contact(GameScreen.Hoop(), true);
		Assert.Equal((1, 1, "1", "1", 1), (control.score, control.hoopsCleared, control.scoreText.text, control.highScoreText.text, PlayerPrefs.GetInt("highScore", 0)));

		// A trigger between ground and hoop has no bird in it and must not score.
		Engine.Contact(GameScreen.ground[0], GameScreen.Hoop(), true);
		Assert.Equal(1, control.score);

		control.gameOver = true;
		GameScreen.Contact(GameScreen.Hoop(), true);
		// Calling the scoring method directly after game over must not score either.
		control.BirdManScored();
		Assert.Equal(1, control.score);
	}

	[Fact]
	public void BelowTheHighScoreOnlyTheScoreRises() {
		Reload("highScore", 5);
		GameScreen.Frame(true);
		GameScreen.Contact(GameScreen.Hoop(), true);
		Assert.Equal(("1", "5", 5), (control.scoreText.text, control.highScoreText.text, PlayerPrefs.GetInt("highScore", 0)));
	}

	[Fact]
	public void ARimOrTheGroundCostsOneLifeAndATapBringsTheBirdBackAtStartPos() {
		GameScreen.Frame(true);
		GameScreen.Frame(true);
		GameScreen.Wait(0.5f);
		// A rim hit is a non-trigger contact with the hoop and takes lives from 3 to 2.
		GameScreen.Contact(GameScreen.Hoop(), false);
		Assert.Equal(2, control.livesNowRemaining);
		Assert.False(bird.activeSelf);
		Assert.True(control.tapScreenText.activeSelf);
		Assert.False(control.lastLifeText.activeSelf);

		GameScreen.Frame(true);
		Assert.True(bird.activeSelf);
		Assert.Equal(control.startPos, bird.transform.position);
		Assert.Equal("2", control.livesRemNumText.text);
		Assert.False(control.tapScreenText.activeSelf);

		GameScreen.Contact(GameScreen.ground[0], false);
		Assert.Equal(1, control.livesNowRemaining);
		Assert.True(control.lastLifeText.activeSelf);
		Assert.False(control.tapScreenText.activeSelf);
	}

	[Fact]
	public void AContinuedGameGetsBackTheSavedScoreOnTheTapAfterItsFirstLostLife() {
		PlayerPrefs.SetString("GameContinued", "yes");
		// Both prefs are written before the reload; the game shows the bird at once, without the
		// start text.
		Reload("currentScore", 4);
		Assert.True(bird.activeSelf);
		GameScreen.Frame(true);
		GameScreen.Contact(GameScreen.ground[0], false);
		GameScreen.Frame(true);
		Assert.Equal((4, "4"), (control.score, control.scoreText.text));
	}

	[Fact]
	public void TheLastLifeEndsTheGameAndATapLoadsGameScreenAnew() {
		GameScreen.Frame(true);
		GameScreen.Contact(GameScreen.Hoop(), true);
		GameScreen.Contact(GameScreen.ground[0], false);
		// The first ground contact plus two more make three lives lost, which ends the game.
		for (int life = 1; life < 3; life++) {
			GameScreen.Frame(true);
			GameScreen.Contact(GameScreen.ground[0], false);
		}
		Assert.True(control.gameOver);
		Assert.True(control.gameOverTextBox.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("HoopsCleared", 0));

		var old = control;
		// The tap after game over asks for the scene again, so this frame reloads it; the high
		// score of 1 survives because reloading does not clear PlayerPrefs.
		GameScreen.Frame(true);
		Assert.NotSame(old, control);
		Assert.Same(control, GameControl.instance);
		Assert.Equal(("0", "1"), (control.scoreText.text, control.highScoreText.text));
		Assert.True(control.startGameText.activeSelf);
	}

	[Theory]
	[InlineData(15, 0f, 1f, 1f, true)]
	[InlineData(25, 0f, 0f, 1f, true)]
	[InlineData(35, 0f, 0f, 0f, false)]
	public void TheSkyChangesWithTheHoopsClearedAndStarsShowFrom35(int hoops, float r, float g, float b, bool clouds) {
		// The counter is set directly and one frame lets the game pick the sky from it.
		control.hoopsCleared = hoops;
		GameScreen.Frame();
		Assert.Equal(new Color(r, g, b, 1), GameScreen.camera.backgroundColor);
		Assert.Equal((clouds, clouds, !clouds, !clouds), (control.cloudHolder1.activeSelf, control.cloudHolder2.activeSelf, control.starHolder1.activeSelf, control.starHolder2.activeSelf));
	}

	[Fact]
	public void At50TheCountWrapsToZeroAndTheFirstSkyReturns() {
		var sky = GameScreen.camera.backgroundColor;
		control.hoopsCleared = 35;
		GameScreen.Frame();
		// Set to 35 first so the stars are shown, which proves the wrap at 50 brings the clouds
		// back.
		control.hoopsCleared = 50;
		GameScreen.Frame();
		Assert.Equal(0, control.hoopsCleared);
		Assert.Equal(0, PlayerPrefs.GetInt("HoopsCleared", -1));
		Assert.Equal(sky, GameScreen.camera.backgroundColor);
		Assert.True(control.cloudHolder1.activeSelf);
	}

	[Fact]
	public void TheRateButtonOpensTheStorePage() {
		var output = new StringWriter();
		var console = Console.Out;
		// The console is captured because OpenURL only prints, and it is restored before asserting
		// so a failure does not leave output redirected.
		Console.SetOut(output);
		GameScreen.rateButton.onClick.Invoke();
		Console.SetOut(console);
		Assert.Contains("opens market://details?id=", output.ToString());
	}
}
