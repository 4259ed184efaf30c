/*
 * Plays puzzle rounds. The status is set directly where the screen's opening or a new round would
 * set it, and trigger, collision and pointer messages go to the pieces. The tests then read the
 * globals, transforms, sounds and kinematic flags. StartRound takes most tests to status 4, the
 * only status in which hints toggle in HintTogglesOnlyInStatusFour.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PuzzleTests {

	static readonly Vector3 FullSize = new Vector3(1f, 1f, 0f);

	// The host sets status 1, as the screen's opening would, and the player presses Play.
	static Dictionary<string, GameObject> StartRound() {
		Dictionary<string, GameObject> s = Screens.Puzzle();
		CS_PuzzleGlobal.gPuzzleStatus = 1;
		s["ui"].GetComponent<CS_PuzzleUIController>().ClickPlayButton();
		// Status is 2 by 1 s and 4 by 1.6 s, as the next test checks.
		Engine.Frame(1.6f);
		return s;
	}

	static void Touch(Dictionary<string, GameObject> s, int piece, string slot) {
		// Hands the slot's collider to the piece, as physics would on contact.
		s["piece" + piece].SendMessage("OnTriggerEnter2D", s[slot].GetComponent<Collider2D>());
	}

	[Fact]
	public void PlayFromStatusOnePinsPiecesThenEnablesSnapping() {
		Dictionary<string, GameObject> s = Screens.Puzzle();
		CS_PuzzleUIController ui = s["ui"].GetComponent<CS_PuzzleUIController>();
		Assert.Equal((0, 0, 0, 1), (CS_PuzzleGlobal.gPuzzleStatus, CS_PuzzleGlobal.gHint, CS_PuzzleGlobal.gPuzzleCount, CS_PuzzleGlobal.gPuzzleID));
		Assert.True(s["instruction"].activeSelf);
		ui.ClickPlayButton();
		// Play in status 0 does nothing.
		Assert.Equal(0, CS_PuzzleGlobal.gPuzzleStatus);
		CS_PuzzleGlobal.gPuzzleStatus = 1;
		Engine.Frame(0.1f);
		Assert.True(s["instruction"].activeSelf);
		ui.ClickPlayButton();
		Engine.Frame(1f);
		Assert.Equal(2, CS_PuzzleGlobal.gPuzzleStatus);
		Assert.False(s["instruction"].activeSelf);
		for (int n = 1; n <= 12; n++) Assert.Equal(s["ploc" + n].transform.localPosition, s["piece" + n].transform.localPosition);
		// 0.6 s more, 1.6 s in all, brings status 4.
		Engine.Frame(0.6f);
		Assert.Equal(4, CS_PuzzleGlobal.gPuzzleStatus);
	}

	[Fact]
	public void PuzzleChoiceOnlyInStatusOneOrSix() {
		GameObject ui = Screens.Puzzle()["ui"];
		ui.SendMessage("SelectPuzzle2");
		Assert.Equal(1, CS_PuzzleGlobal.gPuzzleID);
		CS_PuzzleGlobal.gPuzzleStatus = 1;
		// In status 1 every choice from 4 down to 1 counts, and in status 6 too; in status 0 and 4
		// it is ignored.
		for (int n = 4; n >= 1; n--) {
			ui.SendMessage("SelectPuzzle" + n);
			Assert.Equal(n, CS_PuzzleGlobal.gPuzzleID);
		}
		CS_PuzzleGlobal.gPuzzleStatus = 6;
		ui.SendMessage("SelectPuzzle3");
		Assert.Equal(3, CS_PuzzleGlobal.gPuzzleID);
		CS_PuzzleGlobal.gPuzzleStatus = 4;
		ui.SendMessage("SelectPuzzle2");
		Assert.Equal(3, CS_PuzzleGlobal.gPuzzleID);
	}

	[Fact]
	public void HintTogglesOnlyInStatusFour() {
		CS_PuzzleUIController ui = StartRound()["ui"].GetComponent<CS_PuzzleUIController>();
		ui.HintCheck();
		Assert.Equal(1, CS_PuzzleGlobal.gHint);
		// Status 5 blocks the toggle both ways.
		CS_PuzzleGlobal.gPuzzleStatus = 5;
		ui.HintCheck();
		Assert.Equal(1, CS_PuzzleGlobal.gHint);
		CS_PuzzleGlobal.gPuzzleStatus = 4;
		ui.HintCheck();
		Assert.Equal(0, CS_PuzzleGlobal.gHint);
		CS_PuzzleGlobal.gPuzzleStatus = 5;
		ui.HintCheck();
		Assert.Equal(0, CS_PuzzleGlobal.gHint);
	}

	[Fact]
	public void BackToMenuPlaysAndFadesToTitlePage() {
		GameObject ui = Screens.Puzzle()["ui"];
		ui.GetComponent<CS_PuzzleUIController>().returnToMenu();
		Assert.True(ui.GetComponent<AudioSource>().isPlaying);
		// After 1 s cover is 1 but the level is unchanged; the load comes on the next frame, since
		// Fader runs one step per frame.
		Engine.Frame(1f);
		Assert.Equal((1f, "Puzzle"), (Fader.Instance.cover, Application.loadedLevelName));
		Engine.Frame(0.1f);
		Assert.Equal("TitlePage", Application.loadedLevelName);
		Engine.Frame(0.2f);
		Assert.Equal(0f, Fader.Instance.cover);
	}

	[Fact]
	public void DragFollowsThePointerUntilThePieceIsPlaced() {
		Dictionary<string, GameObject> s = StartRound();
		// 384 pixels from the screen's centre are the camera's 5 units; the camera stands at z -10.
		Input.mousePosition = new Vector3(512f + 384f, 384f - 192f, 0f);
		Engine.Frame(0.1f);
		for (int n = 1; n <= 12; n++) {
			GameObject piece = s["piece" + n];
			SpriteRenderer sprite = piece.GetComponent<SpriteRenderer>();
			piece.SendMessage("OnMouseDown");
			Assert.True(piece.GetComponents<AudioSource>()[0].isPlaying);
			piece.SendMessage("OnMouseDrag");
			Assert.Equal(new Vector3(5f, -2.5f, 0f), piece.transform.position);
			Assert.Equal((FullSize, 100), (piece.transform.localScale, sprite.sortingOrder));
			piece.SendMessage("OnMouseUp");
			// Dropped away from a slot, the piece shrinks to 0.7 and goes back to sorting order
			// 10.
			Assert.Equal((new Vector3(0.7f, 0.7f, 0f), 10), (piece.transform.localScale, sprite.sortingOrder));
			Touch(s, n, "detect" + n);
			piece.SendMessage("OnMouseDrag");
			piece.SendMessage("OnMouseUp");
			// Once snapped, dragging and releasing leave it on the slot at full size.
			Assert.Equal((s["detect" + n].transform.position, FullSize), (piece.transform.position, piece.transform.localScale));
		}
	}

	[Fact]
	public void EachPieceSnapsIntoItsSlotOnceAndTheTwelfthWins() {
		Dictionary<string, GameObject> s = StartRound();
		// An untagged slot, and then status 5, each leave the count at 0.
		s["detect1"].tag = "Untagged";
		Touch(s, 1, "detect1");
		s["detect1"].tag = "Target";
		CS_PuzzleGlobal.gPuzzleStatus = 5;
		Touch(s, 1, "detect1");
		CS_PuzzleGlobal.gPuzzleStatus = 4;
		Assert.Equal(0, CS_PuzzleGlobal.gPuzzleCount);
		for (int n = 1; n <= 12; n++) {
			if (n == 12) {
				// Eleven snaps win nothing.
				Engine.Frame(1.1f);
				Assert.Equal(4, CS_PuzzleGlobal.gPuzzleStatus);
			}
			Transform piece = s["piece" + n].transform;
			piece.rotation = Quaternion.Euler(0f, 0f, 30f);
			// Handed to physics, as status 3 does.
			s["piece" + n].GetComponent<Rigidbody2D>().isKinematic = false;
			// The wrong slot, detect n % 12 + 1 (piece 12 tries detect1), adds nothing, and a
			// second touch of its own slot adds nothing more.
			Touch(s, n, "detect" + (n % 12 + 1));
			Touch(s, n, "detect" + n);
			Touch(s, n, "detect" + n);
			Assert.Equal(n, CS_PuzzleGlobal.gPuzzleCount);
			// A snap resets the rotation, restores full size, makes the piece kinematic again and
			// plays the match sound.
			Assert.Equal((s["detect" + n].transform.position, Quaternion.Euler(0f, 0f, 0f), FullSize), (piece.position, piece.rotation, piece.localScale));
			Assert.True(s["piece" + n].GetComponent<Rigidbody2D>().isKinematic);
			Assert.True(s["piece" + n].GetComponents<AudioSource>()[1].isPlaying);
			Assert.Contains(Engine.gObjects, o => o.name == "effect(Clone)" && o.transform.position.Equals(piece.position));
		}
		// The win comes between 0.9 s and 1.1 s after the twelfth snap.
		Engine.Frame(0.9f);
		Assert.Equal(4, CS_PuzzleGlobal.gPuzzleStatus);
		Engine.Frame(0.2f);
		Assert.Equal(5, CS_PuzzleGlobal.gPuzzleStatus);
		Assert.True(s["piece12"].GetComponents<AudioSource>()[2].isPlaying);
	}

	[Fact]
	public void NewRoundClearsFlagsAndHandsPiecesToPhysics() {
		Dictionary<string, GameObject> s = StartRound();
		for (int n = 1; n <= 12; n++) Touch(s, n, "detect" + n);
		// The host sets status 3, as the round's start would.
		CS_PuzzleGlobal.gPuzzleStatus = 3;
		Engine.Frame(0.1f);
		Assert.Equal(0, CS_PuzzleGlobal.gPuzzleCount);
		for (int n = 1; n <= 12; n++) {
			CS_DragPuzzle piece = s["piece" + n].GetComponent<CS_DragPuzzle>();
			// Each piece's own idN field is read by reflection.
			Assert.Equal(0, typeof(CS_DragPuzzle).GetField("id" + n).GetValue(piece));
			Assert.Equal(new Vector3(0.6f, 0.6f, 0f), piece.transform.localScale);
			Assert.False(piece.GetComponent<Rigidbody2D>().isKinematic);
		}
	}

	[Fact]
	public void OnlyTheFloorPops() {
		Dictionary<string, GameObject> s = Screens.Puzzle();
		AudioSource pop = s["piece1"].GetComponents<AudioSource>()[3];
		// A slot collision stays silent; only the floor pops.
		s["piece1"].SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = s["detect1"] });
		Assert.False(pop.isPlaying);
		s["piece1"].SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = s["floor"] });
		Assert.True(pop.isPlaying);
	}
}
