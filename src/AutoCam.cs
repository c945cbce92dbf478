/*
 * Zooms an orthographic camera so the player ship, found through the parent Gameplay, stays in
 * view, easing the size toward a target every frame.
 */
using UnityEngine;

public class AutoCam : MonoBehaviour {
	public float currentSize = 10f;
	public float minTriggerFactor = 0.8f;
	public float maxTriggerFactor = 1f;

	private float sizeTarget = 10f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		Gameplay gp = gameObject.GetComponentInParent<Gameplay>();

		Vector3 cameraShipDiff = gp.playerShip.transform.position - GetComponent<Camera>().transform.position;
		// The ship's distance is the larger of its x and y offsets from the camera, not the
		// straight-line distance.
		float shipDist = Mathf.Max(Mathf.Abs(cameraShipDiff.x), Mathf.Abs(cameraShipDiff.y));
		// With defaults, the target drops to the ship distance once the ship is inside 80% of the
		// size, and grows to 1.2 times it once past the edge. For example, size 10 and distance 12
		// give a target of 14.4. Between the two thresholds the old target is kept.
		if ((shipDist / currentSize) < minTriggerFactor) {
			sizeTarget = shipDist;
		} else if ((shipDist / currentSize) > maxTriggerFactor) {
			sizeTarget = shipDist * 1.2f;
		}
		float newSize = GetComponent<Camera>().orthographicSize;
		// Moves a deltaTime fraction of the gap toward the target, but never below shipDist, so
		// the ship stays inside the frame.
		newSize = Mathf.Max(shipDist, ((sizeTarget - newSize) * Time.deltaTime) + newSize);
		GetComponent<Camera>().orthographicSize = newSize;
		currentSize = newSize;
	}
}
