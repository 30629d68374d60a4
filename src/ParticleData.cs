/*
 * Contents of one particle: a serializable list of resource amounts plus an optional custom
 * prefab. It offers totals, lookup by resource, adding with merge, copying, validation and the
 * dominant phase. Resources are matched by reference. stateRankings is per-instance scratch
 * storage that GetVisualState resets on each call.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ParticleData
{ 
    public List<MaterialContent> contents = null;
    public GameObject customGraphicsPrefab = null;

    /// <summary>
    /// Only Solid and Liquid are counted; GetVisualState logs any other phase.
    /// </summary>
    Dictionary<ResourcePhase, int> stateRankings = new Dictionary<ResourcePhase, int>() { { ResourcePhase.Solid, 0 }, { ResourcePhase.Liquid, 0 } };
    static List<ResourcePhase> stateKeys = new List<ResourcePhase>() { ResourcePhase.Solid, ResourcePhase.Liquid };



	public int GetTotalResourceCount()
	{
		int amount = 0;

        if (contents == null)
            return amount;

		foreach(MaterialContent singleContent in contents)
		{
			amount += singleContent.amount;
		}

		return amount;
	}

    public MaterialContent GetLargestMaterialContent()
    {
        // Returns Invalid (null) if contents is null or empty.
        MaterialContent mostResourceMaterialContent = MaterialContent.Invalid;
        int mostResourceMaterialAmount = -1;

        if (contents == null)
            return mostResourceMaterialContent;

        foreach(MaterialContent singleContent in contents)
        {
            // The strict comparison keeps the first entry on ties, and the -1 start lets an entry
            // with amount 0 be picked.
            if(singleContent.amount > mostResourceMaterialAmount)
            {
                mostResourceMaterialAmount = singleContent.amount;
                mostResourceMaterialContent = singleContent;
            }
        }

        return mostResourceMaterialContent;
    }
    /// <summary> If a resource appears twice, this value is combined for both resources. </summary>
	public int GetContentCountForResource(Resource resource)
	{
        if (resource == null || contents == null)
            return 0;

		int result = 0;

		foreach(MaterialContent singleContent in contents)
		{
			if(singleContent.resource == resource)
			{
				result += singleContent.amount;
			}
		}

		return result;
	}


	public void AddResource(Resource resource, int amount)
	{
		// Non-positive amounts are rejected and logged.
		if(amount <= 0)
		{
			Debug.LogError("[" +  this + "] Amount should be greater than zero!");
			return;
		}
		
		if(contents == null)
		{
			contents = new List<MaterialContent>();
		}

		bool doesResourceExist = false;
		MaterialContent existingMaterialContent = MaterialContent.Invalid;
		foreach(MaterialContent singleContent in contents)
		{
			if(singleContent.resource == resource)
			{
				doesResourceExist = true;
				existingMaterialContent = singleContent;

				break;
			}
		}

		// Amounts are merged per resource: [A:3] plus (A,2) gives [A:5], while (B,1) appends a new
		// entry.
		if(!doesResourceExist)
		{
			existingMaterialContent = new MaterialContent(resource, amount);

			contents.Add(existingMaterialContent);
		}
		else
		{
			existingMaterialContent.amount += amount;
		}
	}

	public static ParticleData CreateCopy(ParticleData chunk)
	{
		// Each entry is a new MaterialContent, so changing amounts doesn't affect the source;
		// customGraphicsPrefab stays null in the copy.
		ParticleData newChunk = new ParticleData();
		newChunk.contents = new List<MaterialContent>();

		for(int contentIndex = 0; contentIndex < chunk.contents.Count; contentIndex++)
		{
			newChunk.contents.Add(new MaterialContent(chunk.contents[contentIndex]));
		}

		return newChunk;
	}

	public bool IsValid()
	{
		// A particle needs at least one entry, and every entry must be valid.
		if(contents == null || contents.Count < 1)
		{
			return false;
		}

		foreach(MaterialContent singleContent in contents)
		{
			if(!singleContent.IsValid())
			{
				return false;
			}
		}

		return true;
	}


    public ResourcePhase GetVisualState()
    {
        if (contents == null || contents.Count < 1)
            return ResourcePhase.Solid;

        // reset values;
        foreach (ResourcePhase stateRank in stateKeys)
            stateRankings[stateRank] = 0;

        // count values
        foreach(MaterialContent material in contents)
        {
            // A phase clamped to 2 by MaterialContent.state has no key here; its amount is logged
            // and ignored.
            if (stateRankings.ContainsKey(material.state))
            {
                stateRankings[material.state] += material.amount;
            }
            else
            {
                Debug.LogError("[" + this + "] No support for state: " + material.state.ToString());
            }
        }

        // determine final state
        ResourcePhase matchedState = ResourcePhase.Solid;
        int matchedStateAmount = 0;
        foreach(KeyValuePair<ResourcePhase, int> singleRanking in stateRankings)
        {
            // Amounts are compared with >=, so on a tie the phase enumerated last wins. Example:
            // Solid 3 and Liquid 5 give Liquid.
            if (singleRanking.Value >= matchedStateAmount)
            {
                matchedStateAmount = singleRanking.Value;
                matchedState = singleRanking.Key;
            }
        }


        return matchedState;
    }
}
