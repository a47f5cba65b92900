/*
 * Developer playground page for external apps based on ListArchetype; the constructor only
 * forwards the page model to the archetype.
 */
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Core.Models.Common;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.Playground;

namespace OneApp.Pages.Menu.Developer.Playground;

public class ExternalAppsPage : ListArchetype
{
    public ExternalAppsPage(ExternalAppsPageModel viewModel) : base(viewModel)
    {
    }
}
