/// <summary>
/// Marks a character that opens doors when it comes near them.
/// </summary>
public interface IDoorUser
{
}
