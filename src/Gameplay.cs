/*
 * Holds the round's shared state. timeMultipler scales every other object's motion: 0 means frozen
 * and 1 means normal speed. StartGame resets the ship, hazards and story for the chosen character
 * and picks its sprite and music. EndGame shows the selection screen again one second later.
 * Messages and pauses set the multiplier to 0, and resuming ramps it back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gameplay : MonoBehaviour {
	// Time keeping
	public float timeMultipler;
	/// <summary>
	/// True while the multiplier ramps back up; togglePause does nothing during the ramp.
	/// </summary>
	private bool pausing;

	/// <summary>
	/// Seconds left until the selection screen returns; 0 means none is pending.
	/// </summary>
	private float deathTime;

	public AudioSource pirateMusic;
	public AudioSource scientistMusic;

	// Sprites
	public Sprite pirateSprite;
	public Sprite scientistSprite;

	// Game Objects
	public PlayerShip playerShip;
	public PlayerSelect playerSelect;
	public StoryManager storyManager;
	public DangerManager dangerManager;
	public MessageDisplay messageDisplay;

	// Use this for initialization
	void Start () {
		timeMultipler = 0f;
		deathTime = 0;
	}

	public void StartGame(string charName) {
		playerShip.gameObject.SetActive(true);
		playerShip.Restart();
		dangerManager.Restart();
		storyManager.Restart(charName);
		if (charName == "pirate") {
			playerShip.GetComponent<SpriteRenderer>().sprite = pirateSprite;
			pirateMusic.Play();
		} else if (charName == "scientist") {
			playerShip.GetComponent<SpriteRenderer>().sprite = scientistSprite;
			scientistMusic.Play();
		}

		messageDisplay.SetDisplayChar(charName);


		timeMultipler = 1f;
		deathTime = 0;
	}

	public void EndGame() {
		pirateMusic.Stop();
		scientistMusic.Stop();
		playerShip.gameObject.SetActive(false);
		deathTime = 1;
	}

	public void DisplayMessage(string message, int expression) {
		timeMultipler = 0;
		pausing = false;
		messageDisplay.ShowMessage(message, expression);
	}
	
	// Update is called once per frame
	void Update () {
		// Music plays at 0.1 volume when frozen and at full volume at normal speed.
		pirateMusic.volume = (timeMultipler*0.9f) + 0.1f;
		scientistMusic.volume = (timeMultipler*0.9f) + 0.1f;

		// P is ignored while the message panel is showing, because that panel resumes play itself.
		if (Input.GetKeyDown(KeyCode.P) && !messageDisplay.gameObject.activeInHierarchy) {
			togglePause();
		}

		if (pausing) {
			if (timeMultipler > 0) {
				// Ramps at 0.5 per second, reaching 1 in about two seconds, then clamps to exactly
				// 1.
				timeMultipler += 0.5f * Time.deltaTime;
			}
			if (timeMultipler >= 1) {
				pausing = false;
				timeMultipler = 1;
			}
		}

		if (deathTime > 0) {
			deathTime -= Time.deltaTime;
			if (deathTime <= 0) {
				playerSelect.gameObject.SetActive(true);
				// Start sets the multiplier back to 0, keeping the world frozen behind the
				// selection screen.
				Start();
				deathTime = 0;
			}
		}
	}

	public void togglePause() {
		if (pausing) {
			return;
		}
		// The exact comparison with 1 holds after a ramp because the ramp clamps to 1. The else
		// branch seeds a small positive value so that Update's greater-than-zero check lets the
		// ramp grow.
		if (timeMultipler == 1) {
			timeMultipler = 0f;
		} else {
			timeMultipler = 0.5f * Time.deltaTime;
			pausing = true;
		}
	}
}
