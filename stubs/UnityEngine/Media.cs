// Plain stand-in for Unity's sound, animation and display components: they keep what they are
// told; nothing is heard or drawn.
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip {
		public string name;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationState {
		public float speed = 1;
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		/// <summary>
		/// Any name counts as playing here; Unity plays only clips the component holds and returns
		/// false otherwise.
		/// </summary>
		public void Play(string animation) { playing = animation; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public bool IsPlaying(string name) => playing == name;
		public AnimationState this[string name] => states.TryGetValue(name, out var state) ? state : states[name] = new AnimationState();
	}

	public class TextMesh : Component {
		public string text;
	}

	public class SpriteRenderer : Component {
		public Color color = new Color(1, 1, 1, 1);
	}
}
