/*
 * Light-indicator support page built on the information-table base. The constructor fills the
 * title, image, body text, filters and column headers from the page model. The table's items are
 * bound to the model's InformationList only when the view loads.
 */
using OneApp.Controls.Providers;
using OneApp.Layouts.Archetypes.Base;
using OneApp.PageModels.Features.ProductSetup.Support;

namespace OneApp.Pages.ProductSetup.Support;

public class ProductSupportLightIndicatorPage : ArchetypeInformationTableBase
{
    public ProductSupportLightIndicatorPageModel PageModel { get; }

    public ProductSupportLightIndicatorPage(ProductSupportLightIndicatorPageModel pageModel, bool isScrollable = true)
        : base(pageModel, isScrollable)
    {
        PageModel = pageModel;
        Title = PageModel.PageTitle;

        // Tries three image types in turn and keeps the first non-null result. If the product has
        // none of them, the image view receives null.
        var imageData = ProductImageProvider.GetProductImageOrNull(PageModel.ProductInfo, OneApp.Core.Models.Images.ProductImageType.ANLEITUNG_LAMPEN_BETRIEBSZUSTAENDE)
            ?? ProductImageProvider.GetProductImageOrNull(PageModel.ProductInfo, OneApp.Core.Models.Images.ProductImageType.VOICE_NOTTFALL)
            ?? ProductImageProvider.GetProductImageOrNull(PageModel.ProductInfo, OneApp.Core.Models.Images.ProductImageType.BT_OFF);

        ImageView.ImageData = imageData;
        BodyLabel.Text = PageModel.BodyText;

        SetFilters(PageModel.Filters);
        HeaderFirstColumn = PageModel.HeaderFirstColumn;
        HeaderSecondColumn = PageModel.HeaderSecondColumn;
    }

    protected override void OnViewLoading()
    {
        _informationTable.SetBinding(ItemsView.ItemsSourceProperty, new Binding(nameof(PageModel.InformationList), source: PageModel));

        OnArchetypeInformationTableLoading();

        base.OnViewLoading();
    }
}
