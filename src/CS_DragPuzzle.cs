/*
 * Lets the player drag a sprite piece with the mouse and snap it onto its matching target, driven
 * by the shared status in CS_PuzzleGlobal.gPuzzleStatus. In status 2, Update pins the piece to
 * ploc each frame. In status 3 it clears the placed flags, resets the shared match counter and
 * hands the body to physics. In status 4, a trigger with a "Target" collider whose name matches
 * (detectN for an object named pieceN) snaps and locks the piece, and doEffect counts the match.
 * The twelfth counted match schedules WinnerSound, which sets status 5.
 */
using UnityEngine;

public class CS_DragPuzzle : MonoBehaviour {

	private float x;
	private float y;

	/// <summary>
	/// Placed flags: 0 means not yet snapped, 1 means snapped. Only the flag whose number matches
	/// the object's name "pieceN" is ever read or set by the mouse and trigger handlers, so one
	/// object uses one flag.
	/// </summary>
	public int id1;
	public int id2;
	public int id3;
	public int id4;
	public int id5;
	public int id6;
	public int id7;
	public int id8;
	public int id9;
	public int id10;
	public int id11;
	public int id12;

	private Rigidbody2D rb;
	

	//-------
	// Effect
	//-------
	 
	public int sortingOrderOriginal;
	/// <summary>
	/// The top order is set while dragging so the piece draws above the others; the bottom order is
	/// restored on release or snap.
	/// </summary>
	public int sortingOrderTop = 100;
	public int sortingOrderBottom = 10;

	private SpriteRenderer sprite;

	private AudioSource snd_select;
	private AudioSource snd_match;
	private AudioSource snd_winner;
	private AudioSource snd_pop;

	public GameObject effect;

	/// <summary>
	/// Its localPosition is copied onto this piece every frame while the status is 2.
	/// </summary>
	public Transform		ploc;


	void Awake(){

		// Cached in Awake so they exist before Start and the input and physics callbacks use them.
		rb = GetComponent<Rigidbody2D> ();
		sprite = GetComponent<SpriteRenderer> ();
	}

	// Use this for initialization
	void Start () {

		transform.localScale = new Vector3(0.6f, 0.6f, 0.0f);
		// Kinematic keeps gravity from moving the piece until status 3 releases it.
		rb.isKinematic = true;

		// Order matters: select, match, winner, pop. Fewer than four AudioSources on the object
		// makes Start throw IndexOutOfRangeException.
		AudioSource[] sounds = GetComponents<AudioSource> ();
		snd_select = sounds [0];
		snd_match = sounds [1];
		snd_winner = sounds [2];
		snd_pop = sounds [3];

		pCondition = 0;
	}

	int pCondition;
	
	// Update is called once per frame
	void Update () {
		
		// Read every frame so positionPiece can use the current cursor position during
		// OnMouseDrag.
		x = Input.mousePosition.x;
		y = Input.mousePosition.y;


		//---------------------
		//  Lock initial place
		//---------------------
		if (CS_PuzzleGlobal.gPuzzleStatus == 2) {
			// Runs every frame in status 2, so any drag or physics movement is overwritten.
			transform.localPosition = ploc.localPosition;

		} 

		//---------------
		//  Initial Puzzle
		//---------------
		if (CS_PuzzleGlobal.gPuzzleStatus == 3) {

			//Reset puzzle status
			id1 = 0;
			id2 = 0;
			id3 = 0;
			id4 = 0;
			id5 = 0;
			id6 = 0;
			id7 = 0;
			id8 = 0;
			id9 = 0;
			id10 = 0;
			id11 = 0;
			id12 = 0;

			transform.localScale = new Vector3(0.6f, 0.6f, 0.0f);
			// The counter is shared by every piece. Each piece resets it on every frame that the
			// status stays 3.
			CS_PuzzleGlobal.gPuzzleCount = 0;

			// Non-kinematic lets the pieces fall; hitting the "floor" tag then plays the pop sound
			// in OnCollisionEnter2D.
			rb.isKinematic = false;

		}

	}
	//----------
	//  onMouse
	//----------
	void OnMouseDown() {

		// Plays on every press, even for a piece that is already snapped and can no longer move.
		snd_select.Play ();
	}

	void OnMouseDrag() {
		
		string	objectName = gameObject.name;
		// Example: an object named "piece7" follows the cursor only while id7 is 0, so once
		// snapped it stays put. An object with any other name never moves here.
		if (objectName == "piece1" && id1 ==0 ) {positionPiece();}
		if (objectName == "piece2" && id2 ==0 ) {positionPiece();}
		if (objectName == "piece3" && id3 ==0 ) {positionPiece();}
		if (objectName == "piece4" && id4 ==0 ) {positionPiece();}
		if (objectName == "piece5" && id5 ==0 ) {positionPiece();}
		if (objectName == "piece6" && id6 ==0 ) {positionPiece();}
		if (objectName == "piece7" && id7 ==0 ) {positionPiece();}
		if (objectName == "piece8" && id8 ==0 ) {positionPiece();}
		if (objectName == "piece9" && id9 ==0 ) {positionPiece();}
		if (objectName == "piece10" && id10==0 ) {positionPiece();}
		if (objectName == "piece11" && id11 ==0 ) {positionPiece();}
		if (objectName == "piece12" && id12 ==0 ) {positionPiece();}

	}


