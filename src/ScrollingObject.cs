using UnityEngine;

public class ScrollingObject : MonoBehaviour {

	Rigidbody2D rb2d;

	// Use this for initialization
	void Start () { 			// Occurs when game is loaded

		rb2d = GetComponent<Rigidbody2D> ();

		// Scroll speed is read only at start, so changing scrollSpeed afterwards does not move
		// this object faster.
		rb2d.velocity = new Vector2 (GameControl.instance.scrollSpeed, 0);
	}

	void Update () {

	}
}
