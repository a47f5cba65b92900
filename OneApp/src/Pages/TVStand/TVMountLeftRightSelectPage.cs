/*
 * Lets the user choose whether a TV stand mounts on the left or right. A product image sits above
 * a bound header and a two-segment selector. Choosing the right segment mirrors the image
 * horizontally. The selector is two-way bound to SelectedSegment. Taps also pass the segment
 * string to SetImage, which OnInitialized calls once with the initial selection. In landscape
 * wider than 500, equal side columns keep the centre column 500 wide.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Tabbars;
using OneApp.Core.Models.Images;
using OneApp.Extensions;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.TVStand;
using static OneApp.Strings.FeatureResources;

namespace OneApp.Pages.TVStand;

internal class TVMountLeftRightSelectPage : FixedArchetype
{
	private readonly Grid _container = new();
	private readonly CustomImage _imageView = new();
	private readonly SegmentedControl _selector = new();
	private readonly H5Label _selectorHeader = new();
	private readonly SecondaryButton _nextButton = new();
	
	private readonly ColumnDefinition _rightCol = new();
	private readonly ColumnDefinition _leftCol = new();
	
	/// <summary>
	/// Tracks whether the image is unmirrored. It starts true to match the image's initial
	/// RotationY of 0.
	/// </summary>
	private bool _isLeft = true;
	/// <summary>
	/// Width last laid out in landscape. Zero after a collapse.
	/// </summary>
	private double _width;

	private readonly TVMountLeftRightSelectPageModel _viewModel;

	public TVMountLeftRightSelectPage(TVMountLeftRightSelectPageModel model) : base(model)
	{
		_viewModel = model;
		
		InitializeContainer();
		InitializeImage();
		InitializeSelectorHeader();
		InitializeChooseControl();
	}

	protected override void OnInitialized()
	{
		_imageView.ProductInfo = _viewModel.Product.ProductInfo;
		
		// Applies the page model's initial selection so the image matches the selector before any
		// tap.
		SetImage(_viewModel.SelectedSegment);
		
		base.OnInitialized();
	}


	protected override void OnSizeAllocated(double width, double height)
	{
		base.OnSizeAllocated(width, height);

		// Skips the work when the width equals the last width that took the landscape branch; a
		// collapsed layout resets it, so the next landscape width is laid out again.
		if (Math.Abs(width - _width) <= 0) return;
	
		// Portrait, square or narrow sizes collapse both side columns, so the centre column takes
		// the full width.
		if (width <= height || width <= 500)
		{
			_leftCol.Width = 0;
			_rightCol.Width = 0;
			_width = 0;
				
			return;
		}
			
		_width = width;
		// Example: width 800 in landscape gives (800 - 500) / 2 = 150 for each side column, which
		// leaves 500 for the centre column before margins.
		var leftAndRight = (width - 500) / 2;
		_leftCol.Width = leftAndRight;
		_rightCol.Width = leftAndRight;
	}

	private void InitializeContainer()
	{
		// Only the centre column holds content. The side columns are padding that OnSizeAllocated
		// resizes.
		_container.ColumnDefinitions =
		[
			_leftCol,
			new() { Width = GridLength.Star },
			_rightCol
		];

		_container.RowDefinitions =
		[
			new() { Height = GridLength.Star },
			new() { Height = GridLength.Auto },
			new() { Height = GridLength.Auto },
		];

		_container.Margin = new Thickness(16, 0, 16, 0);

		Container = _container;
	}

	private void InitializeImage()
	{
		_imageView.ProductImage = ProductImageType.TvStandMountPosition;
		_imageView.Aspect = Aspect.AspectFit;

		_container.Add(_imageView, 1, 0);
	}

	private void InitializeSelectorHeader()
	{
		_selectorHeader.SetBinding(Label.TextProperty, nameof(_viewModel.HangSideText));
		
		_container.Add(_selectorHeader, 1, 1);
	}

	private void InitializeChooseControl()
	{
		_selector.AddSegment(_viewModel.LeftSegmentedString);
		_selector.AddSegment(_viewModel.RightSegmentedString);

		// Two-way mode writes the tapped segment back to SelectedSegment.
		_selector.SetBinding(SegmentedControl.SelectedSegmentProperty, nameof(_viewModel.SelectedSegment), BindingMode.TwoWay);
		// Passes the tapped segment's string to SetImage so the image flips straight away.
		_selector.OnTapCommand = new Command<string?>(SetImage);
		
		_container.Add(_selector, 1, 2);
	}

	/// <summary>
	/// Any value other than the left string counts as right, including null. RotationY changes only
	/// when the side actually changes.
	/// </summary>
	private void SetImage(string? value)
	{
		if (value == _viewModel.LeftSegmentedString)
		{
			if (!_isLeft)
			{
				_isLeft = true;
				_imageView.RotationY = 0;
			}
		}
		else if (_isLeft)
		{
			_isLeft = false;
			// A 180-degree rotation about the Y axis mirrors the image for right-side mounting.
			_imageView.RotationY = 180;
		}
	}
}
