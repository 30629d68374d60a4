/*
 * Tracks how many units of each resource the player has stored, keeping the counts in the save
 * data's storedResources list keyed by resource id. The static constructor loads every non-hidden
 * Resource asset from the GameResources folder once, and GetResourceFromID searches that set.
 * Overloads that take a Resource forward its id. Both add and remove reject non-positive amounts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using ALTALIA.Save;
using UnityEngine;

public static class ResourceInventory
{
    private static List<Resource> allResourcesInternal;
    public static ReadOnlyCollection<Resource> allResources;

    static ResourceInventory()
    {
        // Hidden resources are left out, so GetResourceFromID reports them as not found.
        allResourcesInternal = new List<Resource>(Resources.LoadAll<Resource>("GameResources").Where(resource => resource.hidden == false));
        allResources = new ReadOnlyCollection<Resource>(allResourcesInternal);
    }

    private static ResourceInventoryEntry GetInventoryEntry(string resourceID)
    {
        foreach (ResourceInventoryEntry resourceInventoryEntry in GameSave.data.storedResources)
        {
            // Compares the stored id, so an entry whose id matches no visible resource is simply
            // passed over.
            if (resourceInventoryEntry.id == resourceID)
            {
                return resourceInventoryEntry;
            }
        }
        return null;
    }

    public static void AddResource(string resourceID, int amount)
    {
        // Zero or negative amounts are refused; reducing a count goes through RemoveResource
        // instead.
        if (amount <= 0)
        {
            Debug.LogError("ResourceInventory: Amount should be greater than 0.");
            return;
        }

        ResourceInventoryEntry entry = GetInventoryEntry(resourceID);
        // The first addition for an id appends a new save entry and later ones add to it. Adding 3
        // and then 4 stores 7.
        if (entry == null)
        {
            entry = new ResourceInventoryEntry();
            entry.id = resourceID;
            GameSave.data.storedResources.Add(entry);
        }
        entry.amount += amount;
    }

    public static void AddResource(Resource resource, int amount)
    {
        if (resource == null)
        {
            Debug.LogError("ResourceInventory: Resource is null.");
            return;
        }
        AddResource(resource.resourceID, amount);
    }

    public static void RemoveResource(string resourceID, int amount)
    {
        if (amount <= 0)
        {
            Debug.LogError("ResourceInventory: Amount should be greater than 0.");
            return;
        }

        ResourceInventoryEntry entry = GetInventoryEntry(resourceID);
        // Subtracts with no floor, so a stored amount can drop below zero. An id with no entry is
        // ignored.
        if (entry != null)
        {
            entry.amount -= amount;
        }
    }

    public static void RemoveResource(Resource resource, int amount)
    {
        if (resource == null)
        {
            Debug.LogError("ResourceInventory: Resource is null.");
            return;
        }
        RemoveResource(resource.resourceID, amount);
    }

    public static int GetResourceCount(string resourceID)
    {
        ResourceInventoryEntry entry = GetInventoryEntry(resourceID);
        if (entry != null)
        {
            return entry.amount;
        }
        // An id with no entry counts as zero.
        return 0;
    }

    public static int GetResourceCount(Resource resource)
    {
        if (resource == null)
        {
            Debug.LogError("ResourceInventory: Resource was null.");
            return 0;
        }
        return GetResourceCount(resource.resourceID);
    }

    public static Resource GetResourceFromID(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            Debug.LogError("ResourceInventory: Resource id was null or empty.");
            return null;
        }
        foreach (Resource resource in allResources)
        {
            if (resource.resourceID == id)
                return resource;
        }
        Debug.LogError("ResourceInventory: Could not find resource with id: " + id);
        return null;
    }

    public class ResourceInventoryEntry
    {
        public int amount = 0;
        /// <summary>
        /// Excluded from XML. It is looked up from id on each read, which logs an error when the id
        /// matches no loaded resource.
        /// </summary>
        [XmlIgnore]
        public Resource ResourceValue
        {
            get { return GetResourceFromID(id); }
        }
        public string id = string.Empty;
    }
}
