using UnityEngine;
public class CS_JokePanel : MonoBehaviour {


	private Animator anim;
	int pCondition;
	
	// Use this for initialization
	void Start () {
		pCondition = 0;
		anim = GetComponent<Animator> ();
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
		// pCondition makes each trigger fire once per change of gJokeStatus, not every frame.
		if (CS_LCglobals.gJokeStatus == 1 && pCondition == 0){
			anim.SetTrigger ("trigger_show");
			pCondition = 1;
		}
		
		if (CS_LCglobals.gJokeStatus == 0 && pCondition == 1){
			anim.SetTrigger ("trigger_hide");
			pCondition = 0;
		}
		
		
	}
}
