// The engine's part: builds GameScreen as the scene file would, runs its frames and feeds it the
// taps and the contacts that physics would detect, one typed command a frame.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Builds the scene and runs its first frame, so the first printed screen already shows what Awake
// and Start set up.
GameScreen.Load();
Console.WriteLine(GameScreen.Screen());
string line;
// Input ends at end of stream or at a line that is "quit" once trimmed; blank lines fall to the
// default case, since FirstOrDefault gives null.
while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	switch (words.FirstOrDefault()) {
		case "tap": GameScreen.Frame(true); break;
		// Only "wait" followed by exactly one number, read with a dot as the decimal mark whatever
		// the machine's culture, runs frames; "wait", "wait x" or "wait 1 2" all count as unknown
		// commands.
		case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
			GameScreen.Wait(seconds); break;
		// "through" and "rim" both touch the hoop that Hoop picks; a trigger contact reaches
		// OnTriggerEnter2D, a non-trigger one reaches OnCollisionEnter2D.
		case "through": GameScreen.Contact(GameScreen.Hoop(), true); break;
		case "rim": GameScreen.Contact(GameScreen.Hoop(), false); break;
		case "ground": GameScreen.Contact(GameScreen.ground[0], false); break;
		// The button's listeners run outside any frame, so a frame follows to let the game react
		// before the screen is printed.
		case "rate": GameScreen.rateButton.onClick.Invoke(); GameScreen.Frame(); break;
		// continue skips printing the screen, so an unknown command changes nothing and shows
		// nothing but the message.
		default: Console.WriteLine("unknown command: " + line); continue;
	}
	Console.WriteLine(GameScreen.Screen());
}

public static class GameScreen {

	/// <summary>
	/// Fixed length of every frame: Wait turns one second into 50 frames, and each Rigidbody2D
	/// moves velocity times 0.02 per frame.
	/// </summary>
	public const float FrameTime = 0.02f;

	public static GameControl control;
	public static Camera camera;
	public static GameObject bird;
	public static GameObject[] ground;
	public static HoopsPool pool;
	public static Button rateButton;

	// Destroys the old scene, builds GameScreen anew and runs its first frame.
	public static void Load() {
		Engine.Unload();
		camera = new GameObject("Main Camera").AddComponent<Camera>();
		camera.backgroundColor = new Color(0.3f, 0.7f, 1f, 1f);
		camera.gameObject.AddComponent<CameraFunction>();

		var gameControl = new GameObject("GameControl");
		gameControl.AddComponent<AudioSource>();
		control = gameControl.AddComponent<GameControl>();
		control.scoreText = Label("ScoreText", "0");
		control.highScoreText = Label("HighScoreText", "0");
		control.livesRemNumText = Label("LivesText", "3");
		control.startGameText = new GameObject("start text");
		control.tapScreenText = Hidden("tap text");
		control.lastLifeText = Hidden("last-life text");
		control.gameOverTextBox = Hidden("game-over text");
		control.scored = new AudioClip { name = "scored" };
		control.groundDeath = new AudioClip { name = "ground death" };
		control.hoopDeath = new AudioClip { name = "hoop death" };
		control.startPos = new Vector3(-5, 0, 0);

		// The bird starts inactive, so it gets no Awake, Start or Update and ignores contacts
		// until something activates it.
		bird = control.FlappyBirdMan = Hidden("FlappyBirdMan");
		bird.tag = "BirdMan";
		bird.transform.position = control.startPos;
		bird.AddComponent<BirdMan>();
		bird.AddComponent<Rigidbody2D>();
		bird.AddComponent<Collider2D>();

		pool = new GameObject("HoopsPool").AddComponent<HoopsPool>();
		pool.canvas = new GameObject("Canvas").AddComponent<Canvas>();
		pool.hoop = new GameObject("Hoop");
		pool.hoop.AddComponent<Hoops>();
		pool.hoop.AddComponent<Collider2D>();
		// Out of Engine.objects the prefab gets no frames, and PoolHoops, which only scans
		// Engine.objects, never counts it among the pool.
		Engine.objects.Remove(pool.hoop); 		// A prefab is an asset, not part of the scene

		ground = new[] { Tile<ScrollingObject>("Ground1", 0, -5), Tile<ScrollingObject>("Ground2", 22.79f, -5) };
		control.cloudHolder1 = Tile<ScrollingClouds>("CloudHolder1", 0, 4);
		control.cloudHolder2 = Tile<ScrollingClouds>("CloudHolder2", 22.79f, 4);
		control.starHolder1 = Tile<ScrollingClouds>("StarHolder1", 0, 4);
		control.starHolder2 = Tile<ScrollingClouds>("StarHolder2", 22.79f, 4);

		rateButton = new GameObject("RateButton").AddComponent<Button>();
		rateButton.gameObject.AddComponent<RateTheGame>().appRating = rateButton;
		// Awake and Start of every behaviour built above run here, in that order, before the first
		// Update.
		Engine.Frame(FrameTime);
	}

