/*
 * Shows discs as a vertical list on a dark swipe sheet, with a clamper image that slides to the
 * active disc. Each option's ParentCommand routes taps to OnDiscSelected. That handler ignores
 * taps until the opening move and its delay have finished, and for the length of the delay after
 * each accepted tap. An accepted tap moves the clamper in the background and, unless the disc was
 * updated from the product, runs the disc's own command.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Controls.Extensions;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Sheets;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Images;
using OneApp.Strings;
using OneApp.Styles;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using OneApp.Views.CDChanger;

namespace OneApp.Views.Sheet;

public class CDChangerSheet : SwipeSheetBase
{
	protected readonly CDChangerSheetModel _model;
	private readonly Grid _container = new();
	private readonly StackLayout _cellStack = new();
	private Grid _contentGrid = new();

	private CustomImage _clamper;
	private bool _isInitialized;
	/// <summary>
	/// Milliseconds; used both as the wait before the clamper moves and as the minimum gap between
	/// accepted taps.
	/// </summary>
	private int _animationDelay = 4000;

	private DateTime _lastTapTimestamp = DateTime.MinValue;

	public CDChangerSheet(CDChangerSheetModel model)
	{
		RoundedCornerBackgroundView.BackgroundColor = RalvinexColors.ActionBlack;
		RoundedBottomCornerBackgroundView.BackgroundColor = RalvinexColors.ActionBlack;
		_model = model;
		_model.Options.ForEach(x => x.ParentCommand = new Microsoft.Maui.Controls.Command<Controls.ViewModels.SelectableCells.CDItemCellViewModel>(OnDiscSelected));
		SetupTopBar();
		PrepareUIElements();
	}

	public override async void Opened()
	{
		var selectedaDisc = _model.Options.FirstOrDefault(x => x.IsActive);
		var selectedIndex = _model.Options.IndexOf(selectedaDisc);
		// Each index step adds 96, so index 3 gives 3*8 + 3*88 = 288.
		var yOffset = (selectedIndex * 8) + (selectedIndex * 88);

		await _clamper.TranslateTo(0, yOffset, 250);
		await Task.Delay(_animationDelay);
		// Taps are ignored until both the 250 ms move and the 4000 ms wait have finished.
		_isInitialized = true;
	}

	public override void Closed(bool isCancelled)
	{
	}

	private void SetupTopBar()
	{
		var dragger = new Microsoft.Maui.Controls.ContentView
		{
			VerticalOptions = LayoutOptions.Center,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			HeightRequest = 24,
		};
		// The pan gesture sits on this strip so the sheet can be dragged by its top bar.
		dragger.GestureRecognizers.Add(PanGesture);
		var handle = new Microsoft.Maui.Controls.BoxView
		{
			CornerRadius = 2,
			HeightRequest = 5,
			WidthRequest = 52,
			VerticalOptions = LayoutOptions.EndAndExpand,
			HorizontalOptions = LayoutOptions.Center,
			BackgroundColor = Styles.RalvinexColors.HighlightBlack,
		};

		dragger.Content = handle;
		_container.Add(dragger, column: 0, row: 0);
	}

	private void PrepareUIElements()
	{
		var scrollView = new Microsoft.Maui.Controls.ScrollView { Content = _contentGrid, };
		_container.RowDefinitions = new Microsoft.Maui.Controls.RowDefinitionCollection
		{
			new() { Height = Microsoft.Maui.GridLength.Auto },
			new() { Height = Microsoft.Maui.GridLength.Star },
		};
		// Row 0 holds the drag handle from SetupTopBar and row 1 holds the scrolling disc list.
		_container.Add(scrollView, 0, 1);
		Content = _container;
		_cellStack.Spacing = 0;
		_cellStack.Margin = new Microsoft.Maui.Thickness(0, 8, 0, 24);
		BindableLayout.SetItemsSource(_cellStack, _model.Options);
		BindableLayout.SetItemTemplate(_cellStack, new Microsoft.Maui.Controls.DataTemplate(typeof(CDChangerItemCell)));
		_contentGrid.Children.Add(_cellStack);
		// The clamper is added to the same grid cell after the cell stack, so it is drawn over the
		// discs.
		SetupClamper();
	}

	private void OnDiscSelected(Controls.ViewModels.SelectableCells.CDItemCellViewModel disc)
	{
		// A tap 1500 ms after the last accepted one is dropped, while one 4000 ms or more after it
		// passes.
		if((DateTime.Now - _lastTapTimestamp).TotalMilliseconds < _animationDelay || !_isInitialized)
		{
			return;
		}

		// Started without awaiting, so the disc's command below runs at once while the clamper
		// waits and then moves.
		BackgroundTask.RunNonBlocking(HandleSelectionChangedAsync(disc));

		if(disc.UpdatedFromProduct == false)
		{
			disc.Command?.TryExecute(disc);
		}
	}

	private void SetupClamper()
	{
		_clamper = new CustomImage
		{
			LocalImage = ImageType.CdChangerClamper,
			HorizontalOptions = LayoutOptions.Start,
			VerticalOptions = LayoutOptions.Start,
			WidthRequest = 112,
			HeightRequest = 112,
			Aspect = Microsoft.Maui.Aspect.AspectFill,
		};
		_contentGrid.Children.Add(_clamper);
	}

	private async Task HandleSelectionChangedAsync(Controls.ViewModels.SelectableCells.CDItemCellViewModel disc)
	{
		if(disc is not null && _clamper is not null)
		{
			// Stamped before the delay, so the tap lockout counts from when the move is scheduled,
			// not from when it ends.
			_lastTapTimestamp = DateTime.Now;
			var selectedIndex = _model.Options.IndexOf(disc);
			var yOffset = (selectedIndex * 8) + (selectedIndex * 88);
			await Task.Delay(_animationDelay);
			const int calculatePerSecond = 1000;
			var deltaMovement = Math.Abs(_clamper.TranslationY - yOffset);
			// The duration scales with the distance as a share of the list height: a move of 192
			// in a stack 960 high gives 1000 * 0.2 = 200 ms.
			var animationReplayLength = calculatePerSecond * (deltaMovement / _cellStack.Height);
			await _clamper.TranslateTo(0, yOffset, (uint)animationReplayLength);
		}
	}
}
