/*
 * Builds the welcome screen on one grid holding a looping, muted background video, a logo block, a
 * row of social sign-in icons and the footer buttons. Its top and bottom rows are sized to the
 * safe-area insets. A star column on each side of five 44-wide columns centres the icons. The
 * video is created each time the view loads and is stopped, disconnected and removed when it
 * unloads.
 */
using System.Windows.Input;
using CommunityToolkit.Maui.Views;
using OneApp.Controls.Helpers;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.Views.Buttons.Containers;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Managers;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Auth;
using OneApp.Pages.Devices;

namespace OneApp.Pages.Auth;

public class WelcomePage : ContentArchetype
{
    private readonly WelcomePageModel _viewModel;
    private MediaElement? _videoPlayer;
    private readonly Grid _gridContainer = new Grid();
    private readonly FooterButtonContainer _footerButtonContainer = new FooterButtonContainer();
    private readonly RowDefinition _statusBarRow = new RowDefinition();
    private readonly RowDefinition _bottomSafeAreaRow = new RowDefinition();

    public WelcomePage(WelcomePageModel model) : base(model)
    {
        _viewModel = model;
        SetupContainer();
        SetupLogo();
        SetupFooterButtons();
        SetupSocialMediaButtons();
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
        double statusBarHeight = safeAreaInsets.Top;
        // Negative top insets are clamped to 0. For insets of 47 top and 34 bottom, the first row
        // becomes 47 units tall and the last 34.
        _statusBarRow.Height = new GridLength(statusBarHeight > 0 ? statusBarHeight : 0);
        _bottomSafeAreaRow.Height = new GridLength(safeAreaInsets.Bottom);
    }

    protected override void OnViewLoading()
    {
        // Built before base loading runs, and rebuilt on every load because unloading discards it.
        SetupVideo();
        base.OnViewLoading();
    }

    protected override void OnViewUnloading()
    {
        base.OnViewUnloading();
        if (_videoPlayer is not null)
        {
            _videoPlayer.Stop();
            if (_videoPlayer.Handler is not null)
            {
                // Disconnecting the handler releases the platform view behind the element before
                // it is dropped.
                _videoPlayer.Handler.DisconnectHandler();
            }

            _gridContainer.Remove(_videoPlayer);
            _videoPlayer = null;
        }
    }

    private void SetupContainer()
    {
        // A new RowDefinition defaults to a star height, so both inset rows start collapsed at 0
        // until OnAdjustSafeLayoutIfNeeded sets them.
        if (_statusBarRow.Height.IsStar)
        {
            _statusBarRow.Height = new GridLength(0);
            _bottomSafeAreaRow.Height = new GridLength(0);
        }

        _gridContainer.ColumnDefinitions = new ColumnDefinitionCollection()
        {
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = new GridLength(44) },
            new ColumnDefinition { Width = new GridLength(44) },
            new ColumnDefinition { Width = new GridLength(44) },
            new ColumnDefinition { Width = new GridLength(44) },
            new ColumnDefinition { Width = new GridLength(44) },
            new ColumnDefinition { Width = GridLength.Star }
        };

        // The rows are the status bar inset, 146 for the logo, a star filler, 26, 160 for the
        // footer and the bottom inset. The AddWithSpan calls below index them as row, column, row
        // span, column span.
        _gridContainer.RowDefinitions = new RowDefinitionCollection
        {
            _statusBarRow,
            new RowDefinition { Height = new GridLength(146) },
            new RowDefinition { Height = GridLength.Star },
            new RowDefinition { Height = new GridLength(26) },
            new RowDefinition { Height = new GridLength(160) },
            _bottomSafeAreaRow
        };

        _gridContainer.ColumnSpacing = 16;
        _gridContainer.RowSpacing = 0;

