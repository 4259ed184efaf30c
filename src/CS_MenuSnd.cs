using UnityEngine;

public class CS_MenuSnd : MonoBehaviour {

	private AudioSource audio1;


	// Use this for initialization
	void Start () {

		// Plays the first AudioSource here, so at least one must be attached.
		AudioSource[] sounds = GetComponents<AudioSource> ();
		audio1 = sounds [0];

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D (Collider2D col) {
		
		if (col.gameObject.tag == "MenuItem") {

			audio1.Play ();
		} 
	}

}
