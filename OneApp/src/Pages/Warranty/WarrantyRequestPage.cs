/*
 * A list-archetype page for a warranty request that gives its page model to the base and keeps a
 * reference to it.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Warranty;

namespace OneApp.Pages.Warranty;

public class WarrantyRequestPage : ListArchetype
{
    private readonly WarrantyRequestPageModel _pageModel;

    public WarrantyRequestPage(WarrantyRequestPageModel pageModel) : base(pageModel)
    {
        _pageModel = pageModel;
    }
}
