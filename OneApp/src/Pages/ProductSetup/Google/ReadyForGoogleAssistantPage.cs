/*
 * Lays out a static page with a header image above a wrapping body label, stacked vertically in
 * the container. Nothing is bound here. The body text is read once from the resource strings, and
 * the view model is only handed to the base.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Images;
using OneApp.Core.Presentation;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Google;
using OneApp.Strings;

namespace OneApp.Pages.ProductSetup.Google;

internal class ReadyForGoogleAssistantPage : FixedArchetype
{
    public ReadyForGoogleAssistantPage(ReadyForGoogleAssistantViewModel viewModel) : base(viewModel)
    {
        PrepareUI();
    }

    private void PrepareUI()
    {
        var verticalLayout = new AppStackLayout(StackOrientation.Vertical);

        // Header image
        var image = new CustomImage
        {
            LocalImage = ImageType.ConnectWithGoogleDevices,
            HeightRequest = 200,
            Aspect = Aspect.AspectFit
        };
        // The image is added first, so it shows above the label.
        verticalLayout.Children.Add(image);

        // Body label
        var bodyLabel = new B11Label
        {
            Margin = new Thickness(SharedDimens.Spacing16),
            Text = FeatureResources.ReadyForGoogleAssistantBodyLabel,
            LineBreakMode = LineBreakMode.WordWrap,
            HorizontalTextAlignment = TextAlignment.Start,
            MaxLines = 0
        };
        verticalLayout.Children.Add(bodyLabel);

        Container = verticalLayout;
    }
}
