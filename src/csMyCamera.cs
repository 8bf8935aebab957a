/*
 * Fixes the main camera to a portrait aspect and stops the device screen from dimming while the
 * game runs.
 */
using UnityEngine;

public class csMyCamera : MonoBehaviour {
    void Start () {
		// Aspect is width over height, so 0.6 gives a 3:5 portrait view whatever the real screen
		// shape.
		Camera.main.aspect = 0.6f;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }    

	/// <summary>
	/// Never called.
	/// </summary>
	void SetupCamera() {
		float width = Screen.width;
		float height = Screen.height;
		
		Camera camera = Camera.main;
		camera.aspect = width / height;
		
		float nw = Screen.width/width;
		float nh = Screen.height/height;
		
		float marginX = (nh/(nw/100) - 100) / 200;
		float marginY = (nw/(nh/100) - 100) / 200;

		if(nh>nw) { marginX = 0; } else { marginY = 0; }
		float x = camera.rect.x + Mathf.Abs(marginX);
		float y = camera.rect.y + Mathf.Abs(marginY);
		float w = camera.rect.width + marginX*2;
		float h = camera.rect.height + marginY*2; 		
		
		camera.rect = new Rect(x, y, w, h );
	}
}
