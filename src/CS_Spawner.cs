using UnityEngine;

public class CS_Spawner : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
		// Moves status 3 on to 4 in the first frame it sees 3.
		if (CS_WAI_globals.gWaiStatus == 3) {

			CS_WAI_globals.gWaiStatus = 4;
		
		}

	}
}