	static Text Label(string name, string text) {
		var label = new GameObject(name).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static GameObject Hidden(string name) {
		var hidden = new GameObject(name);
		hidden.SetActive(false);
		return hidden;
	}

	/// <summary>
	/// Each tile carries a scrolling behaviour of type T, a RepeatingBackground, a collider 20.48
	/// wide and a body; the tiles differ only in T and position.
	/// </summary>
	static GameObject Tile<T>(string name, float x, float y) where T : MonoBehaviour, new() {
		var tile = new GameObject(name);
		tile.AddComponent<T>();
		tile.AddComponent<RepeatingBackground>();
		tile.AddComponent<BoxCollider2D>().size = new Vector2(20.48f, 1);
		tile.AddComponent<Rigidbody2D>();
		tile.transform.position = new Vector3(x, y, 0);
		return tile;
	}

	// One frame; GameScreen is loaded anew after it when the game asked for it.
	public static void Frame(bool tap = false) {
		Engine.Frame(FrameTime, tap);
		// A scene request takes effect only after the whole frame has run; Load then destroys
		// every object, so control, bird, pool and the rest point to new objects afterwards.
		if (SceneManager.sceneAsked == "GameScreen") {
			SceneManager.sceneAsked = null;
			Load();
		}
	}

	public static void Wait(float seconds) {
		// Frames are counted by rounding to even: 1 second gives 50 frames, 0.01 gives 0.5, which
		// rounds to 0, and a negative time runs none.
		for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
	}

	// The bird touches another object, then a frame runs.
	public static void Contact(GameObject other, bool trigger) {
		// Engine.Contact does nothing when either object is inactive; the frame still runs
		// afterwards.
		Engine.Contact(bird, other, trigger);
		Frame();
	}

	public static GameObject[] PoolHoops() => Engine.objects.Where(o => o.GetComponent<Hoops>() != null).ToArray();

	/// <summary>
	/// A hoop counts as parked only when its local position equals this exact point; any hoop
	/// elsewhere counts as in view.
	/// </summary>
	public static bool Parked(GameObject hoop) => hoop.transform.localPosition == new Vector3(-900, -500, 0);

	// The first hoop in view, else the first of the pool.
	public static GameObject Hoop() => PoolHoops().OrderBy(Parked).First();

	static string At(Vector3 p) => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", p.x, p.y);

	// What the screen shows.
	public static string Screen() {
		// Only these four objects are listed, by name, and only the active ones.
		var texts = new[] { control.startGameText, control.tapScreenText, control.lastLifeText, control.gameOverTextBox };
		// The sky line reports clouds whenever cloudHolder1 is active, whatever the other holders
		// show; hoop positions are local, ground positions world.
		return $"score {control.scoreText.text}, high score {control.highScoreText.text}, lives {control.livesRemNumText.text}\n"
			+ $"texts shown: {string.Join(", ", texts.Where(t => t.activeSelf).Select(t => t.name))}\n"
			+ $"bird: {(bird.activeSelf ? At(bird.transform.position) : "hidden")}\n"
			+ $"sky: {camera.backgroundColor}, {(control.cloudHolder1.activeSelf ? "clouds" : "stars")}\n"
			+ $"hoops in view: {string.Join(" ", PoolHoops().Where(h => !Parked(h)).Select(h => At(h.transform.localPosition)))}\n"
			+ $"ground x: {string.Join(" ", ground.Select(g => g.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture)))}\n";
	}
}
