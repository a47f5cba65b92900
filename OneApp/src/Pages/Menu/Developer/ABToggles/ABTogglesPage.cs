/*
 * Shows the A/B toggle list through ListArchetype and names SwitchActionCell as the view type for
 * its actions.
 */
using OneApp.Controls.ViewModels.ListItems.Actions;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.ABToggles;
using OneApp.Views.ListItems.Actions;

namespace OneApp.Pages.Menu.Developer.ABToggles;

public class ABTogglesPage : ListArchetype
{
    public ABTogglesPage(ABTogglesPageViewModel viewModel)
        : base(viewModel)
    {
    }

    public override Type ActionViewType => typeof(SwitchActionCell);
}
