/*
 * Builds container data for testing and generation: WorkFile lazily holds a fresh
 * ContainerContents asset, and GenerateRandomCompactString produces random particle descriptions
 * as text. The int overload turns its maxima into 1-based DataRange values and hands them to the
 * DataRange overload, which does the work. The output lists one line per resource, "count id", and
 * ends each particle with an empty line. When no resource list is given, IDs come from
 * ResourceInventory.allResources, are filtered and cached in allResourceIDs, and are reused by
 * later calls.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ContainerGenerator
{
	#region Properties
	private static ContainerContents workFile;
	/// <summary>
	/// Lazily creates the work file on first access, so callers never see null unless ResetWorkFile
	/// is changed.
	/// </summary>
	public static ContainerContents WorkFile
	{
		get
		{
			if(workFile == null)
			{
				ResetWorkFile();
			}
			return workFile;
		}
	}
	#endregion
	
	public static void ResetWorkFile()
	{
		// Replaces the current work file with a new in-memory instance; any reference taken from
		// WorkFile earlier still points at the old one.
		workFile = ScriptableObject.CreateInstance<ContainerContents>();
		workFile.name = "WORKFILE";

		Debug.Log("[ContainerGenerator] Create new work file.");
	}
	
	public static void AddParticle(ParticleData particle)
	{
    }

    public static void AddMaterialContent(MaterialContent content)
    {
        if(content == null)
        {
            Debug.Log("[ContainerGenerator] MaterialContent was null!");

            return;
        }

        if (!content.IsValid())
        {
            Debug.Log("[ContainerGenerator] Cannot add invalid MaterialContent.");

            return;
        }
    }

    public static string GenerateRandomCompactString(int maxNrOfParticles = 4, int maxResourcesPerParticle = 4, int maxSameResources = 10,
        List<string> resourceIDsToUse = null)
    {
        // Each maximum gets a lower bound of 1, so the defaults allow 1 to 4 particles, 1 to 4
        // resources per particle and 1 to 10 of each resource.
        DataRange particleRange = new DataRange(1, maxNrOfParticles);
        DataRange resourceRange = new DataRange(1, maxResourcesPerParticle);
        DataRange sameResourceRange = new DataRange(1, maxSameResources);

        return GenerateRandomCompactString(particleRange, resourceRange, sameResourceRange, resourceIDsToUse);
    }

    /// <summary>
    /// Cache of auto-generate resource IDs, built on the first call that passes no list and reused
    /// afterwards.
    /// </summary>
    static List<string> allResourceIDs;
    public static string GenerateRandomCompactString(DataRange particlesRange, DataRange resourcesPerParticleRange, DataRange sameResourcesRange,
        List<string> resourceIDsToUse = null)
    {
        string workString = string.Empty;
        // Upper limit for a single resource count on one line, matching
        // ParticleCreator.maxResourceCount.
        int maxResourcesCount = 64;


        if(resourceIDsToUse == null)
        {
            // cache allResourceIDs. This way we can auto-add new resources, once we add them to the project.
            // We do this, because it's a bit dangerous to just do 'All' or 'None'. It should be possible to do
            // some historic data analysis later - so not all resources will be auto-added to the project.
            if (allResourceIDs == null)
            {
                allResourceIDs = new List<string>();

                foreach (Resource resource in ResourceInventory.allResources)
                {
                    if (resource.includeInAutoGenerate)
                    {
                        // The "resource_" prefix is stripped, so the generated text uses short
                        // IDs.
                        allResourceIDs.Add(resource.resourceID.Replace("resource_", ""));
                    }
                }
            }

            resourceIDsToUse = new List<string>();
            // resourceIDsToUse now refers to the cached list itself; the per-particle copy made
            // below keeps the cache from being emptied by RemoveAt.
            resourceIDsToUse = allResourceIDs;
        }


        int sameContentCount = 0;

        // Random.Range with ints excludes the upper bound, hence the +1; the DataRange ends are
        // truncated by the int cast. For a 1..4 range this yields 1 to 4 particles, and never more
        // than 20.
        int particleAmount = Mathf.Clamp(UnityEngine.Random.Range((int)particlesRange.from, (int)particlesRange.to + 1), 0, 20);
        int resourcesPerParticles = 0;
        int resourceCount = 0;
        List<string> usedResources = new List<string>();

        for (int particleCount = 0; particleCount < particleAmount; particleCount++)
        {
            sameContentCount = 0;

            // Cannot exceed the number of available IDs, because each resource is used at most
            // once per particle.
            resourcesPerParticles = Mathf.Clamp(UnityEngine.Random.Range((int)resourcesPerParticleRange.from, (int)resourcesPerParticleRange.to + 1), 0, resourceIDsToUse.Count);
            // Fresh copy per particle: resources may repeat across particles but not within one.
            usedResources = new List<string>(resourceIDsToUse);
        
            for (int resourceCount2 = 0; resourceCount2 < resourcesPerParticles; resourceCount2++)
            {
                // Example: with a same-resource range of 1..10 this gives 1 to 10, and the result
                // is clamped to 0..64.
                resourceCount = Mathf.Clamp(UnityEngine.Random.Range((int)sameResourcesRange.from, (int)sameResourcesRange.to + 1), 0, maxResourcesCount);

                if (sameContentCount + resourceCount > maxResourcesCount)
                { 
                    resourceCount = maxResourcesCount - sameContentCount;
                }

                // A count of 0 or an exhausted ID pool skips the line, so a particle can have
                // fewer lines than resourcesPerParticles.
                if (resourceCount > 0 && usedResources.Count > 0)
                {
                    int index = UnityEngine.Random.Range(0, usedResources.Count);
                    string useResource = usedResources[index];
                    usedResources.RemoveAt(index);

                    // Appends a line such as "7 id"; the blank line added after the loop separates
                    // this particle from the next.
                    workString += resourceCount + " " + useResource + "\n";
                }
            }

            workString += "\n";
        }
    
        return workString;   
    }
}
