/*
 * Player ship. It reads turn and thrust keys, adds thrust and black hole gravity to its velocity,
 * keeps its position inside a circular boundary, and drives rocket sound and particles. Reaching
 * the black hole's inner radius starts a death animation, unless StoryManager shows its last
 * message instead. The animation ends by calling Gameplay.EndGame.
 */
using UnityEngine;

public class PlayerShip : MonoBehaviour {
	public float power		= 0.3f;
	public float turnSpeed	= 270;
	public Vector2 velocity;
	public float shipMass	= 10;

	/// <summary>
	/// Radius of the play area. DangerManager and StoryManager also base their spawn distances on
	/// it.
	/// </summary>
	public float maxDistance = 200;

	/// <summary>
	/// Degrees about z; 0 points along +y.
	/// </summary>
	public float orientation;

	public bool thrusting;

	// Sound
	public AudioSource rocketIdle;
	public AudioSource rocketMovement;
	public AudioSource bhDeath;
	public AudioSource dangerHit;

	// Particles
	public ParticleSystem warpEffect;
	public ParticleSystem thrustPoop;
	public ParticleSystem dangerSplode;

	private Gameplay gameplay;
	private bool dying;
	private float deathTime;

	// Use this for initialization
	void Start () {
		// Restart calls Start, so each round resets velocity, angle, death state, position (-50,
		// 0) and scale.
		gameplay = gameObject.GetComponentInParent<Gameplay>();
		velocity = new Vector2(0, 0);
		orientation = 0;
		deathTime = 0;
		dying = false;

		transform.position = new Vector3(-50, 0, 0);
		transform.localScale = new Vector3(1, 1, 1);
	}

	public void Restart() {
		Start();
	}
	
	// Update is called once per frame
	void Update () {
		// Death animations.
		if (dying) {
			// deathTime counts down from 5.5. Once it is 1 or less, EndGame deactivates this
			// object, which stops further updates.
			if (deathTime <= 1f) {
				GetComponentInParent<Gameplay>().EndGame();
				return;
			}

			// deathPerc falls from 1 to 0 over 4.5 seconds; at 3.25 it is 0.5. Each axis of the
			// scale then jitters between 0.5 and 1.5 times that value.
			float deathPerc = (deathTime-1f)/4.5f;
			transform.localScale = new Vector3((Random.value + 0.5f) * deathPerc, (Random.value + 0.5f) * deathPerc, 1);
			deathTime -= Time.deltaTime;
			return;
		}

		thrusting = (Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.UpArrow));
		if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.LeftArrow)) {
			// Turning is scaled by the multiplier, so the ship cannot turn while the game is
			// frozen.
			orientation += turnSpeed * gameplay.timeMultipler * Time.deltaTime;
		}
		if (Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.RightArrow)) {
			orientation -= turnSpeed * gameplay.timeMultipler * Time.deltaTime;
		}

		if (thrusting) {
			float forcePower = power * gameplay.timeMultipler * Time.deltaTime;
			float c = Mathf.PI / 180f;
			// Orientation 0 gives (0, forcePower), pointing up, and 90 gives (-forcePower, 0).
			// This matches the sprite's rotation about z.
			Vector2 force = new Vector2(-Mathf.Sin(orientation * c) * forcePower, Mathf.Cos(orientation * c) * forcePower);
			velocity += force;
		}

		if (thrusting) {
			thrustPoop.Play();
			// Play Idle Rocket Sound
			rocketIdle.volume = 0.2f;
			if (!rocketIdle.isPlaying) {
				rocketIdle.Play();
			}
		} else {
			thrustPoop.Stop();
			// Kill Idle Rocket Sound
			if (rocketIdle.isPlaying) {
				if (rocketIdle.volume > 0) {
					// From the 0.2 volume set while thrusting, the idle sound fades out in about
					// 0.2 seconds, then stops.
					rocketIdle.volume -= 1 * Time.deltaTime;
				}
				if (rocketIdle.volume <= 0) {
					rocketIdle.Stop();
				}
			}
		}

		BlackHoleGravity bhg = GetComponentInParent<Gameplay>().GetComponentInChildren<BlackHoleGravity>();
		velocity += bhg.doGravity(transform.position, shipMass);

		// Velocity is already a per-frame step, so it is added to the position scaled only by the
		// multiplier.
		gameObject.transform.position += new Vector3(velocity.x, velocity.y, 0) * gameplay.timeMultipler;
		gameObject.transform.rotation = Quaternion.Euler(0, 0, orientation);
		{
			Vector3 pos = gameObject.transform.position;
			// Crossing the boundary pins the ship onto the circle and removes all its velocity.
			if (pos.magnitude > maxDistance) {
				gameObject.transform.position = gameObject.transform.position.normalized * maxDistance;
				velocity = new Vector2(0, 0);
			}
		}

		float warp = bhg.calcWarp(GetComponentInChildren<PlayerShip>().transform.position);
		Vector3 displacementDir = (bhg.transform.position - GetComponentInChildren<PlayerShip>().transform.position).normalized;
		// Atan2(-x, y) in degrees uses the same angle convention as orientation, so the warp
		// effect points at the hole.
		warpEffect.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(-displacementDir.x, displacementDir.y) / Mathf.PI * 180);
		// CheckLastMessage is only called once the ship is inside the inner radius. When it shows
		// the final message and returns true, the death sequence is skipped.
		if (warp <= 0 && !gameplay.storyManager.CheckLastMessage()) {
			rocketIdle.Stop();
			thrusting = false;
			dying = true;
			deathTime = 5.5f;
			bhDeath.Play();
		}
	}
}
