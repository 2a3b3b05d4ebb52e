using UnityEngine;

public class RepeatingBackground : MonoBehaviour {

	BoxCollider2D groundCollider; 								// Holds the cloud game object's collider 2d
	float groundHorizontalLength = 20.48f; 						// Float variable holding the length of the cloud image

	void Start () {

		groundCollider = GetComponent<BoxCollider2D>(); 		// Get the components

		// The collider width replaces the default length, so the collider must match the image
		// width.
		groundHorizontalLength = groundCollider.size.x; 		// Assign it as a value

	}
	

	void Update () {

		// The extra 1 unit makes sure the tile is fully off screen before it is moved.
		if (transform.position.x < -groundHorizontalLength - 1f){	// If the X pos of the cloud is less than the value of the cloud's length

			RepositionBackground(); 							// call the RepositionBackground method

		}
	}

	// Reposition the background, seamlessly

	void RepositionBackground(){

		// Jump is 2.25 lengths minus 0.5; with 20.48 that is 45.58 units to the right.
		Vector2 groundOffset = new Vector2(groundHorizontalLength * 2.25f - .5f, 0); 	// New Vector2 value containing the cloud length, X and Y units
		transform.position = (Vector2)transform.position + groundOffset;				// New position as the Vector2 value

	}
}
