/*
 * A list-archetype page for warranty requests that passes its page model to the base and keeps a
 * reference to it.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Warranty;

namespace OneApp.Pages.Warranty;

public class WarrantyRequestListPage : ListArchetype
{
    private readonly WarrantyRequestListPageModel _viewModel;

    public WarrantyRequestListPage(WarrantyRequestListPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
    }
}
