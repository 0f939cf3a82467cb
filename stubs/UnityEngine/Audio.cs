// Stand-in for the Unity engine's audio (not the real engine): AudioClip (name, length) and AudioSource, whose time
// runs with real (unscaled) frame time while it plays, as sound does; no sound is made.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		[SerializeField] float _length;
		public AudioClip(string name, float length) { this.name = name; _length = length; }
		public float length { get { return _length; } }
	}

	public class AudioSource : Behaviour
	{
		static readonly List<AudioSource> playing = new List<AudioSource>();

		[SerializeField] AudioClip _clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		float _time;
		bool _isPlaying;

		// a new clip starts from its beginning, stopped
		public AudioClip clip
		{
			get { return _clip; }
			set { if (value != _clip) Stop(); _clip = value; }
		}
		public bool isPlaying { get { return _isPlaying; } }
		public float time { get { return _time; } set { _time = value; } }

		public void Play()
		{
			if (_clip == null) return;
			if (_isPlaying) _time = 0;
			_isPlaying = true;
			if (!playing.Exists(x => ReferenceEquals(x, this))) playing.Add(this);
		}
		public void Stop() { _isPlaying = false; _time = 0; playing.RemoveAll(x => ReferenceEquals(x, this)); }

		internal static void Tick(float dt)
		{
			foreach (AudioSource s in playing.ToList())
			{
				if (!s || !s._isPlaying || s._clip == null) { playing.RemoveAll(x => ReferenceEquals(x, s)); continue; }
				if (!s.enabled || !s.hostGo.activeInHierarchy) continue;
				s._time += dt * s.pitch;
				if (s._time < s._clip.length) continue;
				if (s.loop && s._clip.length > 0) s._time %= s._clip.length;
				else { s._isPlaying = false; s._time = 0; playing.RemoveAll(x => ReferenceEquals(x, s)); }
			}
		}
		internal static void Reset() { playing.Clear(); }
	}
}
