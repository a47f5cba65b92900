/*
 * Builds the tablet player screen in code as one Grid of 13 rows and 6 columns, with each child
 * view bound to the PlayerViewModel passed to the constructor. The constructor runs the Setup
 * methods in order: the first creates the row and column definitions, and the rest place one child
 * each into its cells. OnSizeAllocated then resizes those same definition objects to switch
 * between landscape and portrait layouts. A vertical pan drags the whole view down, and on release
 * it either closes or reopens the player overlay. OnViewLoading and OnViewUnloading are guarded by
 * a shared open flag, so the volume handler and the model's load and unload calls stay paired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Events;
using OneApp.Controls.Platforms.Android;
using OneApp.Controls.Views;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Extensions;
using OneApp.PageModels.Player;
using OneApp.UserResponsibility;
using OneApp.Views.Player;
using OneApp.Views.Player.Tablet;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Utilities.Threading;

namespace OneApp.Pages.Player;

internal class PlayerTabletView : ContentView, IPlayerView
{
    /// <summary>
    /// Created in the constructor from the model's child view models, so these are non-null once
    /// construction finishes.
    /// </summary>
    private PlayerVolumeSlider? _volumeSlider;
    private PlayerProgressView? _progressBar;
    private PlayerTabletMultiroomView? _multiroomView;
    /// <summary>
    /// Last width acted on by OnSizeAllocated; a new allocation with the same width skips all
    /// layout work.
    /// </summary>
    private double _width = 0;
    private bool _playerIsOpen = false;
    private PlayerViewModel? _viewModel;
    /// <summary>
    /// Last four TotalY values of the running pan, newest at index 0; reset at the start of each
    /// gesture.
    /// </summary>
    private double[] _panHistory = new double[4];
    private bool _isSwipeEnabled = true;
    private bool _isSmallScreen;

    private readonly Grid _container = new Grid();
    private readonly PlayerSourceView _sourceBar = new PlayerSourceView();
    private readonly PlayerArtCoverView _artCover = new PlayerArtCoverView();
    private readonly PlayerMetaTextView _metaTextBar = new PlayerMetaTextView();
    private readonly PlayerActionView _actionView = new PlayerActionView();
    private readonly PlayerMultiroomButton _multiroomButton = new PlayerMultiroomButton();
    private readonly PlayerLegacyVolumeView _legacyVolumeView = new();
    private readonly PanGestureRecognizer _panGestureRecognizer = new PanGestureRecognizer();
    private PlayerTabletQueueView _queueView = new PlayerTabletQueueView();

    private const int DefaultCoverArtWidth = 512;
    private const int DefaultMultiroomWidth = 100;


    /// <summary>
    /// Helper properties for responsive UI
    /// </summary>
    private RowDefinition _bottomRow = new RowDefinition();
    /// <summary>
    /// Each definition is kept as a field and also sits in the grid's collections, so setting its
    /// Height or Width later re-lays out the grid without rebuilding it.
    /// </summary>
    private RowDefinition _artCoverRow = new RowDefinition();
    private RowDefinition _sourceRow = new RowDefinition();
    private RowDefinition _artcoverMetaSpacing = new RowDefinition();
    private RowDefinition _progressActionSpacing = new RowDefinition();
    private RowDefinition _actionVolumeSpacing = new RowDefinition();
    private RowDefinition _metaProgressSpacing = new RowDefinition();
    private RowDefinition _progressBarRow = new RowDefinition();

    private ColumnDefinition _leftBarCol = new ColumnDefinition();
    private ColumnDefinition _leftSpacingCol = new ColumnDefinition();
    private ColumnDefinition _rightSpacingCol = new ColumnDefinition();
    private ColumnDefinition _volumeCol = new ColumnDefinition();
    private ColumnDefinition _multiroomCol = new ColumnDefinition();
    private ColumnDefinition _rightBarCol = new ColumnDefinition();

    /// <summary>
    /// The three view-model-backed children are created before the Setup calls because those calls
    /// add them to the grid. The pan handler is attached last, to this view and to any pan
    /// recognizers the art cover already has, so dragging on the cover also moves the player.
    /// </summary>
    public PlayerTabletView(PlayerViewModel model)
    {
        BindingContext = model;
        _viewModel = model;

        _multiroomView = new PlayerTabletMultiroomView(model.MultiroomViewModel);
        _volumeSlider = new PlayerVolumeSlider(model.VolumeViewModel);
        _progressBar = new PlayerProgressView(model.ProgressViewModel);
        // Binds to the view model's property of the same name through BindingContext; each change
        // of value runs OnCanMultiroomChanged.
        this.SetBinding(HasMoreProductsOnAccountProperty, nameof(HasMoreProductsOnAccount));

        SetupContainer();
        SetupSourceBarLayout();
        SetupCoverArt();
        SetupMetaTextLayout();
        SetupProgressBar();
        SetupActionView();
        SetupMultiroomIcon();
        SetupVolumeBar();
        SetupQueueView();
        SetupMultiroomView();

        OnAdjustSafeLayoutIfNeeded();

        _panGestureRecognizer.PanUpdated += OnPlayerPanned;
        GestureRecognizers.Add(_panGestureRecognizer);

        _artCover.GestureRecognizers.OfType<PanGestureRecognizer>().ForEach(gr => gr.PanUpdated += OnPlayerPanned);
    }

    public static readonly BindableProperty HasMoreProductsOnAccountProperty = BindableProperty.Create(nameof(HasMoreProductsOnAccount),
        typeof(bool), typeof(PlayerTabletView), true, BindingMode.OneWay, null, OnCanMultiroomChanged);

    /// <summary>
    /// Adds or removes the view's own pan recognizer; OnPlayerPanned also checks the flag, because
    /// the art cover's recognizers stay subscribed.
    /// </summary>
    public bool IsSwipeEnabled
    {
        get => _isSwipeEnabled;
        set
        {
            if (value)
            {
                _isSwipeEnabled = true;
                GestureRecognizers.Add(_panGestureRecognizer);
            }
            else
            {
                _isSwipeEnabled = false;
                GestureRecognizers.Remove(_panGestureRecognizer);
            }
        }
    }

    public bool HasMoreProductsOnAccount
    {
        get => (bool)GetValue(HasMoreProductsOnAccountProperty);
        set => SetValue(HasMoreProductsOnAccountProperty, value);
    }

    private bool IsLandscape => Width > Height;

    /// <summary>
    /// Starts loading multiroom products without awaiting them and opens the queue when the source
    /// supports one.
    /// </summary>
    public void OnViewLoadedAndVisible()
    {
        BackgroundTask.RunNonBlocking(InitMultiroom(), true);
        if (_viewModel!.SupportsQueue)
        {
            _viewModel!.QueueVisible = true;
        }
    }

    /// <summary>
    /// Landscape example with height 800: 800 &lt; 902, so the screen is small; cover =
    /// min(800-370, 512) = 430, spacing = 41, volume = 371, multiroom = 59. Multiroom plus volume
    /// (the cover's two columns) equals 430, so the cover stays square.
    /// </summary>
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        // Zero or negative widths come from allocations before the view is measured, so they are
        // ignored.
        if (width == _width || width <= 0)
            return;
        _width = width;

        if (width > height)
        {
            _isSmallScreen = height < 902;

            _leftBarCol.Width = GridLength.Star;
            _rightBarCol.Width = GridLength.Star;

            if (_isSmallScreen)
            {
                _artcoverMetaSpacing.Height = 8;
                _actionVolumeSpacing.Height = 16;
                _metaProgressSpacing.Height = 16;
                _progressActionSpacing.Height = 16;
            }

            if (_isSmallScreen)
            {
                double artCoverHeight = Math.Min(height - 370, DefaultCoverArtWidth);
                _artCoverRow.Height = artCoverHeight;
                // The cover row is capped at the default cover width, so this spacing never turns
                // negative.
                double spacing = (DefaultCoverArtWidth - artCoverHeight) / 2;
                _volumeCol.Width = DefaultCoverArtWidth - DefaultMultiroomWidth - spacing;
                _multiroomCol.Width = DefaultMultiroomWidth - spacing;
                _leftSpacingCol.Width = spacing;
                _rightSpacingCol.Width = spacing;
            }
            else
            {
                _artCoverRow.Height = DefaultCoverArtWidth;
                _leftSpacingCol.Width = 16;
                _rightSpacingCol.Width = 16;
            }

            _sourceRow.Height = 50;
            // The multiroom view uses two columns in landscape and one in portrait.
            _multiroomView!.SetColumns = 2;
            return;
        }

        _sourceRow.Height = 86;
        _multiroomView!.SetColumns = 1;

        // Wide portrait keeps the multiroom and volume widths that were set earlier and only fixes
        // the cover row at 500.
        if (width >= 912)
        {
            _leftBarCol.Width = GridLength.Star;
            _rightBarCol.Width = GridLength.Star;
            _leftSpacingCol.Width = 16;
            _rightSpacingCol.Width = 16;
            _artCoverRow.Height = 500;
            return;
        }

        // Narrow portrait example with width 800: space = 800 - 200 - 200 - 100 - 32 = 268, so
        // volume = 268 and the cover row = 368, which matches the multiroom plus volume width. The
        // 32 covers the two 16-wide spacing columns.
        _leftBarCol.Width = 200;
        _rightBarCol.Width = 200;
        _leftSpacingCol.Width = 16;
        _rightSpacingCol.Width = 16;
        _multiroomCol.Width = DefaultMultiroomWidth;

        var space = width - 200 - 200 - DefaultMultiroomWidth - 32;
        // When there is no room left, the volume column and cover row keep their previous sizes.
        if (space <= 0)
            return;
        _volumeCol.Width = space;
        _artCoverRow.Height = space + DefaultMultiroomWidth;
    }

    public void OnAdjustSafeLayoutIfNeeded()
    {
        // When called from the constructor, Width and Height are still unmeasured, so IsLandscape
        // is false and the 24 portrait offset applies. A bottom bar height of zero falls back to
        // an 8-high bottom row.
        _container.Margin = new Thickness(0, AndroidWindowProperties.ToolbarHeight + (IsLandscape ? 0 : 24), 0, 0);
        _bottomRow.Height = AndroidWindowProperties.BottomBarHeightDP == 0 ? 8 : AndroidWindowProperties.BottomBarHeightDP;
    }

    /// <summary>
    /// Runs only when the player is not already open, so the volume handler is never subscribed
    /// twice; OnViewUnloading undoes exactly these steps.
    /// </summary>
    public void OnViewLoading()
    {
        if (_playerIsOpen)
            return;

        if (_volumeSlider != null)
            _volumeSlider.OnValueChanged += OnVolumeChanged;
        BackgroundTask.RunNonBlocking(_viewModel!.OnLoadAsync(), true);
        _playerIsOpen = true;
    }

    public void OnViewUnloading()
    {
        if (!_playerIsOpen)
            return;

        if (_volumeSlider != null)
            _volumeSlider.OnValueChanged -= OnVolumeChanged;
        BackgroundTask.RunNonBlocking(_viewModel!.OnUnloadAsync(), true);
        _playerIsOpen = false;
    }

    /// <summary>
    /// Dispatched to the main thread, where the volume slider and legacy volume view are placed in
    /// row 10 again. With other products they start at column 3, next to the multiroom button;
    /// without them they start at column 2, taking over the multiroom column, and the slider gets a
    /// wider left margin.
    /// </summary>
    private static void OnCanMultiroomChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not PlayerTabletView playerView || newValue is not bool hasMoreProducts)
            return;

        MainThread.BeginInvokeOnMainThread(() =>
        {
            playerView._container.Add(playerView._volumeSlider!, hasMoreProducts ? 3 : 2, 5, 10, 11);
            playerView._container.Add(playerView._legacyVolumeView, hasMoreProducts ? 3 : 2, 5, 10, 11);
            if (hasMoreProducts)
                playerView._volumeSlider!.Margin = new Thickness(4, 4, 16, 4);
            else
                playerView._volumeSlider!.Margin = new Thickness(16, 4, 16, 4);
        });
    }

    // there is a problem with custom Pan events since each element handle and pass it differently
    // each even in pan has TotalY and TotalX which represent the distance from start pan for every event
    // we are checking if TotalY is negative (upwards) or not. If there is no pan events to up(after 4 passes) hide the player page
    // also checking if TotalX is smaller then TotalY so we can "ignore" movements of touch while performing actions on the page
    private void OnPlayerPanned(object? sender, PanUpdatedEventArgs e)
    {
        if (!IsSwipeEnabled)
            return;
        switch (e.StatusType)
        {
            case GestureStatus.Started:
                _panHistory = new double[4];
                break;

            case GestureStatus.Running:
                // Shifts the history one slot toward the end, dropping the oldest value, so index
                // 0 can take the newest TotalY.
                Array.ConstrainedCopy(_panHistory, 0, _panHistory, 1, _panHistory.Length - 1);
                _panHistory[0] = e.TotalY;

                // Compares the newest value with the one two samples back, and the previous value
                // with the one three samples back; the sample is used only when both pairs move
                // the same way.
                var positive = _panHistory[0] > _panHistory[2];
                var isMoving = _panHistory[1] > _panHistory[3];

                if (positive != isMoving)
                    return;

                // The latest step must also move strictly in that direction. Example: samples 10,
                // 20, 30, 40 give [40, 30, 20, 10], which is downward in both pairs and 40 > 30,
                // so it passes.
                if (positive && _panHistory[0] <= _panHistory[1])
                    return;

                if (!positive && _panHistory[0] >= _panHistory[1])
                    return;

                // A drag starts only when it is downward and more vertical than horizontal; once
                // started it continues, and Math.Max keeps the view from moving above its resting
                // position.
                if (TranslationY > 0 || e.TotalY > Math.Abs(e.TotalX))
                    TranslationY = Math.Max(e.TotalY, 0);
                else
                    return;

                break;

            case GestureStatus.Completed:
            case GestureStatus.Canceled:
                // The close threshold reuses the multiroom width constant, so a release after
                // dragging more than 100 down closes the player and anything shorter calls
                // OpenPlayer.
                if (TranslationY > DefaultMultiroomWidth)
                    OverlayView.Instance.ClosePlayer();
                else
                    OverlayView.Instance.OpenPlayer();
                break;
        }
    }

    private async Task InitMultiroom()
    {
        await _multiroomView!.SetMultiroomProductsAsync();
        // Visibility is decided only after the products finish loading, from whether any multiroom
        // peers were found.
        _viewModel!.MultiroomViewModel.Visible = _viewModel!.MultiroomViewModel.GotPosibleMultiroomPeers;
    }

    /// <summary>
    /// Slider changes go to the model's throttled volume handler rather than straight to the
    /// device.
    /// </summary>
    private void OnVolumeChanged(object? sender, EventArg<int> e)
    {
        _viewModel?.OnVolumeThrottler(e.Data);
    }

    private void OnClose() => _viewModel!.NavigateBack();

    private void OnCloseTapped(object? sender, EventArgs e) => _viewModel!.NavigateBack();

    /// <summary>
    /// Row indices, top to bottom: 0 source, 1 flexible, 2 cover, 3 spacing, 4 metadata, 5 spacing,
    /// 6 progress, 7 spacing, 8 actions, 9 spacing, 10 volume, 11 flexible, 12 bottom inset. The
    /// two Star rows share the leftover height, which centres the content vertically.
    /// </summary>
    private void SetupContainer()
    {
        _container.RowSpacing = 0;
        _container.ColumnSpacing = 0;
        _artcoverMetaSpacing.Height = 16;
        _actionVolumeSpacing.Height = 48;
        _metaProgressSpacing.Height = 48;
        _progressActionSpacing.Height = 48;
        _progressBarRow.Height = 48;

        _container.RowDefinitions = new RowDefinitionCollection
        {
            _sourceRow,
            new RowDefinition {Height = GridLength.Star},
            _artCoverRow,
            _progressActionSpacing,
            new RowDefinition {Height = 48},
            _metaProgressSpacing,
            _progressBarRow,
            _artcoverMetaSpacing,
            new RowDefinition {Height = 48},
            _actionVolumeSpacing,
            new RowDefinition {Height = 64},
            new RowDefinition {Height = GridLength.Star},
            _bottomRow
        };

        // Columns are 0 left bar, 1 spacing, 2 multiroom, 3 volume, 4 spacing, 5 right bar. The
        // starting 100 + 412 equals the 512 default cover width.
        _leftSpacingCol.Width = 0;
        _rightSpacingCol.Width = 0;
        _multiroomCol.Width = DefaultMultiroomWidth;
        _volumeCol.Width = 412;

        _container.ColumnDefinitions = new ColumnDefinitionCollection
        {
            _leftBarCol,
            _leftSpacingCol,
            _multiroomCol,
            _volumeCol,
            _rightSpacingCol,
            _rightBarCol,
        };

        BackgroundColor = Styles.RalvinexColors.RalvinexBlack;
        Content = _container;
    }

    private void SetupSourceBarLayout()
    {
        _sourceBar.OpenSourceSelectCommand = _viewModel!.OpenSourceCommand;
        _sourceBar.StandbyCommand = _viewModel!.StandbyCommand;
        _sourceBar.Margin = new Thickness(24, 8);

        _sourceBar.SetBinding(PlayerSourceView.SourceTypeProperty, nameof(PlayerViewModel.SourceType));
        _sourceBar.SetBinding(PlayerSourceView.SourceNameProperty, nameof(PlayerViewModel.SourceName));
        _sourceBar.SetBinding(PlayerSourceView.HasMoreSourcesProperty, nameof(PlayerViewModel.HasMoreSources));
        _sourceBar.SetBinding(PlayerSourceView.SupportsStandbyProperty, nameof(PlayerViewModel.SupportsStandby));
        _sourceBar.OnCloseCommand = new RelayCommand(OnClose);
        // Grid.Add takes left column, right column, top row and bottom row with exclusive ends, so
        // this spans all six columns of row 0.
        _container.Add(_sourceBar, 0, 6, 0, 1);
    }

    private void SetupCoverArt()
    {
        _artCover.SetBinding(PlayerArtCoverView.TrackViewModelProperty, nameof(PlayerViewModel.TrackMetadata));
        _artCover.SetBinding(PlayerArtCoverView.SupportsQueueProperty, nameof(PlayerViewModel.SupportsQueue));
        _artCover.SetBinding(PlayerArtCoverView.QueueListProperty, nameof(PlayerViewModel.TrackQueue));
        _artCover.SetBinding(PlayerArtCoverView.VolumeViewModelProperty, nameof(PlayerViewModel.VolumeViewModel));
        _artCover.SetBinding(PlayerArtCoverView.ProgressViewModelProperty, nameof(PlayerViewModel.ProgressViewModel));
        _artCover.SetBinding(PlayerArtCoverView.NextEnabledProperty, nameof(PlayerViewModel.EnableNextCommand));
        _artCover.SetBinding(PlayerArtCoverView.PrevEnabledProperty, nameof(PlayerViewModel.EnablePrevCommand));
        _artCover.SetBinding(PlayerArtCoverView.IsPlayingProperty, nameof(PlayerViewModel.Playing));
        _artCover.NextCommand = _viewModel!.NextCommand;
        _artCover.PrevCommand = _viewModel!.PrevCommand;
        // The cover spans the multiroom and volume columns, whose widths OnSizeAllocated sets to
        // match the cover row height.
        _container.Add(_artCover, 2, 4, 2, 3);
    }

    private void SetupMetaTextLayout()
    {
        _metaTextBar.SetBinding(PlayerMetaTextView.TrackViewModelProperty, new Binding(nameof(PlayerViewModel.TrackMetadata)));
        // QueueVisible is two-way, so toggling the queue from the metadata bar updates the model
        // and, through it, the queue view.
        _metaTextBar.SetBinding(PlayerMetaTextView.QueueVisibleProperty, new Binding(nameof(PlayerViewModel.QueueVisible), BindingMode.TwoWay));
        _metaTextBar.SetBinding(PlayerMetaTextView.SourceHaveFavouriteProperty, new Binding(nameof(PlayerViewModel.SupportsFavourite)));
        _metaTextBar.SetBinding(PlayerMetaTextView.SourceHaveQueueProperty, new Binding(nameof(PlayerViewModel.SupportsQueue)));
        _metaTextBar.SetBinding(PlayerMetaTextView.IsFavouriteProperty, new Binding(nameof(PlayerViewModel.IsFavourite), BindingMode.TwoWay));
        _metaTextBar.SetBinding(PlayerMetaTextView.ProductHasCDChangerProperty, nameof(PlayerViewModel.HasCDChanger));
        _metaTextBar.CDChangerCommand = _viewModel!.CDChangerSheetCommand;
        _container.Add(_metaTextBar, 1, 5, 4, 5);
    }

    private void SetupProgressBar()
    {
        _container.Add(_progressBar, 1, 5, 6, 7);
    }

    private void SetupActionView()
    {
        _actionView.PlayPauseCommand = _viewModel!.PlayPauseStopCommand;
        _actionView.NextCommand = _viewModel!.NextCommand;
        _actionView.PrevCommand = _viewModel!.PrevOrReplayCommand;
        _actionView.SetBinding(PlayerActionView.IsPlayingProperty, nameof(PlayerViewModel.Playing));
        _container.Add(_actionView, 1, 5, 8, 9);
    }

    private void SetupVolumeBar()
    {
        // The slider and legacy view share cell 3–4 of row 10; the inverted converter makes
        // exactly one of them visible for a given IsLegacyVolume value.
        _volumeSlider!.SetBinding(IsVisibleProperty, new Binding(nameof(PlayerViewModel.IsLegacyVolume), BindingMode.Default, new InvertedBoolConverter()));
        _legacyVolumeView!.SetBinding(IsVisibleProperty, nameof(PlayerViewModel.IsLegacyVolume));
        _legacyVolumeView.VolumeDownCommand = _viewModel!.LegacyVolumeDown;
        _legacyVolumeView.VolumeUpCommand = _viewModel.LegacyVolumeUp;
        _container.Add(_volumeSlider, 3, 5, 10, 11);
        _container.Add(_legacyVolumeView, 3, 5, 10, 11);
    }

    private void SetupMultiroomIcon()
    {
        _multiroomButton.SetBinding(PlayerMultiroomButton.CanMultiroomProperty, nameof(PlayerViewModel.CanMultiroom));
        _multiroomButton.SetBinding(IsVisibleProperty, nameof(PlayerViewModel.HasMoreProductsOnAccount));
        _multiroomButton.SetBinding(PlayerMultiroomButton.ProductInfoProperty, nameof(PlayerViewModel.ProductInfo));
        _multiroomButton.SetBinding(PlayerMultiroomButton.IsMultiroomProperty, nameof(PlayerViewModel.IsMultiroom));
        _multiroomButton.ClickCommand = _viewModel!.MultiRoomCommand;
        _multiroomButton.HorizontalOptions = LayoutOptions.Start;
        // Sits in columns 1–2 of row 10, to the left of the volume controls, and is shown only
        // when there are more products on the account.
        _container.Add(_multiroomButton, 1, 3, 10, 11);
    }

    private void SetupQueueView()
    {
        _queueView.SetBinding(PlayerTabletQueueView.QueueListProperty, nameof(PlayerViewModel.TrackQueue));
        _queueView.SetBinding(PlayerTabletQueueView.ShuffleEnabledProperty, nameof(PlayerViewModel.Shuffle));
        _queueView.SetBinding(PlayerTabletQueueView.RepeatEnabledProperty, nameof(PlayerViewModel.Repeat));
        _queueView.SetBinding(PlayerTabletQueueView.CurrentIndexProperty, nameof(PlayerViewModel.CurrentTrackIndex));
        // VisibleProperty follows whether the queue is opened, while IsVisible hides the view
        // entirely when the source has no queue.
        _queueView.SetBinding(PlayerTabletQueueView.VisibleProperty, nameof(PlayerViewModel.QueueVisible));
        _queueView.SetBinding(IsVisibleProperty, nameof(PlayerViewModel.SupportsQueue));
        _queueView.RepeatCommand = _viewModel!.RepeatCommand;
        _queueView.ShuffleCommand = _viewModel!.ShuffleCommand;
        // Fills the right bar column from the cover row down to the bottom inset row.
        _container.Add(_queueView, 5, 6, 2, 13);
    }

    private void SetupMultiroomView()
    {
        // Mirrors the queue view in the left bar column over the same rows.
        _container.Add(_multiroomView!, 0, 1, 2, 13);
    }
}
