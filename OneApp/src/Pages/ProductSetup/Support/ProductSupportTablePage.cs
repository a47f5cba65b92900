/*
 * General support table page. The table is bound to the model's TableContentList while the view
 * loads. Headers, body text and header visibility are applied on every visible event.
 */
using OneApp.Controls.Providers;
using OneApp.Core.Extensions;
using OneApp.Layouts.Archetypes.Base;
using OneApp.PageModels.Features.ProductSetup.Support;

namespace OneApp.Pages.ProductSetup.Support;

public class ProductSupportTablePage : ArchetypeInformationTableBase
{
    public ProductSupportTablePageModel PageModel { get; }
    
    public ProductSupportTablePage(ProductSupportTablePageModel pageModel, bool isScrollable = true) : base(pageModel, isScrollable)
    {
        PageModel = pageModel;
        Title = PageModel.PageTitle;
        
        // No image is loaded for text-only content, nor when the model's image type is
        // GARRIREX_OMEGA.
        if (PageModel.ContentType != ArchetypeContentTypes.Text &&
            PageModel.ProductImageType != Core.Models.Images.ProductImageType.GARRIREX_OMEGA)
        {
            ImageView.ImageData = ProductImageProvider.GetProductImageOrNull(PageModel.ProductInfo, PageModel.ProductImageType);
        }
    }

    protected override void OnViewLoading()
    {
        _informationTable.SetBinding(ItemsView.ItemsSourceProperty, new Binding(nameof(PageModel.TableContentList), source: PageModel));
        
        OnArchetypeInformationTableLoading();
        
        base.OnViewLoading();
    }

    protected override void OnViewLoadedAndVisible()
    {
        HeaderFirstColumn = PageModel.HeaderFirstColumn;
        HeaderSecondColumn = PageModel.HeaderSecondColumn;
        // A null body text becomes an empty label rather than being passed through.
        BodyLabel.Text = PageModel.BodyText ?? string.Empty;
        HeaderView.SetBinding(IsVisibleProperty, nameof(PageModel.HasHeader));

        base.OnViewLoadedAndVisible();
    }
}
