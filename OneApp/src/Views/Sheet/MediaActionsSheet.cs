/*
 * Builds a bottom sheet of media actions, with a header above and a button row below, and picks
 * its layout by how many options there are. With more than seven options, the list is a
 * fixed-height CollectionView under a gradient overlay, and it grows to fit every row the first
 * time the user scrolls it. With seven or fewer, the options go into a StackLayout wrapped in a
 * ScrollView. Dragging the container pulls the sheet down, and on release it either dismisses or
 * springs back. Opened binds the items, fades out the loader and subscribes to the close and
 * scroll events, and Closed removes those handlers.
 */
using CommunityToolkit.Mvvm.Input;
using MPowerKit.Lottie;
using OneApp.Controls.Helpers;
using OneApp.Controls.TabBar.ViewModels.TabBarMenu.Items;
using OneApp.Controls.TabBar.Views.TabBarMenu.Items;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.ListItems.ActionCell.DataTemplates;
using OneApp.Controls.Views.Buttons.Containers;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Sheets;
using OneApp.Core.Models.Animation;
using OneApp.ViewModels.Sheet;
using OneApp.Views.Media;

namespace OneApp.Views.Sheet;

public class MediaActionsSheet : SheetBase
{
	/// <summary>
	/// Row height used only to work out the expanded list height, so it assumes each option row is
	/// 48 units tall.
	/// </summary>
	private const int CellHeight = 48;
	/// <summary>
	/// Starting HeightRequest of the long-list CollectionView before it expands.
	/// </summary>
	const int InitialHeight = 270;
	private readonly MediaActionsSheetModel _viewModel;
	private readonly bool _isLongList;
	private readonly Grid _container;
	private readonly CollectionView _collectionView;
	private readonly BoxView _gradientOverlay;
	private readonly AppAnimationView _loader;
	private readonly MediaSheetHeaderView _headerCell;
	/// <summary>
	/// Set after the first qualifying scroll so that the expansion runs at most once per sheet.
	/// </summary>
	private bool _isContentScrolled;
	/// <summary>
	/// TotalY at pan start and the latest TotalY while running, both used to work out how far the
	/// sheet was dragged.
	/// </summary>
	private double startY;
	private double currentY;

	public MediaActionsSheet(MediaActionsSheetModel model)
	{
		_viewModel = model;
		// For example, 8 options give the scrolling CollectionView layout, and 7 give the stacked
		// layout.
		_isLongList = model.Options.Count > 7;

		_container = new Grid
		{
			HorizontalOptions = LayoutOptions.Fill,
			VerticalOptions = LayoutOptions.Fill,
			RowDefinitions =
			{
				new() { Height = GridLength.Auto },
				new() { Height = GridLength.Star },
				new() { Height = GridLength.Auto },
			}
		};

		_collectionView = new CollectionView();
		_gradientOverlay = new BoxView
		{
			VerticalOptions = LayoutOptions.End,
			HorizontalOptions = LayoutOptions.Fill,
			HeightRequest = 50,
			Background = Styles.RalvinexColors.BottomWhiteGradientBrush,
		};
		_loader = new AppAnimationView
		{
			AnimationType = LottieAnimationTypes.Loader,
			HeightRequest = 30,
			WidthRequest = 30,
			RepeatMode = RepeatMode.Reverse,
			VerticalOptions = LayoutOptions.Center,
			HorizontalOptions = LayoutOptions.Center
		};
		_headerCell = new MediaSheetHeaderView();

		SetupUI();
	}

	public override async void Opened()
	{
		_collectionView.ItemsSource = _viewModel.Options;

		await FadeOutLoader();

		// Subscribed only after the loader fade finishes, so a close request raised before then is
		// not handled here.
		_viewModel.OnShouldClose += CloseSheet;

		if (_isLongList)
		{
			// Only long lists listen for scrolling, and Closed removes this handler anyway,
			// because removing a handler that was never added does nothing.
			_collectionView.Scrolled += HandleCollectionViewScrolled;
		}
	}

	public override void Closed(bool isCancelled)
	{
		_viewModel.OnShouldClose -= CloseSheet;
		_collectionView.Scrolled -= HandleCollectionViewScrolled;
	}

	private void SetupUI()
	{
		Title = string.Empty;

		AddPanGestureRecognizer();
		ConstructUIElements();
	}

	private void AddPanGestureRecognizer()
	{
		var panGesture=new PanGestureRecognizer();
		panGesture.PanUpdated+=HandlePanUpdated;
		_container.GestureRecognizers.Add(panGesture);
	}

	private async void HandlePanUpdated(object sender, PanUpdatedEventArgs e)
	{
		switch (e.StatusType)
		{
			case GestureStatus.Started:
				startY = e.TotalY;
				break;
			case GestureStatus.Running:
				currentY = e.TotalY;
				// Clamps to zero so the sheet can only move down; for example, a start of 0 and a
				// TotalY of 80 give a TranslationY of 80, and -30 gives 0.
				TranslationY = Math.Max(currentY - startY, 0);
				break;
			case GestureStatus.Completed:
				await PerformCompletedPanUpdate();
				break;
		}
	}

