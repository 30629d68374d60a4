/*
 * Holds the list of item blueprints that make up a saved solution.
 */
using System.Collections.Generic;

public class GameSolution
{
	public List<SolutionItemBlueprint> blueprints = new List<SolutionItemBlueprint>();
}
