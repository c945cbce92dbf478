/*
 * Modal panel that shows a story message with a character portrait. It hides itself on start and
 * ignores Space for one second after opening, then resumes play through Gameplay.togglePause and
 * hides again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageDisplay : MonoBehaviour {
	public Sprite[] scientist;
	public Sprite[] pirate;


	public Image messagePic;
	public Text messageText;
	public Text pressSpace;

	public AudioSource messageSound;

	private string dispCharName;

	private float waitTimer;

	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);	
	}

	public void SetDisplayChar(string charName) {
		dispCharName = charName;
	}

	public void ShowMessage(string message, int expression) {
		pressSpace.enabled = false;
		if (dispCharName == "pirate") {
			// StoryManager passes expressions 0 to 2 as the portrait index. Any name other than
			// "pirate" uses the scientist portraits.
			messagePic.sprite = pirate[expression];
		} else {
			messagePic.sprite = scientist[expression];
		}
		gameObject.SetActive(true);
		messageText.text = message;
		waitTimer = 1f;
		messageSound.Play();
	}
		
	// Update is called once per frame
	void Update () {
		// While the timer runs, the prompt stays hidden and Space is ignored, so the Space that
		// also drives thrust doesn't close the message at once.
		if (waitTimer > 0) {
			waitTimer -= Time.deltaTime;
			return;
		}

		pressSpace.enabled = true;
		if (Input.GetKeyDown(KeyCode.Space)) {
			Gameplay gameplay = gameObject.GetComponentInParent<Gameplay>();
			gameplay.togglePause();
			gameObject.SetActive(false);
		}
	}
}
