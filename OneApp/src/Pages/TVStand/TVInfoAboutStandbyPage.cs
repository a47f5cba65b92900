/*
 * Page with no logic of its own; it passes its model and true to ImageTextArchetype's constructor.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.TVStand;

namespace OneApp.Pages.TVStand;

internal class TVInfoAboutStandbyPage : ImageTextArchetype
{
    public TVInfoAboutStandbyPage(TVInfoAboutStandbyPageModel model) : base(model, true)
    {
    }
}
