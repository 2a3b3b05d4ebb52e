using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HoopsPool : MonoBehaviour {

	public GameObject hoop; 											// Holds the hoop prefab
	public Canvas canvas; 												// Holds the canvas
	GameObject[] allHoops;

	public int hoopPoolSize = 8; 											// Sets the number of hoops within the object pool
	private int currentHoop; 											// Int variable to hold the index of the current hoop

	public float spawnRate = 3f; 										// Float variable holding the spawn rate
	public float xHoopsMin = 20f; 										// Sets the X hoop min
	public float xHoopsMax = 50f; 										// Sets the X hoop max
	public float yHoopsMin = -235f; 									// Sets the Y hoop min
	public float yHoopsMax = 290f; 										// Sets the Y hoop max
	public float distanceAdjusterMin = 30f; 							// Sets the distance adjuster min
	public float distanceAdjusterMax = 150f; 							// Sets the distance adjuster max

	private Vector3 objectPoolPosition = new Vector3( -750f, -500f, 0f); 		// Sets the pool location
	private float timeSinceLastSpawned;									// Float variable holding the time since the last hoop was spawned


	// Use this for initialization
	void Start () {

		// Hoops are made once and reused; none are created or destroyed during play.
		allHoops = new GameObject[hoopPoolSize];

		for (int i = 0; i < hoopPoolSize; i++){

			allHoops[i] = (GameObject)Instantiate(hoop, objectPoolPosition, Quaternion.identity); 
			allHoops[i].transform.SetParent(canvas.transform);
			allHoops[i].transform.localScale = new Vector3(1f, 1f, 1f);
			// Local position off to the left of the canvas keeps idle hoops out of view.
			allHoops[i].transform.localPosition = new Vector3(-900, -500, 0f);


		}
	}

	// Update is called once per frame
	void Update () {

		// While the bird is inactive the spawn timer is held at 0 and every hoop is sent back off
		// screen.
		if (GameControl.instance.birdManNotActive == false){

			timeSinceLastSpawned += Time.deltaTime;

		} 	else {

			timeSinceLastSpawned = 0;

			for (int i = 0; i < hoopPoolSize; i++){

				allHoops[i].transform.SetParent(canvas.transform);
				allHoops[i].transform.localScale = new Vector3(1f, 1f, 1f);
				allHoops[i].transform.localPosition = new Vector3(-900, -500, 0f);


			}
		}

		// One hoop is moved every spawnRate seconds, default 3.
		if (!GameControl.instance.gameOver && timeSinceLastSpawned >= spawnRate){

				timeSinceLastSpawned = 0;

				SpawnHoop();
			
		}
	}


	void SpawnHoop (){

		float x = Random.Range (xHoopsMin, xHoopsMax);
		float y = Random.Range (yHoopsMin, yHoopsMax); 
		// Final x is x plus adjuster, e.g. 20 + 30 = 50 up to 50 + 150 = 200.
		float distanceAdjuster = Random.Range (distanceAdjusterMin, distanceAdjusterMax);
		// The upper bound is exclusive, so any index of the pool can be picked.
		currentHoop = Random.Range( 0, hoopPoolSize);

		allHoops [currentHoop].transform.localPosition = new Vector3 (x + distanceAdjuster, y, 0);

	} 
}
