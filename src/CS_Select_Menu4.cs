/*
 * Hover plays two sounds and an enter animation when globalCS.gQuit is 0 and globalCS.gMenuReady
 * is 1; clicking while gQuit is 0 fades into the "Whoami" scene.
 */
using UnityEngine;

public class CS_Select_Menu4 : MonoBehaviour
{
	private AudioSource audio1;
	private AudioSource audio2;
	private AudioSource audio3;
	private Animator anim;

	void Awake()
	{
		anim = GetComponent<Animator>();
	}

	void Start ()
	{
		AudioSource[] AS = GetComponents<AudioSource>();
		// Needs at least three AudioSource components on this object, otherwise this indexing
		// throws.
		audio1 = AS[0]; audio2 = AS[1]; audio3=AS[2];
	}

	void Update ()
	{
	}

	void OnMouseEnter()
	{
		if(globalCS.gQuit==0 && globalCS.gMenuReady==1)
		{
			audio3.Play();
			audio1.Play();
			anim.SetTrigger("trigger_enter");
		}
	}

	void OnMouseExit()
	{
		// Runs regardless of the flags.
		audio1.Stop();
		anim.SetTrigger("trigger_exit");
	}

	void OnMouseDown()
	{
		if(globalCS.gQuit==0)
		{
			Fader.Instance.FadeIn(1f).LoadLevel("Whoami").FadeOut(0.2f);
		}
	}
}
