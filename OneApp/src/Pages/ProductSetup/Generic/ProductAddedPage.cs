/*
 * Builds the product added page from a body text bound to formatted text, then a row with a
 * verified-by message and a filled checkmark. The row's visibility follows the page model's
 * ProductIsVerified flag. The archetype is created with false as its second argument.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Generic;
using OneApp.Strings;

namespace OneApp.Pages.ProductSetup.Generic;

public class ProductAddedPage : ImageContentArchetype
{
    private readonly ProductAddedViewModel _pageModel;

    public ProductAddedPage(ProductAddedViewModel pageModel) : base(pageModel, false)
    {
        _pageModel = pageModel;

        GenerateDesign();
    }

    private void GenerateDesign()
    {
        var appLayout = new AppStackLayout(StackOrientation.Vertical);

        var bodyTextView = new BodyTextView();

        // Two auto-width columns, so each column is only as wide as its content.
        var verifiedByBOGrid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Auto },
            },
        };

        var filledCheckmarkImage = new CustomImage
        {
            HeightRequest = 24,
            WidthRequest = 24,
            Aspect = Aspect.AspectFit,
            LocalImage = ImageType.CheckFilled,
            HorizontalOptions = LayoutOptions.Start,
        };
        // The checkmark goes in column 1, and the verified text, which has no column set, stays in
        // column 0, so the icon appears to the right of the text.
        Grid.SetColumn(filledCheckmarkImage, 1);

        // Binding visibility on the grid hides or shows the checkmark and the verified text
        // together.
        verifiedByBOGrid.SetBinding(Grid.IsVisibleProperty, nameof(_pageModel.ProductIsVerified));

        var verifiedByBoView = new BodyTextView
        {
            Padding = new Thickness(16, 4, 8, 20),
            MetaSpanText = new FormattedText(FeatureResources.GeneralVerifiedByBangAllavel, false),
        };

        bodyTextView.SetBinding(BodyTextView.SpanTextProperty, nameof(_pageModel.FormattedText));

        verifiedByBOGrid.Children.Add(filledCheckmarkImage);
        verifiedByBOGrid.Children.Add(verifiedByBoView);

        appLayout.Children.Add(bodyTextView);
        appLayout.Children.Add(verifiedByBOGrid);

        Container = appLayout;
    }
}