	private async Task PerformCompletedPanUpdate()
	{
		// Compares the last Running offset with a fraction of the sheet height, a quarter on
		// Android and a third elsewhere; for example, with a Height of 600 on iOS a drag of 200 or
		// more dismisses the sheet.
		if (currentY - startY >= Height / (Device.RuntimePlatform == "Android" ? 4 : 3))
		{
			await RequestDismissFromSheetAsync();
		}
		else
		{
			await this.TranslateTo(0, 0, 250, Easing.SpringOut);
		}
	}

	private void AdjustCollectionViewHeightToMax()
	{
		// For example, 10 options give 480 plus the rendered header height.
		var newHeight = _viewModel.Options.Count * CellHeight + _headerCell.Height;

		// Animates HeightRequest from the current rendered height to the target over 250 ms, with
		// the animation keyed on this sheet.
		new Microsoft.Maui.Controls.Animation(v => _collectionView.HeightRequest = v,
											  _collectionView.Height,
											  newHeight).Commit(this,
																"ExpandCollectionView",
																length: 250,
																easing: Easing.CubicOut);

		// The fade overlay is hidden because every row is now visible.
		_gradientOverlay.IsVisible = false;
	}

	private async Task FadeOutLoader() => await _loader.FadeTo(0);
	#region UI Construction

	private void ConstructUIElements()
	{
		// The loader and the list share row 1, and because the loader is added first, the list
		// added later draws over it.
		_container.Add(_loader, 0, 1);
		AddHeaderToContainer();
		ConfigureCollectionView();
		AddBottomButtonContainer();
		// Long lists use the grid directly because the CollectionView scrolls by itself, while
		// short lists are wrapped in a ScrollView anchored to the bottom.
		Content = _isLongList ? _container : CreateScrollViewForContent();
	}

	private void AddHeaderToContainer()
	{
		_headerCell.Margin = new Thickness(0, 16, 0, 0);
		_headerCell.BindingContext = _viewModel.MediaItemViewModel;
		_container.Add(_headerCell, 0, 0);
	}

	private void ConfigureCollectionView()
	{
		if (_isLongList)
		{
			// Every long-list row is a CommandActionCell, whereas the short list picks a template
			// for each item through the selector.
			_collectionView.ItemTemplate = new DataTemplate(CreateViewCell);

			var gridLayout=new Grid();
			gridLayout.Children.Add(_collectionView);
			// Added after the list so that it draws on top of the list's bottom edge.
			gridLayout.Children.Add(_gradientOverlay);

			var collectionViewContainer =gridLayout;
			_collectionView.HeightRequest = InitialHeight;
			_container.Add(collectionViewContainer, 0, 1);
		}
		else
		{
			var stackLayout = CreateStackLayoutForCells();
			_container.Add(stackLayout, 0, 1);
		}
	}

	private ContentView CreateViewCell() => new()
	{
		Content = Activator.CreateInstance(typeof(CommandActionCell)) as View
	};

	private StackLayout CreateStackLayoutForCells()
	{
		var stackLayout = new StackLayout
		{
			Spacing = 0
		};

		BindableLayout.SetItemTemplateSelector(stackLayout, new ActionCellDataTemplateSelector());
		BindableLayout.SetItemsSource(stackLayout, _viewModel.Options);

		return stackLayout;
	}

	private ScrollView CreateScrollViewForContent() => new ScrollView
	{
		Content = _container,
		VerticalOptions = LayoutOptions.End,
		Margin = new Thickness(0, 0, 0, 8)
	};

	#endregion

	#region Event Handling Methods

	private void HandleCollectionViewScrolled(object sender, ItemsViewScrolledEventArgs e)
	{
		// Fires the first time the list moves off its top position, and the flag keeps it from
		// repeating.
		if ((e.FirstVisibleItemIndex > 0 || e.VerticalOffset > 0) && !_isContentScrolled)
		{
			AnimateContentMargin(0);
			AdjustCollectionViewHeightToMax();
			_isContentScrolled = true;
		}
	}

	private void AnimateContentMargin(double targetMargin)
	{
		// Only the top margin is animated; the other sides keep their captured values.
		var currentMargin = Margin;
		new Microsoft.Maui.Controls.Animation(d => Margin = new Thickness(currentMargin.Left,
																		  d,
																		  currentMargin.Right,
																		  currentMargin.Bottom),
											  currentMargin.Top,
											  targetMargin).Commit(this,
																   "MarginAnimation",
																   length: 120,
																   easing: Easing.Linear);
	}

	#endregion

	#region Optional Bottom Container

	private void AddBottomButtonContainer()
	{
		// The button row's command dismisses the sheet.
		var buttonContainer = new ListSheetButtonContainer(new RelayCommand(async () => await RequestDismissFromSheetAsync()));
		buttonContainer.SetBindingsForContainer(_viewModel.ButtonsContainerViewModel);
		_container.Add(buttonContainer, 0, 2);
	}

	#endregion

	#region Dismissal logic

	/// <summary>
	/// Handles the view model's OnShouldClose event by dismissing the sheet.
	/// </summary>
	private async void CloseSheet(object sender, EventArgs e)
	{
		await RequestDismissFromSheetAsync();
	}
	#endregion
}
