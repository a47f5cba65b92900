/*
 * Image-and-text support page whose title is set from the page model at construction. The product
 * image is looked up again on every visible event, from the model's product info and asset image
 * type.
 */
using OneApp.Controls.Providers;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Support;

namespace OneApp.Pages.ProductSetup.Support;

public class ProductSupportContentView : ImageTextArchetype
{
    ProductSupportContentPageModel PageModel { get;}
    
    public ProductSupportContentView(ProductSupportContentPageModel pageModel, bool isScrollable = true) : base(pageModel, isScrollable)
    {
        PageModel = pageModel;
        Title = PageModel.PageTitle;
    }
    protected override void OnViewLoadedAndVisible()
    {
        ImageView.ImageData = ProductImageProvider.GetProductImageOrNull(PageModel.ProductInfo, PageModel.AssetImageType);
        base.OnViewLoadedAndVisible();
    }
}
