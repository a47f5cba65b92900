/*
 * Shows a circular battery gauge drawn by an inner canvas and fed by four bindable properties.
 * Changes to the battery info, the remaining-time flags, the indicator choice and a private
 * charging-animation flag all end in UpdateBatteryCanvas, which passes the current state to the
 * canvas in one call. When the info switches into the charging state, a one-shot timer keeps the
 * animation flag set for two seconds. With HideWhenNoPower on, the view also hides itself whenever
 * the info is missing or shows no charge.
 */
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;

namespace OneApp.Views.ProductControl.Battery;

public class CircularBatteryIndicatorView : ContentView
{
	private readonly RalvinexCircularBatteryCanvas _circularBatteryCanvas;
	private bool _isRunningChargingAnimation;

	public CircularBatteryIndicatorView(BatteryIndicatorIconsEnum batteryIndicatorIconsEnum = BatteryIndicatorIconsEnum.NoIndicator, bool hideWhenNoPower = false)
	{
		// The canvas must exist before BatteryIndicatorIcons is assigned below, because that
		// setter calls UpdateBatteryCanvas, which uses the canvas.
		_circularBatteryCanvas = new RalvinexCircularBatteryCanvas(hideWhenNoPower);
		var grid = new Grid
		{
			HeightRequest = 76,
			Children =
			{
				_circularBatteryCanvas,
			},
		};

		Content = grid;
		BatteryIndicatorIcons = batteryIndicatorIconsEnum;
		HideWhenNoPower = hideWhenNoPower;
		// BatteryInformation is still unset here, so with hiding enabled the view starts hidden
		// until info with a positive level arrives.
		if (HideWhenNoPower)
		{
			SetVisibilityBasedOnBatteryInfo();
		}
	}

	public BatteryIndicatorIconsEnum BatteryIndicatorIcons
	{
		get => (BatteryIndicatorIconsEnum)GetValue(BatteryIndicatorProperty);
		set
		{
			SetValue(BatteryIndicatorProperty, value);
			UpdateBatteryCanvas();
		}
	}

	public BatteryInfo BatteryInformation
	{
		get => (BatteryInfo)GetValue(BatteryInfoProperty);
		set
		{
			SetValue(BatteryInfoProperty, value);
			UpdateBatteryCanvas();
		}
	}

	public bool IsRemainingTimeSupported
	{
		get => (bool)GetValue(IsRemainingTimeSupportedProperty);
		set => SetValue(IsRemainingTimeSupportedProperty, value);
	}

	public bool ShouldShowRemainingPlayTime
	{
		get => (bool)GetValue(ShouldShowRemainingTimeProperty);
		set => SetValue(ShouldShowRemainingTimeProperty, value);
	}

	private bool HideWhenNoPower { get; }

	private bool IsRunningChargingAnimation
	{
		get => _isRunningChargingAnimation;
		set
		{
			// Only a real change redraws, so setting the same value again does not trigger another
			// canvas update.
			if (_isRunningChargingAnimation != value)
			{
				_isRunningChargingAnimation = value;
				UpdateBatteryCanvas();
			}
		}
	}

	public static readonly BindableProperty BatteryIndicatorProperty = BindableProperty.Create("BatteryIndicatorIcons", typeof(BatteryIndicatorIconsEnum), typeof(CircularBatteryIndicatorView));
	public static readonly BindableProperty BatteryInfoProperty = BindableProperty.Create("BatteryInformation", typeof(BatteryInfo), typeof(CircularBatteryIndicatorView), propertyChanged: OnBatteryInfoChanged);
	public static readonly BindableProperty ShouldShowRemainingTimeProperty = BindableProperty.Create("ShouldShowRemainingPlayTime", typeof(bool), typeof(CircularBatteryIndicatorView), propertyChanged: OnShouldShowRemainingTimeChanged);
	public static readonly BindableProperty IsRemainingTimeSupportedProperty = BindableProperty.Create("IsRemainingTimeSupported", typeof(bool), typeof(CircularBatteryIndicatorView), propertyChanged: OnIsRemainingTimeSupportedChanged);

	private static void OnBatteryInfoChanged(BindableObject bindable, object oldValue, object newValue)
	{
		if (bindable is CircularBatteryIndicatorView circularBatteryIndicatorView)
		{
			// Animation starts only on a move into Charging from another known state. A null old
			// value fails the first pattern, so the first info that is already charging does not
			// animate.
			if (oldValue is BatteryInfo { ChargingState: not BatteryChargeState.Charging } && newValue is BatteryInfo { ChargingState: BatteryChargeState.Charging })
			{
				circularBatteryIndicatorView.IsRunningChargingAnimation = true;
				// The callback returns false, so the timer fires once and clears the flag two
				// seconds later. Another transition inside that window starts a second timer.
				Device.StartTimer(TimeSpan.FromSeconds(2), () =>
				{
					circularBatteryIndicatorView.IsRunningChargingAnimation = false;
					return false;
				});
			}
			circularBatteryIndicatorView.SetVisibilityBasedOnBatteryInfo();
			circularBatteryIndicatorView.UpdateBatteryCanvas();
		}
	}

	private static void OnShouldShowRemainingTimeChanged(BindableObject bindable, object oldValue, object newValue)
	{
		if (bindable is CircularBatteryIndicatorView circularBatteryIndicatorView)
		{
			circularBatteryIndicatorView.UpdateBatteryCanvas();
		}
	}

	private static void OnIsRemainingTimeSupportedChanged(BindableObject bindable, object oldValue, object newValue)
	{
		if (bindable is CircularBatteryIndicatorView circularBatteryIndicatorView)
		{
			circularBatteryIndicatorView.UpdateBatteryCanvas();
		}
	}

	private void SetVisibilityBasedOnBatteryInfo()
	{
		if (HideWhenNoPower)
		{
			// Null info, or a level of 0 or less, hides the view: for example, level 1 shows it
			// and level 0 hides it.
			var shouldBeVisible = BatteryInformation is { BatteryLevel: > 0 };
			if (IsVisible != shouldBeVisible)
			{
				IsVisible = shouldBeVisible;
				if (!shouldBeVisible)
				{
					// This runs only when visibility actually flips to hidden, and it also drops
					// the canvas opacity to 0.
					_circularBatteryCanvas.Opacity = 0;
				}
			}
		}
	}

	private void UpdateBatteryCanvas()
	{
		// Remaining time shows only when the device supports it and the caller also asks for it.
		var shouldRemainingTimeBeVisisble = IsRemainingTimeSupported && ShouldShowRemainingPlayTime;
		_circularBatteryCanvas.UpdateState(BatteryInformation, BatteryIndicatorIcons, shouldRemainingTimeBeVisisble, IsRunningChargingAnimation);
	}
}
