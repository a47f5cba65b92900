/*
 * Shows an icon followed by a text label in a horizontal row, all bound to the
 * IconAndLabelViewModel passed to the constructor. The icon is either a CustomImage fed from Icon
 * or a FontImageView fed from FontIcon. The image's visibility is derived from Icon, and the font
 * icon is bound to the inverse of that visibility, so the two never show together. IsIconFadedOut
 * and IsTextFadedOut switch the icon and the text between MetaGrey and RalvinexBlack.
 */
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Converters;
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.Specifics;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.Specifics;

public class IconAndLabelView : ContentView
{
    readonly IconAndLabelViewModel _viewModel;

    public IconAndLabelView(IconAndLabelViewModel viewModel)
    {
        BindingContext = _viewModel = viewModel;
        ControlBaseBinder.SetupControlBaseBindings(this);

        StackLayout rectengle = new()
        {
            Spacing = 8,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
            Orientation = StackOrientation.Horizontal
        };

        View image = CreateIconImage();
        // The image is created first because the font icon's visibility binding uses the image
        // view as its source.
        FontImageView fontIconsImage = CreateFontIconImage(image);
        View label = CreateLabel();

        rectengle.Children.Add(image);
        rectengle.Children.Add(fontIconsImage);
        rectengle.Children.Add(label);

        Content = rectengle;
    }

    private FontImageView CreateFontIconImage(View image)
    {
        var fontIconsImage = new FontImageView();
        fontIconsImage.SetBinding(FontImageView.FontImageProperty, "FontIcon");
        // The source is the image view, not the view model, so the font icon follows the image's
        // computed visibility. InvertedBoolConverter flips it.
        fontIconsImage.SetBinding(IsVisibleProperty, new Binding("IsVisible", converter: new InvertedBoolConverter(), source: image));
        // This uses the same grey/black switch on IsIconFadedOut as the image's tint, so either
        // form of icon fades in the same way.
        fontIconsImage.SetBinding(Label.TextColorProperty, nameof(IconAndLabelViewModel.IsIconFadedOut), converter: new BoolToObjectConverter() { TrueObject = RalvinexColors.MetaGrey, FalseObject = RalvinexColors.RalvinexBlack });

        return fontIconsImage;
    }

    private View CreateIconImage()
    {
        var iconImage = new CustomImage();
        iconImage.SetBinding(CustomImage.LocalImageProperty, "Icon");
        // Visibility comes from Icon passed through ObjectToObjectConverter with ImageType.EBP.
        // TrueObject is false, so the converter's true case hides the image and lets the font icon
        // show.
        iconImage.SetBinding(IsVisibleProperty, "Icon", converter: new ObjectToObjectConverter(Core.Models.Images.ImageType.EBP) { TrueObject = false, FalseObject = true });
        iconImage.SetBinding(CustomImage.TintColorProperty, nameof(IconAndLabelViewModel.IsIconFadedOut), converter: new BoolToObjectConverter() { TrueObject = RalvinexColors.MetaGrey, FalseObject = RalvinexColors.RalvinexBlack });

        return iconImage;
    }

    private View CreateLabel()
    {
        Label label = new B22Label
        {
            TextColor = RalvinexColors.RalvinexBlack,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
        };
        label.SetBinding(Label.TextProperty, nameof(IconAndLabelViewModel.Text));
        // This binding replaces the fixed RalvinexBlack set in the initializer once the binding
        // resolves.
        label.SetBinding(Label.TextColorProperty, nameof(IconAndLabelViewModel.IsTextFadedOut), converter: new BoolToObjectConverter() { TrueObject = RalvinexColors.MetaGrey, FalseObject = RalvinexColors.RalvinexBlack });

        return label;
    }
}
