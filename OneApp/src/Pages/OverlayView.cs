/*
 * Builds one app-wide overlay that sits above page content: a transparent five-row grid holding
 * the mini player, bottom tab bar, impersonation timer, loading screen, sheet, dialog and
 * context-menu layers, plus a player view created only when first opened. The constructor resolves
 * the overlay view model, starts its load without waiting, and then adds the layers in a fixed
 * order, so later-added children draw above earlier ones. View-model property changes drive the
 * mini-player fades, row heights and the loading screen. OpenPlayer and ClosePlayer slide the
 * player in and out, then hide or restore the mini player and tab bar for accessibility and switch
 * the status-bar icon colour.
 */
using System.ComponentModel;
using CommunityToolkit.Maui.Core.Platform;
using MPowerKit.Lottie;
using OneApp.Application.Services;
using OneApp.Controls.Converters;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Platforms.Android;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Animation;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Pages.Player;
using OneApp.Styles;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.MasterPageComponents;
using OneApp.Views.Dialogs;
using OneApp.Views.MasterPageComponents;
using OneApp.Views.Sheet;

namespace OneApp.Pages;

internal class OverlayView : ContentView
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(OverlayView));

    public const int MiniplayerHeight = 64;
    public const int TabbarHeight = 56;
    public static int BottomSafeareaHeight = 22;

    /// <summary>
    /// Filled on the first read of Instance. The sheet, context menu and dialog fields below are
    /// static, so any OverlayView instance hosts these same three objects.
    /// </summary>
    private static OverlayView _instance = null;
    private static SheetView _sheetView = new();
    private static ContextMenuDisplayer _contextMenu = new();
    private static DialogView _dialogContainer = new() { HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Fill };

    public static OverlayView Instance => _instance ??= new OverlayView();
    public static ISheetDisplayer Sheet => _sheetView;
    public static IContextMenuDisplayer ContextMenu => _contextMenu;
    public static DialogView DialogContainer => _dialogContainer;

    /// <summary>
    /// Has no command or handler of its own; it is attached to the loading view only while
    /// IsLoading is true and removed when loading ends.
    /// </summary>
    private readonly TapGestureRecognizer _emptyTapGestureRecognizer = new();

    private Grid _container = new();
    private ContentView _fullscreenOverlayView;
    private MiniPlayer _miniPlayer;
    private PlayerView _player;
    private PlayerTabletView _tabletPlayer;
    /// <summary>
    /// Stays true while a mini-player fade is in progress, so CheckMiniPlayerVisibilityAsync does
    /// not start a second fade on top of it.
    /// </summary>
    private bool _isMiniplayerAnimationRunning;
    /// <summary>
    /// Holds the most recently requested mini-player state, even one that arrives during a fade, so
    /// it can be applied once the fade finishes.
    /// </summary>
    private bool _isMiniplayerVisible = true;
    private BottomTabbar _tabbar;
    private OverlayViewModel _overlayViewModel;
    private ContentView _loadingView;

    /// <summary>
    /// Kept in fields so their heights can be bound or changed later; SetupSelf puts them at rows 1
    /// to 4, below the star-sized row 0.
    /// </summary>
    private readonly RowDefinition _playerRow = new();
    private readonly RowDefinition _tabbarRow = new();
    private readonly RowDefinition _bottomNavigationBarRow = new();
    private readonly RowDefinition _spacingToNavigationBarRow = new();
    private readonly B11Label _loadingViewLabel = new();

    public event EventHandler<bool> PlayerVisibilityChanged;
    public event EventHandler<bool> SheetVisibilityChanged;

    public OverlayView()
    {
        _overlayViewModel = ServiceHelper.GetService<OverlayViewModel>();

        // Runs without being awaited, so the constructor continues and bindings see default values
        // until the load completes; a failure is only logged.
        BackgroundTask.RunNonBlocking(
            _overlayViewModel.LoadAsync(),
            ex => { _logger.Error(ex, "Failed to load overlay view model"); });

        BindingContext = _overlayViewModel;
        // Subscribed before CreateLoadingView runs, so a loading notification can arrive while
        // _loadingView is still null; the handler checks for that.
        _overlayViewModel.PropertyChanged += OnOverlayViewModelPropertyChanged;
        _sheetView.PropertyChanged += OnSheetViewPropertyChanged;
        // Starts hidden even though _isMiniplayerVisible starts true; it appears only after the
        // view model reports IsMiniPlayerVisible and the fade-in runs.
        _miniPlayer = new MiniPlayer(ServiceHelper.GetService<MiniPlayerViewModel>()) { IsVisible = false };
        _tabbar = new BottomTabbar(ServiceHelper.GetService<BottomTabbarViewModel>());

        BackgroundColor = Colors.Transparent;
        // The grid itself lets touches through to the page underneath, but because the setting
        // does not cascade, its child controls still receive input.
        _container.InputTransparent = true;
        _container.CascadeInputTransparent = false;
        _container.BackgroundColor = Colors.Transparent;
        // SetupSelf must run first so the rows exist before children are placed in them. Each
        // later call adds a layer above the previous ones: the loading view sits below the sheet,
        // the sheet below the dialog, and the dialog below the context menu.
        SetupSelf();
        CreateMiniPlayer();
        CreateTabbar();
        CreateImpersonationTimerContainer();
        CreateLoadingView();
        CreateSheetView();
        CreateDialogView();
        CreateContextMenuView();
        CreateButtomBackground();
    }

    private void CreateImpersonationTimerContainer()
    {
        var impersonationTimerControl = new ImpersonationTimerControl(_overlayViewModel.ImpersonationTimeControlModel)
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.End
        };

        // Places the timer below the status bar. For example, a 24 dp status bar gives a top
        // margin of 64.
        int heightMargin = AndroidWindowProperties.StatusBarHeightDP + 40;
        impersonationTimerControl.Margin = new Thickness(0, heightMargin, 0, 0);

        _container.Add(impersonationTimerControl, 0, 0);
    }

    public OverlayViewModel OverlayViewModel => _overlayViewModel;

    public void SetTopSpacing(int height)
    {
        // Only the dialog layer is pushed down; the sheet and context menu still start at the top
        // edge.
        _dialogContainer.Padding = new Thickness(0, height, 0, 0);
    }

    public void SetButtomSpacingHeight(int height)
    {
        // Row 4 holds the dark bottom Border, so the height set here is how much of that
        // background shows. It is 0 until this is called.
        _bottomNavigationBarRow.Height = height;
    }

    private void SetupSelf()
    {
        Content = _container;
        _playerRow.Height = MiniplayerHeight;
        _tabbarRow.Height = TabbarHeight;
        _bottomNavigationBarRow.Height = 0;
        // On Android this adds an 8-unit gap between the tab bar and the bottom navigation row; on
        // other platforms the gap is 0.
        _spacingToNavigationBarRow.Height = Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android ? 8 : 0;

        // Fixed rows take their heights first, and the star row gets the rest. For example, on
        // Android with the mini player and tab bar visible and no bottom spacing, 64 + 56 + 8 =
        // 128 units are fixed.
        _container.RowDefinitions = [
            new RowDefinition {
                Height = GridLength.Star,
            },
            _playerRow,
            _tabbarRow,
            _spacingToNavigationBarRow,
            _bottomNavigationBarRow
        ];
    }

    private void CreateMiniPlayer()
    {
        // Collapses row 1 to height 0 when IsMiniPlayerVisible is false and sets it to 64 when it
        // is true, so a hidden mini player leaves no gap.
        _playerRow.SetBinding(
            RowDefinition.HeightProperty,
            new Binding(
                path: nameof(OverlayViewModel.IsMiniPlayerVisible),
                mode: BindingMode.OneWay,
                converter: new ObjectToObjectConverter(true) { FalseObject = new GridLength(0), TrueObject = new GridLength(MiniplayerHeight) }));
        _miniPlayer!.BindingContext = _overlayViewModel;
        _container.Add(_miniPlayer, column: 0, row: 1);
    }

    private void OnSheetViewPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Does nothing unless VoiceOver or keyboard navigation is active; in that case
        // SheetVisibilityChanged is not raised at all.
        if (e.PropertyName == nameof(VisualElement.IsVisible) && AccessibilityHelper.IsVoiceOverOrKeyboardActive())
        {
            var newValue = _sheetView.IsVisible;
            SheetVisibilityChanged?.Invoke(this, newValue);
            // While the sheet is shown, the mini player and tab bar are treated as disabled
            // background. The mini player's accessibility-tree flag follows sheet visibility,
            // while the tab bar always passes true.
            AccessibilityHelper.DisableBackgroundContent(_miniPlayer, newValue, inAccessibleTree: newValue);
            AccessibilityHelper.DisableBackgroundContent(_tabbar, newValue, true);
        }
    }

    private async void OnOverlayViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(OverlayViewModel.IsMiniPlayerVisible))
        {
            await CheckMiniPlayerVisibilityAsync();
        }
        else if (e.PropertyName == nameof(OverlayViewModel.IsLoading))
        {
            // A notification that arrives before the loading view exists is dropped.
            if (_loadingView is not null)
            {
                MainThread.BeginInvokeOnMainThread(
                    async () =>
                    {
                        // Clears the old message when loading ends so it does not flash up the
                        // next time the loading view fades in.
                        if (!_overlayViewModel.IsLoading)
                        {
                            _loadingViewLabel.Text = string.Empty;
                        }

                        if (_overlayViewModel.IsLoading)
                        {
                            _loadingView.GestureRecognizers.Add(_emptyTapGestureRecognizer);
                        }
                        else
                        {
                            _loadingView.GestureRecognizers.Remove(_emptyTapGestureRecognizer);
                        }

                        // Fades to fully opaque while loading and to 0 afterwards; the view stays
                        // in the grid the whole time.
                        await _loadingView.FadeTo(_overlayViewModel.IsLoading ? 1 : 0);
                    });
            }
        }
        else if (e.PropertyName == nameof(OverlayViewModel.LoadingScreenText))
        {
            if (_loadingView is not null)
            {
                MainThread.BeginInvokeOnMainThread(
                    async () =>
                    {
                        _loadingViewLabel.Text = _overlayViewModel.LoadingScreenText;
                    });
            }
        }
    }

    private void SetStatusBarIconsWhite(bool white)
    {
        // Light-content icons are used while the player covers the screen; dark-content icons are
        // used otherwise.
        StatusBar.SetStyle(white ? CommunityToolkit.Maui.Core.StatusBarStyle.LightContent : CommunityToolkit.Maui.Core.StatusBarStyle.DarkContent);
    }

    private void CreateTabbar()
    {
        // The tab bar's visibility and its row height both follow IsTabbarVisible, so a hidden tab
        // bar also frees its 56 units.
        _tabbar.SetBinding(IsVisibleProperty, new Binding(nameof(OverlayViewModel.IsTabbarVisible), mode: BindingMode.OneWay, source: _overlayViewModel));
        _tabbarRow.SetBinding(
            RowDefinition.HeightProperty,
            new Binding(
                path: nameof(OverlayViewModel.IsTabbarVisible),
                mode: BindingMode.OneWay,
                converter: new ObjectToObjectConverter(true) { FalseObject = new GridLength(0), TrueObject = new GridLength(TabbarHeight) }));
        _container.Add(_tabbar, column: 0, row: 2);
    }

    private void CreatePlayer()
    {
        // Created once and reused; later opens only animate the existing view.
        if (_player is null)
        {
            _player = ServiceHelper.GetService<PlayerView>();
            // Starts shifted down by the full display height so it is off-screen until
            // AnimateInAsync moves it to 0.
            _player.TranslationY = Microsoft.Maui.Devices.DeviceDisplay.Current.MainDisplayInfo.Height;
            // Index 2 places it above the mini player and tab bar but below the timer, loading
            // view, sheet, dialog, context menu and bottom background added later.
            _container.Insert(2, _player);
            Grid.SetRowSpan(_player, 5);
        }
    }

    private void CreateTabletPlayer()
    {
        if (_tabletPlayer is null)
        {
            _tabletPlayer = ServiceHelper.GetService<PlayerTabletView>();
            _tabletPlayer.TranslationY = Microsoft.Maui.Devices.DeviceDisplay.Current.MainDisplayInfo.Height;
            _container.Insert(2, _tabletPlayer);
            Grid.SetRowSpan(_tabletPlayer, 5);
        }
    }

    private void CreateSheetView()
    {
        _container.AddWithSpan(_sheetView, 0, 0, 5);
    }

    private void CreateDialogView()
    {
        _dialogContainer.InputTransparent = true;
        _dialogContainer.CascadeInputTransparent = false;
        _container.AddWithSpan(_dialogContainer, 0, 0, 5);
    }

    private void CreateContextMenuView()
    {
        _container.AddWithSpan(_contextMenu, 0, 0, 5);
    }

    private void CreateLoadingView()
    {
        // Starts at opacity 0 but is not input-transparent; it is shown only through the fade in
        // the IsLoading handler.
        _loadingView = new ContentView
        {
            InputTransparent = false,
            BackgroundColor = RalvinexColors.White.WithAlpha(0.8f),
            Content = new StackLayout()
            {
                Children =
                    {
                        new AppAnimationView()
                        {
                            AnimationType = LottieAnimationTypes.Loading,
                            RepeatMode = RepeatMode.Reverse,
                            HeightRequest = 100,
                            WidthRequest = 100
                        },
                        _loadingViewLabel,
                    },
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            },
            Opacity = 0
        };

        _container.AddWithSpan(_loadingView, 0, 0, 5);
    }

    private void CreateButtomBackground()
    {
        // Sits in row 4, column 0, the bottom navigation row.
        _container.AddWithSpan(
            new Border
            {
                BackgroundColor = RalvinexColors.RalvinexBlack,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
            },
            4,
            0);
    }

    /// <summary>
    /// Records the requested state first. If a fade is already running, it returns and leaves the
    /// new state to be picked up by the running call. For example, if a hide fade is running and a
    /// show request arrives, the hide finishes with IsVisible false. That differs from the recorded
    /// true, so the method calls itself again and fades the mini player back in.
    /// </summary>
    private async Task CheckMiniPlayerVisibilityAsync()
    {
        _isMiniplayerVisible = _overlayViewModel.IsMiniPlayerVisible;
        if (_isMiniplayerAnimationRunning)
        {
            return;
        }

        _isMiniplayerAnimationRunning = true;
        if (!_overlayViewModel.IsMiniPlayerVisible)
        {
            // Fades out first and then hides, so the disappearance is animated; a player that is
            // already hidden is left alone.
            if (_miniPlayer.IsVisible)
            {
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    await _miniPlayer.FadeTo(0);
                    _miniPlayer.IsVisible = false;
                });
            }
        }
        else
        {
            if (!_miniPlayer.IsVisible)
            {
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    // Made visible before the fade so the fade-in can actually be seen.
                    _miniPlayer.IsVisible = true;
                    await _miniPlayer.FadeTo(1);
                });
            }
        }

        _isMiniplayerAnimationRunning = false;
        if (_isMiniplayerVisible != _miniPlayer.IsVisible)
        {
            await CheckMiniPlayerVisibilityAsync();
        }
    }

    internal async void OpenPlayer()
    {
        // Only one player kind is created per device idiom, so only one of the two null checks
        // below finds a view.
        if (Microsoft.Maui.Devices.DeviceInfo.Idiom == Microsoft.Maui.Devices.DeviceIdiom.Tablet)
        {
            CreateTabletPlayer();
        }
        else
        {
            CreatePlayer();
        }

        if (_player is not null)
        {
            _player.OnViewLoading();
            await AnimateInAsync(_player);
        }

        if (_tabletPlayer is not null)
        {
            _tabletPlayer.OnViewLoading();
            await AnimateInAsync(_tabletPlayer);
            // Only the tablet player gets this call after its slide-in finishes.
            _tabletPlayer.OnViewLoadedAndVisible();
        }

        // The event and the accessibility and status-bar changes wait until the slide-in animation
        // has finished.
        PlayerVisibilityChanged?.Invoke(this, true);
        AccessibilityHelper.DisableBackgroundContent(_miniPlayer, true, true);
        AccessibilityHelper.DisableBackgroundContent(_tabbar, true, true);
        SetStatusBarIconsWhite(true);
    }

    internal async void ClosePlayer()
    {
        if (_player is not null)
        {
            _player.OnViewUnloading();
            await AnimateOutAsync(_player);
        }

        if (_tabletPlayer is not null)
        {
            _tabletPlayer.OnViewUnloading();
            await AnimateOutAsync(_tabletPlayer);
        }

        PlayerVisibilityChanged?.Invoke(this, false);
        // Reverses what OpenPlayer did; the mini player's accessibility-tree flag is false here.
        AccessibilityHelper.DisableBackgroundContent(_miniPlayer, false, false);
        AccessibilityHelper.DisableBackgroundContent(_tabbar, false, true);
        SetStatusBarIconsWhite(false);
    }

    private async Task AnimateOutAsync(View view)
    {
        // MainDisplayInfo.Height is in pixels, so dividing by density converts it to
        // device-independent units. For example, 2400 px at density 3 gives 800, which moves the
        // view below the visible area.
        double x = Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Height / Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Density;
        await view.TranslateTo(0, x, 400, Easing.CubicOut);
    }

    private async Task AnimateInAsync(View view)
    {
        // Returns the view to its layout position over the same 400 ms with CubicOut easing, the
        // reverse of AnimateOutAsync.
        await view.TranslateTo(0, 0, 400, Easing.CubicOut);
    }
}
