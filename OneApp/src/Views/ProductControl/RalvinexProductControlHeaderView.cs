/*
 * Builds the product header as a two-row grid. The star-sized top row holds the product image with
 * badge overlays. The fixed 80-unit bottom row stacks the audio source, connectivity, header text
 * and external speaker views in one cell. Most content comes from bindings against the page's
 * binding context. The page sets the resting image geometry through SetMargin and calls
 * UpdateBasedOnScrollY while scrolling, which animates each info view and shrinks and moves the
 * image toward a snapped size. Touches are hit-tested against the battery view and the info views
 * and then passed on to them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using OneApp.Controls.Effects;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Specifics;
using OneApp.Core.Interfaces.ProductControl.Battery;
using OneApp.Core.Models.FontImage;
using OneApp.PageModels.ProductControl;
using OneApp.Styles;
using OneApp.Views.ProductControl.Battery;

namespace OneApp.Views.ProductControl;

public class RalvinexProductControlHeaderView : ContentView {
	private readonly ProductControlRelovedBadgeView _relovedBadgeView;
	private readonly ProductControlPageModel _pageViewModel;
	private readonly RalvinexControlProductBatteryInfoView _batteryInfoView;
	private readonly Controls.Views.Specifics.AudioSourceInfoView _audioSourceInfoView;
	private readonly Controls.Views.Specifics.ConnectivityInfoView _connectivityInfoView;
	private readonly ExternalSpeakersBarView _externalSpeakersBarView;
	/// <summary>
	/// Resting top margin of the image, set by SetMargin; ScaleTop reduces it as scrolling
	/// proceeds.
	/// </summary>
	private double _marginTop;

	private double _lastScrollY;

	private readonly ProductControlHeaderProductImageView _productImageView = new() {
		Margin = new Thickness(50, 0),
	};
	private readonly HeaderInfoView _infoView = new();
	private readonly List<ProductControlHeaderInfoViewBase> _infoViews = new();

	private Grid _root = new();
	/// <summary>
	/// Unscrolled image height. The badge offsets below read it only once, during construction, so
	/// they stay based on 275 even after SetMargin changes it.
	/// </summary>
	private double _imageSize = 275;

	public RalvinexProductControlHeaderView(ProductControlPageModel viewModel) {
		_pageViewModel = viewModel;
		Content = _root;

		_batteryInfoView = new RalvinexControlProductBatteryInfoView(viewModel.BatteryInfoController.UiBatteryInfoVm) {
			VerticalOptions = LayoutOptions.Start,
		};

		_audioSourceInfoView = new Controls.Views.Specifics.AudioSourceInfoView(viewModel.AudioSourceInfoController.AudioSourceInfoControlViewModel);
		_connectivityInfoView = new Controls.Views.Specifics.ConnectivityInfoView(viewModel.ConnectivityInfoController.ConnectionInfoControlViewModel);

		_externalSpeakersBarView = new ExternalSpeakersBarView();

		var fontImageView = new FontImageView {
			WidthRequest = 24,
			HeightRequest = 24,
			HorizontalOptions = LayoutOptions.Center,
			VerticalOptions = LayoutOptions.Center,
			InputTransparent = true,
		};
		// Offsets are fractions of the image size: with 275, the microphone badge moves 77 left
		// and 110 down from the top-right corner.
		var micOffBorder = new Border {
			StrokeShape = new RoundRectangle { CornerRadius = 24 },
			HeightRequest = 48,
			WidthRequest = 48,
			BackgroundColor = RalvinexColors.ActionGrey,
			Content = fontImageView,
			HorizontalOptions = LayoutOptions.End,
			VerticalOptions = LayoutOptions.Start,
			TranslationX = -_imageSize * 0.28,
			TranslationY = _imageSize * 0.4,
		};

		var gestureImageView = new FontImageView {
			WidthRequest = 24,
			HeightRequest = 24,
			HorizontalOptions = LayoutOptions.Center,
			VerticalOptions = LayoutOptions.Center,
			InputTransparent = true,
		};
		// Same placement as the microphone badge but only 24.75 left (275 × 0.09), so the two
		// 48-wide badges sit next to each other.
		var gesturesOffBorder = new Border {
			StrokeShape = new RoundRectangle { CornerRadius = 24 },
			HeightRequest = 48,
			WidthRequest = 48,
			BackgroundColor = RalvinexColors.ActionGrey,
			Content = gestureImageView,
			HorizontalOptions = LayoutOptions.End,
			VerticalOptions = LayoutOptions.Start,
			TranslationX = -_imageSize * 0.09,
			TranslationY = _imageSize * 0.4,
		};
		_relovedBadgeView = new ProductControlRelovedBadgeView {
			HorizontalOptions = LayoutOptions.End,
			VerticalOptions = LayoutOptions.Start,
			ZIndex = 5,
		};
		_relovedBadgeView.SetBinding(IsVisibleProperty, "ShowRelovedBadge");
		_productImageView.HorizontalOptions = LayoutOptions.Fill;
		_productImageView.VerticalOptions = LayoutOptions.Start;
		_productImageView.SetBinding(ProductControlHeaderProductImageView.ProductProperty, "Product");
		// The header text is hidden whenever the product is unreachable, regardless of the opacity
		// set by its own fades.
		_infoView.SetBinding(IsVisibleProperty, new Binding("IsProductReachable"));
		_externalSpeakersBarView.SetBinding(ExternalSpeakersBarView.ProductProperty, new Binding("Product"));

		//Shared bindings
		_productImageView.SetBinding(ProductControlHeaderProductImageView.IsReachableProperty, "IsProductReachable");
		_productImageView.SetBinding(ProductControlHeaderProductImageView.IsReachableProperty, "IsProductReachable");

		micOffBorder.SetBinding(IsVisibleProperty, "ShouldShowMicrophoneIndicator");
		fontImageView.SetBinding(FontImageView.FontImageProperty, 
			"IsMicrophoneMuted", 
			converter: new CommunityToolkit.Maui.Converters.BoolToObjectConverter {
				TrueObject = FontImageEnum.Mute,
				FalseObject = FontImageEnum.MicrophoneOn,
			});
		fontImageView.SetBinding(Label.TextColorProperty, 
			"IsMicrophoneMuted", 
			converter: new CommunityToolkit.Maui.Converters.BoolToObjectConverter {
				TrueObject = RalvinexColors.WarningRed,
				FalseObject = RalvinexColors.RalvinexBlack,
			});

		gesturesOffBorder.SetBinding(IsVisibleProperty, "AreAllGesturesDisabled");
		// When gestures are enabled the icon is null, and the visibility binding above also hides
		// the border.
		gestureImageView.SetBinding(FontImageView.FontImageProperty, 
			"AreAllGesturesDisabled",
			converter: new CommunityToolkit.Maui.Converters.BoolToObjectConverter {
				TrueObject = FontImageEnum.GesturesOff,
				FalseObject = null
			});
		gestureImageView.SetBinding(Label.TextColorProperty, 
			"AreAllGesturesDisabled", 
			converter: new CommunityToolkit.Maui.Converters.BoolToObjectConverter {
				TrueObject = RalvinexColors.WarningRed,
			});

		// Row 0 takes the remaining height for the image; row 1 is a fixed 80 units, the same
		// height the card view requests.
		_root.RowDefinitions.Add(new RowDefinition {
			Height = new GridLength(1, GridUnitType.Star),
		});
		_root.RowDefinitions.Add(new RowDefinition {
			Height = new GridLength(80),
		});

		// Registration order fixes the order of scroll animation, hit testing and touch
		// forwarding.
		AddViewOnInfoPart(_audioSourceInfoView);
		AddViewOnInfoPart(_connectivityInfoView);
		AddViewOnInfoPart(_infoView);
		AddViewOnInfoPart(_externalSpeakersBarView);

		// The image view is itself a grid; the badge goes into its first cell and spans three
		// columns.
		_productImageView.Add(_relovedBadgeView, 0, 0);
		Grid.SetColumnSpan(_relovedBadgeView, 3);
		_root.Add(_productImageView, 0, 0);
		// Added without a row, so these land in row 0 over the image and are placed by their own
		// alignment and translations.
		_root.Add(_batteryInfoView);
		_root.Add(micOffBorder);
		_root.Add(gesturesOffBorder);
	}

	/// <summary>
	/// Snapped geometry: ScaleTop's minimum scale and snap point are derived from a 75-high image
	/// plus a 32 margin.
	/// </summary>
	public static double SnapMargin => 32;
	public static double SnapImageHeight => 75;
	public HeaderInfoView InfoView => _infoView;
	public double LastScrollY => _lastScrollY;
	private double TopSafeArea { get; set; }

	public void RefreshImage() {
		_productImageView.RefreshImage();
	}

	public void UpdateHeaderImageFromBatteryInput(EarbudElementsConnectedStatesEnum elementsConnectedStateEnum) {
		_productImageView.SetImageFromConnectedBatteries(elementsConnectedStateEnum);
	}

	public void HasShownCard(bool hasShownCard) {
		_externalSpeakersBarView.HasShownCard = hasShownCard;
	}

	public void UpdateBasedOnScrollY(double scrollY, double scrollProgress = 0) {
		foreach (var infoView in _infoViews)
			infoView.Animate(scrollY);
		ScaleTop(scrollY, scrollProgress);
	}

	/// <summary>
	/// With forceSet false the values are only stored, and the image keeps its current size until
	/// ScaleTop applies them.
	/// </summary>
	public void SetMargin(double top, double imageHeight, bool forceSet = true) {
		_marginTop = top;
		_imageSize = imageHeight;
		if (forceSet) {
			_productImageView.HeightRequest = _imageSize;
			_productImageView.Margin = new Thickness(50, top, 50, 0);
		}
	}

	/// <summary>
	/// All info views share cell (0,1) and overlap; their own visibility and opacity decide what is
	/// seen.
	/// </summary>
	public void AddViewOnInfoPart(ProductControlHeaderInfoViewBase view) {
		_infoViews.Add(view);
		_root.Add(view, 0, 1);
	}

	/// <summary>
	/// Checks the battery view first, then the info views in the order they were added; the first
	/// hit returns true.
	/// </summary>
	internal bool IsTouchingInteractiveHeaderElements(TouchBOEventArgs args) {
		if (_batteryInfoView.IsTouchingMe(args)) return true;

		foreach (var infoView in _infoViews) {
			if (infoView.IsTouchingMe(args)) return true;
		}

		return false;
	}

	/// <summary>
	/// Unlike the hit test, every view receives the touch, not only the one under it.
	/// </summary>
	internal void OnTouch(TouchBOEventArgs args) {
		_batteryInfoView.OnTouch(args);
		foreach (var infoView in _infoViews) {
			infoView.OnTouch(args);
		}
	}

	/// <summary>
	/// Hands the context to the image view, whose product, reachability and badge bindings resolve
	/// against it.
	/// </summary>
	protected override void OnBindingContextChanged() {
		_productImageView.BindingContext = BindingContext;
		base.OnBindingContextChanged();
	}

	private void ScaleTop(double scrollY, double progress) {
		_lastScrollY = scrollY;

		// Any positive scroll or progress takes the scaling path. Otherwise the image returns to
		// its resting margin, full size, badge scale 1 and, when connected, full opacity.
		if (progress > 0 || scrollY > 0) {
			// Example with Height 400, TopSafeArea 0, _marginTop 40 and _imageSize 275:
			// minimumScale = 107/400 = 0.2675, startOfSnapping = 293. At scrollY 140, scale is
			// 0.65, marginFactor is 40 − 40 = 0, and the image is 178.75 high.
			var minimumScale = (SnapImageHeight + SnapMargin) / (Height - TopSafeArea);
			var scale = (Height - scrollY) / Height;
			var scaleWithMinimumValue = Math.Clamp(scale, minimumScale, 1);
			var marginFactor = Math.Clamp(_marginTop - scrollY / 3.5, 0, _marginTop);
			var startOfSnapping = Height - SnapImageHeight - TopSafeArea - SnapMargin;
			// Past the snap point the raw scale is clamped only at 0.01, and the top margin grows
			// by half the overshoot. With the numbers above, scrollY 333 gives an overshoot of 40,
			// scale 0.1675, a height of about 46.1 and a margin of 20.
			if (scrollY > startOfSnapping) {
				var scrollDifference = scrollY - startOfSnapping;
				var scaleFactor = Math.Clamp(scale, 0.01, 1);
				_productImageView.Margin = new Thickness(50, marginFactor + scrollDifference / 2, 50, 0);
				_productImageView.HeightRequest = scaleFactor * _imageSize;
				_relovedBadgeView.UpdateRelovedBadgeScale(scaleFactor);
				if (_pageViewModel.Product?.IsConnected == true) {
					// 2 − progress is 1 at progress 1 and reaches 0 at progress 2.
					_productImageView.SetOpacity(2 - progress);
				}
			} else {
				_productImageView.Margin = new Thickness(50, marginFactor, 50, 0);
				_productImageView.HeightRequest = scaleWithMinimumValue * _imageSize;
				_relovedBadgeView.UpdateRelovedBadgeScale(scaleWithMinimumValue);
				if (_pageViewModel.Product?.IsConnected == true) {
					_productImageView.SetOpacity(1);
				}
			}
		} else {
			_productImageView.Margin = new Thickness(50, _marginTop, 50, 0);
			_productImageView.HeightRequest = _imageSize;
			_relovedBadgeView.UpdateRelovedBadgeScale(1);
			if (_pageViewModel.Product?.IsConnected == true) {
				_productImageView.SetOpacity(1);
			}
		}

		// Runs on every path, including the reset.
		ChangeOpacityForBatteryView(progress);
	}

	private void ChangeOpacityForBatteryView(double progress) {
		// The battery view fades twice as fast as progress: opacity 1 at progress 0, 0.5 at 0.25
		// and 0 at 0.5.
		var clampProgress = Math.Clamp(progress, 0, 1);
		if (clampProgress <= 1) {
			_batteryInfoView.Opacity = 1 - (clampProgress * 2);
		}
	}
}
