// The jobs of the game, played through the scene that example/ loads, frames and clicks fed as
// the program feeds them. One class, so the tests run one at a time over the engine's statics.
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests {
	private readonly Gameplay gameplay = Host.Load();

	private Gameplay Play(string character) {
		Host.Hold(gameplay, 1);
		Assert.True(Host.Click(gameplay, character));
		return gameplay;
	}

	[Fact]
	public void ChoosingPirateStartsThePirateRun() {
		Play("pirate");

		Assert.False(gameplay.playerSelect.gameObject.activeInHierarchy);
		Assert.True(gameplay.playerShip.gameObject.activeInHierarchy);
		Assert.Equal(new Vector3(-50, 0), gameplay.playerShip.transform.position);
		Assert.Equal("pirate", gameplay.playerShip.GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(gameplay.pirateMusic.isPlaying);
		Assert.False(gameplay.scientistMusic.isPlaying);
		StoryItem[] beacons = gameplay.GetComponentsInChildren<StoryItem>();
		Assert.Equal(8, beacons.Length);
		Assert.Equal(new[] { true, false, false, false, false, false, false, false }, beacons.Select(beacon => beacon.GetComponentInChildren<ParticleSystem>().isPlaying));
		Assert.Equal(1, gameplay.timeMultipler);
	}
}
