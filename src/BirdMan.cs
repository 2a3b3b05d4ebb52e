using UnityEngine;

public class BirdMan : MonoBehaviour {

	public float upForce = 5f; 								// Upward speed given by each flap

	Rigidbody2D rb2d; 										// Holds the BirdMan rigidbody component

	// Use this for initialization
	void Start () {

		rb2d = GetComponent<Rigidbody2D> ();

	}

	// Update is called once per frame
	void Update () {

		// While the game is not over a tap flaps the BirdMan upward
		if (GameControl.instance.gameOver == false && Input.GetMouseButtonDown(0)){

			rb2d.velocity = new Vector2 (0, upForce);

		}
	}

	// Detects whether the BirdMan hit anything solid
	void OnCollisionEnter2D(Collision2D collision){

		// The BirdMan stops where it hit, so it is still when it comes back at startPos
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);

		// A hoop's rim is handled by Hoops, so only the ground costs a life here
		if (!GameControl.instance.gameOver && collision.gameObject.GetComponent<Hoops>() == null){

			GameControl.instance.BirdManDied();

			GameControl.instance.GroundDeath();

		}
	}
}
