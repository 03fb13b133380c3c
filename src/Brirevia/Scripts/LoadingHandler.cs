/*
 * Loading screen that stretches its textured quad to cover the tk2d camera's screen extents. It
 * then starts loading the "Play" scene asynchronously and shows the platform activity indicator.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class LoadingHandler : MonoBehaviour {

	public tk2dCamera cam;

	// Use this for initialization
	void Start () {
		StretchScale();

		Application.LoadLevelAsync("Play");
		Handheld.StartActivityIndicator();
	}

	private void StretchScale() {
		Texture tex		= GetComponent<Renderer>().sharedMaterial.mainTexture;
		Rect screenRect = cam.ScreenExtents;
		float imageRatio = (float)tex.width / tex.height;
		float screenRatio = screenRect.width / screenRect.height;
		
		// An image wider than the screen matches the screen height and overflows in width.
		// Otherwise it matches the width. For example, a 2:1 image on a 16:9 screen of height 10
		// gets a scale of 20×10.
		if (imageRatio > screenRatio) {
			transform.localScale = new Vector3( screenRect.height * imageRatio, screenRect.height, 1.0f );
		}
		else {
			transform.localScale = new Vector3( screenRect.width, screenRect.width / imageRatio, 1.0f );
		}	
	}
}
