using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

/// <summary>
/// List page whose content comes entirely from the ListArchetype base and the given view model.
/// </summary>
internal class ExamplePageFormsSheetsPage : ListArchetype
{
    /// <summary>
    /// Create an instance of the ExamplePageFormsSheetsPage
    /// </summary>
    public ExamplePageFormsSheetsPage(ExamplePageFormsSheetsPageViewModel viewModel) : base(viewModel)
    {
    }
}
