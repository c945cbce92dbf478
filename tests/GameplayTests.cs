// The game, played through the scene that example/ loads, frames and clicks fed as
// the program feeds them. One class, so the tests run one at a time over the engine's statics.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so each test loads its own scene. Load also
	/// resets deltaTime and the static input.
	/// </summary>
	private readonly Gameplay gameplay = Host.Load();

	private Gameplay Play(string character) {
		// An empty frame first runs Start on the scripts active at load, as Program does. The
		// click then gets a frame of its own.
		Host.Hold(gameplay, 1);
		Assert.True(Host.Click(gameplay, character));
		// The ship's own Start runs in the run's first frame.
		Host.Hold(gameplay, 1);
		return gameplay;
	}

	[Fact]
	public void ChoosingPirateStartsThePirateRun() {
		Play("pirate");

		Assert.False(gameplay.playerSelect.gameObject.activeInHierarchy);
		Assert.True(gameplay.playerShip.gameObject.activeInHierarchy);
		Assert.Equal(-50, gameplay.playerShip.transform.position.x, 2);
		Assert.Equal(0, gameplay.playerShip.transform.position.y, 2);
		Assert.Equal("pirate", gameplay.playerShip.GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(gameplay.pirateMusic.isPlaying);
		Assert.False(gameplay.scientistMusic.isPlaying);
		StoryItem[] beacons = gameplay.GetComponentsInChildren<StoryItem>();
		// The pirate's story has eight beacons, and only the first one's glow plays.
		Assert.Equal(8, beacons.Length);
		Assert.Equal(new[] { true, false, false, false, false, false, false, false }, beacons.Select(beacon => beacon.GetComponentInChildren<ParticleSystem>().isPlaying));
		Assert.Equal(1, gameplay.timeMultipler);
	}

	[Fact]
	public void ArrowsThrustAndTurnTheShipAndTheBoundaryStopsIt() {
		PlayerShip ship = Play("scientist").playerShip;

		Host.Hold(gameplay, 30, KeyCode.UpArrow);
		Assert.True(ship.transform.position.y > 1);
		Assert.True(ship.thrustPoop.isPlaying);
		Assert.True(ship.rocketIdle.isPlaying);

		Host.Hold(gameplay, 30, KeyCode.LeftArrow);
		// These headings pin the turn rates, so changing either rate changes the expected numbers.
		Assert.Equal(135, ship.orientation, 2);
		Assert.False(ship.thrustPoop.isPlaying);
		Host.Hold(gameplay, 60, KeyCode.RightShift);
		Assert.Equal(-135, ship.orientation, 2);

		ship.transform.position = new Vector3(0, 250);
		Host.Hold(gameplay, 1);
		// A ship put 250 units out is pulled back to 200 with its velocity zeroed, so 200 is the
		// boundary radius.
		Assert.Equal(200, ship.transform.position.magnitude, 3);
		Assert.Equal(new Vector2(0, 0), ship.velocity);
	}

	[Fact]
	public void ReachingTheGlowingBeaconShowsItsMessageAndLightsTheNext() {
		StoryItem[] beacons = ReachFirstBeacon("scientist");

		// Reaching the glowing beacon stops time, and its message uses the first portrait.
		Assert.Equal(0, gameplay.timeMultipler);
		Assert.True(gameplay.messageDisplay.gameObject.activeInHierarchy);
		Assert.Equal(beacons[0].message, gameplay.messageDisplay.messageText.text);
		Assert.Equal("scientist-0", gameplay.messageDisplay.messagePic.sprite.name);
		Assert.Equal(new[] { false, true }, beacons.Take(2).Select(beacon => beacon.GetComponentInChildren<ParticleSystem>().isPlaying));
	}

	[Fact]
	public void SpaceDismissesTheMessageAfterItsFirstSecondAndTimeRampsBack() {
		StoryItem[] beacons = ReachFirstBeacon("pirate");
		MessageDisplay message = gameplay.messageDisplay;
		Assert.Equal("pirate-0", message.messagePic.sprite.name);

		// Space in the message's first frame is ignored. The prompt stays hidden and the music is
		// turned down to 0.1.
		Host.Hold(gameplay, 1, KeyCode.Space);
		Assert.True(message.gameObject.activeInHierarchy);
		Assert.False(message.pressSpace.enabled);
		Assert.Equal(0.1f, gameplay.pirateMusic.volume, 3);

		// After 62 more frames, more than a second in all, the prompt shows and Space dismisses.
		// Time then ramps back: about 0.5 after 60 frames and 1 after 122.
		Host.Hold(gameplay, 62);
		Assert.True(message.pressSpace.enabled);
		Host.Hold(gameplay, 1, KeyCode.Space);
		Assert.False(message.gameObject.activeInHierarchy);
		Host.Hold(gameplay, 60);
		Assert.InRange(gameplay.timeMultipler, 0.4f, 0.6f);
		Host.Hold(gameplay, 62);
		Assert.Equal(1, gameplay.timeMultipler);

		// A message shown while time ramps back after a pause is dismissed the same way.
		Host.Hold(gameplay, 1, KeyCode.P);
		Host.Hold(gameplay, 1, KeyCode.P);
		gameplay.playerShip.transform.position = beacons[1].transform.position;
		// The message here appears during the ramp that follows a pause, and the frames before
		// Space again exceed one second.
		Host.Hold(gameplay, 63);
		Assert.Equal(beacons[1].message, message.messageText.text);
		Host.Hold(gameplay, 1, KeyCode.Space);
		Host.Hold(gameplay, 122);
		Assert.Equal(1, gameplay.timeMultipler);
	}

	[Fact]
	public void PFreezesTimeAndPAgainRampsItBackIgnoringPDuringTheRamp() {
		Play("scientist");

		Host.Hold(gameplay, 1, KeyCode.P);
		Assert.Equal(0, gameplay.timeMultipler);
		Host.Hold(gameplay, 1, KeyCode.P);
		Host.Hold(gameplay, 30);
		float ramping = gameplay.timeMultipler;
		// Thirty frames, half a second, into the ramp after the second P, the multiplier sits near
		// 0.25. The third P does not freeze it again: it keeps rising and reaches 1 within 90 more
		// frames.
		Assert.InRange(ramping, 0.2f, 0.3f);
		Host.Hold(gameplay, 1, KeyCode.P);
		Assert.True(gameplay.timeMultipler > ramping);
		Host.Hold(gameplay, 90);
		Assert.Equal(1, gameplay.timeMultipler);
	}

	[Fact]
	public void DebrisSpawnsEachSecondShovesTheShipAndIsSwallowedAtTheCore() {
		PlayerShip ship = Play("scientist").playerShip;

		Host.Hold(gameplay, 60);
		// One piece of debris appears after 60 frames, 300 units out. Fifty frames later it has
		// moved slightly inward and has turned.
		DangerItem piece = Assert.Single(gameplay.GetComponentsInChildren<DangerItem>());
		Assert.Equal(300, piece.transform.position.magnitude, 0);
		Host.Hold(gameplay, 50);
		Assert.InRange(piece.transform.position.magnitude, 299, 299.97f);
		Assert.NotEqual(0, piece.transform.rotation.eulerAngles.z);

		// Debris one unit to the ship's +x side shoves the ship toward -x and plays the hit
		// effects. It is destroyed at the end of that same frame, so the search finds none.
		piece.transform.position = ship.transform.position + new Vector3(1, 0);
		Host.Hold(gameplay, 1);
		Assert.True(ship.velocity.x < 0);
		Assert.True(ship.dangerHit.isPlaying);
		Assert.True(ship.dangerSplode.isPlaying);
		Assert.Empty(gameplay.GetComponentsInChildren<DangerItem>());

		Host.Hold(gameplay, 60);
		piece = Assert.Single(gameplay.GetComponentsInChildren<DangerItem>());
		// At 6 units from the centre the debris shrinks, and at 2 units it is gone.
		piece.transform.position = new Vector3(6, 0);
		Host.Hold(gameplay, 1);
		Assert.InRange(piece.transform.localScale.x, 0.1f, 0.9f);
		piece.transform.position = new Vector3(2, 0);
		Host.Hold(gameplay, 1);
		Assert.Empty(gameplay.GetComponentsInChildren<DangerItem>());
	}

	[Fact]
	public void AShipAtTheCoreIsCrushedAndTheSelectScreenReturnsForANewRun() {
		PlayerShip ship = Play("pirate").playerShip;

		ship.transform.position = new Vector3(1, 0);
		Host.Hold(gameplay, 1);
		Assert.True(ship.bhDeath.isPlaying);
		// The crush lasts more than 240 frames. The ship is still shown, shrunk below half scale,
		// and it goes within 40 more.
		Host.Hold(gameplay, 240);
		Assert.True(ship.gameObject.activeInHierarchy);
		Assert.True(ship.transform.localScale.x < 0.5f);
		Host.Hold(gameplay, 40);
		Assert.False(ship.gameObject.activeInHierarchy);
		Assert.False(gameplay.pirateMusic.isPlaying);
		Assert.False(gameplay.playerSelect.gameObject.activeInHierarchy);
		// The select screen returns only after about another second, with time held at 0.
		Host.Hold(gameplay, 61);
		Assert.True(gameplay.playerSelect.gameObject.activeInHierarchy);
		Assert.Equal(0, gameplay.timeMultipler);

		Assert.True(Host.Click(gameplay, "scientist"));
		Assert.Equal(new Vector3(-50, 0), ship.transform.position);
		// Seven is the scientist's beacon count, against the pirate's eight, so the new run built
		// a new story.
		Assert.Equal(7, gameplay.GetComponentsInChildren<StoryItem>().Length);
		Assert.Empty(gameplay.GetComponentsInChildren<DangerItem>());
	}

	[Fact]
	public void ReachingTheLastBeaconShowsTheClosingMessageAndTheStoryStaysFinished() {
		Play("pirate");
		for (int i = 0; i < 7; i++) {
			// Seven calls move the story from the first of eight beacons to the last.
			gameplay.storyManager.NextStoryItem();
		}

		// Placing the ship at the origin, where the black hole sits at load, must show the closing
		// message without starting the crush sound.
		gameplay.playerShip.transform.position = new Vector3(0, 0);
		Host.Hold(gameplay, 1);
		Assert.StartsWith("Orders received", gameplay.messageDisplay.messageText.text);
		Assert.False(gameplay.playerShip.bhDeath.isPlaying);
		Assert.DoesNotContain(gameplay.GetComponentsInChildren<StoryItem>(), beacon => beacon.isCurrent);
	}

	[Fact]
	public void TheCameraGrowsPastTheEdgeOfTheViewAndEasesBackDownWellInside() {
		PlayerShip ship = Play("pirate").playerShip;
		Camera camera = gameplay.GetComponentInChildren<Camera>();
		// Resetting the position every frame keeps thrust and gravity from moving the ship, so
		// only the camera responds.
		float HoldShipAt(Vector3 position, int frames) {
			for (int i = 0; i < frames; i++) {
				ship.transform.position = position;
				Host.Hold(gameplay, 1);
			}
			return camera.orthographicSize;
		}

		float far = HoldShipAt(new Vector3(150, 0), 120);
		// The ship held 150 units out for two seconds grows the view to 165–180. At 160 it does
		// not shrink, and with the ship back near the centre it eases down within a second.
		Assert.InRange(far, 165, 180);
		Assert.InRange(HoldShipAt(new Vector3(160, 0), 60), far, 180);
		Assert.InRange(HoldShipAt(new Vector3(0, 20), 60), 20, 100);
	}

	[Fact]
	public void GravityPullsTowardTheHoleAndWarpRampsFromEightUnitsToFour() {
		Play("scientist");
		BlackHoleGravity hole = gameplay.GetComponentInChildren<BlackHoleGravity>();

		Assert.Equal(1, hole.calcWarp(new Vector3(9, 0)));
		// Six units lies midway between eight and four, so the warp there is 0.5.
		Assert.Equal(0.5f, hole.calcWarp(new Vector3(0, 6)), 4);
		Assert.Equal(0, hole.calcWarp(new Vector3(3, 0)));

		// The expected pulls scale with the square of the frame time, and they point from the ship
		// toward the origin.
		float frame = Host.FrameTime * Host.FrameTime;
		Vector2 pull = hole.doGravity(new Vector3(-50, 0), 10);
		Assert.Equal(4 * frame, pull.x, 7);
		Assert.Equal(0, pull.y, 7);
		Assert.Equal(-10 * frame, hole.doGravity(new Vector3(0, 10), 10).y, 7);
	}

	[Fact]
	public void TheScientistHasHisOwnStorySpriteMusicAndPortraitsChosenByProgress() {
		Play("scientist");
		Assert.Equal("scientist", gameplay.playerShip.GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(gameplay.scientistMusic.isPlaying);
		Assert.False(gameplay.pirateMusic.isPlaying);
		StoryItem[] beacons = gameplay.GetComponentsInChildren<StoryItem>();
		// The first beacon orbits at 100 units and the seventh at 0.
		Assert.Equal(new[] { 100f, 0f }, new[] { beacons[0].orbitDistance, beacons[6].orbitDistance });
		Assert.StartsWith("Dr. Hordernia", beacons[0].message);

		// Select is lazy, so ToArray runs the lambda once per beacon: seven advances, each read
		// back from the shown portrait. The beacon argument itself is unused.
		string[] portraits = beacons.Select(beacon => {
			gameplay.storyManager.NextStoryItem();
			return gameplay.messageDisplay.messagePic.sprite.name;
		}).ToArray();
		Assert.Equal(new[] { "scientist-0", "scientist-0", "scientist-1", "scientist-1", "scientist-1", "scientist-2", "scientist-2" }, portraits);
	}

	private StoryItem[] ReachFirstBeacon(string character) {
		Play(character);
		StoryItem[] beacons = gameplay.GetComponentsInChildren<StoryItem>();
		gameplay.playerShip.transform.position = beacons[0].transform.position;
		// One frame is enough for the beacon under the ship to be reached and its message shown.
		Host.Hold(gameplay, 1);
		return beacons;
	}
}
