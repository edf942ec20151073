using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
	[Fact]
	public void SplashLevelsLoadTheNextLevelAfterThreeSeconds () {
		Engine.Clear (0);
		new GameObject ("Splash").AddComponent<Splash> ();
		Engine.Run (2.9f);
		Assert.Equal (0, Application.loadedLevel);
		Engine.Run (0.2f);
		Assert.Equal (1, Application.loadedLevel);

		new GameObject ("Splash1").AddComponent<Splash1> ();
		Engine.Run (3.1f);
		Assert.Equal (2, Application.loadedLevel);
	}
}
