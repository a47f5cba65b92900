/*
 * Shows a horizontal strip of three circular battery indicators (left or secondary, right or
 * primary, and case) plus an optional alert icon, bound to the battery view model. Touches arrive
 * from outside through OnTouch in screen coordinates and are hit-tested against bounds supplied by
 * ViewScreenBoundsEffect. A press on the padded alert area runs the alert command. Any other press
 * inside the strip toggles remaining play time. A spacer as wide as the alert icon appears with it
 * so the batteries stay centred.
 */
using Microsoft.Maui.Layouts;
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Effects;
using OneApp.Controls.Helpers;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Styles;
using OneApp.Styles;
using SharedDimens = OneApp.Controls.Styles.SharedDimens;
using OneApp.Controls.Views.Custom;
using OneApp.Core.Models.Product.Battery;
using OneApp.Extensions;
using OneApp.Utilities.Extensions;
using OneApp.ViewModels.ProductControl.Battery;

namespace OneApp.Views.ProductControl.Battery;

public class RalvinexControlProductBatteryInfoView : ContentView
{
    /// <summary>
    /// The alert image and its spacer share this width, so showing both keeps the indicators
    /// centred.
    /// </summary>
    private const double AlertImageSize = 24;
    private readonly RalvinexControlProductBatteryInfoViewModel _viewModel;
    private readonly CircularBatteryIndicatorView _primaryOrRightBattery;
    private readonly CircularBatteryIndicatorView _secondaryOrLeftBattery;
    private readonly CircularBatteryIndicatorView _caseBattery;
    private readonly CustomImage _alertImage;
    private readonly BoxView _alertSpacer;

    public RalvinexControlProductBatteryInfoView(RalvinexControlProductBatteryInfoViewModel viewModel)
    {
        // The view model is also the binding context, so the property-name paths used below
        // resolve against it.
        BindingContext = _viewModel = viewModel;

        // The last argument only picks the constructor icon in CreateBatteryView. For the two
        // earbud views, the displayed indicator is later set by a binding in SetupBindings.
        _primaryOrRightBattery = CreateBatteryView("PrimaryOrRightBattery", "PrimaryOrRightBatteryLabel", BatteryIndicatorIconsEnum.RightSide);
        _secondaryOrLeftBattery = CreateBatteryView("SecondaryOrLeftBattery", "SecondaryOrLeftBatteryLabel", BatteryIndicatorIconsEnum.LeftSide);
        _caseBattery = CreateBatteryView("CaseBattery", "CaseBatteryLabel", BatteryIndicatorIconsEnum.Case);
        
        _alertImage = new CustomImage
        {
            WidthRequest = AlertImageSize,
            HeightRequest = SharedDimens.CircularBatteryArcHeightInDp,
            VerticalOptions = LayoutOptions.Center,
            TintColor = RalvinexColors.HighlightGrey,
            LocalImage = OneApp.Core.Models.Images.ImageType.InfoCircleFilled
        };
        _alertSpacer = new BoxView { WidthRequest = AlertImageSize, HeightRequest = AlertImageSize };

        Content = new FlexLayout
        {
            Children = { _alertSpacer, _secondaryOrLeftBattery, _primaryOrRightBattery, _caseBattery, _alertImage },
            JustifyContent = FlexJustify.Center,
            AlignItems = FlexAlignItems.Center,
            Wrap = FlexWrap.NoWrap,
            VerticalOptions = LayoutOptions.Start,
            HeightRequest = SharedDimens.CircularBatteryArcHeightInDp
        };
        
        // The touch checks below read screen bounds through these effects, one for the whole strip
        // and one for the alert icon.
        Effects.Add(new ViewScreenBoundsEffect());
        _alertImage.Effects.Add(new ViewScreenBoundsEffect());
        SetupBindings();
    }

    /// <summary>
    /// Returns false when the strip is fully transparent or when no bounds are available, so a
    /// faded-out strip ignores touches.
    /// </summary>
    public bool IsTouchingMe(TouchBOEventArgs args)
    {
        if (Opacity <= 0)
        {
            return false;
        }
        
        return this.GetScreenBoundsFromEffect()?.Contains(args.PointerScreenLocationAsDp) ?? false;
    }
    
    public void OnTouch(TouchBOEventArgs args) 
    {
        if (!IsTouchingMe(args))
        {
            return;
        }

        // Only the press phase acts, so one tap triggers one action.
        if (args.Type != TouchBOActionType.Pressed)
        {
            return;
        }

        // The alert is checked first because its area also lies inside the strip.
        if (IsTouchingAlert(args))
        { 
            _viewModel.AlertActionCommand?.TryExecute();
        }
        else
        {
            _viewModel.ToggleShouldShowRemainingPlayTime();
        }
    }

