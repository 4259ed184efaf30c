using UnityEngine;

public class CS_PuzzleHelp : MonoBehaviour {

	public Transform	Instruction;
	
	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {

		// Shown only while status is below 2, before Play is pressed.
		if (CS_PuzzleGlobal.gPuzzleStatus < 2) {
			Instruction.gameObject.SetActive(true);
		} else {
			Instruction.gameObject.SetActive(false);
		}
	
	}
}
