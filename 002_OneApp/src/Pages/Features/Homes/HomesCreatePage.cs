using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Homes;

namespace OneApp.Pages.Features.Homes;

/// <summary>
/// Creates a home; layout and content come from the archetype and page model.
/// </summary>
public class HomesCreatePage : ContentArchetype
{
    public HomesCreatePage(HomesCreatePageModel model) : base(model)
    {
    }
}
