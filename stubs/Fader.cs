// Small working replacement for the outside scene-fading helper, which can't be had: each call
// queues a step, and Update runs the steps in order. cover is the screen cover's alpha (no renderer).
using System.Collections.Generic;
using UnityEngine;

public class Fader : MonoBehaviour {

	static Fader gInstance;
	readonly Queue<System.Func<bool>> steps = new Queue<System.Func<bool>>();
	public float cover;

	// Made on first use, on its own object kept across level loads.
	public static Fader Instance {
		get {
			if (gInstance == null) {
				GameObject go = new GameObject("Fader");
				DontDestroyOnLoad(go);
				gInstance = go.AddComponent<Fader>();
			}
			return gInstance;
		}
	}

	public Fader FadeIn(float time) { return Fade(0f, 1f, time); }

	public Fader FadeOut(float time) { return Fade(1f, 0f, time); }

	public Fader LoadLevel(string name) {
		steps.Enqueue(() => { Application.LoadLevel(name); return true; });
		return this;
	}

	Fader Fade(float from, float to, float time) {
		float elapsed = 0f;
		steps.Enqueue(() => {
			elapsed += Time.deltaTime;
			cover = from + (to - from) * System.Math.Min(1f, elapsed / time);
			return elapsed >= time;
		});
		return this;
	}

	void Update() {
		// A finished step leaves the queue.
		if (steps.Count > 0 && steps.Peek()()) steps.Dequeue();
	}
}
