using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.PUC;

namespace OneApp.Pages.Products.puc;

public class PUCTutorialPlacePUCPage : ImageTextArchetype
{
    /// <summary>
    /// Shows the placement step's model, and the footer button that the page model sets offers a step past this screen.
    /// </summary>
    public PUCTutorialPlacePUCPage(PUCTutorialPlacePUCPageModel cablePucPageModel)
        : base(cablePucPageModel)
    {
    }
}
