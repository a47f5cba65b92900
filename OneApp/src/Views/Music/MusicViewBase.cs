/*
 * Hosts a media overview in a grid and covers it with a translucent overlay when the view model
 * reports it is unavailable after loading. Callers pair LoadAsync with UnloadAsync, which attach
 * and detach the loading handler around the view model's own load and unload.
 * ProvideSafeAreaInsets pads the overview and starts forwarding its scroll events through
 * OnContentScrolled.
 */
using Microsoft.Maui.Layouts;
using OneApp.ViewModels.Music;
using OneApp.Views.Radio;

namespace OneApp.Views.Music;

public abstract class MusicViewBase : ContentView
{
    private readonly MusicViewModelBase _viewModel;
    private readonly BoxView _overlayView;
    
    public MusicViewBase(MusicViewModelBase viewModel)
    {
        _viewModel = viewModel;

        ContentGrid = new Grid();
        Content = ContentGrid;

        _overlayView = new BoxView
        {
            BackgroundColor = OneApp.Styles.RalvinexColors.White.MultiplyAlpha(0.7f),
            IsVisible = false,
            InputTransparent = false,
        };
        // With InputTransparent false, this empty tap recognizer lets the visible overlay take
        // taps so they do not reach the overview.
        _overlayView.GestureRecognizers.Add(new TapGestureRecognizer());
        
        MediaOverview = new MediaOverviewContentView(viewModel.MediaOverviewVM);
        ContentGrid.Children.Add(MediaOverview);
        // Later grid children draw on top, so adding the overlay after the overview lets it cover
        // the overview.
        ContentGrid.Children.Add(_overlayView);
    }
    
    public event EventHandler<ItemsViewScrolledEventArgs>? OnContentScrolled;
    protected Grid ContentGrid { get; }
    protected MediaOverviewContentView MediaOverview { get; }

    public void ProvideSafeAreaInsets(Thickness insets, double navigationBarHeight)
    {
        // Top 20 with a bar of 44 gives top padding 64, and bottom padding is dropped.
        insets.Top += navigationBarHeight;
        insets.Bottom = 0;
        MediaOverview.Scrolled += MediaOverviewOnScrolled;
        MediaOverview.SetScrollViewPadding(insets);
    }
    
    public async Task LoadAsync()
    {
        // The handler is attached before the await so that it runs when loading finishes.
        _viewModel.LoadingFinished += OnLoadingFinished;
        await _viewModel.LoadAsync();
    }
    
    public async Task UnloadAsync()
    {
        await _viewModel.UnloadAsync();
        _viewModel.LoadingFinished -= OnLoadingFinished;
    }
    
    private void OnLoadingFinished(object? sender, EventArgs e)
    {
        _overlayView.IsVisible = !_viewModel.IsAvailable;
    }
    
    private void MediaOverviewOnScrolled(object? sender, ItemsViewScrolledEventArgs e)
    {
        OnContentScrolled?.Invoke(sender, e);
    }
}
