using OneApp.Core.Models.Product.Media;
using OneApp.PageModels.Music;
using OneApp.Utilities.Threading;
using OneApp.Views.Music;

namespace OneApp.Pages.Music;

/// <summary>
/// The music tab: shows the view of the selected music provider and swaps it when the selection
/// changes. The shown view loads while the page is loaded (its load sets the toolbar items the
/// page model takes over) and is given the page's safe-area insets.
/// </summary>
public class MusicPage : BasePage
{
    private readonly MusicPageViewModel _model;
    private TidalMusicView? _tidalView;
    private DeezerMusicView? _deezerView;
    private MusicViewBase? _shownView;
    private bool _isLoaded;

    public MusicPage(MusicPageViewModel model) : base(model)
    {
        _model = model;
        _model.SelectedMusicProviderChanged += (_, provider) => ShowProvider(provider);
        ShowProvider(_model.SelectedMusicProvider);
    }

    protected override void OnViewLoading()
    {
        _isLoaded = true;
        BackgroundTask.RunNonBlocking(_shownView?.LoadAsync());
    }

    protected override void OnViewUnloading()
    {
        _isLoaded = false;
        BackgroundTask.RunNonBlocking(_shownView?.UnloadAsync());
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
        _shownView?.ProvideSafeAreaInsets(safeAreaInsets, navigationBarHeight);
    }

    private void ShowProvider(MusicProviderTypesEnum provider)
    {
        MusicViewBase view = provider == MusicProviderTypesEnum.Deezer
            ? _deezerView ??= new DeezerMusicView(_model.DeezerMusicVM)
            : _tidalView ??= new TidalMusicView(_model.TidalMusicVM);
        if (view == _shownView)
        {
            return;
        }

        // A provider chosen while the page is shown: the old view unloads, the new one loads.
        if (_isLoaded)
        {
            BackgroundTask.RunNonBlocking(_shownView?.UnloadAsync());
            BackgroundTask.RunNonBlocking(view.LoadAsync());
        }
        _shownView = view;
        Content = view;
    }
}
