/*
 * Sets the camera background from GameControl's hoop count: cyan at 15, blue at 25, black at 35,
 * and at 50 the count is reset and saved and the Start colour returns.
 */
using UnityEngine;

public class CameraFunction : MonoBehaviour {

	Camera camera;
	Color color;

	// Use this for initialization
	void Start () {
	
		camera = GetComponent<Camera>();

		color = camera.backgroundColor;

	}
	
	// Update is called once per frame
	void Update () {

		// Only exact counts match, so each colour stays until the next threshold.
		if (GameControl.instance.hoopsCleared == 15){

			camera.backgroundColor = Color.cyan;

		} 	else if (GameControl.instance.hoopsCleared == 25){

			camera.backgroundColor = Color.blue;

		} 	else if (GameControl.instance.hoopsCleared == 35){

			camera.backgroundColor = Color.black;

		} 	else if (GameControl.instance.hoopsCleared == 50){

			GameControl.instance.hoopsCleared = 0;
			PlayerPrefs.SetInt("HoopsCleared", GameControl.instance.hoopsCleared);

			camera.backgroundColor = color;

		}
		
	}
}
