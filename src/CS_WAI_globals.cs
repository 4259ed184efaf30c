using UnityEngine;

public class CS_WAI_globals : MonoBehaviour {

	public static int gWaiCount;
	public static int gWaiStatus;
	// Use this for initialization
	void Start () {

		// No animal is revealed and the spawner waits.
		gWaiCount = 0;
		gWaiStatus = 0;
	
	}
}
