/// <summary>
/// A selectable that handles its selection itself, without sidebar data.
/// </summary>
public interface ICustomSelectable : ISelectable
{
}
