/*
 * Character selection screen. Each button starts a game with its character name through the parent
 * Gameplay, then hides this screen until Gameplay shows it again after a death.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelect : MonoBehaviour {
	public Button scientistButton;
	public Button pirateButton;

	// Use this for initialization
	void Start () {
		// Start runs once per component, so showing the screen again does not add listeners twice.
		scientistButton.GetComponent<Button>().onClick.AddListener(StartScientist);
		pirateButton.GetComponent<Button>().onClick.AddListener(StartPirate);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void StartScientist() {
		Gameplay gameplay = GetComponentInParent<Gameplay>();
		gameplay.StartGame("scientist");
		gameObject.SetActive(false);
	}

	void StartPirate() {
		Gameplay gameplay = GetComponentInParent<Gameplay>();
		gameplay.StartGame("pirate");
		gameObject.SetActive(false);
	}
}
