// Stand-in for UnityEngine's Animator, RuntimeAnimatorController and AnimatorStateInfo (Unity's API, plain .NET implementation: parameters and the last state played are kept, nothing is animated).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	/// <summary>An animator controller asset, known by its name.</summary>
	public class RuntimeAnimatorController : Object
	{
		public RuntimeAnimatorController()
		{
		}
	}

	public struct AnimatorStateInfo
	{
		internal string fullName;
		internal float stateTime;

		public int fullPathHash
		{
			get { return Animator.StringToHash(fullName ?? ""); }
		}

		public int shortNameHash
		{
			get { return Animator.StringToHash(ShortName(fullName ?? "")); }
		}

		/// <summary>Seconds since the state was entered (there are no clips, so no normalisation by length).</summary>
		public float normalizedTime
		{
			get { return stateTime; }
		}

		public float length
		{
			get { return 0f; }
		}

		public float speed
		{
			get { return 1f; }
		}

		public bool loop
		{
			get { return false; }
		}

		/// <summary>True when name is the state's full path ("Layer.State") or its short name.</summary>
		public bool IsName(string name)
		{
			if (fullName == null || name == null)
				return false;
			return name == fullName || name == ShortName(fullName);
		}

		internal static string ShortName(string path)
		{
			int dot = path.LastIndexOf('.');
			return dot >= 0 ? path.Substring(dot + 1) : path;
		}
	}

	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> namesByHash = new Dictionary<int, string>();
		static uint[] crcTable;

		readonly Dictionary<int, float> floats = new Dictionary<int, float>();
		readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
		readonly Dictionary<int, bool> triggers = new Dictionary<int, bool>();
		readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
		RuntimeAnimatorController controller;
		// Parameters (readonly) and the state played are not copied by Instantiate: a clone starts afresh.
		[System.NonSerialized]
		string currentState;
		[System.NonSerialized]
		float stateStartTime;

		public float speed { get; set; } = 1f;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller; }
			set
			{
				if ((object)controller == (object)value)
					return;
				// A new controller starts from its own defaults and entry state.
				controller = value;
				floats.Clear();
				bools.Clear();
				triggers.Clear();
				layerWeights.Clear();
				currentState = null;
			}
		}

		/// <summary>The CRC-32 of the name, as Unity computes it.</summary>
		public static int StringToHash(string name)
		{
			if (name == null)
				name = "";
			if (crcTable == null)
			{
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[n] = c;
				}
				crcTable = table;
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in Encoding.UTF8.GetBytes(name))
				crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			int hash = (int)(crc ^ 0xFFFFFFFFu);
			namesByHash[hash] = name;
			return hash;
		}

		static string NameOfHash(int hash)
		{
			string name;
			return namesByHash.TryGetValue(hash, out name) ? name : "#" + hash;
		}

		public void SetFloat(string name, float value)
		{
			SetFloat(StringToHash(name), value);
		}

		public void SetFloat(int id, float value)
		{
			floats[id] = value;
		}

		public void SetBool(string name, bool value)
		{
			SetBool(StringToHash(name), value);
		}

		public void SetBool(int id, bool value)
		{
			bools[id] = value;
		}

		/// <summary>Sets the trigger; it stays set until reset (there is no state machine to consume it).</summary>
		public void SetTrigger(string name)
		{
			SetTrigger(StringToHash(name));
		}

		public void SetTrigger(int id)
		{
			triggers[id] = true;
		}

		public void SetLayerWeight(int layerIndex, float weight)
		{
			layerWeights[layerIndex] = weight;
		}

		public void Play(string stateName)
		{
			EnterState(stateName);
		}

		public void Play(string stateName, int layer)
		{
			EnterState(stateName);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			EnterState(stateName);
		}

		public void Play(int stateNameHash)
		{
			EnterState(NameOfHash(stateNameHash));
		}

		public void Play(int stateNameHash, int layer)
		{
			EnterState(NameOfHash(stateNameHash));
		}

		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			EnterState(NameOfHash(stateNameHash));
		}

		public void CrossFade(string stateName, float normalizedTransitionDuration)
		{
			EnterState(stateName);
		}

		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer)
		{
			EnterState(stateName);
		}

		public void CrossFade(int stateHashName, float normalizedTransitionDuration)
		{
			EnterState(NameOfHash(stateHashName));
		}

		void EnterState(string stateName)
		{
			currentState = stateName;
			stateStartTime = Time.time;
		}

		/// <summary>The state last played on any layer (layers are not told apart); IsName tells its name.</summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.fullName = currentState;
			info.stateTime = currentState == null ? 0f : (Time.time - stateStartTime) * speed;
			return info;
		}

	}
}
