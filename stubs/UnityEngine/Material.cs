// Stand-in for UnityEngine's Material, MaterialPropertyBlock and Shader (Unity's API, plain .NET implementation: values are kept, nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A shader, known by its name. Property names map to ids that stay the same for the whole run.</summary>
	public class Shader : Object
	{
		static readonly Dictionary<string, int> propertyIds = new Dictionary<string, int>();
		static readonly Dictionary<string, Shader> shadersByName = new Dictionary<string, Shader>();

		Shader(string shaderName)
		{
			name = shaderName;
		}

		/// <summary>The shader of that name: the same object for every call with that name.</summary>
		public static Shader Find(string name)
		{
			if (name == null)
				return null;
			Shader shader;
			if (!shadersByName.TryGetValue(name, out shader) || shader == null)
			{
				shader = new Shader(name);
				shadersByName[name] = shader;
			}
			return shader;
		}

		public static int PropertyToID(string name)
		{
			if (name == null)
				name = "";
			int id;
			if (!propertyIds.TryGetValue(name, out id))
			{
				id = propertyIds.Count + 1;
				propertyIds.Add(name, id);
			}
			return id;
		}
	}

	/// <summary>
	/// Named shader values, used by Material and MaterialPropertyBlock. Serializable lists of plain
	/// entries, so Instantiate's field-by-field copy gives a clone its own values.
	/// </summary>
	[Serializable]
	internal sealed class ShaderValues
	{
		internal enum Kind
		{
			Float,
			Color,
			Vector,
			Texture,
			TextureOffset
		}

		[Serializable]
		internal struct Entry
		{
			public int id;
			public Kind kind;
			public Vector4 vector;
			public Texture texture;
		}

		public List<Entry> entries = new List<Entry>();

		internal ShaderValues Copy()
		{
			ShaderValues copy = new ShaderValues();
			copy.entries.AddRange(entries);
			return copy;
		}

		int IndexOf(int id, Kind kind)
		{
			for (int i = 0; i < entries.Count; i++)
			{
				if (entries[i].id == id && entries[i].kind == kind)
					return i;
			}
			return -1;
		}

		bool TryGet(int id, Kind kind, out Entry entry)
		{
			int index = IndexOf(id, kind);
			entry = index >= 0 ? entries[index] : new Entry();
			return index >= 0;
		}

		void Set(int id, Kind kind, Vector4 vector, Texture texture)
		{
			Entry entry = new Entry();
			entry.id = id;
			entry.kind = kind;
			entry.vector = vector;
			entry.texture = texture;
			int index = IndexOf(id, kind);
			if (index >= 0)
				entries[index] = entry;
			else
				entries.Add(entry);
		}

		void Remove(int id, Kind kind)
		{
			int index = IndexOf(id, kind);
			if (index >= 0)
				entries.RemoveAt(index);
		}

		internal bool HasAny(int id)
		{
			foreach (Entry entry in entries)
			{
				if (entry.id == id)
					return true;
			}
			return false;
		}

		internal bool HasColor(int id)
		{
			return IndexOf(id, Kind.Color) >= 0 || IndexOf(id, Kind.Vector) >= 0;
		}

		internal void SetFloat(int id, float value)
		{
			Set(id, Kind.Float, new Vector4(value, 0f, 0f, 0f), null);
		}

		/// <summary>Colours and vectors share a property slot, as in Unity.</summary>
		internal Color GetColor(int id)
		{
			Entry entry;
			if (TryGet(id, Kind.Color, out entry) || TryGet(id, Kind.Vector, out entry))
				return entry.vector;
			return new Color(0f, 0f, 0f, 0f);
		}

		internal Vector4 GetVector(int id)
		{
			Entry entry;
			if (TryGet(id, Kind.Vector, out entry) || TryGet(id, Kind.Color, out entry))
				return entry.vector;
			return new Vector4(0f, 0f, 0f, 0f);
		}

		internal void SetColor(int id, Color value)
		{
			Remove(id, Kind.Vector);
			Set(id, Kind.Color, value, null);
		}

		internal void SetVector(int id, Vector4 value)
		{
			Remove(id, Kind.Color);
			Set(id, Kind.Vector, value, null);
		}

		internal void SetTexture(int id, Texture value)
		{
			Set(id, Kind.Texture, new Vector4(0f, 0f, 0f, 0f), value);
		}

		internal Vector2 GetTextureOffset(int id)
		{
			Entry entry;
			return TryGet(id, Kind.TextureOffset, out entry) ? new Vector2(entry.vector.x, entry.vector.y) : new Vector2(0f, 0f);
		}

		internal void SetTextureOffset(int id, Vector2 value)
		{
			Set(id, Kind.TextureOffset, new Vector4(value.x, value.y, 0f, 0f), null);
		}

	}

	/// <summary>A material: a shader with kept values. `Instantiate` or `new Material(other)` makes an independent copy.</summary>
	public class Material : Object
	{
		static readonly int mainColorId = Shader.PropertyToID("_Color");
		static readonly int mainTextureId = Shader.PropertyToID("_MainTex");

		ShaderValues values = new ShaderValues();
		List<string> keywords = new List<string>();
		int queue = -1;
		Shader materialShader;

		/// <summary>The renderer that made this material as its own instance through `Renderer.material`, if any (not copied by Instantiate).</summary>
		[NonSerialized]
		internal Renderer instanceOwner;

		/// <summary>For Instantiate, which then copies the fields.</summary>
		Material()
		{
		}

		public Material(Shader shader)
		{
			materialShader = shader;
			name = shader != null ? shader.name : "";
		}

		public Material(Material source)
		{
			if ((object)source == null)
				throw new ArgumentNullException("source");
			CopyPropertiesFromMaterial(source);
			queue = source.queue;
			materialShader = source.materialShader;
			name = source.name;
		}

		public Shader shader
		{
			get { return materialShader; }
			set { materialShader = value; }
		}

		/// <summary>The queue set here, or 2000 (geometry) when none was set.</summary>
		public int renderQueue
		{
			get { return queue >= 0 ? queue : 2000; }
			set { queue = value; }
		}

		/// <summary>The main colour (`_Color`); white until set, as the standard shaders default it.</summary>
		public Color color
		{
			get { return values.HasColor(mainColorId) ? values.GetColor(mainColorId) : new Color(1f, 1f, 1f, 1f); }
			set { SetColor(mainColorId, value); }
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset(mainTextureId); }
			set { SetTextureOffset(mainTextureId, value); }
		}

		public bool HasProperty(string name)
		{
			return HasProperty(Shader.PropertyToID(name));
		}

		/// <summary>True for every property that has been given a value (there is no shader source to read the rest from).</summary>
		public bool HasProperty(int nameID)
		{
			return values.HasAny(nameID);
		}

		public void EnableKeyword(string keyword)
		{
			if (!keywords.Contains(keyword))
				keywords.Add(keyword);
		}

		public void DisableKeyword(string keyword)
		{
			keywords.Remove(keyword);
		}

		public void SetFloat(string name, float value)
		{
			SetFloat(Shader.PropertyToID(name), value);
		}

		public void SetFloat(int nameID, float value)
		{
			values.SetFloat(nameID, value);
		}

		public void SetColor(string name, Color value)
		{
			SetColor(Shader.PropertyToID(name), value);
		}

		public void SetColor(int nameID, Color value)
		{
			values.SetColor(nameID, value);
		}

		public Color GetColor(string name)
		{
			return GetColor(Shader.PropertyToID(name));
		}

		public Color GetColor(int nameID)
		{
			return values.GetColor(nameID);
		}

		public void SetVector(string name, Vector4 value)
		{
			SetVector(Shader.PropertyToID(name), value);
		}

		public void SetVector(int nameID, Vector4 value)
		{
			values.SetVector(nameID, value);
		}

		public Vector4 GetVector(string name)
		{
			return GetVector(Shader.PropertyToID(name));
		}

		public Vector4 GetVector(int nameID)
		{
			return values.GetVector(nameID);
		}

		public void SetTexture(string name, Texture value)
		{
			SetTexture(Shader.PropertyToID(name), value);
		}

		public void SetTexture(int nameID, Texture value)
		{
			values.SetTexture(nameID, value);
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			SetTextureOffset(Shader.PropertyToID(name), value);
		}

		public void SetTextureOffset(int nameID, Vector2 value)
		{
			values.SetTextureOffset(nameID, value);
		}

		public Vector2 GetTextureOffset(string name)
		{
			return GetTextureOffset(Shader.PropertyToID(name));
		}

		public Vector2 GetTextureOffset(int nameID)
		{
			return values.GetTextureOffset(nameID);
		}

		/// <summary>Takes a copy of the other material's values and keywords.</summary>
		public void CopyPropertiesFromMaterial(Material mat)
		{
			if ((object)mat == null)
				throw new ArgumentNullException("mat");
			values = mat.values.Copy();
			keywords = new List<string>(mat.keywords);
		}
	}

	/// <summary>Per-renderer values laid over its materials' values (kept, read back by GetPropertyBlock).</summary>
	public sealed class MaterialPropertyBlock
	{
		ShaderValues values = new ShaderValues();

		internal void CopyFrom(MaterialPropertyBlock other)
		{
			values = other == null ? new ShaderValues() : other.values.Copy();
		}

		public void SetColor(string name, Color value)
		{
			SetColor(Shader.PropertyToID(name), value);
		}

		public void SetColor(int nameID, Color value)
		{
			values.SetColor(nameID, value);
		}

		public void SetVector(string name, Vector4 value)
		{
			SetVector(Shader.PropertyToID(name), value);
		}

		public void SetVector(int nameID, Vector4 value)
		{
			values.SetVector(nameID, value);
		}

		public Vector4 GetVector(string name)
		{
			return GetVector(Shader.PropertyToID(name));
		}

		public Vector4 GetVector(int nameID)
		{
			return values.GetVector(nameID);
		}

		public void SetTexture(string name, Texture value)
		{
			SetTexture(Shader.PropertyToID(name), value);
		}

		public void SetTexture(int nameID, Texture value)
		{
			values.SetTexture(nameID, value);
		}
	}
}
