using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.PUC;

namespace OneApp.Pages.Products.puc;

public class PUCTutorialPage : ImageTextArchetype
{
    /// <summary>
    /// Shows the cable step's model, and hasNextStep true keeps a next step on offer.
    /// </summary>
    public PUCTutorialPage(PUCTutorialCablePageModel cablePageModel)
        : base(cablePageModel, hasNextStep: true)
    {
    }
}
