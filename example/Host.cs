// The host's part, which Unity's editor and player would do: loads the game's scene, ticks its
// frames and feeds them keys and clicks. The tests run the same scene through it.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	public const float FrameTime = 1f / 60;

	// The scene as the editor's inspector wires it; the ship waits inactive until a character is chosen.
	public static Gameplay Load() {
		Time.deltaTime = FrameTime;
		Input.SetKeys(false);

		Gameplay gameplay = new GameObject("Gameplay").AddComponent<Gameplay>();
		Transform root = gameplay.transform;

		Camera camera = Add<Camera>(root, "Camera");
		camera.orthographicSize = 10;
		camera.transform.position = new Vector3(0, 0, -10);
		camera.gameObject.AddComponent<AutoCam>();

		Add<BlackHoleGravity>(root, "BlackHole");

		PlayerShip ship = gameplay.playerShip = Add<PlayerShip>(root, "PlayerShip");
		ship.gameObject.AddComponent<SpriteRenderer>();
		ship.transform.position = new Vector3(-50, 0);
		ship.gameObject.SetActive(false);
		ship.rocketIdle = Add<AudioSource>(ship.transform, "RocketIdle");
		ship.rocketMovement = Add<AudioSource>(ship.transform, "RocketMovement");
		ship.bhDeath = Add<AudioSource>(ship.transform, "BlackHoleDeath");
		ship.dangerHit = Add<AudioSource>(ship.transform, "DangerHit");
		ship.warpEffect = Add<ParticleSystem>(ship.transform, "WarpEffect");
		ship.thrustPoop = Add<ParticleSystem>(ship.transform, "ThrustParticles");
		ship.dangerSplode = Add<ParticleSystem>(ship.transform, "DangerExplosion");

		PlayerSelect select = gameplay.playerSelect = Add<PlayerSelect>(root, "PlayerSelect");
		select.scientistButton = Add<Button>(select.transform, "ScientistButton");
		select.pirateButton = Add<Button>(select.transform, "PirateButton");

		gameplay.storyManager = Add<StoryManager>(root, "StoryManager");
		gameplay.storyManager.storyItem = Add<StoryItem>(null, "StoryItem");
		Add<ParticleSystem>(gameplay.storyManager.storyItem.transform, "Glow");

		gameplay.dangerManager = Add<DangerManager>(root, "DangerManager");
		gameplay.dangerManager.dangerItem = Add<DangerItem>(null, "DangerItem");

		MessageDisplay message = gameplay.messageDisplay = Add<MessageDisplay>(root, "MessageDisplay");
		message.messagePic = Add<Image>(message.transform, "MessagePic");
		message.messageText = Add<Text>(message.transform, "MessageText");
		message.pressSpace = Add<Text>(message.transform, "PressSpace");
		message.messageSound = Add<AudioSource>(message.transform, "MessageSound");
		message.scientist = Portraits("scientist");
		message.pirate = Portraits("pirate");

		gameplay.pirateMusic = Add<AudioSource>(root, "PirateMusic");
		gameplay.scientistMusic = Add<AudioSource>(root, "ScientistMusic");
		gameplay.pirateSprite = new Sprite { name = "pirate" };
		gameplay.scientistSprite = new Sprite { name = "scientist" };
		return gameplay;
	}

	// Holds the keys for that many frames, the first of them being the key-down; no keys is a wait.
	public static void Hold(Gameplay gameplay, int frames, params KeyCode[] keys) {
		for (int i = 0; i < frames; i++) {
			Input.SetKeys(i == 0, keys);
			Engine.RunFrame(gameplay.gameObject);
		}
	}

	// Clicks the character's button in a frame of its own; false when the select screen is not shown.
	public static bool Click(Gameplay gameplay, string character) {
		PlayerSelect select = gameplay.playerSelect;
		if (!select.gameObject.activeInHierarchy) {
			return false;
		}
		Input.SetKeys(false);
		Engine.RunFrame(gameplay.gameObject, (character == "pirate" ? select.pirateButton : select.scientistButton).onClick.Invoke);
		return true;
	}

	private static T Add<T>(Transform parent, string name) where T : Component, new() {
		GameObject gameObject = new GameObject(name);
		gameObject.transform.SetParent(parent);
		return gameObject.AddComponent<T>();
	}

	// Blank placeholders for the three expressions.
	private static Sprite[] Portraits(string character) {
		return new[] { 0, 1, 2 }.Select(expression => new Sprite { name = character + "-" + expression }).ToArray();
	}
}
