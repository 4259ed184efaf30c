/*
 * Drives the four screens in turn: it builds each one through Screens, sends the pointer and
 * physics messages that a player and the engine would, steps frames with Engine.Frame, and prints
 * what the scripts changed. Each builder starts with Load, which ends the previous screen's
 * objects and pending Invokes, so each section reads only the dictionary its own builder returned.
 * Shared statics such as gWaiCount and gPuzzleStatus are set between frames. Fader survives loads
 * and carries the fades that FadeAway waits out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The start: plays the engine's part for the four screens, feeds a player's pointer, and prints
// what the scripts did. Lines marked "host" set what a part of the game outside this code would.

Dictionary<string, GameObject> s = Screens.TitlePage();
Console.WriteLine("== Title page");
GameObject item = s["menuItem"];
// GetComponents returns components in the order AddComponent added them, so indexes 0 to 2 are the
// three sources TitlePage added, first to third.
AudioSource[] itemSounds = item.GetComponents<AudioSource>();
// SendMessage reflects OnMouseEnter onto every component that declares it, public or private, and
// skips the rest. TitlePageTests expects sounds 3 and 1 to start and sound 2 to stay silent.
item.SendMessage("OnMouseEnter");
Console.WriteLine($"hover menu item: sound 3 playing {itemSounds[2].isPlaying}, sound 1 playing {itemSounds[0].isPlaying}");
// The collider arrives as OnTriggerEnter2D's one parameter. TitlePageTests shows that a collider
// on the globals object leaves this sound silent.
s["menuSound"].SendMessage("OnTriggerEnter2D", item.GetComponent<Collider2D>());
Console.WriteLine($"menu item touches the menu sound: its sound playing {s["menuSound"].GetComponent<AudioSource>().isPlaying}");
// TitlePageTests expects the exit to stop sound 1, so the printed triggers read "trigger_enter,
// trigger_exit".
item.SendMessage("OnMouseExit");
Console.WriteLine($"leave menu item: sound 1 playing {itemSounds[0].isPlaying}; triggers {Triggers(item)}");
// gQuit is 0, as globalCS.Start set it, so the click starts a fade. TitlePageTests times it: cover
// reaches 1 after 1 s, Whoami loads on the next frame, and cover is back to 0 after 0.2 s more.
item.SendMessage("OnMouseDown");
Console.WriteLine("click menu item:");
FadeAway("TitlePage");

s = Screens.LearningCentre();
Console.WriteLine("== Learning centre");
GameObject animal = s["animal"];
AudioSource[] animalSounds = animal.GetComponents<AudioSource>();
// LearningCentreTests expects sound 1 at once and sound 2 only after more than 0.4 s but by 0.6 s,
// so the 0.6 s frame below brings it due.
animal.SendMessage("OnMouseEnter");
Console.WriteLine($"hover animal picture: sound 1 playing {animalSounds[0].isPlaying}, sound 2 playing {animalSounds[1].isPlaying}");
Engine.Frame(0.6f);
Console.WriteLine($"0.6 s later: sound 2 playing {animalSounds[1].isPlaying}");
// The exit stops both sounds and cancels a second sound still pending.
animal.SendMessage("OnMouseExit");
Console.WriteLine($"leave: sounds playing {animalSounds[0].isPlaying}, {animalSounds[1].isPlaying}; triggers {Triggers(animal)}");
// Each panel gets a show and a hide. The hover in between checks that a shown panel keeps the
// picture quiet, so sound 1 prints false.
foreach (string panel in new[] { "funFactPanel", "jokePanel" }) {
	SetPanel(panel, 1);
	Console.WriteLine($"host, as the {panel}'s button would: status 1");
	// The show is checked only after two 0.1 s frames, as in LearningCentreTests, and the hide
	// after two more.
	Engine.Frame(0.1f);
	Engine.Frame(0.1f);
	animal.SendMessage("OnMouseEnter");
	Console.WriteLine($"hover animal picture while it shows: sound 1 playing {animalSounds[0].isPlaying}");
	SetPanel(panel, 0);
	Console.WriteLine("host: status 0");
	Engine.Frame(0.1f);
	Engine.Frame(0.1f);
	// Expected: "trigger_show, trigger_hide", one of each.
	Console.WriteLine($"{panel} triggers: {Triggers(s[panel])}");
}

// The opening frame runs CS_WAI_globals.Start, which zeroes gWaiCount and gWaiStatus, so nothing
// from earlier carries in.
s = Screens.WhoAmI();
Console.WriteLine("== Who am I");
for (int n = 1; n <= 18; n++) {
	// Animal n starts at (n, 10, 0) and its return spot is (n, 0, 0). WhoAmITests expects the
	// frame after gWaiCount reaches n to put animal n on its spot, so animal 3 prints (3, 0, 0).
	CS_WAI_globals.gWaiCount = n;
	Engine.Frame(0.1f);
	Console.WriteLine($"host, as the game's answers would: gWaiCount {n}; animal{n} at {s["animal" + n].transform.position}, its return spot {s["returnPos" + n].transform.localPosition}");
}
// WhoAmITests shows status 2 left alone and status 3 turned into 4 within one frame.
CS_WAI_globals.gWaiStatus = 3;
Engine.Frame(0.1f);
Console.WriteLine($"host: gWaiStatus 3; the spawner makes it {CS_WAI_globals.gWaiStatus}");

s = Screens.Puzzle();
Console.WriteLine("== Puzzle");
// After the opening frame: status 0, hint 0, count 0, puzzle 1, instruction shown.
Console.WriteLine($"opening: status {CS_PuzzleGlobal.gPuzzleStatus}, hint {CS_PuzzleGlobal.gHint}, count {CS_PuzzleGlobal.gPuzzleCount}, puzzle {CS_PuzzleGlobal.gPuzzleID}; instruction shown {s["instruction"].activeSelf}");
CS_PuzzleGlobal.gPuzzleStatus = 1;
Console.WriteLine("host, as the screen's opening would: status 1");
CS_PuzzleUIController ui = s["ui"].GetComponent<CS_PuzzleUIController>();
// A choice counts only in status 1 or 6, which is why status 1 is set first; in status 0 the
// puzzle would stay 1.
ui.SelectPuzzle2();
Console.WriteLine($"choose puzzle 2: puzzle {CS_PuzzleGlobal.gPuzzleID}");
ui.ClickPlayButton();
Engine.Frame(0.1f);
Console.WriteLine($"Play: status {CS_PuzzleGlobal.gPuzzleStatus}, piece1 at {s["piece1"].transform.position} (its start spot {s["ploc1"].transform.position}), instruction shown {s["instruction"].activeSelf}");
// 0.1 + 1.5 = 1.6 s after Play, the time StartRound waits, so status reads 4.
Engine.Frame(1.5f);
Console.WriteLine($"1.5 s later: status {CS_PuzzleGlobal.gPuzzleStatus}");
// The hint toggles only in status 4, here from 0 to 1.
ui.HintCheck();
Console.WriteLine($"hint: {CS_PuzzleGlobal.gHint}");
for (int n = 1; n <= 12; n++) {
	GameObject piece = s["piece" + n], slot = s["detect" + n];
	piece.SendMessage("OnMouseDown");
	// Camera.ScreenToWorldPoint maps this pixel back onto the slot, so the dragged position
	// printed equals the slot's.
	Input.mousePosition = Screens.ScreenPoint(slot.transform.position);
	// A frame passes with the pointer in place before the drag, as in the drag test.
	Engine.Frame(0.1f);
	piece.SendMessage("OnMouseDrag");
	Vector3 dragged = piece.transform.position;
	// The slot is tagged Target and the round is in status 4. That is the case in which
	// PuzzleTests sees the piece snap at full size, its match sound play and the count rise by
	// one.
	piece.SendMessage("OnTriggerEnter2D", slot.GetComponent<Collider2D>());
	// After a snap the release leaves the piece on the slot; without one, it would shrink to 0.7.
	piece.SendMessage("OnMouseUp");
	Console.WriteLine($"drag piece{n} to {dragged} onto detect{n} at {slot.transform.position}: piece at {piece.transform.position}, size {piece.transform.localScale.x}, match sound {piece.GetComponents<AudioSource>()[1].isPlaying}, count {CS_PuzzleGlobal.gPuzzleCount}");
}
// PuzzleTests puts the win between 0.9 s and 1.1 s after the twelfth snap: status turns from 4 to
// 5 and piece12's third sound plays.
Engine.Frame(1.0f);
Console.WriteLine($"1 s later: win sound playing {s["piece12"].GetComponents<AudioSource>()[2].isPlaying}, status {CS_PuzzleGlobal.gPuzzleStatus}");
// Status 3 resets the round on the next frame: the count and each piece's id field go back to 0,
// pieces drop to size 0.6 and stop being kinematic.
CS_PuzzleGlobal.gPuzzleStatus = 3;
Engine.Frame(0.1f);
Console.WriteLine($"host, as a new round's start would: status 3; count {CS_PuzzleGlobal.gPuzzleCount}, piece1 size {s["piece1"].transform.localScale.x}, handed to physics {!s["piece1"].GetComponent<Rigidbody2D>().isKinematic}");
// Only the floor-tagged object starts the fourth sound; a slot collision leaves it silent.
s["piece1"].SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = s["floor"] });
Console.WriteLine($"piece1 hits the floor: pop playing {s["piece1"].GetComponents<AudioSource>()[3].isPlaying}");
// The menu sound plays at once. Then cover reaches 1 after 1 s, TitlePage loads on the next frame,
// and cover is 0 after 0.2 s more.
ui.returnToMenu();
Console.WriteLine($"back to menu: its sound playing {s["ui"].GetComponent<AudioSource>().isPlaying}");
FadeAway("Puzzle");

// Triggers are joined in the order they were set. go must carry an Animator, or GetComponent's
// null fails here.
static string Triggers(GameObject go) { return string.Join(", ", go.GetComponent<Animator>().triggers); }

static void SetPanel(string panel, int status) {
	// Any name but "funFactPanel" sets the joke status.
	if (panel == "funFactPanel") CS_LCglobals.gFunFactStatus = status; else CS_LCglobals.gJokeStatus = status;
}

// Runs frames until the Fader has loaded the next level and uncovered the screen.
static void FadeAway(string level) {
	// Twenty 0.2 s frames allow up to 4 s. The loop runs while the old level is still loaded or
	// cover is above 0. Fader runs one step per frame, so the fade-in, the load and the fade-out
	// each take their own frames. If the cap were reached, leftover steps would go on running in
	// the next screen, because Fader's object survives loads.
	for (int i = 0; i < 20 && (Application.loadedLevelName == level || Fader.Instance.cover > 0f); i++) {
		Engine.Frame(0.2f);
		Console.WriteLine($"  t {Time.time:0.0}: level {Application.loadedLevelName}, cover {Fader.Instance.cover:0.00}");
	}
}

// The engine's part: each screen loads its level, builds its objects from the real classes, and
// runs its first frame. The tests build the screens the same way.
public static class Screens {

	/// <summary>
	/// Holds the screen being built, by name. Load replaces it; a repeated name overwrites its
	/// entry, but both objects stay in Engine.gObjects.
	/// </summary>
	static Dictionary<string, GameObject> gObjects;

	/// <summary>
	/// GameObject's constructor registers the object in Engine.gObjects, so it takes part in every
	/// frame. With no parent, position is local and world at once.
	/// </summary>
	static GameObject Make(string name, string tag = "Untagged", float x = 0f, float y = 0f, float z = 0f) {
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y, z);
		gObjects[name] = go;
		return go;
	}

	/// <summary>
	/// Order counts: the scripts and the host read sources by index, first added first.
	/// </summary>
	static void Sounds(GameObject go, int count) {
		for (int i = 0; i < count; i++) go.AddComponent<AudioSource>();
	}

	/// <summary>
	/// LoadLevel must come before any Make, because it removes every object not kept by
	/// DontDestroyOnLoad, together with its pending Invokes.
	/// </summary>
	static void Load(string level) {
		Application.LoadLevel(level);
		gObjects = new Dictionary<string, GameObject>();
	}

	static Dictionary<string, GameObject> Open() {
		// A zero-length frame runs Awake, then Start, on every new component, plus one Update
		// pass, without moving Time.time.
		Engine.Frame(0f);
		return gObjects;
	}

	public static Dictionary<string, GameObject> TitlePage() {
		Load("TitlePage");
		// globalCS.Start sets gQuit to 0 and gMenuReady to 1, clearing any quit flag left from
		// earlier.
		Make("globals").AddComponent<globalCS>();
		// CS_Select_Menu4: three AudioSources and an Animator
		GameObject item = Make("menuItem", "MenuItem");
		Sounds(item, 3);
		item.AddComponent<Animator>();
		// This collider is what the host hands to the menu sound's OnTriggerEnter2D.
		item.AddComponent<Collider2D>();
		item.AddComponent<CS_Select_Menu4>();
		GameObject menuSound = Make("menuSound");
		Sounds(menuSound, 1);
		menuSound.AddComponent<CS_MenuSnd>();
		return Open();
	}

	public static Dictionary<string, GameObject> LearningCentre() {
		Load("LearningCentre");
		Make("globals").AddComponent<CS_LCglobals>();
		GameObject animal = Make("animal");
		Sounds(animal, 2);
		animal.AddComponent<Animator>();
		animal.AddComponent<CS_AnimalImage>();
		GameObject funFact = Make("funFactPanel");
		funFact.AddComponent<Animator>();
		funFact.AddComponent<CS_FunFactPanel>();
		GameObject joke = Make("jokePanel");
		joke.AddComponent<Animator>();
		joke.AddComponent<CS_JokePanel>();
		return Open();
	}

	public static Dictionary<string, GameObject> WhoAmI() {
		Load("Whoami");
		Make("globals").AddComponent<CS_WAI_globals>();
		// The globals and the spawner come before the animals in gObjects, so they are awakened
		// and started first within the opening frame.
		Make("spawner").AddComponent<CS_Spawner>();
		// Animal N waits off screen until CS_SetAnimalNPosition moves it to its return spot.
		for (int n = 1; n <= 18; n++) {
			// Each animal has its own class, found by name in CS_Spawner's assembly; if that name
			// isn't found, script is null and the next line fails.
			Type script = typeof(CS_Spawner).Assembly.GetType("CS_SetAnimal" + n + "Position");
			// AddComponent<T> is invoked by reflection with the found type, on animal n at (n, 10,
			// 0).
			object component = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(Make("animal" + n, "Untagged", n, 10f), null);
			// returnPos is filled before Open, so it is set by the time the script's Start runs.
			script.GetField("returnPos").SetValue(component, Make("returnPos" + n, "Untagged", n, 0f).transform);
		}
		return Open();
	}

	public static Dictionary<string, GameObject> Puzzle() {
		Load("Puzzle");
		// Camera.main returns the first object tagged MainCamera. With orthographicSize 5, 768 / 2
		// / 5 = 76.8 pixels make one world unit.
		Make("camera", "MainCamera", 0f, 0f, -10f).AddComponent<Camera>();
		Make("globals").AddComponent<CS_PuzzleGlobal>();
		GameObject ui = Make("ui");
		Sounds(ui, 1);
		ui.AddComponent<CS_PuzzleUIController>();
		// PuzzleTests shows this instruction object hidden once Play takes effect.
		Make("help").AddComponent<CS_PuzzleHelp>().Instruction = Make("instruction").transform;
		// The "floor" tag is what sets this object apart in OnlyTheFloorPops.
		Make("floor", "floor", 0f, -4.5f).AddComponent<Collider2D>();
		// One effect object is shared by every piece; PuzzleTests finds an effect(Clone) at each
		// snapped piece.
		GameObject effect = Make("effect");
		// Integer division puts slot 1 at (-1.5, 1), slot 5 at (-1.5, 0) and slot 12 at (1.5, -1).
		for (int n = 1; n <= 12; n++) {
			// Slots in a 4 x 3 grid, start spots in a row below it.
			Make("detect" + n, "Target", (n - 1) % 4 - 1.5f, 1f - (n - 1) / 4).AddComponent<Collider2D>();
			GameObject piece = Make("piece" + n);
			// CS_DragPuzzle: the select, match, winner and pop sounds, in that order
			Sounds(piece, 4);
			piece.AddComponent<Rigidbody2D>();
			piece.AddComponent<SpriteRenderer>();
			piece.AddComponent<Collider2D>();
			CS_DragPuzzle drag = piece.AddComponent<CS_DragPuzzle>();
			// Start spot n is at x = n * 0.6 - 3.9 and y = -3.5: piece 1 at -3.3 and piece 12 at
			// 3.3, above the floor at -4.5.
			drag.ploc = Make("ploc" + n, "Untagged", n * 0.6f - 3.9f, -3.5f).transform;
			drag.effect = effect;
		}
		return Open();
	}

	// The screen point over a world point, through the main camera: where the host puts the pointer.
	public static Vector3 ScreenPoint(Vector3 world) {
		// Needs the Puzzle screen's camera; with no MainCamera object, cam is null.
		Camera cam = Camera.main;
		// Slot 1 at (-1.5, 1) with the camera at the origin gives (512 - 115.2, 384 + 76.8) =
		// (396.8, 460.8).
		float pixels = Screen.height / 2f / cam.orthographicSize;
		return new Vector3(Screen.width / 2f + (world.x - cam.transform.position.x) * pixels,
			Screen.height / 2f + (world.y - cam.transform.position.y) * pixels, 0f);
	}
}
