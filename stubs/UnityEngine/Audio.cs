// Stand-in for UnityEngine's AudioClip and AudioSource (Unity's API, plain .NET implementation: nothing is heard, a source plays for its clip's length).
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		AudioClip()
		{
		}

		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }

		/// <summary>Length in seconds: samples over frequency.</summary>
		public float length
		{
			get { return frequency > 0 ? (float)samples / frequency : 0f; }
		}

		/// <summary>A blank clip of lengthSamples samples per channel at frequency samples per second.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			if (lengthSamples <= 0)
				throw new System.ArgumentException("Length of created clip must be larger than 0", "lengthSamples");
			if (channels <= 0)
				throw new System.ArgumentException("Number of channels in created clip must be greater than 0", "channels");
			if (frequency <= 0)
				throw new System.ArgumentException("Frequency in created clip must be greater than 0", "frequency");
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.samples = lengthSamples;
			clip.channels = channels;
			clip.frequency = frequency;
			return clip;
		}
	}

	public enum AudioRolloffMode
	{
		Logarithmic = 0,
		Linear = 1,
		Custom = 2
	}

	/// <summary>
	/// A source that "plays" its clip: isPlaying holds from Play until the clip's length has passed
	/// (at the source's pitch, in real time as Unity's audio does), unless it loops.
	/// One-shots overlap and do not count as playing, as in Unity.
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		// The play state is not copied by Instantiate: a clone starts stopped.
		[System.NonSerialized]
		bool playing;
		[System.NonSerialized]
		bool paused;
		[System.NonSerialized]
		float position;
		[System.NonSerialized]
		float delayLeft;
		readonly List<AudioClip> oneShots = new List<AudioClip>();

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool mute { get; set; }
		public int priority { get; set; } = 128;
		public float panStereo { get; set; }
		public float spatialBlend { get; set; }
		public float reverbZoneMix { get; set; } = 1f;
		public bool bypassEffects { get; set; }
		public bool bypassListenerEffects { get; set; }
		public bool bypassReverbZones { get; set; }
		public float spread { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		public bool isPlaying
		{
			get { return playing && !paused; }
		}

		/// <summary>Playback position in seconds.</summary>
		public float time
		{
			get { return position; }
			set { position = value < 0f ? 0f : value; }
		}

		public void Play()
		{
			PlayDelayed(0f);
		}

		public void Play(ulong delay)
		{
			// The delay is in samples at 44.1 kHz.
			PlayDelayed(delay / 44100f);
		}

		public void PlayDelayed(float delay)
		{
			paused = false;
			if (clip == null)
			{
				playing = false;
				return;
			}
			// Play restarts the clip unless a position was set since it last stopped.
			if (playing)
				position = 0f;
			playing = true;
			delayLeft = delay > 0f ? delay : 0f;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
			position = 0f;
			delayLeft = 0f;
		}

		public void Pause()
		{
			if (playing)
				paused = true;
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		/// <summary>Kept in the list of one-shots heard; does not change clip or isPlaying.</summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null)
				return;
			oneShots.Add(clip);
		}

		/// <summary>The one-shot clips this source has played, oldest first (internal to the stand-in).</summary>
		internal List<AudioClip> OneShotsPlayed
		{
			get { return oneShots; }
		}

		void OnEnable()
		{
			if (playOnAwake && clip != null)
				Play();
		}

		void OnDisable()
		{
			// A disabled or deactivated source stops.
			Stop();
		}

		void Update()
		{
			if (!playing || paused)
				return;
			float step = Time.unscaledDeltaTime;
			if (delayLeft > 0f)
			{
				delayLeft -= step;
				if (delayLeft > 0f)
					return;
				step = -delayLeft;
				delayLeft = 0f;
			}
			if (clip == null)
			{
				Stop();
				return;
			}
			position += step * System.Math.Abs(pitch);
			float length = clip.length;
			if (position < length)
				return;
			if (loop)
				position = length > 0f ? position % length : 0f;
			else
				Stop();
		}
	}
}
