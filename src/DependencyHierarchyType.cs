/// <summary>
/// Which hierarchy of the game a dependency injection pass resolves.
/// </summary>
public enum DependencyHierarchyType
{
	DefaultGame,
	MemoIntro
}
