using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.PUC;

namespace OneApp.Pages.Products.puc;

/// <summary>
/// Image and text come from the page model; hasNextStep true offers a next step.
/// </summary>
public class PUCIntroPage : ImageTextArchetype
{
    public PUCIntroPage(PUCIntroPageModel pageModel)
        : base(pageModel, hasNextStep: true)
    {
    }
}
