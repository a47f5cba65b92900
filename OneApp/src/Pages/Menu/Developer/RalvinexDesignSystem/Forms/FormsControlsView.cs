/*
 * Demo page built on the list archetype; its constructor only forwards the view model to the base
 * class.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsControlsView : ListArchetype
{
    public FormsControlsView(FormsControlsViewModel model) : base(model)
    {
    }
}
