using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Homes;

namespace OneApp.Pages.Features.Homes;

/// <summary>
/// The user's homes; layout and content come from the archetype and page model.
/// </summary>
public class HomesPage : ContentArchetype
{
    public HomesPage(HomesPageModel model) : base(model)
    {
    }
}