	void OnMouseUp() {
		
		string	objectName = gameObject.name;
		// Only an unplaced piece drops back to the bottom order and takes the 0.7 scale on
		// release. A snapped piece keeps its scale of 1.0.
		if (id1==0 && objectName == "piece1") {
			sprite.sortingOrder = sortingOrderBottom;
			transform.localScale = new Vector3 (0.7f, 0.7f, 0.0f);	
		}
		if (id2==0 && objectName == "piece2") {
			sprite.sortingOrder = sortingOrderBottom;
			transform.localScale = new Vector3 (0.7f, 0.7f, 0.0f);	
		}
		if (id3==0 && objectName == "piece3") {
			sprite.sortingOrder = sortingOrderBottom;
			transform.localScale = new Vector3 (0.7f, 0.7f, 0.0f);	
		}
		if (id4==0 && objectName == "piece4") {
			sprite.sortingOrder = sortingOrderBottom;
			transform.localScale = new Vector3 (0.7f, 0.7f, 0.0f);	
		}
		if (id5==0 && objectName == "piece5") {
			sprite.sortingOrder = sortingOrderBottom;
			transform.localScale = new Vector3 (0.7f, 0.7f, 0.0f);	
		}
		if (id6==0 && objectName == "piece6") {
			sprite.sortingOrder = sortingOrderBottom;
			transform.localScale = new Vector3 (0.7f, 0.7f, 0.0f);	
		}
		if (id7==0 && objectName == "piece7") {
			sprite.sortingOrder = sortingOrderBottom;
			transform.localScale = new Vector3 (0.7f, 0.7f, 0.0f);	
		}
		if (id8==0 && objectName == "piece8") {
			sprite.sortingOrder = sortingOrderBottom;
			transform.localScale = new Vector3 (0.7f, 0.7f, 0.0f);	
		}
		if (id9==0 && objectName == "piece9") {
			sprite.sortingOrder = sortingOrderBottom;
			transform.localScale = new Vector3 (0.7f, 0.7f, 0.0f);	
		}
		if (id10==0 && objectName == "piece10") {
			sprite.sortingOrder = sortingOrderBottom;
			transform.localScale = new Vector3 (0.7f, 0.7f, 0.0f);	
		}
		if (id11==0 && objectName == "piece11") {
			sprite.sortingOrder = sortingOrderBottom;
			transform.localScale = new Vector3 (0.7f, 0.7f, 0.0f);	
		}
		if (id12==0 && objectName == "piece12") {
			sprite.sortingOrder = sortingOrderBottom;
			transform.localScale = new Vector3 (0.7f, 0.7f, 0.0f);	
		}

	}

