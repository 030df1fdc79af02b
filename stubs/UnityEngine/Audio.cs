// Stand-in for the Unity engine's audio: a device that holds its settings and plays nothing. A
// looping source reports isPlaying from Play until Stop; a one-shot (non-looping) play ends at once.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal AudioClip(string name) { this.name = name; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) { return new AudioClip(name); }
		public float length { get { return 0f; } }
	}

	public sealed class AudioSource : Behaviour
	{
		[System.NonSerialized] bool m_Playing;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public float time { get; set; }
		public bool isPlaying { get { return m_Playing && loop && clip != null; } }

		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}
}
