/*
 * Shows a two-column grid holding Home and Back tiles; a tap plays a click haptic and then runs
 * the page model's matching command. The width follows the main display: it is set once during
 * setup and recomputed on every display-info change. The constructor subscribes to the static
 * DeviceDisplay event, so OnUnload must be called to detach it, or the event keeps a reference to
 * this view.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Custom;
using OneApp.Core.Models.FontImage;
using OneApp.PageModels.Products.Settings.Remote;
using OneApp.Styles;
using OneApp.Utilities.Extensions;

namespace OneApp.ViewModels.ProductControl.Remote;

public class RemoteNavigationControlsView : Grid
{
    private readonly InAppRemotePageModel _model;

    public RemoteNavigationControlsView(InAppRemotePageModel model)
    {
        // The model is both the binding context and the source of the commands used by the tap
        // handlers.
        BindingContext = _model = model;
        SetupSelf();

        AddContent();
        DeviceDisplay.MainDisplayInfoChanged += OnOrientationChanged;
    }

    public void OnUnload()
    {
        DeviceDisplay.MainDisplayInfoChanged -= OnOrientationChanged;
    }

    private void OnOrientationChanged(object? sender, DisplayInfoChangedEventArgs e)
    {
        UpdateSize();
    }

    private void AddContent()
    {
        var backgroundHome = new Border
        {
            Margin = new Thickness(SharedDimens.Spacing4),
            BackgroundColor = RalvinexColors.ActionGrey,
            StrokeShape = new RoundRectangle { CornerRadius = 15, StrokeThickness = 0 },
            Padding = new Thickness(0, SharedDimens.Spacing16),
            Content = new CustomImage { FontImage = FontImageEnum.home },
        };

        // The haptic plays before the command is tried, so the tap is felt even when the command
        // does not run.
        var backgroundHomeTapGesture = new TapGestureRecognizer
        {
            Command = new RelayCommand(() =>
            {
                Microsoft.Maui.Devices.HapticFeedback.Perform(HapticFeedbackType.Click);
                _model.HomeCommand.TryExecute();
            }),
        };

        backgroundHome.GestureRecognizers.Add(backgroundHomeTapGesture);
        // Column 0 holds Home and column 1 holds Back, matching the two star columns from
        // SetupSelf.
        SetColumn((BindableObject)backgroundHome, 0);
        Children.Add(backgroundHome);

        var backgroundBack = new Border
        {
            Margin = new Thickness(SharedDimens.Spacing4),
            BackgroundColor = RalvinexColors.ActionGrey,
            StrokeShape = new RoundRectangle { CornerRadius = 15, StrokeThickness = 0 },
            Padding = new Thickness(0, SharedDimens.Spacing16),
            Content = new CustomImage { FontImage = FontImageEnum.Back },
        };

        var backgroundBackTapGesture = new TapGestureRecognizer
        {
            Command = new RelayCommand(() =>
            {
                Microsoft.Maui.Devices.HapticFeedback.Perform(HapticFeedbackType.Click);
                _model.BackCommand.TryExecute();
            }),
        };

        backgroundBack.GestureRecognizers.Add(backgroundBackTapGesture);
        SetColumn((BindableObject)backgroundBack, 1);
        Children.Add(backgroundBack);
    }

    /// <summary>
    /// Width is taken in device-independent units (pixels divided by density) and then scaled. For
    /// example, an iOS tablet in portrait at 1640 px and density 2 gets 820 × 0.60 = 492. A phone
    /// at 1170 px and density 3 gets 390 × 0.90 = 351. Only iOS tablets use the orientation
    /// factors; every other device uses 0.90.
    /// </summary>
    private void UpdateSize()
    {
        const double AllDevices = 0.90;
        const double TablettHorizontal = 0.40;
        const double TablettVertical = 0.60;

        var currentFactor = DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait
            ? TablettVertical
            : TablettHorizontal;

        var factor = DeviceInfo.Platform.Equals(DevicePlatform.iOS) && DeviceInfo.Idiom.Equals(DeviceIdiom.Tablet)
            ? currentFactor
            : AllDevices;

        var width = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;

        // Re-centering without expansion keeps the requested width from being stretched by the
        // parent.
        HorizontalOptions = new LayoutOptions(LayoutAlignment.Center, false);
        WidthRequest = width * factor;
    }

    private void SetupSelf()
    {
        // Sizing runs before the columns exist; it only sets WidthRequest and HorizontalOptions,
        // so this order does not matter.
        UpdateSize();
        ColumnSpacing = SharedDimens.Spacing8;
        ColumnDefinitions = new ColumnDefinitionCollection
        {
            new() { Width = new GridLength(1.0, GridUnitType.Star) },
            new() { Width = new GridLength(1.0, GridUnitType.Star) },
        };
        VerticalOptions = LayoutOptions.Center;
        HorizontalOptions = LayoutOptions.Center;
    }
}
