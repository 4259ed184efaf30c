using UnityEngine;

public class CS_SetAnimal6Position : MonoBehaviour {

	int pCondition;

	public Transform   returnPos;


	// Use this for initialization
	void Start () {

		pCondition = 0;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Fires once, only if gWaiCount equals exactly 6 in some frame. Jumping past 6 never moves
		// it.
		if (CS_WAI_globals.gWaiCount == 6 && pCondition == 0) {
			transform.localPosition = returnPos.localPosition;
			
			pCondition = 1;
		} 
		
	}

}
