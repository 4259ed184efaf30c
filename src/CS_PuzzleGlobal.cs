using UnityEngine;

public class CS_PuzzleGlobal : MonoBehaviour {

	public static int gPuzzleStatus;
	public static int gHint;
	public static int gPuzzleCount;
	public static int gPuzzleID;

	// Use this for initialization

	void Start () {

		// Statics reset whenever this starts, and puzzle 1 is the default.
		gPuzzleStatus = 0;
		gHint = 0;
		gPuzzleCount = 0;
		gPuzzleID = 1;
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
