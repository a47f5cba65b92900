/*
 * Fills a video support page from navigation parameters: the product, the guide type and an
 * optional content type. It looks up the guide for the product's type, then sets the title, a
 * formatted body, the video source and an optional note before handing over to the base
 * initialization.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using OneApp.Core.Models.Enums;
using OneApp.Application.Factories;
using OneApp.Application.Helpers;
using OneApp.Application.Providers;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers.AppContent;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Product;
using OneApp.Extensions;
using OneApp.Layouts.Archetypes;
using OneApp.Application.Providers.ProductGuide;

namespace OneApp.PageModels.Features.ProductSetup.Support;

/// <summary>
/// Represents a page model that displays a product support guide with a video.
/// </summary>
public class ProductSupportVideoPageModel : VideoContentArchetypeViewModel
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
    /// The video ratio parameter key
    /// </summary>
    public const string VideoRatioParameterKey = "VideoRatioParameterKey";

    private ProductInfo _productInfo;
    private ProductGuideType _guideType;

    public FormattedText BodyText { get; private set; }

    public string NoteText { get; protected set; }

    public string VideoUrl { get; private set; }

    public ArchetypeContentTypes ContentType { get; private set; }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _productInfo = JsonSerializer.Deserialize<ProductInfo>(parameters[ProductParameterKey]);
        _guideType = JsonSerializer.Deserialize<ProductGuideType>(parameters[GuideTypeParameterKey]);
        // The content type key is optional, and the page uses ArchetypeContentTypes.Video without
        // it; when the key is present, its JSON must name an ArchetypeContentTypes value.
        ContentType = parameters.ContainsKey(VideoRatioParameterKey) ? JsonSerializer.Deserialize<ArchetypeContentTypes>(parameters[VideoRatioParameterKey]) : ArchetypeContentTypes.Video;
        var productType = ProductTypeFactory.GetByProductInfo(_productInfo);
        var productGuide = ProductGuideMapper.GetProductGuideFromType(productType, _guideType);

        // Requires a guide for this product type and guide type, since its members are read
        // directly from here on.
        PageTitle = productGuide.Title;

        // The product type's display name fills the body's placeholders, then break keywords
        // become new lines, and strikethrough tags become spans in the FormattedText.
        var bodyText = productGuide.ContentBody.SafeFormat(productType.DisplayName).ReplaceBreakKeywordsWithNewLines();
        BodyText = new FormattedText(bodyText).ConvertStrikethroughTagsToSpan();
        // Sets the base class's SourceUrl from the video asset type named by the guide.
        SourceUrl = ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.GetByProductInfo(_productInfo), productGuide.AssetVideoType);

        var noteText = productGuide.NoteBody.SafeFormat(productType.DisplayName);

        // A note already set through the protected setter is kept; otherwise a non-empty formatted
        // note is used with its header removed.
        if (!noteText.IsNullOrEmpty() && NoteText.IsNullOrEmpty())
        {
            NoteText = TempTextHelper.RemoveHeader(noteText);
        }

        return base.OnViewInitializedAsync(parameters);
    }
}
