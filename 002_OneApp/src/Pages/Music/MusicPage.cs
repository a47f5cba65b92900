using OneApp.Core.Models.Product.Media;
using OneApp.PageModels.Music;
using OneApp.Views.Music;

namespace OneApp.Pages.Music;

/// <summary>
/// The music tab: shows the view of the selected music provider and swaps it when the selection
/// changes.
/// </summary>
public class MusicPage : BasePage
{
    private readonly MusicPageViewModel _model;
    private TidalMusicView? _tidalView;
    private DeezerMusicView? _deezerView;

    public MusicPage(MusicPageViewModel model) : base(model)
    {
        _model = model;
        _model.SelectedMusicProviderChanged += (_, provider) => ShowProvider(provider);
        ShowProvider(_model.SelectedMusicProvider);
    }

    private void ShowProvider(MusicProviderTypesEnum provider)
    {
        Content = provider == MusicProviderTypesEnum.Deezer
            ? _deezerView ??= new DeezerMusicView(_model.DeezerMusicVM)
            : _tidalView ??= new TidalMusicView(_model.TidalMusicVM);
    }
}
