using UnityEngine;

public class CS_AnimalImage : MonoBehaviour {
    Animator anim;
    AudioSource audio1, audio2;

    void Awake() {
        // Get the animator component
        anim = GetComponent<Animator>();  
    }

    void Start() {
        // store both the audio source components for easy use
        AudioSource[] audioset = GetComponents<AudioSource>();
        // Requires two AudioSource components on this object, used in GetComponents order.
        audio1 = audioset[0];
        audio2 = audioset[1];
    }

    void OnMouseEnter() {
        //play SFX if no panel is showing
        if(CS_LCglobals.gFunFactStatus == 0 && CS_LCglobals.gJokeStatus == 0) {
            audio1.Play();
            anim.SetTrigger("trigger_enter");
            // Name must match playSound2; OnMouseExit cancels it so the second sound never starts
            // after the pointer leaves.
            Invoke("playSound2", 0.5f);
        } 
    }

    void OnMouseExit() {
        //stop all sfx
        CancelInvoke("playSound2");
        audio1.Stop();
        audio2.Stop();

        //play the exit animation
        anim.SetTrigger("trigger_exit");
    } 

    void playSound2() {
        audio2.Play();
    }
}
