/*
 * Serves as the base page model for text-and-image support guide pages. Navigation parameters
 * carry ProductInfo and ProductGuideType as JSON. On initialization these are mapped to a product
 * type and a guide, and the guide's title, links, body, images and circle settings are copied into
 * bindable properties. Subclasses override initialization, call this first and then read
 * ProductGuide and ProductInfo. The link command opens the guide's external link when one exists,
 * and otherwise the link it is given.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Helpers;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Application.Providers.ProductGuide;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes;

namespace OneApp.PageModels.Features.ProductSetup.Support;

public class ProductSupportContentPageModel : ImageTextArchetypeViewModel
{
    /// <summary>
    /// nameof makes each key's value equal to its own name, and callers must use these keys when
    /// they build the parameters.
    /// </summary>
    public const string ProductParameterKey = nameof(ProductParameterKey);
    public const string GuideTypeParameterKey = nameof(GuideTypeParameterKey);

    private ProductGuideType _guideType;
    private IBrowserService _browserService;
    private string _externalLink;
    private string _bodyText;

    public ProductImageType AssetImageType { get; private set; } = ProductImageType.IMAGE_TYPE_NONE;

    public ProductSupportContentPageModel(Lazy<IBrowserService> browserService)
    {
        // The browser service is resolved right away, unlike the lazy services in subclasses. A
        // null Value throws ArgumentNullException.
        _browserService = browserService.Value ?? throw new ArgumentNullException(nameof(browserService));
        OpenLinkCommand = new RelayCommand<string>(OpenLink);
        FooterViewModel.UseContainer = true;
    }

    public RelayCommand<string> OpenLinkCommand { get; }

    public string BodyText
    {
        get => _bodyText;
        set => Set(ref _bodyText, value);
    }

    public List<ConcentricCircleProperties> CircleProperties { get; set; }

    public ImageType EmbeddedImageType { get; private set; }

    public ProductInfo ProductInfo { get; private set; }

    public Dictionary<string, string> ProductGuideBodyLinks { get; private set; }

    public string LinkTag => "link";

    public string ExternalLink
    {
        get => _externalLink;
        private set => Set(ref _externalLink, value);
    }

    protected ProductGuide ProductGuide { get; private set; }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var productInfo = JsonSerializer.Deserialize<ProductInfo>(parameters[ProductParameterKey]);
        ProductInfo = productInfo;
        // The guide type parameter is required too, or the lookup throws.
        _guideType = JsonSerializer.Deserialize<ProductGuideType>(parameters[GuideTypeParameterKey]);
        var product = ProductTypeFactory.GetByProductInfo(productInfo);
        ProductGuide = ProductGuideMapper.GetProductGuideFromType(product, _guideType);

        // With no guide, every guide-derived property keeps its default, and CircleProperties
        // stays null.
        if (ProductGuide is not null)
        {
            ProductGuideBodyLinks = ProductGuide.Links;
            PageTitle = ProductGuide.Title;
            ExternalLink = ProductGuide.ExternalLink;
            // Formats the body with two arguments: the product display name and "4".
            var bodyText = ProductGuide.ContentBody.SafeFormat(product.DisplayName, "4");
            // Removes the header first and then turns break keywords into new lines. FormattedText
            // is then built from that result.
            BodyText = TempTextHelper.RemoveHeader(bodyText).ReplaceBreakKeywordsWithNewLines();
            FormattedText = new(BodyText);
            AssetImageType = ProductGuide.AssetImageType;
            EmbeddedImageType = ProductGuide.EmbeddedImageType;
            // A missing circle list becomes empty, so the count check below is false instead of
            // failing.
            CircleProperties = ProductGuide.ImageCircleProperties ?? [];
            if (CircleProperties?.Count > 0)
            {
                SetupProgressIndicator();
            }
        }

        return base.OnViewInitializedAsync(parameters);
    }

    private void SetupProgressIndicator()
    {
        // Passes the number of circle entries, so three entries give 3, together with 1.
        FooterViewModel.AddProgressIndicator(CircleProperties.Count, 1);
    }

    private async void OpenLink(string link)
    {
        // A non-empty ExternalLink always wins, and the link argument is then ignored.
        if (!string.IsNullOrEmpty(ExternalLink))
        {
            await _browserService.OpenUrlInBrowserAsync(ExternalLink);
        }
        else
        {
            await _browserService.OpenUrlInBrowserAsync(link);
        }
    }
}
