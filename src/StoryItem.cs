/*
 * Story pickup that circles the origin at a fixed radius while spinning. When it is the current
 * segment and the ship comes within 5 units, it advances the story through StoryManager.
 */
using UnityEngine;

public class StoryItem : MonoBehaviour {
	public float rotationSpeed	= 45f;
	public float orbitDistance	= 50f;
	public float orbitPos;
	public string message;
	public bool isCurrent;

	// Use this for initialization
	void Start () {}

	public void SetOrbitColor(float segmentPercent) {
		var main = GetComponentInChildren<ParticleSystem>().main;
		// Hue runs from 0 to 1 across the segments, at fixed saturation and brightness.
		main.startColor = Color.HSVToRGB(segmentPercent, 0.8f, 1f);
	}

	private float calcOrbitSpeed(float orbitDistance) {
		// Angular speed is in radians per second and rises as the orbit tightens. A radius of 50
		// gives about 0.43.
		return 20f/(orbitDistance-4);
	}

	public void SetCurrentSegment(bool currentSegment) {
		if (currentSegment) {
			isCurrent = true;
			GetComponentInChildren<ParticleSystem>().Play();
		} else {
			isCurrent = false;
			GetComponentInChildren<ParticleSystem>().Stop();
		}
	}
	
	// Update is called once per frame
	void Update () {
		Gameplay gp = gameObject.GetComponentInParent<Gameplay>();
		orbitPos += calcOrbitSpeed(orbitDistance) * Time.deltaTime * gp.timeMultipler;
		transform.rotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z + (rotationSpeed * Time.deltaTime * gp.timeMultipler));
		// Uses the same sine and cosine convention as the ship's heading, so an angle of 0 sits
		// straight up.
		transform.position = new Vector3(-Mathf.Sin(orbitPos) * orbitDistance, Mathf.Cos(orbitPos) * orbitDistance, 0);

		// Items that are not current are only animated, and the ship passes through them without
		// effect.
		if (!isCurrent) {
			return;
		}
		if ((gp.playerShip.transform.position - transform.position).magnitude < 5) {
			gp.storyManager.NextStoryItem();
		}
	}
}
