/*
 * Serves as the base page model for product support screens that show a guide as a two-column
 * table beside an image or video. Initialization deserializes the product, guide type and video
 * flag from the navigation parameters, looks up the guide for the product's type, and fills header
 * columns, media and text from it. Most of these are plain auto-properties, so each assignment is
 * followed by an explicit RaisePropertyChanged. Subclasses can set BodyText, ProductImageType and
 * TableContentList through their protected setters.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Application.Helpers;
using OneApp.Application.Providers;
using OneApp.Application.Providers.ProductGuide;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers.AppContent;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Extensions;
using OneApp.Layouts.Archetypes;
using OneApp.ViewModels.Cells;

namespace OneApp.PageModels.Features.ProductSetup.Support;

/// <summary>
/// Represents a PageModel that is used as a base class for displaying information on product support table.
/// </summary>
public class ProductSupportTablePageModel : ImageContentArchetypeViewModel
{
    /// <summary>
    /// The product parameter key
    /// </summary>
    public const string ProductParameterKey = "ProductParameterKey";

    /// <summary>
    /// The guide type parameter key
    /// </summary>
    public const string GuideTypeParameterKey = "GuideTypeParameterKey";

    /// <summary>
    /// The video parameter key
    /// </summary>
    public const string IsVideoParameterKey = "IsVideoParameterKey";

    /// <summary>
    /// True by default; cleared when no guide is found or the guide has no ContentTableHeader.
    /// </summary>
    private bool _hasHeader = true;

    public ProductInfo ProductInfo { get; private set; }

    public string BodyText { get; protected set; }

    public bool HasHeader { get => _hasHeader; set => Set(ref _hasHeader, value); }

    public ProductImageType ProductImageType { get; protected set; }

    public List<TableViewModel> TableContentList { get; protected set; } = [];

    public string HeaderFirstColumn { get; private set; } = string.Empty;

    public string HeaderSecondColumn { get; private set; } = string.Empty;

    public ArchetypeContentTypes ContentType { get; private set; }

    public string VideoUrl { get; private set; } = string.Empty;

    /// <summary>
    /// All three keys must be present, since the dictionary indexer throws for a missing one. The
    /// returned Task&lt;bool&gt; is false when no guide exists for this product type and guide
    /// type, and true once the page has been filled.
    /// </summary>
    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        ProductInfo = JsonSerializer.Deserialize<ProductInfo>(parameters[ProductParameterKey]);
        var productGuideType = JsonSerializer.Deserialize<ProductGuideType>(parameters[GuideTypeParameterKey]);
        var isVideoFragment = JsonSerializer.Deserialize<bool>(parameters[IsVideoParameterKey]);

        // ProductInfo has a private auto setter that raises no notification, so the change is
        // raised here.
        RaisePropertyChanged(nameof(ProductInfo));

        var productType = ProductTypeFactory.GetByProductInfo(ProductInfo);
        var productGuide = ProductGuideMapper.GetProductGuideFromType(productType, productGuideType);

        var headerText = productGuide?.ContentTableHeader;

        if (headerText is not null)
        {
            HeaderFirstColumn = headerText.Action;
            RaisePropertyChanged(nameof(HeaderFirstColumn));
            HeaderSecondColumn = headerText.Description;
            RaisePropertyChanged(nameof(HeaderSecondColumn));
        }
        else
        {
            HasHeader = false;
        }

        // With no guide, HasHeader was already cleared above, and the title, body, table and media
        // stay at their defaults.
        if (productGuide is null)
        {
            return Task.FromResult(false);
        }

        // The two branches differ only in the media they set; both then share the same text setup.
        if (isVideoFragment)
        {
            ContentType = ArchetypeContentTypes.Video;
            RaisePropertyChanged(nameof(ContentType));

            VideoType videoType = productGuide.AssetVideoType;
            VideoUrl = ProductVideoProvider.GetProductVideoUrlOrNull(productType, videoType);
            RaisePropertyChanged(nameof(VideoUrl));

            InitPropertiesFromProductGuide(productGuide);
        }
        else
        {
            ContentType = ArchetypeContentTypes.Image;
            RaisePropertyChanged(nameof(ContentType));

            ProductImageType = productGuide.AssetImageType;
            RaisePropertyChanged(nameof(ProductImageType));

            InitPropertiesFromProductGuide(productGuide);
        }

        return Task.FromResult(true);
    }

    private void InitPropertiesFromProductGuide(ProductGuide productGuide)
    {
        PageTitle = productGuide.Title;
        RaisePropertyChanged(nameof(PageTitle));

        var bodyText = productGuide.ContentBody;
        // The guide body has its header removed and is then formatted with the product's friendly
        // name; when ProductInfo is null, null is passed as that argument.
        BodyText = TempTextHelper.RemoveHeader(bodyText).SafeFormat(ProductInfo?.FriendlyName);
        RaisePropertyChanged(nameof(BodyText));

        // Replaces the table list as a whole and raises a change notification, so bound views pick
        // up the new rows.
        TableContentList = productGuide.ContentTableList.ToTableViewModelList();
        RaisePropertyChanged(nameof(TableContentList));
    }
}
