using UnityEngine;

/// <summary>
/// Sets a fixed 0.6 aspect ratio and keeps the screen from dimming while playing.
/// </summary>
public class csMyCamera : MonoBehaviour {
    void Start () {
		Camera.main.aspect = 0.6f;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }    

	/// <summary>
	/// Never called from the code shown here.
	/// </summary>
	void SetupCamera() {
		float width = Screen.width;
		float height = Screen.height;
		
		Camera camera = Camera.main;
		camera.aspect = width / height;
		
		float nw = Screen.width/width;
		float nh = Screen.height/height;
		
		float normal = (nh/(nw/100) - 100) / 200;
		float wormally = (nw/(nh/100) - 100) / 200;

		if(nh>nw) { normal = 0; } else { wormally = 0; }
		float x = camera.rect.x + Mathf.Abs(normal);
		float y = camera.rect.y + Mathf.Abs(wormally);
		float w = camera.rect.width + normal*2;
		float height1 = camera.rect.height + wormally*2; 		
		
		camera.rect = new Rect(x, y, w, height1 );
	}
}
