/*
 * Shows the given page model through the shared list layout, and adds no views or bindings of its
 * own.
 */
using OneApp.Controls.Views.Common;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Google;
using OneApp.Resources;

namespace OneApp.Pages.ProductSetup.Google;

public class GoogleCastEnabledAppsPage : ListArchetype
{
    private GoogleCastEnabledAppsPageModel _viewModel;

    public GoogleCastEnabledAppsPage(GoogleCastEnabledAppsPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
    }
}
