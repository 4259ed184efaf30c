/*
 * Checks the title page's menu item and menu sound, with globalCS.gQuit written directly to switch
 * the quitting case on and off.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TitlePageTests {

	[Fact]
	public void HoverPlaysAndAnimatesUnlessQuitting() {
		GameObject item = Screens.TitlePage()["menuItem"];
		AudioSource[] sounds = item.GetComponents<AudioSource>();
		List<string> triggers = item.GetComponent<Animator>().triggers;
		item.SendMessage("OnMouseEnter");
		// Enter plays sounds 3 and 1, but not sound 2.
		Assert.True(sounds[2].isPlaying && sounds[0].isPlaying);
		Assert.False(sounds[1].isPlaying);
		// Exit stops the first sound even while quitting; enter then does nothing.
		globalCS.gQuit = 1;
		item.SendMessage("OnMouseExit");
		Assert.False(sounds[0].isPlaying);
		item.SendMessage("OnMouseEnter");
		Assert.False(sounds[0].isPlaying);
		Assert.Equal(new[] { "trigger_enter", "trigger_exit" }, triggers);
	}

	[Fact]
	public void ClickFadesToWhoamiUnlessQuitting() {
		GameObject item = Screens.TitlePage()["menuItem"];
		globalCS.gQuit = 1;
		item.SendMessage("OnMouseDown");
		// With gQuit at 1, a click and 2 s of frames load nothing.
		Engine.Frame(2f);
		Assert.Equal("TitlePage", Application.loadedLevelName);
		globalCS.gQuit = 0;
		item.SendMessage("OnMouseDown");
		Engine.Frame(0.5f);
		// The fade-in lasts 1 s, so cover is 0.5 halfway. After the load, the 0.2 s fade-out is at
		// 0.5 after 0.1 s.
		Assert.Equal(0.5f, Fader.Instance.cover);
		Engine.Frame(0.5f);
		Assert.Equal((1f, "TitlePage"), (Fader.Instance.cover, Application.loadedLevelName));
		Engine.Frame(0.1f);
		Assert.Equal("Whoami", Application.loadedLevelName);
		Engine.Frame(0.1f);
		Assert.Equal(0.5f, Fader.Instance.cover);
		Engine.Frame(0.1f);
		Assert.Equal(0f, Fader.Instance.cover);
	}

	[Fact]
	public void MenuSoundPlaysOnlyForMenuItems() {
		Dictionary<string, GameObject> s = Screens.TitlePage();
		AudioSource sound = s["menuSound"].GetComponent<AudioSource>();
		// The collider added to the untagged globals object leaves the sound silent.
		s["menuSound"].SendMessage("OnTriggerEnter2D", s["globals"].AddComponent<Collider2D>());
		Assert.False(sound.isPlaying);
		s["menuSound"].SendMessage("OnTriggerEnter2D", s["menuItem"].GetComponent<Collider2D>());
		Assert.True(sound.isPlaying);
	}
}
