/*
 * List-archetype page for form notifications. It adds nothing to ListArchetype and only passes its
 * view model to the base constructor.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

public class ExamplePageFormsNotificationsPage : ListArchetype
{
    /// <summary>
    /// Create an instance of the ExamplePageFormsNotificationsPage
    /// </summary>
    public ExamplePageFormsNotificationsPage(ExamplePageFormsNotificationsPageViewModel viewModel) : base(viewModel)
    {
    }
}
