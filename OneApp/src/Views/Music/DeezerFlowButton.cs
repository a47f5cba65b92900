using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Converters;
using OneApp.Controls.Helpers;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.ViewModels.Music;

namespace OneApp.Views.Music;

/// <summary>
/// Deezer Flow card at the top of the Deezer music page: the Flow background and logo with a
/// play/pause icon that follows IsPlaying. A tap runs the view model's PlayCommand; the card shows
/// only while the view model is visible.
/// </summary>
public class DeezerFlowButton : ContentView
{
    private const int ButtonHeight = 120;
    private const int IconSize = 40;

    public DeezerFlowButton(DeezerFlowButtonViewModel viewModel)
    {
        BindingContext = viewModel;
        this.SetupControlBaseBindings();

        Margin = new Thickness(16, 8);

        var background = new CustomImage
        {
            // The tablet layout has its own, wider background.
            LocalImage = viewModel.IsIpad ? ImageType.DeezerFlowFeedStereoBackground : ImageType.DeezerFlowFeedMonoBackground,
            Aspect = Aspect.AspectFill,
            InputTransparent = true
        };

        var logo = new CustomImage
        {
            LocalImage = ImageType.DeezerFlowFeedTopLogo,
            HeightRequest = 32,
            Aspect = Aspect.AspectFit,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(16, 0),
            InputTransparent = true
        };

        var playPauseIcon = new FontImageView
        {
            TextColor = Colors.White,
            FontSize = IconSize,
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(16, 0),
            InputTransparent = true
        };
        playPauseIcon.SetBinding(FontImageView.FontImageProperty, new Binding(nameof(DeezerFlowButtonViewModel.IsPlaying),
            converter: new ObjectToObjectConverter(true)
            {
                TrueObject = FontImageEnum.PlayerPause,
                FalseObject = FontImageEnum.PlayerPlay
            }));

        var tapGestureRecognizer = new TapGestureRecognizer();
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(DeezerFlowButtonViewModel.PlayCommand));
        GestureRecognizers.Add(tapGestureRecognizer);
        this.SetBinding(AccessibilityBehaviour.AndroidCommandProperty, nameof(DeezerFlowButtonViewModel.PlayCommand));
        AccessibilityHelper.SetAccessibilityRole(this, AccessibilityViewType.Button);

        Content = new Border
        {
            HeightRequest = ButtonHeight,
            StrokeThickness = 0,
            StrokeShape = new RoundRectangle { CornerRadius = 8 },
            Content = new Grid { Children = { background, logo, playPauseIcon } }
        };
    }
}
