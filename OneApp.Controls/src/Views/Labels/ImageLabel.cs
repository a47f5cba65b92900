/*
 * Shows a checkmark image followed by up to two lines of view-model text, side by side in a
 * horizontal stack. The constructor stores the view model as the binding context and builds the
 * layout once. The Gray style swaps in grey text and a disabled checkmark. The style is read only
 * while the layout is built, so it cannot change afterwards.
 */
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Styles.Labels;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Models.Images;
using OneApp.Styles;
using OneApp.Utilities.Images;
using View = Microsoft.Maui.Controls.View;

namespace OneApp.Controls.Views.Labels;

public class ImageLabel : ContentView
{
    private readonly ImageLabelViewModel _viewModel;
    private readonly ImageLabelStyleType _imageLabelStyleType;

    public ImageLabel(ImageLabelViewModel viewModel, ImageLabelStyleType imageLabelStyleType = ImageLabelStyleType.Default)
    {
        BindingContext = _viewModel = viewModel;
        _imageLabelStyleType = imageLabelStyleType;
        SetupUI();
    }

    private void SetupUI()
    {
        var image = new CustomImage
        {
            LocalImage = ImageType.Checkmark,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start,
            Scale = 1.2,
        };

        var label = new B12Label
        {
            TextColor = RalvinexColors.White,
            HorizontalOptions = LayoutOptions.Start,
            HorizontalTextAlignment = TextAlignment.Start,
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(8, 0, 0, 0),
            MaxLines = 2,
        };

        if (_imageLabelStyleType == ImageLabelStyleType.Gray)
        {
            label.TextColor = RalvinexColors.MetaGrey;
            image.LocalImage = ImageType.DisabledCheckmark;
        }

        label.AttachViewModel(_viewModel.TextVM);
        // Copies the text once at build time, so later text changes reach the label through its
        // binding but not this container's accessibility description.
        this.SetValue(AccessibilityBehaviour.DescriptionProperty, label.Text);

        Content = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start,
            Spacing = 0,
            Children = {
                image,
                label
            }
        };
    }
}
