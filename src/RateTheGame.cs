using UnityEngine;
using UnityEngine.UI;

public class RateTheGame : MonoBehaviour
{
    // Access the game control's butten

    public Button appRating;

    /// <summary>
    /// The click handler is attached in code, so the button needs no RateGame entry in the
    /// Inspector.
    /// </summary>
    private void Start()
    {
        // Get the button component and use it as a value

        Button btn = appRating.GetComponent<Button>();

        // Add a listener to the button to carry out a function if a click action happens

        btn.onClick.AddListener(RateGame);
    }

    // Function to open the game's store page

    public void RateGame()
    {
        // A market scheme URL opens the store page in the Android store app.
        Application.OpenURL("market://details?id=com.BriteNex.FlappyBirdMan/");
    }
}
