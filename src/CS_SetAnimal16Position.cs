using UnityEngine;

public class CS_SetAnimal16Position : MonoBehaviour {

	int pCondition;

	public Transform   returnPos;


	// Use this for initialization
	void Start () {

		pCondition = 0;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Fires once, only if gWaiCount equals exactly 16 in some frame. Jumping past 16 never
		// moves it.
		if (CS_WAI_globals.gWaiCount == 16 && pCondition == 0) {
			transform.localPosition = returnPos.localPosition;
			
			pCondition = 1;
		} 
		
	}

}
