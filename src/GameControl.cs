using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControl : MonoBehaviour {

	public static GameControl instance;

	public GameObject gameOverTextBox; 						// For the gameOverTextBox
	public GameObject mainMenuText; 						// For the mainMenuText
	public GameObject lastLifeText;
	public GameObject tapScreenText; 						// For the text holding the tap/click to start text
	public GameObject FlappyBirdMan; 						// The Flappy BirdMan gameobject
	public GameObject startGameText; 						// The game starttext
	public GameObject cloudHolder1;							// The first cloud holder
	public GameObject cloudHolder2;							// The second cloud holder
	public GameObject starHolder1;							// The first star holder
	public GameObject starHolder2;							// The second star holder

	private AudioSource source; 							// The AudioSource component
	public AudioClip scored; 								// Music clip - scored
	public AudioClip groundDeath; 							// Music clip - ground death
	public AudioClip hoopDeath; 							// Music clip - hoop death

	public bool gameOver = false; 							// Is the game over?
	public float cloudScrollSpeed = -1.5f; 					// Variable holding cloud scroll speed
	public float scrollSpeed = -3f; 						// Variable holding ground scroll speed

	public Vector3 startPos;

	public bool diedFromTrigger;
	public bool wentThroughHoop;
	public bool rewardAdWatched;
	public bool birdManNotActive = true; 					// Value holding whether the BirdMan is active or not
	public bool gameAtStart = true; 						// Value holding whether the BirdMan is at the start of the game or not
	public bool startNewGame;
	public bool gameIsContinuing;
	public bool gameOverTextOff;

	public int score; 										// Holds the score
	public int currentScore;
	public int livesNowRemaining = 3; 						// Holds the number of lives remaining left
	public int hoopsCleared;
	private int currentHighScore; 							// Holds the high score

	public Text scoreText; 									// Holds the game score
	public Text highScoreText; 								// Holds the high score
	public Text livesRemNumText;

	public string wasGameContinued = string.Empty;

	// Use this for initialization
	void Awake () {

		// Only the first GameControl becomes the shared instance; later copies destroy their own
		// GameObject.
		if (instance == null){

            instance = this;

        } else if (instance != this){

			Destroy(gameObject);

		}

		// Set the AudioSource component as the source variable

		source = GetComponent<AudioSource>();

		// The highscore set to 0 initially and the displayed as text

		currentHighScore = PlayerPrefs.GetInt("highScore", currentHighScore);
		highScoreText.text = currentHighScore.ToString();

		wasGameContinued = PlayerPrefs.GetString("GameContinued", wasGameContinued);

		// "yes" in PlayerPrefs means the previous scene ended mid-game, so the bird is shown
		// straight away without the start prompt.
		if(wasGameContinued == "yes"){

			startGameText.SetActive(false);
			FlappyBirdMan.SetActive(true);
			birdManNotActive = false;

		}

	}

	void Update () {

		if (startNewGame == true) {

			if (Input.GetMouseButtonDown (0)) {

				RestartGame ();

			}
		}	

		if (gameOverTextOff == true){

			gameOverTextBox.SetActive(false);

			gameOverTextOff = false;

		}

		// At 35 or more hoops clouds are swapped for stars; below 35 they are swapped back, so the
		// two checks together cover every count.
		if (instance.hoopsCleared >= 35){

			cloudHolder1.SetActive(false);
			cloudHolder2.SetActive(false);

			starHolder1.SetActive(true);
			starHolder2.SetActive(true);

		}

		if (instance.hoopsCleared < 35){

			cloudHolder1.SetActive(true);
			cloudHolder2.SetActive(true);

			starHolder1.SetActive(false);
			starHolder2.SetActive(false);

		}

		// The first tap starts a fresh game; later taps after a lost life resume through the
		// gameIsContinuing branch.
		if (gameOver == false && gameAtStart == true && Input.GetMouseButtonDown(0)){

			startGameText.SetActive(false);
			FlappyBirdMan.SetActive(true);
			birdManNotActive = false;
			gameAtStart = false;

		} 	else if (gameOver == false && gameIsContinuing == true && Input.GetMouseButtonDown(0)){
	
			startGameText.SetActive(false);
			FlappyBirdMan.SetActive(true);
			birdManNotActive = false;

			gameIsContinuing = false;
			lastLifeText.SetActive(false);

			if (livesNowRemaining >= 1) {

				livesRemNumText.text = livesNowRemaining.ToString ();
				tapScreenText.SetActive(false);
				lastLifeText.SetActive (false);

			}

			// Score and hoop count are restored from PlayerPrefs and the flag is cleared, so the
			// restore happens once per continued game.
			if (wasGameContinued == "yes"){

				source.Play();

				FlappyBirdMan.transform.position = startPos;

				currentScore = PlayerPrefs.GetInt("currentScore", currentScore);
				
				score = currentScore;

				hoopsCleared = PlayerPrefs.GetInt("HoopsCleared", hoopsCleared);

				scoreText.text = score.ToString();

				wasGameContinued = string.Empty;

				PlayerPrefs.SetString("GameContinued", wasGameContinued);

			}
		}
	}

	public void RestartGame(){

		// Reload the current game scene

		SceneManager.LoadScene ("GameScreen");

		// Runs after LoadScene is requested, since the scene switch takes effect later in the
		// frame.
		startNewGame = false;
	}
	
	// Method for when the BirdMan scores - increases score by 1 then displays it on screen
	public void BirdManScored(){

		if (gameOver == true){

			return;

		}

		// While score equals the high score both rise together, so a new record is saved on every
		// hoop.
		if (score == currentHighScore) {

			source.PlayOneShot(scored);
			currentHighScore++;
			score++;
			hoopsCleared++;
			scoreText.text = score.ToString ();
			highScoreText.text = currentHighScore.ToString ();
			PlayerPrefs.SetInt ("highScore", currentHighScore);

		} else if (score < currentHighScore){

			source.PlayOneShot(scored);
			score++;
			hoopsCleared++;
			scoreText.text = score.ToString();

		}
	}


  	public void BirdManDied(){

		livesNowRemaining--;

		// Score is saved on every death so a continued game can restore it; until that restore
		// the previous session's saved score is kept.
		if (wasGameContinued != "yes"){

			currentScore = score;
			PlayerPrefs.SetInt("currentScore", currentScore);

		}

		birdManNotActive = true;

		FlappyBirdMan.SetActive(false);

		// At 2 or more lives left the tap prompt shows; at exactly 1 the last-life text shows
		// instead.
		if (livesNowRemaining >= 1){

			FlappyBirdMan.transform.position = startPos;

			gameIsContinuing = true;

			if (livesNowRemaining > 1){

				tapScreenText.SetActive(true);

			} else if (livesNowRemaining == 1){

				lastLifeText.SetActive(true);

			}				

		} 	else if (livesNowRemaining == 0){

			// The hoop count is saved only when all lives are gone.
			PlayerPrefs.SetInt("HoopsCleared", hoopsCleared);

			gameOver = true;

			// A tap now plays again: Update restarts the game while this is set.
			startNewGame = true;

			gameIsContinuing = false;

			gameOverTextBox.SetActive(true);

			source.Stop();

		}		
	}
	 
	public void GroundDeath(){
		
		source.PlayOneShot(groundDeath);

	}

	public void HoopDeath(){
		
		source.PlayOneShot(hoopDeath);

	}
}
