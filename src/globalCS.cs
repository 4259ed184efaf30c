using UnityEngine;

public class globalCS : MonoBehaviour {

	public static int gQuit;
	public static int gMenuReady;
	// Use this for initialization
	void Start () {

		// The menu takes the pointer once the title page has started.
		gQuit = 0;
		gMenuReady = 1;
	
	}
}
