/*
 * Error page that reuses the image-text archetype but hides its image and lets the headline wrap
 * onto as many lines as needed.
 */
using Microsoft.Maui.Controls;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Generic;

namespace OneApp.Pages.ProductSetup.Generic;

public class ProductSetupErrorPage : ImageTextArchetype
{
    public ProductSetupErrorPage(ProductSetupErrorViewModel pageModel, bool isScrollable = true) : base(pageModel, isScrollable)
    {
        ImageView.IsVisible = false;
        // Setting int.MaxValue removes any practical cap on the number of headline lines.
        HeadlineView.MaxLines = int.MaxValue;
        SetUseTempMarginFix();
    }
}
