using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.PUC;

namespace OneApp.Pages.Products.puc;

/// <summary>
/// Image and text come from the page model; the footer button that the page model sets offers the next step.
/// </summary>
public class PUCIntroPage : ImageTextArchetype
{
    public PUCIntroPage(PUCIntroPageModel pageModel)
        : base(pageModel)
    {
    }
}
