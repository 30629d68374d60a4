/*
 * A resource paired with an amount. An entry is valid only when a resource is set and the amount
 * is at least 1, and its phase comes from the resource's "phase" tag.
 */
using UnityEngine;

[System.Serializable]
public class MaterialContent
{
	public Resource resource = null;
	public int amount = 0;

	/// <summary>
	/// Never assigned, so it is null; ParticleData returns it as the not-found result.
	/// </summary>
	public static readonly MaterialContent Invalid;

    /// <summary> Get state of resource from resource. If no resource is set, solid is returned. </summary>
    public ResourcePhase state
    {
        get
        {
            // The tag is parsed as an int with a default of 0 and clamped to 0..2 before the cast,
            // so a tag of "5" gives 2. Solid is also returned when the amount is below 1.
            return IsValid() ? (ResourcePhase)Mathf.Clamp(resource.GetTagValueAsInt("phase", 0), 0, 2) : ResourcePhase.Solid;
        }
    }

    public MaterialContent()
	{
		resource = null;
		amount = 0;
	}


	public MaterialContent(Resource resource, int amount)
	{
		this.resource = resource;
		this.amount = amount;
	}

	/// <summary>
	/// The copy shares the same Resource asset reference and copies only the amount value.
	/// </summary>
	public MaterialContent(MaterialContent original) : this(original.resource, original.amount)
	{
		
	}


	public bool IsValid()
	{
		if(resource == null || amount < 1)
		{
			return false;
		}

		return true;
	}
}
