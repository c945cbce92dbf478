// A plain stand-in for the Unity engine: camera, sprites, sound, particles and UI keep only the
// state that the game sets and reads; nothing is drawn or heard.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize;
	}

	// A blank placeholder: only its name tells what it shows.
	public class Sprite : Object {}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class AudioSource : Behaviour {
		public float volume = 1;

		public bool isPlaying { get; private set; }

		// Starts from the beginning.
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component {
		private Color startColor;

		public bool isPlaying { get; private set; }
		public MainModule main => new MainModule(this);

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		// Writes through to its system, as Unity's module does.
		public struct MainModule {
			private readonly ParticleSystem system;

			internal MainModule(ParticleSystem system) { this.system = system; }

			public Color startColor {
				get => system.startColor;
				set => system.startColor = value;
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Button : Behaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent {
			private Action listeners;

			public void AddListener(Action listener) { listeners += listener; }

			// For the host: a click.
			public void Invoke() { listeners?.Invoke(); }
		}
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Text : Behaviour {
		public string text;
	}
}
