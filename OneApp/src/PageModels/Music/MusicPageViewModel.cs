/*
 * Hosts the Tidal and Deezer music views together and mirrors the selected provider's right-hand
 * navigation items. Both child view models are built in the constructor, and the navigation items
 * are taken from one of them. On each load, the selected provider is read from the music manager,
 * and a change raises SelectedMusicProviderChanged. Load also subscribes to both children's
 * navigation updates, and each update recopies the items from the provider that is selected now.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product.Media;
using OneApp.Interfaces;
using OneApp.Navigation;
using OneApp.PageModels.Base;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Api;
using OneApp.Strings;
using OneApp.ViewModels.Media.ActionButton;
using OneApp.ViewModels.Music;
using System;
using System.Threading.Tasks;

namespace OneApp.PageModels.Music;

public class MusicPageViewModel : PageViewModelBase
{
    #region Globals

    private readonly INewMusicManager _musicManger;

    /// <summary>
    /// Until the first load this holds the enum's default value, and that value decides which child
    /// supplies the navigation items first.
    /// </summary>
    private MusicProviderTypesEnum _selectedMusicProvider;

    public MusicPageViewModel(
        IAppServices appServices
        , IAppManagers appManagers
        , INewMusicManager musicManager
        , IBrowserService browser
        , IMediaActionSheetManager mediaSheetManager
        , Lazy<ITidalApi> tidalApi
        , IDeezerIdentity deezerIdentity
        ,IDlnaServerManager dlnaServerManager
        , ITinyMessengerHub tinyMessengerHub
        )
    {
        _musicManger = musicManager;

        // Both child view models are always created, whichever provider is selected. Each one
        // receives its provider's manager from the music manager.
        TidalMusicVM = new TidalMusicViewModel(appServices, appManagers, musicManager, browser, musicManager.TidalMusicManager, mediaSheetManager, dlnaServerManager, tinyMessengerHub, tidalApi);
        DeezerMusicVM = new DeezerMusicViewModel(appServices, musicManager.DeezerMusicManager, appManagers, musicManager, browser, mediaSheetManager, deezerIdentity, dlnaServerManager);

        // Runs before any load has read the selection, so it uses the field's default provider.
        AdaptNavigationBarItemsToSelectedMusicView();
    }

    #endregion Globals

    #region Page Model Overriden Logic

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Tabbar;

    public override bool HasTabbar => true;

    public override bool HasMiniPlayer => true;

    #endregion Page Model Overriden Logic

    #region Getter / Setter

    public TidalMusicViewModel TidalMusicVM { get; }

    public DeezerMusicViewModel DeezerMusicVM { get; }

    public MusicProviderTypesEnum SelectedMusicProvider
    {
        get => _selectedMusicProvider;
        private set
        {
            // The event fires only when the value actually changes, so a reload with the same
            // provider stays silent.
            if(_selectedMusicProvider != value)
            {
                _selectedMusicProvider = value;

                this.SelectedMusicProviderChanged?.Invoke(this, _selectedMusicProvider);
            }
        }
    }
    #endregion Getter / Setter

    #region Lifecycle

    protected override Task OnLoadAsync()
    {
        // The selection is refreshed from the manager on every load, and a changed value raises
        // the event before the navigation items are updated.
        this.SelectedMusicProvider = _musicManger.SelectedMusicProvider;
        this.AdaptNavigationBarItemsToSelectedMusicView();
        
        // The handlers are attached on every load and detached on unload, so each load and unload
        // pair leaves exactly one subscription per child.
        this.TidalMusicVM.RightNavigationItemsUpdated += OnRightNavigationItemsUpdated;
        this.DeezerMusicVM.RightNavigationItemsUpdated += OnRightNavigationItemsUpdated;

        return base.OnLoadAsync();
    }

    protected override Task OnUnloadAsync()
    {
        this.TidalMusicVM.RightNavigationItemsUpdated -= OnRightNavigationItemsUpdated;
        this.DeezerMusicVM.RightNavigationItemsUpdated -= OnRightNavigationItemsUpdated;

        return base.OnUnloadAsync();
    }
    #endregion Lifecycle

    #region Event Handling

    /// <summary>
    /// An update from either child triggers a recopy, but only the selected provider's items are
    /// used.
    /// </summary>
    private void OnRightNavigationItemsUpdated(object sender, EventArgs e)
    {
        AdaptNavigationBarItemsToSelectedMusicView();
    }
    #endregion Event Handling

    #region Event Emitting

    /// <summary>
    /// Raised with the new provider whenever the selected provider changes on load.
    /// </summary>
    public event EventHandler<MusicProviderTypesEnum>? SelectedMusicProviderChanged;
    #endregion Event Emitting

    #region Utilities

    private void AdaptNavigationBarItemsToSelectedMusicView()
    {
        // Only Deezer selects the Deezer view. Any other value, Local included, falls back to the
        // Tidal view's items.
        MusicViewModelBase selectedProviderViewModel = _selectedMusicProvider is MusicProviderTypesEnum.Deezer ? DeezerMusicVM : TidalMusicVM;

        RightNavigationItems = selectedProviderViewModel.RightNavigationItems;
    }
    #endregion Utilities
}
