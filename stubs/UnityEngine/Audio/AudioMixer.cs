// Stand-in for UnityEngine.Audio's AudioMixer, AudioMixerGroup and AudioMixerSnapshot (Unity's API, plain .NET implementation: groups, exposed float parameters and the current snapshot are kept, nothing is mixed).
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	/// <summary>
	/// A mixer asset. Unity builds mixers in the editor; here the host builds one with the constructor
	/// and AddGroup/AddSnapshot/AddExposedParameter (host-facing, not Unity API), then registers it in Resources.
	/// </summary>
	public class AudioMixer : Object
	{
		readonly List<AudioMixerGroup> groups = new List<AudioMixerGroup>();
		readonly List<AudioMixerSnapshot> snapshots = new List<AudioMixerSnapshot>();
		readonly Dictionary<string, float> parameterDefaults = new Dictionary<string, float>();
		readonly Dictionary<string, float> parameterValues = new Dictionary<string, float>();
		readonly Dictionary<AudioMixerSnapshot, float> snapshotWeights = new Dictionary<AudioMixerSnapshot, float>();

		/// <summary>Host-facing: an empty mixer of that name.</summary>
		public AudioMixer(string name)
		{
			this.name = name;
		}

		/// <summary>Host-facing: adds a group of that name (its path, e.g. "Master/Music_Public", may be given as the name).</summary>
		public AudioMixerGroup AddGroup(string groupName)
		{
			AudioMixerGroup group = new AudioMixerGroup(groupName, this);
			groups.Add(group);
			return group;
		}

		/// <summary>Host-facing: adds a snapshot of that name; the first one added is the mixer's starting snapshot.</summary>
		public AudioMixerSnapshot AddSnapshot(string snapshotName)
		{
			AudioMixerSnapshot snapshot = new AudioMixerSnapshot(snapshotName, this);
			snapshots.Add(snapshot);
			if (snapshots.Count == 1)
				snapshotWeights[snapshot] = 1f;
			return snapshot;
		}

		/// <summary>Host-facing: exposes a float parameter with its starting value (in the mixer's units, e.g. dB).</summary>
		public void AddExposedParameter(string parameterName, float defaultValue)
		{
			parameterDefaults[parameterName] = defaultValue;
		}

		/// <summary>Host-facing: the snapshot last transitioned to (the heaviest of a blend), or the starting one.</summary>
		public AudioMixerSnapshot currentSnapshot
		{
			get
			{
				AudioMixerSnapshot best = null;
				float bestWeight = float.NegativeInfinity;
				foreach (AudioMixerSnapshot snapshot in snapshots)
				{
					float weight;
					if (snapshotWeights.TryGetValue(snapshot, out weight) && weight > bestWeight)
					{
						best = snapshot;
						bestWeight = weight;
					}
				}
				return best;
			}
		}

		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		/// <summary>Groups whose name or path contains subPath, in the order they were added.</summary>
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			List<AudioMixerGroup> found = new List<AudioMixerGroup>();
			foreach (AudioMixerGroup group in groups)
			{
				if (subPath == null || group.name.Contains(subPath))
					found.Add(group);
			}
			return found.ToArray();
		}

		public AudioMixerSnapshot FindSnapshot(string name)
		{
			foreach (AudioMixerSnapshot snapshot in snapshots)
			{
				if (snapshot.name == name)
					return snapshot;
			}
			return null;
		}

		/// <summary>Sets an exposed parameter; false when no parameter of that name is exposed.</summary>
		public bool SetFloat(string name, float value)
		{
			if (name == null || !parameterDefaults.ContainsKey(name))
				return false;
			parameterValues[name] = value;
			return true;
		}

		/// <summary>The exposed parameter's value; false when no parameter of that name is exposed.</summary>
		public bool GetFloat(string name, out float value)
		{
			value = 0f;
			if (name == null || !parameterDefaults.ContainsKey(name))
				return false;
			if (!parameterValues.TryGetValue(name, out value))
				value = parameterDefaults[name];
			return true;
		}

		/// <summary>Blends to the given snapshots by weight; the blend is kept at once (nothing is heard during the transition).</summary>
		public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach)
		{
			if (snapshots == null || weights == null)
				throw new System.ArgumentNullException(snapshots == null ? "snapshots" : "weights");
			if (snapshots.Length != weights.Length)
				throw new System.ArgumentException("snapshots and weights must have the same length");
			snapshotWeights.Clear();
			for (int i = 0; i < snapshots.Length; i++)
			{
				if (snapshots[i] != null)
					snapshotWeights[snapshots[i]] = weights[i];
			}
		}

		internal void TransitionTo(AudioMixerSnapshot snapshot)
		{
			snapshotWeights.Clear();
			snapshotWeights[snapshot] = 1f;
		}
	}

	public class AudioMixerGroup : Object
	{
		internal AudioMixerGroup(string name, AudioMixer mixer)
		{
			this.name = name;
			audioMixer = mixer;
		}

		public AudioMixer audioMixer { get; private set; }
	}

	public class AudioMixerSnapshot : Object
	{
		internal AudioMixerSnapshot(string name, AudioMixer mixer)
		{
			this.name = name;
			audioMixer = mixer;
		}

		public AudioMixer audioMixer { get; private set; }

		/// <summary>Makes this the mixer's current snapshot.</summary>
		public void TransitionTo(float timeToReach)
		{
			audioMixer.TransitionTo(this);
		}
	}
}
