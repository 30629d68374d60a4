/// <summary>
/// A selectable that fills the sidebar when selected.
/// </summary>
public interface IUISelectable : ISelectable
{
	SidebarData GetSideBarData();
}
