/*
 * Shows a page with the base class's image header above a body text view, whose main and meta text
 * are bound to the view model's FormattedText and FormattedMetaText.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Converters;
using OneApp.Controls.Helpers;
using OneApp.Controls.Resources;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Common.Text;

using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Settings;
using OneApp.Core.Utils.ProductCatalog;

namespace OneApp.Layouts.Archetypes;

/// <summary>
/// Image + text archetype.
/// </summary>
public class ImageTextArchetype : ImageContentArchetype
{
    private readonly BodyTextView _description = new();
    
    public ImageTextArchetype(ImageTextArchetypeViewModel pageModel, bool isScrollable = true)
        : base(pageModel, isScrollable)
    {
        GenerateDesign();
        // Binds only the text view; the base class's own private SetBindings already bound the
        // image.
        SetBindings();
    }

    private void GenerateDesign()
    {
        // Fills the content area; the base constructor already set the image header as
        // TopContainer.
        Container = _description;
    }

    private void SetBindings()
    {
        _description.SetBinding(BodyTextView.SpanTextProperty, nameof(ImageTextArchetypeViewModel.FormattedText));
        _description.SetBinding(BodyTextView.MetaSpanTextProperty, nameof(ImageTextArchetypeViewModel.FormattedMetaText));
    }
}
