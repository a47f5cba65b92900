using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Homes;

namespace OneApp.Pages.Features.Homes;

/// <summary>
/// Edits a home; layout and content come from the archetype and page model.
/// </summary>
public class HomesEditPage : ContentArchetype
{
    public HomesEditPage(HomesEditPageModel model) : base(model)
    {
    }
}
