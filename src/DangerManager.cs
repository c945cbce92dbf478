/*
 * Spawns hazards on a game-time timer at random points beyond the ship's boundary, and clears them
 * all when a new game starts.
 */
using UnityEngine;

public class DangerManager : MonoBehaviour {
	public DangerItem dangerItem;

	private float spawnTimer;
	public float spawnRate = 1f;

	// Use this for initialization
	void Start () {
	}

	public void Restart() {
		Gameplay gp = gameObject.GetComponentInParent<Gameplay>();

		foreach(DangerItem item in gp.GetComponentsInChildren<DangerItem>()) {
			Destroy(item.gameObject);
		}
	}

	public Vector3 CreateStartPos() {
		float spawnDistance = GetComponentInParent<Gameplay>().playerShip.maxDistance;
		// The random direction comes from a square and is then normalized. With maxDistance 200,
		// items appear 300 units out.
		Vector3 dir = new Vector3((Random.value * 2)-1, (Random.value * 2)-1);
		dir.Normalize();

		return dir * spawnDistance * 1.5f;
	}
	
	// Update is called once per frame
	void Update () {
		Gameplay gp = gameObject.GetComponentInParent<Gameplay>();

		// Counts scaled time, so no spawning happens while the multiplier is 0.
		spawnTimer += gp.timeMultipler * Time.deltaTime;
		if (spawnTimer > spawnRate) {
			Instantiate(dangerItem, CreateStartPos(), new Quaternion(), gp.transform);
			spawnTimer = 0;
		}
	}
}
