/*
 * The tutorial start page reuses the image-and-text archetype with its own view model.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Tutorial;

namespace OneApp.Pages.ProductSetup.Tutorial;

public class ProductTutorialStartPage : ImageTextArchetype
{
    /// <summary>
    /// Passes false where ProductSupportTextPage forwards its isScrollable flag to the same base
    /// constructor.
    /// </summary>
    public ProductTutorialStartPage(ProductTutorialStartViewModel viewModel) : base(viewModel, false) { }
}
