/*
 * Stores the dissolver's solvent unit count, which the inspector keeps between 1 and 64.
 */
using UnityEngine;

public class DissolverBlueprint : SolutionItemBlueprint
{
    [Range(1, 64)]
    public int solventUnitsData = 2;
}
