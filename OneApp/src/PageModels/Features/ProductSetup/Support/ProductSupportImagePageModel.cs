/*
 * Serves as the base page model for image and video support guide pages. On initialization it
 * reads ProductInfo and ProductGuideType from JSON parameters. The content type comes from an
 * optional third parameter and defaults to Video. It then maps these to a guide and fills in the
 * title, the body with strikethrough tags turned into spans, and the note text. A subclass can set
 * NoteText before initialization and so keep the guide note from replacing it. The base
 * initialization runs last.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Application.Helpers;
using OneApp.Application.Providers.ProductGuide;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes;

namespace OneApp.PageModels.Features.ProductSetup.Support;

public class ProductSupportImagePageModel : ImageContentArchetypeViewModel
{
    public const string ProductParameterKey = nameof(ProductParameterKey);
    public const string GuideTypeParameterKey = nameof(GuideTypeParameterKey);
    public const string VideoRatioParameterKey = nameof(VideoRatioParameterKey);

    private ProductInfo _productInfo;
    private ProductGuideType _guideType;
    /// <summary>
    /// Starts as an empty FormattedText rather than null, so bindings have a value before
    /// initialization.
    /// </summary>
    FormattedText _bodyText = new(string.Empty);

    public FormattedText BodyText
    {
        get => _bodyText;
        set => Set(ref _bodyText, value);
    }

    /// <summary>
    /// The protected setter lets subclasses preset the note, and a preset note takes priority over
    /// the guide's note.
    /// </summary>
    public string NoteText { get; protected set; }

    public ArchetypeContentTypes ContentType { get; private set; }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _productInfo = JsonSerializer.Deserialize<ProductInfo>(parameters[ProductParameterKey]);
        _guideType = JsonSerializer.Deserialize<ProductGuideType>(parameters[GuideTypeParameterKey]);
        // The video ratio parameter is optional. Without it, ContentType is Video.
        ContentType = parameters.ContainsKey(VideoRatioParameterKey) ? JsonSerializer.Deserialize<ArchetypeContentTypes>(parameters[VideoRatioParameterKey]) : ArchetypeContentTypes.Video;
        // Also exposes the product info through the inherited ProductInfo property.
        ProductInfo = _productInfo;
        var productType = ProductTypeFactory.GetByProductInfo(_productInfo);
        var productGuide = ProductGuideMapper.GetProductGuideFromType(productType, _guideType);
        PageTitle = productGuide.Title;
        // Break keywords become new lines before the strikethrough conversion below runs on the
        // result.
        var bodyText = productGuide.ContentBody.SafeFormat(productType.DisplayName).ReplaceBreakKeywordsWithNewLines();
        BodyText = new FormattedText(bodyText).ConvertStrikethroughTagsToSpan();
        var noteTextFormatted = productGuide.NoteBody.SafeFormat(productType.DisplayName);

        // The guide note is used only when it formats to a non-empty string and no note is set
        // yet. For example, a preset note keeps its text. An empty NoteText and a note of "Hold
        // the button" give NoteText set to that note with its header removed.
        if (!noteTextFormatted.IsNullOrEmpty() && NoteText.IsNullOrEmpty())
        {
            NoteText = TempTextHelper.RemoveHeader(noteTextFormatted);
        }

        // Runs after all properties are set, so the base sees the final values.
        return base.OnViewInitializedAsync(parameters);
    }
}