    private bool IsTouchingAlert(TouchBOEventArgs args)
    {
        // Enlarges the alert's bounds by 12 in each direction so a press near the small icon still
        // counts.
        var alertBounds = _alertImage.GetScreenBoundsFromEffect()?.Inflate(12, 12);
        
        return alertBounds?.Contains(args.PointerScreenLocationAsDp) ?? false;
    }

    private void SetupBindings()
    {
        ControlBaseBinder.SetupControlBaseBindings(this);

        _primaryOrRightBattery.SetBinding(CircularBatteryIndicatorView.BatteryInfoProperty, nameof(_viewModel.PrimaryOrRightBattery));
        _primaryOrRightBattery.SetBinding(CircularBatteryIndicatorView.IsRemainingTimeSupportedProperty, nameof(RalvinexControlProductBatteryInfoViewModel.RemainingTimeSupported));
        _primaryOrRightBattery.SetBinding(CircularBatteryIndicatorView.ShouldShowRemainingTimeProperty, nameof(RalvinexControlProductBatteryInfoViewModel.ShouldShowRemainingPlayTime));
        // Left-and-right products show the RightSide indicator here, and other products show
        // Primary. The left view below uses LeftSide in the same way.
        _primaryOrRightBattery.SetBinding(CircularBatteryIndicatorView.BatteryIndicatorProperty,
            nameof(RalvinexControlProductBatteryInfoViewModel.IsLeftAndRightProduct), 
            converter: new BoolToObjectConverter { TrueObject = BatteryIndicatorIconsEnum.RightSide, FalseObject = BatteryIndicatorIconsEnum.Primary });
            
        
        _secondaryOrLeftBattery.SetBinding(CircularBatteryIndicatorView.BatteryInfoProperty, nameof(_viewModel.SecondaryOrLeftBattery));
        _secondaryOrLeftBattery.SetBinding(CircularBatteryIndicatorView.IsRemainingTimeSupportedProperty, nameof(RalvinexControlProductBatteryInfoViewModel.RemainingTimeSupported));
        _secondaryOrLeftBattery.SetBinding(CircularBatteryIndicatorView.ShouldShowRemainingTimeProperty, nameof(RalvinexControlProductBatteryInfoViewModel.ShouldShowRemainingPlayTime));
        _secondaryOrLeftBattery.SetBinding(CircularBatteryIndicatorView.BatteryIndicatorProperty,
            nameof(RalvinexControlProductBatteryInfoViewModel.IsLeftAndRightProduct), 
            converter: new BoolToObjectConverter { TrueObject = BatteryIndicatorIconsEnum.LeftSide, FalseObject = BatteryIndicatorIconsEnum.Primary });
        
        // The case view binds only its battery info, so it keeps its constructor icon and has no
        // remaining-time bindings.
        _caseBattery.SetBinding(CircularBatteryIndicatorView.BatteryInfoProperty, nameof(_viewModel.CaseBattery));
        
        // Alert and spacer share HasAlert so they appear and disappear together.
        _alertImage.SetBinding(IsVisibleProperty, nameof(_viewModel.HasAlert));
        _alertSpacer.SetBinding(IsVisibleProperty, nameof(_viewModel.HasAlert));
    }

    /// <summary>
    /// Builds the accessibility description as "label: friendly name, level text". For example, a
    /// label of Left, a product name and 80% give "Left: name, 80%". The nameof only yields the
    /// string BatteryLevelAsText, so each path becomes bindingName.BatteryLevelAsText.
    /// </summary>
    private CircularBatteryIndicatorView CreateBatteryView(string bindingName, string labelBindingName, BatteryIndicatorIconsEnum indicatorIconsEnum = BatteryIndicatorIconsEnum.Primary)
    {
        var multiBinding = new MultiBinding
        {
            Bindings = {
                new Binding(labelBindingName),
                new Binding(nameof(_viewModel.CurrentProduct) + "." + nameof(_viewModel.CurrentProduct.FriendlyName)),
                new Binding(bindingName + "." + nameof(_viewModel.PrimaryOrRightBattery.BatteryLevelAsText))
            },
            StringFormat = "{0}: {1}, {2}"
        };
        
        var imageFlipped = indicatorIconsEnum is BatteryIndicatorIconsEnum.RightSide or BatteryIndicatorIconsEnum.LeftSide;

        // Earbud views pass Primary to the constructor and the case view passes Case.
        var batteryView = new CircularBatteryIndicatorView(imageFlipped ? BatteryIndicatorIconsEnum.Primary : BatteryIndicatorIconsEnum.Case, true)
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Start,
            WidthRequest = SharedDimens.CircularBatteryArcWidthInDp,
            HeightRequest = SharedDimens.CircularBatteryArcHeightInDp,
            Margin = new Thickness(16, 0)
        };
        
        batteryView.SetAccessibilityRole(AccessibilityViewType.Other);
        
        batteryView.SetBinding(AccessibilityBehaviour.DescriptionProperty, multiBinding);

        return batteryView;
    }
}
