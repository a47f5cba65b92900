/*
 * Developer settings page for a product, built wholly by the ListArchetype base from its view
 * model.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.Developer;

namespace OneApp.Pages.Products.Settings.Developer;

public class DeveloperProductSettingsPage : ListArchetype
{
    public DeveloperProductSettingsPage(DeveloperProductSettingsPageViewModel viewModel) : base(viewModel)
    {
    }
}
