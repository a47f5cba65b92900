/*
 * A list page whose content comes entirely from ListArchetype and the page model.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.Sources;

namespace OneApp.Pages.Products.Settings.Sources;

public class SourcesPage : ListArchetype
{
    public SourcesPage(SourcesPageModel model) : base(model)
    {
    }
}
