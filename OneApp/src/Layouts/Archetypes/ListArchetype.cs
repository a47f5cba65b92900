using OneApp.Controls.ViewModels.ListItems.ActionCell;

namespace OneApp.Layouts.Archetypes;

/// <summary>
/// OneApp content archetype to show list of cell.
/// </summary>
public abstract class ListArchetype : ListArchetype<ActionCellBaseViewModel>
{
    /// <summary>
    /// Fixes the list item type to ActionCellBaseViewModel so derived list pages need not state it.
    /// </summary>
    protected ListArchetype(ListArchetypeViewModel pageModel) : base(pageModel)
    {
    }
}
