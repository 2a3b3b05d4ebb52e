using UnityEngine;

public class ScrollingClouds : MonoBehaviour {

	Rigidbody2D rb2d; 										// Variable Holding the cloud rigidbody component

	// Use this for initialization
	void Start () {

		rb2d = GetComponent<Rigidbody2D> (); 				// Get the component

		// Velocity is set once at start; later changes to cloudScrollSpeed have no effect on
		// existing clouds.
		rb2d.velocity = new Vector2 (GameControl.instance.cloudScrollSpeed, 0); // Set a velocity varaible with specific coords
	}
}
