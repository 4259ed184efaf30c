/*
 * Checks the animal picture and both panels by setting the shared CS_LCglobals statuses, sending
 * pointer messages and stepping frames, then reading the AudioSource states and the Animator
 * trigger lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LearningCentreTests {

	[Fact]
	public void AnimalHoverPlaysBothSoundsUnlessAPanelShows() {
		GameObject animal = Screens.LearningCentre()["animal"];
		AudioSource[] sounds = animal.GetComponents<AudioSource>();
		List<string> triggers = animal.GetComponent<Animator>().triggers;
		// While either panel shows, a hover plays nothing and sets no trigger.
		CS_LCglobals.gFunFactStatus = 1;
		animal.SendMessage("OnMouseEnter");
		CS_LCglobals.gFunFactStatus = 0;
		CS_LCglobals.gJokeStatus = 1;
		animal.SendMessage("OnMouseEnter");
		CS_LCglobals.gJokeStatus = 0;
		Assert.False(sounds[0].isPlaying);
		Assert.Empty(triggers);
		// An exit before the second sound cancels it.
		animal.SendMessage("OnMouseEnter");
		animal.SendMessage("OnMouseExit");
		Engine.Frame(0.6f);
		Assert.False(sounds[1].isPlaying);
		animal.SendMessage("OnMouseEnter");
		Assert.True(sounds[0].isPlaying);
		// Sound 2 is not due after 0.4 s but is after 0.6 s, so its delay lies in between.
		Engine.Frame(0.4f);
		Assert.False(sounds[1].isPlaying);
		Engine.Frame(0.2f);
		Assert.True(sounds[1].isPlaying);
		animal.SendMessage("OnMouseExit");
		Assert.False(sounds[0].isPlaying || sounds[1].isPlaying);
		Assert.Equal(new[] { "trigger_enter", "trigger_exit", "trigger_enter", "trigger_exit" }, triggers);
	}

	[Fact]
	public void FunFactPanelShowsAndHidesOnce() {
		ShowsAndHidesOnce(Screens.LearningCentre()["funFactPanel"], status => CS_LCglobals.gFunFactStatus = status);
	}

	[Fact]
	public void JokePanelShowsAndHidesOnce() {
		ShowsAndHidesOnce(Screens.LearningCentre()["jokePanel"], status => CS_LCglobals.gJokeStatus = status);
	}

	// The host sets the panel's status, as the screen's buttons would.
	static void ShowsAndHidesOnce(GameObject panel, Action<int> setStatus) {
		List<string> triggers = panel.GetComponent<Animator>().triggers;
		setStatus(1);
		// Two 0.1 s frames must pass before trigger_show is checked; trigger_hide is checked the
		// same way, and each appears exactly once.
		Engine.Frame(0.1f);
		Engine.Frame(0.1f);
		Assert.Equal(new[] { "trigger_show" }, triggers);
		setStatus(0);
		Engine.Frame(0.1f);
		Engine.Frame(0.1f);
		Assert.Equal(new[] { "trigger_show", "trigger_hide" }, triggers);
	}
}
