using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Material type asset. Tags are looked up by key through a dictionary built on enable.
/// </summary>
[CreateAssetMenu(menuName = "Project/Resource", fileName = "New Resource")]
public class Resource : ScriptableObject
{
	[System.Serializable]
	public class ResourceTag
	{
		public string key;
		public string value;
        public bool hidden;
        public Sprite tagIcon;

		public bool IsValid()
		{
			if(string.IsNullOrEmpty(key))
				return false;

			// A visible tag needs an icon. A hidden one does not.
			if(tagIcon == null && !hidden)
				return false;

			return true;
		}

        public bool GetValueAsBool(bool defaultValue)
        {
            bool result = false;
            // Parsing is culture-sensitive for floats, and any parse failure returns the default.
            if(!bool.TryParse(value, out result))
            {
                result = defaultValue;
            }

            return result;
        }

        public int GetValueAsInt(int defaultValue)
        {
            int result = 0;
            if(!int.TryParse(value, out result))
            {
                result = defaultValue;
            }

            return result;
        }

        public float GetValueAsFloat(float defaultValue)
        {
            float result = 0;
            if(!float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result))
            {
                result = defaultValue;
            }

            return result;
        }

        /// <summary> Check if a value string is present. </summary>
        public bool HasValue()
        {
            return !string.IsNullOrEmpty(value);
        }
	}

    public Sprite icon = null;
    /// <summary> Don't use. Needed to load correct I2 strings. </summary>
    public string resourceID = string.Empty;
    /// <summary> Localized name of resource. </summary>
    public string ResourceName { get { return I2.Loc.LocalizationManager.GetTranslation(resourceID); } }
    /// <summary> This resource will counted towards a goal, but wont be displayed to the user. </summary>
    public bool hidden = false;
    /// <summary> Some random values. Some can be used by particle particle, some can be used for output. </summary>
    public List<ResourceTag> tags = new List<ResourceTag>();
    /// <summary> used for shader </summary>
    public int textureIndex = 0;
    /// <summary> If this resource should be included in all resource collections. If not, it must be included in a resource collection manually. </summary>
    public bool includeInAutoGenerate = true;

    const string MissingTagString = "MISSING_TAG";

    Dictionary<string, ResourceTag> tagsDictionary = new Dictionary<string, ResourceTag>();


    /// <summary>
    /// Rebuilt on each enable. A duplicate key throws in Add, and tags edited later are not seen
    /// until the next enable.
    /// </summary>
    void OnEnable()
    {
        tagsDictionary.Clear();
        foreach(ResourceTag singleTag in tags)
        {
            if(!string.IsNullOrEmpty(singleTag.key))
                tagsDictionary.Add(singleTag.key, singleTag);
        }
    }

    /// <summary>Checks only if tag exists. If tag value is null, we regard it as not existing. </summary>
	public bool HasTag(string tag)
	{
		// A null value is treated as missing, and an empty value still counts as present.
		if(tagsDictionary == null)
			return false;

        return tagsDictionary.ContainsKey(tag) && tagsDictionary[tag] != null;
	}

	public string GetTagValueAsString(string tag, string defaultValue)
	{
		if(!HasTag(tag))
		{
			return defaultValue;
		}

		return tagsDictionary[tag].value;
	}

    public bool GetTagValueAsBool(string tag, bool defaultValue)
    {
		if(!HasTag(tag))
		{
			return defaultValue;
		}

		return tagsDictionary[tag].GetValueAsBool(defaultValue);
    }

    public int GetTagValueAsInt(string tag, int defaultValue)
    {
		if(!HasTag(tag))
		{
			return defaultValue;
		}

		return tagsDictionary[tag].GetValueAsInt(defaultValue);
    }

    public float GetTagValueAsFloat(string tag, float defaultValue)
    {
		if(!HasTag(tag))
		{
			return defaultValue;
		}

		return tagsDictionary[tag].GetValueAsFloat(defaultValue);
    }
}
