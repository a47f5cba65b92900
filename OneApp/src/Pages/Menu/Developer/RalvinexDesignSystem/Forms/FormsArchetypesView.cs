using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

/// <inheritdoc/>
internal class FormsArchetypesView : ListArchetype
{
	/// <inheritdoc/>
    public FormsArchetypesView(FormsArchetypesViewModel model) : base(model)
    {
    }
}
