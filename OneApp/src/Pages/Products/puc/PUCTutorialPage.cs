using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.PUC;

namespace OneApp.Pages.Products.puc;

public class PUCTutorialPage : ImageTextArchetype
{
    /// <summary>
    /// Shows the cable step's model, and the footer button that the page model sets keeps a next step on offer.
    /// </summary>
    public PUCTutorialPage(PUCTutorialCablePageModel cablePageModel)
        : base(cablePageModel)
    {
    }
}
