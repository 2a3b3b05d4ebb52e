using UnityEngine;

public class Hoops : MonoBehaviour {
    
	// Detects whether the hoops collider had collided with anything else
	void OnTriggerEnter2D(Collider2D coll) {

		// Checks whether the colliding game object is the flappybirdman game object

		if (!GameControl.instance.gameOver && coll.GetComponent<BirdMan>() != null){

			GameControl.instance.BirdManScored();

			GameControl.instance.wentThroughHoop = true;

		}
	}

	// Detects whether the hoops collider touching any colliders
	void OnCollisionEnter2D(Collision2D collision)
    {
		// A solid hit on the hoop's rim costs a life; this check goes by tag, not component.
		if (!GameControl.instance.gameOver && collision.gameObject.tag == "BirdMan")
        {

			GameControl.instance.BirdManDied();

			GameControl.instance.HoopDeath();
        }
    }
}
