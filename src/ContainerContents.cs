/*
 * Holds a level's container setup as a Unity asset: the particles to be dispensed, each a list of
 * material contents, plus goals, hint data, extra scene objects, solution items and what finishing
 * the level unlocks. GetTotalResourceCount and the lazily cached AllIncludedResources both read
 * the particle list. ToCompactString and FromCompactString turn particles into text and back. The
 * text has one 'amount id state' line per content and a blank line after each particle. While
 * parsing, a bad line is patched or skipped and the problem is logged through DisplayError, so one
 * bad line does not stop the whole parse.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;

[CreateAssetMenu(menuName = "Project/ContainerContents", fileName = "New ContainerContents")]
public class ContainerContents : ScriptableObject
{
    /// <summary>
    /// Marked serializable so Unity saves the entries of the extraObjects array with the asset.
    /// </summary>
    [System.Serializable]
    public class ExtraObject
    {
        public GameObject gameObject;
        public Vector3 position;
    }

    public int IndexInCollection { get; set; }
    public string note = string.Empty; //used in the editor

    public List<ParticleData> particles = new List<ParticleData>();
    public List<MaterialContent> minimumToCollect = new List<MaterialContent>();

    public ContainerOrigin origin;
    public TextAsset hintSolution;
    public string hintMessageKey = string.Empty;
    public ExtraObject[] extraObjects;

    //solution items
    public List<SolutionItemInfo> fixedSolutionItems = new List<SolutionItemInfo>();
    public SolutionItem[] requiredSolutionItems;

    //unlockables
    public ContainerContents[] unlockedLevels;
    public string[] unlockedKeys;
    public ShipComponent[] unlockedShipComponents;

    /// <summary>
    /// Cache behind AllIncludedResources; null means it has not been built yet.
    /// </summary>
    private ReadOnlyCollection<Resource> allIncludedResources = null;

    /// <summary>
    /// Adds up each particle's count for resource through ParticleData.GetContentCountForResource;
    /// returns 0 when there are no particles or resource is null.
    /// </summary>
    public int GetTotalResourceCount(Resource resource)
    {
        if (particles == null || particles.Count == 0)
        {
            return 0;
        }

        if (resource == null)
        {
            return 0;
        }

        int count = 0;

        foreach (ParticleData pdata in particles)
        {
            count += pdata.GetContentCountForResource(resource);
        }

        return count;
    }

    public ReadOnlyCollection<Resource> AllIncludedResources
    {
        get
        {
            // Built once on first read and then reused, so particles changed after that are not
            // reflected in the result.
            if (allIncludedResources == null)
            {
                List<Resource> resources = new List<Resource>();

                foreach (ParticleData pdata in particles)
                {
                    foreach (MaterialContent mcontent in pdata.contents)
                    {
                        // Keeps each resource once, in the order it first appears across the
                        // particles.
                        if (!resources.Contains(mcontent.resource))
                        {
                            resources.Add(mcontent.resource);
                        }
                    }
                }

                allIncludedResources = new ReadOnlyCollection<Resource>(resources);
            }

            return allIncludedResources;
        }
    }

    /// <summary>
    /// Each content becomes 'amount id state', where id is resourceID with every 'resource_'
    /// removed and state is the enum name in lower case; e.g. amount 3 of resource_x with state Foo
    /// gives '3 x foo'. A null contents logs an error and yields an empty string.
    /// </summary>
    public static string ToCompactString(ContainerContents contents)
    {
        if (contents == null)
        {
            Debug.LogError("[ContainerContents] Container to serialize was null!");
            return string.Empty;
        }

        StringBuilder outputString = new StringBuilder();

        foreach (ParticleData particle in contents.particles)
        {
            //write out material content
            foreach (MaterialContent mContent in particle.contents)
            {
                outputString.Append(mContent.amount).Append(" ").Append(mContent.resource.resourceID.Replace("resource_", string.Empty)).Append(" ").Append(mContent.state.ToString().ToLower());
                outputString.AppendLine();
            }

            // This blank line is what FromCompactString uses to close one particle and start the
            // next.
            outputString.AppendLine(); //write empty line between each particle
        }

        return outputString.ToString();
    }

    /// <summary>
    /// Reads the text into a new instance made with ScriptableObject.CreateInstance; null or empty
    /// input logs an error and returns null.
    /// </summary>
    public static ContainerContents FromCompactString(string compactString)
    {
        if (string.IsNullOrEmpty(compactString))
        {
            Debug.LogError("[ContainerContents] String to deserialize was null!");
            return null;
        }

        // Strips everything from '//' to the end of each line, so the text can carry comments; a
        // line that held only a comment becomes empty and therefore also closes the current
        // particle.
        string regexRemoveComments = "\\/{2}.*";
        compactString = Regex.Replace(compactString, regexRemoveComments, string.Empty);

        ContainerContents returnVal = ScriptableObject.CreateInstance<ContainerContents>();
        ParticleData currentPData = null;

        using (StringReader reader = new StringReader(compactString))
        {
            string outputLine = string.Empty;

            // Loops until ReadLine returns null; that final null counts as a blank line, so the
            // last particle is added even without a trailing blank line.
            do
            {
                outputLine = reader.ReadLine();

                // Several blank lines in a row add nothing extra, because currentPData is already
                // null after the first.
                if (string.IsNullOrEmpty(outputLine))
                {
                    //break off existing particle & add it to return
                    if (currentPData != null)
                    {
                        returnVal.particles.Add(currentPData);
                        currentPData = null;
                    }
                }
                else
                {
                    //create new particle to write data into
                    if (currentPData == null)
                    {
                        currentPData = new ParticleData();
                    }

                    //parse a line into data
                    string[] splitOutput = outputLine.Split(new char[0], System.StringSplitOptions.RemoveEmptyEntries);
                    int amount = 0;
                    Resource resource = null;

                    for (int i = 0; i < splitOutput.Length; i++)
                    {
                        string entry = splitOutput[i];

                        switch (i)
                        {
                            case 0: //amount
                                // A non-number amount such as 'x' becomes 1, and so does 0 or a
                                // negative value, each with a logged error.
                                if (!int.TryParse(entry, out amount))
                                {
                                    DisplayError(string.Format("Could not parse {0} as a number. Replaced with 1.", entry));
                                    amount = 1;
                                }
                                if (amount < 1)
                                {
                                    DisplayError(string.Format("Amounts smaller than 1 are not allowed. Replaced with 1.", entry));
                                    amount = 1;
                                }
                                break;

                            case 1: //resource
                                // The token is lowercased and prefixed with 'resource_' before
                                // lookup, which undoes the prefix removal done in ToCompactString.
                                resource = ResourceInventory.GetResourceFromID("resource_" + entry.ToLower());
                                if (resource == null)
                                {
                                    DisplayError(string.Format("Could not retrieve Resource named {0}.", entry));
                                }
                                break;
                        }
                    }

                    //finished reading lines -- write out data
                    if (resource != null && amount > 0)
                    {
                        currentPData.AddResource(resource, amount);
                    }
                    else
                    {
                        DisplayError("Skipping this line.");
                    }
                }

            } while (outputLine != null);

        }

        return returnVal;
    }

    /// <summary>
    /// Sends every parse message to Debug.LogError.
    /// </summary>
    private static void DisplayError(string error)
    {
        Debug.LogError(error);
    }
}
