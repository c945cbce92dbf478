// Plays the game from typed commands, one a line, at 60 frames a game second.
using System;
using System.Linq;
using UnityEngine;

// Loads the scene and runs one empty frame so the scripts active at load get their Start. It then
// reads standard input one line at a time until input ends, turning each command into frames
// through Host or, for show, into printed state. A line that fails every check prints the usage
// and runs no frame.
Gameplay gameplay = Host.Load();
Host.Hold(gameplay, 1);

string line;
while ((line = Console.ReadLine()) != null) {
	// RemoveEmptyEntries lets repeated spaces pass, and a blank line gives the command "", which
	// falls through to the usage.
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	string command = words.Length > 0 ? words[0] : "";
	int frames = 0;
	if (command == "click" && words.Length == 2 && (words[1] == "scientist" || words[1] == "pirate")) {
		if (!Host.Click(gameplay, words[1])) {
			Console.WriteLine("The select screen is not shown.");
		}
	} else if (command == "hold" && words.Length == 3 && words[1].Split('+').All(Enum.GetNames<KeyCode>().Contains) && int.TryParse(words[2], out frames)) {
		// Keys are joined by +, so "hold UpArrow+LeftArrow 30" holds both for 30 frames, half a
		// game second. The name check above keeps Enum.Parse from throwing here. A negative count
		// parses but runs no frame.
		Host.Hold(gameplay, frames, words[1].Split('+').Select(Enum.Parse<KeyCode>).ToArray());
	} else if (command == "wait" && words.Length == 2 && int.TryParse(words[1], out frames)) {
		Host.Hold(gameplay, frames);
	} else if (command == "show" && words.Length == 1) {
		Show();
	} else {
		Console.WriteLine("Commands: click scientist | click pirate | hold KEYS N (KEYS: " + string.Join(", ", Enum.GetNames<KeyCode>()) + ", joined by +) | wait N | show");
	}
}

void Show() {
	PlayerShip ship = gameplay.playerShip;
	MessageDisplay message = gameplay.messageDisplay;
	StoryItem[] beacons = gameplay.GetComponentsInChildren<StoryItem>();
	// FindIndex gives -1 when no beacon is current, which the beacon line prints as none glowing.
	int glowing = Array.FindIndex(beacons, beacon => beacon.isCurrent);
	Console.WriteLine($"time x{gameplay.timeMultipler:0.###}, select screen {(gameplay.playerSelect.gameObject.activeInHierarchy ? "shown" : "hidden")}, camera size {gameplay.GetComponentInChildren<Camera>().orthographicSize:0.##}");
	Console.WriteLine(!ship.gameObject.activeInHierarchy ? "ship gone" :
		$"ship at {Pair(ship.transform.position.x, ship.transform.position.y)}, velocity {Pair(ship.velocity.x, ship.velocity.y)}, heading {ship.orientation:0.#}, scale {Pair(ship.transform.localScale.x, ship.transform.localScale.y)}, sprite {ship.GetComponent<SpriteRenderer>().sprite?.name}");
	Console.WriteLine($"beacons {beacons.Length}" + (glowing < 0 ? ", none glowing" : $", number {glowing + 1} glowing at {Pair(beacons[glowing].transform.position.x, beacons[glowing].transform.position.y)}"));
	Console.WriteLine($"debris {gameplay.GetComponentsInChildren<DangerItem>().Length}");
	Console.WriteLine(!message.gameObject.activeInHierarchy ? "message hidden" :
		$"message, portrait {message.messagePic.sprite.name}{(message.pressSpace.enabled ? ", press space" : "")}: {message.messageText.text}");
	// Only sounds on active objects are listed, because GetComponentsInChildren skips inactive
	// ones.
	Console.WriteLine("playing: " + string.Join(", ", gameplay.GetComponentsInChildren<AudioSource>().Where(sound => sound.isPlaying).Select(sound => $"{sound.gameObject.name} at {sound.volume:0.##}")));
}

static string Pair(float x, float y) => $"({x:0.###}, {y:0.###})";
