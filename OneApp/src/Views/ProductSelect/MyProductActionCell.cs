/*
 * Shows one product in a list and mirrors its cell view model's selected, connected, error and
 * playing states in its visuals. Both constructors run InitializeCell, which adds an offline or
 * remote icon, a looping arrow animation and an error icon to grid column 2. It then binds the
 * three bindable properties to same-named view model members. OnPropertyChanged reacts to those
 * changes by dimming, showing or recolouring parts of the cell, and a tap runs the view model's
 * TapCommand.
 */
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;
using MPowerKit.Lottie;
using OneApp.Controls.Converters;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Images;
using OneApp.Styles;
using OneApp.ViewModels.ProductSelect;
using System.Runtime.CompilerServices;

namespace OneApp.Views.ProductSelect;

public class MyProductActionCell : ProductHeroActionCellBase
{
	public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(MyProductActionCell), false);
	public static readonly BindableProperty IsConnectedProperty = BindableProperty.Create(nameof(IsConnected), typeof(bool), typeof(MyProductActionCell), true);
	/// <summary>
	/// Each property is filled by the bindings in InitializeCell, so these defaults hold only until
	/// a view model is bound.
	/// </summary>
	public static readonly BindableProperty IsErrorProperty = BindableProperty.Create(nameof(IsError), typeof(bool), typeof(MyProductActionCell), true);

	private readonly AppAnimationView _animationView = new AppAnimationView();
	private readonly OneApp.Controls.Views.Custom.CustomImage _offlineImageView = new OneApp.Controls.Views.Custom.CustomImage();
	private readonly OneApp.Controls.Views.Custom.CustomImage _errorImageView = new OneApp.Controls.Views.Custom.CustomImage();

	public MyProductActionCell() : base(false)
	{
		InitializeCell();
	}

	/// <summary>
	/// The horizontal variant passes true here; a plain call with no argument picks the
	/// parameterless constructor, which passes false.
	/// </summary>
	public MyProductActionCell(bool horizontal = false) : base(horizontal)
	{
		InitializeCell();
	}

	public bool IsSelected
	{
		get { return (bool)GetValue(IsSelectedProperty); }
		set { SetValue(IsSelectedProperty, value); }
	}

	public bool IsConnected
	{
		get { return (bool)GetValue(IsConnectedProperty); }
		set { SetValue(IsConnectedProperty, value); }
	}

	public bool IsError
	{
		get { return (bool)GetValue(IsErrorProperty); }
		set { SetValue(IsErrorProperty, value); }
	}

	protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
	{
		base.OnPropertyChanged(propertyName);

		if (propertyName == nameof(IsError))
		{
			// The error icon's visibility is also bound directly to IsError in SetupErrorImage, so
			// both paths set the same value.
			_errorImageView.IsVisible = IsError;
		}
		if (propertyName == nameof(IsEnabled))
		{
			// A disabled cell draws at 30% opacity. IsConnected below dims only the inherited
			// CustomImage, not the whole cell.
			Opacity = IsEnabled ? 1 : 0.3;
		}

		if (propertyName == nameof(IsSelected))
		{
			// The colour fade is awaited inside a main-thread callback, so OnPropertyChanged
			// returns without waiting for the animation to finish.
			MainThread.BeginInvokeOnMainThread(async () =>
			{
				await this.BackgroundColorTo(IsSelected ? RalvinexColors.SelectedGrey : RalvinexColors.ActionGrey);
			});
		}

		if (propertyName == nameof(IsConnected))
		{
			CustomImage.Opacity = IsConnected ? 1 : 0.3;
		}
	}
	protected override void OnTapped()
	{
		// CanExecute is checked with null, but the view model itself is passed to Execute as the
		// parameter.
		if (BindingContext is MyProductCellViewModel vm && vm.TapCommand?.CanExecute(null) is true)
		{
			vm.TapCommand?.Execute(vm);
		}
	}

	private void InitializeCell()
	{
		Margin = new Thickness(0, 4);

		SetupOfflineImage();
		SetupAnimation();
		SetupErrorImage();

		// These bindings resolve against BindingContext, so they take effect only once a
		// MyProductCellViewModel is set.
		this.SetBinding(IsSelectedProperty, nameof(MyProductCellViewModel.IsSelected));
		this.SetBinding(IsConnectedProperty, nameof(MyProductCellViewModel.IsConnected));
		this.SetBinding(IsErrorProperty, nameof(MyProductCellViewModel.IsError));
	}

	private void SetupErrorImage()
	{
		_errorImageView.HeightRequest = 15;
		_errorImageView.LocalImage = ImageType.AlertIconError;
		_errorImageView.VerticalOptions = LayoutOptions.Start;
		_errorImageView.Margin = new Thickness(0, 8, 3, 0);

		Grid.SetColumn(_errorImageView, 2);
		Children.Add(_errorImageView);
		_errorImageView.SetBinding(IsVisibleProperty, nameof(MyProductCellViewModel.IsError));
	}

	private void SetupOfflineImage()
	{
		_offlineImageView.HeightRequest = 15;
		_offlineImageView.VerticalOptions = LayoutOptions.Start;
		_offlineImageView.Margin = new Thickness(0, 8, 3, 0);

		Grid.SetColumn(_offlineImageView, 2);
		Children.Add(_offlineImageView);
		// The icon appears only when disconnected. For example, IsConnected false with
		// IsPortableProduct true shows CloudOffline, and with IsPortableProduct false shows
		// RemoteIcon.
		_offlineImageView.SetBinding(IsVisibleProperty, nameof(MyProductCellViewModel.IsConnected), converter: new InvertedBoolConverter());
		_offlineImageView.SetBinding(OneApp.Controls.Views.Custom.CustomImage.LocalImageProperty, nameof(MyProductCellViewModel.IsPortableProduct),
									 converter: new ObjectToObjectConverter(true) { TrueObject = ImageType.CloudOffline, FalseObject = ImageType.RemoteIcon });
	}
	private void SetupAnimation()
	{
		_animationView.AnimationType = LottieAnimationTypes.ArrowUpDown;
		_animationView.RepeatMode = RepeatMode.Reverse;
		_animationView.Speed = 1;
		// With Reverse mode, int.MaxValue repeats play the animation forward and back with no
		// practical end.
		_animationView.RepeatCount = int.MaxValue;

		_animationView.WidthRequest = 32;
		_animationView.HeightRequest = 32;
		_animationView.VerticalOptions = LayoutOptions.Start;
		_animationView.Margin = new Thickness(0, 8, 8, 0);

		// Places the animation at row 0, column 2 with a span of one, the same column as the two
		// icons.
		this.AddWithSpan(_animationView, 0, 2, 1, 1);
		_animationView.SetBinding(IsVisibleProperty, nameof(MyProductCellViewModel.IsPlaying));
	}
}

public class MyProductHorizontalActionCell : MyProductActionCell
{
	public MyProductHorizontalActionCell() : base(true)
	{
	}
}
