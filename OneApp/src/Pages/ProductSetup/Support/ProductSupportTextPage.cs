/*
 * A general support text page that reuses the image-and-text archetype for any support content
 * model.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Support;

namespace OneApp.Pages.ProductSetup.Support;

public class ProductSupportTextPage : ImageTextArchetype
{
    /// <summary>
    /// isScrollable defaults to true and is passed unchanged, with the model, to the base
    /// constructor.
    /// </summary>
    public ProductSupportTextPage(ProductSupportContentPageModel pageModel, bool isScrollable = true) : base(pageModel, isScrollable) { }
}
