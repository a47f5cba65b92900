/*
 * Lays out the activation page: an illustration, a ready text driven by its view model, an
 * activation action cell, and a block holding the data-sharing checkbox with its description plus
 * a Google Home explanation with its image. Each interactive or dynamic control is wired to its
 * own view model from the page model, either as its binding context or through AttachViewModel.
 * The lower block's opacity follows IsChromeCastEnabled, so it changes appearance with the
 * activation state while keeping its place in the layout.
 */
using OneApp.Controls.Converters;
using OneApp.Controls.Styles;
using OneApp.Controls.Styles.Items;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.GoogleCast;
using OneApp.Strings;

namespace OneApp.Views.ProductSetup.Chromecast;

public class GoogleChromecast2Page : ContentArchetype
{
    public GoogleChromecast2Page(GoogleChromecast2PageModel pageModel) : base(pageModel)
    {
        PrepareUI(pageModel);
    }

    private void PrepareUI(GoogleChromecast2PageModel pageModel)
    {
        var watchAndListenSource = new CustomImage
        {
            LocalImage = ImageType.WatchAndListen
        };
        var readyText = new LongTextB31Label();
        readyText.AttachViewModel(pageModel.ReadyTextViewModel);
        var activateGoogleCastButton = new CommandActionCell
        {
            BindingContext = pageModel.ActivateGoogleCastViewModel,
            Margin = new Thickness(0, SharedDimens.Spacing8)
        };

        var googleCastDataSharingCheckbox = new CheckboxActionCell
        {
            BindingContext = pageModel.AcceptToShareDataGoogleCastViewModel,
            Margin = new Thickness(0)
        };
        var googleCastDataDescription = new DescriptionView
        {
            Margin = new Thickness(0)
        };
        googleCastDataDescription.AttachViewModel(pageModel.ShareDataDescriptionViewModel);
        // The checkbox and its explanation are grouped with only 4 spacing so they read as one
        // item, apart from the 32 used between the larger blocks.
        var clickCheckboxContainer = new VerticalStackLayout
        {
            Spacing = SharedDimens.Spacing4,
            Children =
            {
                googleCastDataSharingCheckbox,
                googleCastDataDescription,
            }
        };

        var googleCastDescriptionSource = new CustomImage
        {
            LocalImage = ImageType.ActivateGoogleCast
        };
        var googleCastDescription = new LongTextB31Label
        {
            Text = FeatureResources.GoogleCast20GoogleHomeDescription
        };
        var googleCastInformationContainer = new VerticalStackLayout
        {
            Spacing = SharedDimens.Spacing32,
            Children =
            {
                googleCastDescriptionSource,
                googleCastDescription
            }
        };
        var contentContainer = new StackLayout
        {
            Spacing = SharedDimens.Spacing32,
            Children =
            {
                clickCheckboxContainer,
                googleCastInformationContainer
            },
        };
        // The path is resolved against the inherited binding context, and the converter turns the
        // flag into an opacity for the whole block, checkbox included.
        contentContainer.SetBinding(OpacityProperty, nameof(GoogleChromecast2PageModel.IsChromeCastEnabled), converter: new BoolToOpacityConverter());

        // The activation cell sits outside contentContainer, so its opacity does not follow the
        // flag.
        Container = new StackLayout
        {
            Spacing = SharedDimens.Spacing36,
            VerticalOptions = LayoutOptions.Fill,
            Padding = new Thickness(SharedDimens.Spacing4),
            Margin = new Thickness(SharedDimens.Spacing16, 0),
            Children =
            {
                watchAndListenSource,
                readyText,
                activateGoogleCastButton,
                contentContainer,
            }
        };
    }
}