	void OnTriggerEnter2D(Collider2D col) {

		// Matches count only in status 4, so touching a target before play starts or after it ends
		// does nothing.
		if (col.gameObject.tag == "Target" && CS_PuzzleGlobal.gPuzzleStatus == 4) {

			string targetName = col.name;
			string objectName = gameObject.name;
			

			// The flag is set first, so entering the same target again cannot count twice. The
			// piece then takes the target's world position, with zero rotation and full scale.
			// Kinematic stops physics from moving it afterwards.
			if(targetName == "detect1" && id1==0 && objectName == "piece1") {
				
				id1 = 1;
				transform.position = col.transform.position;
				transform.localRotation = Quaternion.Euler(0,0,0);
				transform.localScale = new Vector3 (1.0f, 1.0f, 0.0f);	
				sprite.sortingOrder = sortingOrderBottom;

				rb.isKinematic = true;

				doEffect();
			}
			if(targetName == "detect2" && id2==0 && objectName == "piece2") {
				
				id2 = 1;
				transform.position = col.transform.position;
				transform.localRotation = Quaternion.Euler(0,0,0);
				transform.localScale = new Vector3 (1.0f, 1.0f, 0.0f);	
				sprite.sortingOrder = sortingOrderBottom;

				rb.isKinematic = true;

				doEffect();
			}
			if(targetName == "detect3" && id3==0 && objectName == "piece3") {

				id3 = 1;
				transform.position = col.transform.position;
				transform.localRotation = Quaternion.Euler(0,0,0);
				transform.localScale = new Vector3 (1.0f, 1.0f, 0.0f);	
				sprite.sortingOrder = sortingOrderBottom;

				rb.isKinematic = true;

				doEffect();
			}
			if(targetName == "detect4" && id4==0 && objectName == "piece4") {

				id4 = 1;
				transform.position = col.transform.position;
				transform.localRotation = Quaternion.Euler(0,0,0);
				transform.localScale = new Vector3 (1.0f, 1.0f, 0.0f);	
				sprite.sortingOrder = sortingOrderBottom;

				rb.isKinematic = true;

				doEffect();
			}
			if(targetName == "detect5" && id5==0 && objectName == "piece5") {

				id5 = 1;
				transform.position = col.transform.position;
				transform.localRotation = Quaternion.Euler(0,0,0);
				transform.localScale = new Vector3 (1.0f, 1.0f, 0.0f);	
				sprite.sortingOrder = sortingOrderBottom;

				rb.isKinematic = true;

				doEffect();
			}

			if(targetName == "detect6" && id6==0 && objectName == "piece6") {

				id6 = 1;
				transform.position = col.transform.position;
				transform.localRotation = Quaternion.Euler(0,0,0);
				transform.localScale = new Vector3 (1.0f, 1.0f, 0.0f);	
				sprite.sortingOrder = sortingOrderBottom;

				rb.isKinematic = true;

				doEffect();
			}
			if(targetName == "detect7" && id7==0 && objectName == "piece7") {

				id7 = 1;
				transform.position = col.transform.position;
				transform.localRotation = Quaternion.Euler(0,0,0);
				transform.localScale = new Vector3 (1.0f, 1.0f, 0.0f);	
				sprite.sortingOrder = sortingOrderBottom;


				rb.isKinematic = true;

				doEffect();
			}
			if(targetName == "detect8" && id8==0 && objectName == "piece8") {

				id8 = 1;
				transform.position = col.transform.position;
				transform.localRotation = Quaternion.Euler(0,0,0);
				transform.localScale = new Vector3 (1.0f, 1.0f, 0.0f);	
				sprite.sortingOrder = sortingOrderBottom;


				rb.isKinematic = true;

				doEffect();
			}
			if(targetName == "detect9" && id9==0 && objectName == "piece9") {

				id9 = 1;
				transform.position = col.transform.position;
				transform.localRotation = Quaternion.Euler(0,0,0);
				transform.localScale = new Vector3 (1.0f, 1.0f, 0.0f);	
				sprite.sortingOrder = sortingOrderBottom;

				rb.isKinematic = true;

				doEffect();
			}
			if(targetName == "detect10" && id10==0 && objectName == "piece10") {

				id10 = 1;
				transform.position = col.transform.position;
				transform.localRotation = Quaternion.Euler(0,0,0);
				transform.localScale = new Vector3 (1.0f, 1.0f, 0.0f);	
				sprite.sortingOrder = sortingOrderBottom;

				rb.isKinematic = true;

				doEffect();
			}
			if(targetName == "detect11" && id11==0 && objectName == "piece11") {

				id11 = 1;
				transform.position = col.transform.position;
				transform.localRotation = Quaternion.Euler(0,0,0);
				transform.localScale = new Vector3 (1.0f, 1.0f, 0.0f);	
				sprite.sortingOrder = sortingOrderBottom;



				rb.isKinematic = true;

				doEffect();
			}
			if(targetName == "detect12" && id12==0 && objectName == "piece12") {

				id12 = 1;
				transform.position = col.transform.position;
				transform.localRotation = Quaternion.Euler(0,0,0);
				transform.localScale = new Vector3 (1.0f, 1.0f, 0.0f);	
				sprite.sortingOrder = sortingOrderBottom;


				rb.isKinematic = true;

				doEffect();
			}
	
		}
	
	}

	private void positionPiece() {
	
		// The z of 10 is the distance in front of the main camera at which the screen point is
		// placed in the world.
		transform.position =  Camera.main.ScreenToWorldPoint(new Vector3(x,y,10.0f));
		transform.localRotation = Quaternion.Euler(0,0,0);
		transform.localScale = new Vector3 (1.0f, 1.0f, 0.0f);	
		sprite.sortingOrder = sortingOrderTop;
	
	}

	private void doEffect() {

		sprite.sortingOrder = sortingOrderBottom;
		// The effect is spawned at the snapped position because the transform has already been
		// moved to the target.
		Instantiate(effect, transform.position, transform.rotation);
		snd_match.Play ();
		CS_PuzzleGlobal.gPuzzleCount ++;

		// The count is shared, so greater than 11 means the twelfth match across all pieces. That
		// match schedules WinnerSound after one second, and any further match schedules it again.
		if (CS_PuzzleGlobal.gPuzzleCount > 11) { Invoke("WinnerSound", 1.0f); }

	}

	/// <summary>
	/// Called by name through Invoke, so renaming it silently stops the win step.
	/// </summary>
	private void WinnerSound() {
	
		snd_winner.Play ();
		// Moving to status 5 ends status 4, so the triggers stop counting matches.
		CS_PuzzleGlobal.gPuzzleStatus = 5;

	}

	void OnCollisionEnter2D(Collision2D col) {

		// The pop sound plays only for the "floor" tag; pCondition is set on any collision.
		if (col.gameObject.tag == "floor") {
		
			snd_pop.Play ();
		
		}

		pCondition = 1;
	}



}
