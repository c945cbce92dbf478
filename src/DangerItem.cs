/*
 * Hazard that spins and falls under black hole gravity, knocks the player ship and removes itself
 * on contact, and shrinks to nothing as it nears the hole.
 */
using UnityEngine;

public class DangerItem : MonoBehaviour {
	public Vector2 velocity;
	public float rotationSpeed	= 45f;
	public float mass			= 10f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		Gameplay gp = gameObject.GetComponentInParent<Gameplay>();
		transform.rotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z + (rotationSpeed * Time.deltaTime * gp.timeMultipler));
		BlackHoleGravity bhg = gp.GetComponentInChildren<BlackHoleGravity>();
		velocity += bhg.doGravity(transform.position, mass);
		gameObject.transform.position += new Vector3(velocity.x, velocity.y, 0) * gp.timeMultipler;

		Vector3 dist = gp.playerShip.transform.position - transform.position;
		if (dist.magnitude < 2f) {
			// The push follows the item-to-ship direction, scaled by the cosine between that
			// direction and the item's velocity relative to the ship. An item closing on the ship
			// pushes it away; one moving apart gives a negative cosine and pulls it instead.
			Vector2 dv = velocity - gp.playerShip.velocity;
			dist.Normalize();
			float cosine = Vector3.Dot(dist, new Vector3(dv.x, dv.y, 0).normalized);
			gp.playerShip.velocity += new Vector2(dist.x, dist.y) * cosine * 0.3f;
			gp.playerShip.dangerHit.Play();
			gp.playerShip.dangerSplode.Play();
			// Unity destroys the object at the end of the frame, so the warp step below still runs
			// this frame.
			Destroy(gameObject);
		}

		float warp = bhg.calcWarp(gameObject.transform.position);
		// Scale equals the warp factor, and the item is removed once it reaches the inner radius.
		if (warp <= 1) {
			gameObject.transform.localScale = new Vector3(warp, warp, 1);
			if (warp <= 0) {
				Destroy(gameObject);
			}
		}
	}
}
