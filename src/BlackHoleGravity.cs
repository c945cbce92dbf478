/*
 * Spins the black hole and gives other objects two per-frame helpers: a velocity change that pulls
 * toward its centre, and a 0-to-1 warp factor that callers use to shrink objects and to detect a
 * fall into the hole.
 */
using UnityEngine;

public class BlackHoleGravity : MonoBehaviour {
	public float innerRadius		= 4f;
	public float outerRadius		= 8;
	public float mass				= 1000f;
	public float rotationSpeed		= 45f;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		GetComponentInChildren<Transform>().rotation = Quaternion.Euler(0, 0, GetComponentInChildren<Transform>().rotation.eulerAngles.z + (rotationSpeed * Time.deltaTime));
	}

	public Vector2 doGravity(Vector3 position, float objectMass) {
		Vector3 del = GetComponent<BlackHoleGravity>().transform.position - position;
		// Inverse-square pull with the squared distance floored at 1000, so the force stays
		// constant within about 31.6 units of the centre.
		float force = (mass * objectMass) / Mathf.Max(1000f, del.sqrMagnitude); // prevent singularity in physics engine
		del.Normalize();

		del *= force;
		// Scaled by deltaTime twice and by the game's time multiplier; callers add the result
		// straight to a velocity.
		del *= Time.deltaTime * gameObject.GetComponentInParent<Gameplay>().timeMultipler;
		return new Vector2(del.x, del.y) * Time.deltaTime;
	}

	public float calcWarp(Vector3 position) {
		Vector3 del = position - transform.position;
		if (del.magnitude > outerRadius) {
			return 1;
		}
		if (del.magnitude < innerRadius) {
			return 0;
		}
		// Linear ramp between the radii. With 4 and 8, a distance of 6 gives 0.5.
		return (del.magnitude - innerRadius) / (outerRadius-innerRadius);
	}
}
