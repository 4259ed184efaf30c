/*
 * Button handlers that move CS_PuzzleGlobal's shared state. Play works only in status 1: it sets
 * status 2, where pieces are pinned to their places, then sets status 4 after 1.5 seconds. Hint
 * toggles only in status 4, and puzzle selection works only in status 1 or 6.
 */
using UnityEngine;

public class CS_PuzzleUIController : MonoBehaviour {


	private AudioSource audio1;

	// Use this for initialization
	void Start () {
	
		AudioSource[] sounds = GetComponents<AudioSource> ();
		// The object needs at least one AudioSource; that first one is the click sound used by
		// returnToMenu.
		audio1 = sounds [0];

	}

	//----------------
	//  ClickPlayButton
	//----------------
	public void ClickPlayButton() {

		if (CS_PuzzleGlobal.gPuzzleStatus == 1) {
			
			CS_PuzzleGlobal.gPuzzleStatus = 2;
			// Invoked by name, so renaming readytoplay breaks the switch to play.
			Invoke("readytoplay", 1.5f);
		}


	}

	public void readytoplay() {

		CS_PuzzleGlobal.gPuzzleStatus = 4;
		
	}

	//----------------
	//  Back To Menu
	//----------------
	public void returnToMenu() {
		
		audio1.Play ();
		// The click sound starts before the Fader chain that loads "TitlePage".
		Fader.Instance.FadeIn (1.0f).LoadLevel ("TitlePage").FadeOut (0.2f);
	
	}

	public void HintCheck() {

		// Flips gHint between 0 and 1 only in status 4; any other gHint value is left unchanged.
		if (CS_PuzzleGlobal.gHint == 1 && CS_PuzzleGlobal.gPuzzleStatus == 4) {
			CS_PuzzleGlobal.gHint = 0;
		} else if (CS_PuzzleGlobal.gHint == 0 && CS_PuzzleGlobal.gPuzzleStatus == 4) {
			CS_PuzzleGlobal.gHint = 1;
		}

	}

	//----------------
	//  SelectPuzzle
	//----------------
	public void SelectPuzzle1() {
	
		// The selection is ignored outside statuses 1 and 6, so the puzzle cannot change during
		// play.
		if (CS_PuzzleGlobal.gPuzzleStatus == 1 || CS_PuzzleGlobal.gPuzzleStatus == 6) {
			CS_PuzzleGlobal.gPuzzleID = 1;
		}
	}

	public void SelectPuzzle2() {
		
		if (CS_PuzzleGlobal.gPuzzleStatus == 1 || CS_PuzzleGlobal.gPuzzleStatus == 6) {
			CS_PuzzleGlobal.gPuzzleID = 2;
		}
	}

	public void SelectPuzzle3() {
		
		if (CS_PuzzleGlobal.gPuzzleStatus == 1 || CS_PuzzleGlobal.gPuzzleStatus == 6) {
			CS_PuzzleGlobal.gPuzzleID = 3;
		}
	}

	public void SelectPuzzle4() {
		
		if (CS_PuzzleGlobal.gPuzzleStatus == 1 || CS_PuzzleGlobal.gPuzzleStatus == 6) {
			CS_PuzzleGlobal.gPuzzleID = 4;
		}
	}




}