        Content = _gridContainer;
    }

    private void SetupVideo()
    {
        _videoPlayer = new MediaElement()
        {
            ShouldShowPlaybackControls = false,
            ShouldAutoPlay = true,
            ShouldLoopPlayback = true,
            Aspect = Aspect.AspectFill,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            Volume = 0.0
        };
        _videoPlayer.SetIsInAccessibleTree(false);

        _videoPlayer.Source = MediaSource.FromResource("WelcomeVideo.mp4");
        _videoPlayer.BackgroundColor = Colors.Transparent;

        // Inserting at index 0 puts the video first among the grid's children, so it draws beneath
        // the logo, icons and footer. Spanning all 6 rows and 7 columns makes it fill the page.
        _gridContainer.Insert(0, _videoPlayer);
        Grid.SetRowSpan(_videoPlayer, 6);
        Grid.SetColumnSpan(_videoPlayer, 7);
    }

    private void SetupLogo()
    {
        var logoImage = new CustomImage { LocalImage = ImageType.GentleMonsterLogo, HeightRequest = 88, VerticalOptions = LayoutOptions.Center };
        logoImage.SetDescription("Contoso");
        logoImage.SetAccessibilityRole(AccessibilityViewType.Image);

        // Visible only in internal or debug builds, where it shows the bound CurrentConfiguration
        // text.
        var currentConfigurationText = new H2Label()
        {
            HorizontalOptions = LayoutOptions.Center,
            TextColor = Colors.Red,
            IsVisible = StaticBuildTypeManager.IsInternalOrDebug,
        };
        currentConfigurationText.SetBinding(Label.TextProperty, nameof(_viewModel.CurrentConfiguration));

        var logoStackLayout = new StackLayout
        {
            Spacing = 0,
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(top: 58, left: 0, bottom: 0, right: 0),
            Children =
            {
                logoImage,
                currentConfigurationText
            }
        };

        _gridContainer.AddWithSpan(logoStackLayout, 1, 0, 1, 7);
    }

    private void SetupFooterButtons()
    {
        _footerButtonContainer.SetBindingsForContainer(_viewModel.FooterButtonViewModel);
        _gridContainer.AddWithSpan(_footerButtonContainer, 4, 0, 1, 7);
    }

    private void SetupSocialMediaButtons()
    {
        var facebookImageView = GenerateImage(ImageType.Facebook, _viewModel.FacebookLoginCommand);
        // The icons sit in row 3 and span rows 3 and 4 with top alignment, so a 44-tall icon
        // starts in the 26-tall row and reaches into the footer row.
        _gridContainer.AddWithSpan(facebookImageView, 3, 2, 2, 1);

        var googleImageView = GenerateImage(ImageType.Google, _viewModel.GoogleLoginCommand);
        _gridContainer.AddWithSpan(googleImageView, 3, 3, 2, 1);

        // iOS fills all five icon columns with Apple, Facebook, Google, Microsoft and WeChat.
        // Other platforms use only the middle three, for Facebook, Google and WeChat, leaving
        // columns 1 and 5 empty.
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            var appleImageView = GenerateImage(ImageType.Apple, _viewModel.AppleSignInCommand);
            _gridContainer.AddWithSpan(appleImageView, 3, 1, 2, 1);

            var microsoftImageView = GenerateImage(ImageType.Microsoft, _viewModel.MicrosoftLoginCommand);
            _gridContainer.AddWithSpan(microsoftImageView, 3, 4, 2, 1);

            var weChatImageView = GenerateImage(ImageType.WeChat, _viewModel.WeChatLoginCommand);
            _gridContainer.AddWithSpan(weChatImageView, 3, 5, 2, 1);
        }
        else
        {
            var weChatImageView = GenerateImage(ImageType.WeChat, _viewModel.WeChatLoginCommand);
            _gridContainer.AddWithSpan(weChatImageView, 3, 4, 2, 1);
        }
    }

    /// <summary>
    /// Makes a 44 by 44 image act as a button. A tap runs the given command, and screen readers get
    /// the button role and a description looked up from the image type.
    /// </summary>
    private CustomImage GenerateImage(ImageType imageType, ICommand command)
    {
        var imageView = new CustomImage
        {
            LocalImage = imageType,
            HeightRequest = 44,
            WidthRequest = 44,
            VerticalOptions = LayoutOptions.Start
        };

        var tapGestureRecognizer = new TapGestureRecognizer { Command = command };
        imageView.SetDescription(AccessibilityHelper.GetDescriptionFromImageType(imageType));
        imageView.SetAccessibilityRole(AccessibilityViewType.Button);
        imageView.GestureRecognizers.Add(tapGestureRecognizer);

        return imageView;
    }
}
