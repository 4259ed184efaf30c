/*
 * Checks the who-am-I screen by writing gWaiCount and gWaiStatus between frames, then reading the
 * animal positions and the status.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WhoAmITests {

	[Fact]
	public void EachAnimalMovesToItsReturnSpotOnceAtItsCount() {
		Dictionary<string, GameObject> s = Screens.WhoAmI();
		// The host steps gWaiCount, as the game's answers would.
		for (int n = 1; n <= 18; n++) {
			CS_WAI_globals.gWaiCount = n;
			Engine.Frame(0.1f);
			Assert.Equal(s["returnPos" + n].transform.localPosition, s["animal" + n].transform.localPosition);
			// Animal n+1 still waits at y 10.
			if (n < 18) Assert.Equal(10f, s["animal" + (n + 1)].transform.position.y);
		}
		// Animal 1 is moved back and counted again, yet it stays put: each animal moves only once.
		s["animal1"].transform.position = new Vector3(0f, 10f, 0f);
		CS_WAI_globals.gWaiCount = 1;
		Engine.Frame(0.1f);
		Assert.Equal(10f, s["animal1"].transform.position.y);
	}

	[Fact]
	public void SpawnerMovesStatusThreeOnToFour() {
		Screens.WhoAmI();
		CS_WAI_globals.gWaiStatus = 2;
		Engine.Frame(0.1f);
		Assert.Equal(2, CS_WAI_globals.gWaiStatus);
		CS_WAI_globals.gWaiStatus = 3;
		Engine.Frame(0.1f);
		Assert.Equal(4, CS_WAI_globals.gWaiStatus);
	}
}
