/*
 * Base class shared by the music source pages. It holds the media overview, a category builder, a
 * user-change refresh determinator and a home-media configurator for subclasses to use. LoadAsync
 * loads the configurator, runs the subclass's OnLoadAsync, and raises LoadingFinished even if
 * loading throws. UnloadAsync unloads the configurator and then calls the subclass hook. Replacing
 * the header button list raises an event so the view can rebuild the buttons.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Builders.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Menus;
using OneApp.Helpers.Media;
using OneApp.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Utilities.Commands;
using OneApp.ViewModels.Media;
using OneApp.Factories.Media;

namespace OneApp.ViewModels.Music;

public abstract class MusicViewModelBase : ControlViewModelBase
{
    private readonly MusicPageHomeMediaConfigurator _homeMediaConfigurator;
    private List<NavigationItem> _rightNavigationItems = [];
    private bool _isAvailable;

    public MusicViewModelBase(
        IAppServices appServices,
        IAppManagers appManagers,
        INewMusicManager musicManager,
        IMediaActionSheetManager mediaSheetManager, IDlnaServerManager homeMediaServerManager)
    {
        AppServices = appServices;
        ContentRefreshDeterminator = new MusicPageContentRefreshDeterminator();
        var mediaCategoryFactories = new MediaCategoryFactories(appServices: appServices, appManagers: appManagers, musicManager: musicManager, mediaSheetManager: mediaSheetManager);
        CategoryBuilder = new MediaCategoryBuilder(mediaCategoryFactories);
        MediaOverviewVM = new MediaOverviewContentViewModel();
        _homeMediaConfigurator = new MusicPageHomeMediaConfigurator(homeMediaServerManager, appServices, appManagers, musicManager, mediaSheetManager);
    }


    public event EventHandler? RightNavigationItemsUpdated;
    public event EventHandler? LoadingFinished;

    public List<NavigationItem> RightNavigationItems
    {
        get => _rightNavigationItems;
        protected set
        {
            // The update event fires only when Set reports that the value actually changed.
            if (Set(ref _rightNavigationItems, value))
            {
                RightNavigationItemsUpdated?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public bool IsAvailable
    {
        get => _isAvailable;
        set => Set(ref _isAvailable, value);
    }

    public MediaOverviewContentViewModel MediaOverviewVM { get; }

    protected MusicPageContentRefreshDeterminator ContentRefreshDeterminator { get; }

    protected MediaCategoryBuilder CategoryBuilder { get; set; }

    protected IAppServices AppServices { get; }

    /// <summary>
    /// Subclasses use this to build content once. ClearContent does not reset it, so callers reset
    /// it themselves.
    /// </summary>
    protected bool HasLoadedContent { get; set; }

    protected bool HasHomeMedia => _homeMediaConfigurator.HasHomeMedia;

    protected MusicPageHomeMediaConfigurator HomeMediaConfigurator => _homeMediaConfigurator;

    public async Task LoadAsync()
    {
        try
        {
            // The configurator is loaded before OnLoadAsync, which reads HasHomeMedia and calls
            // UpdateHomeMediaCategories.
            _homeMediaConfigurator.Load();
            await OnLoadAsync();
        }
        finally
        {
            // Listeners are told that loading finished even when OnLoadAsync throws, and the
            // exception still propagates to the caller. The event arguments are passed as null.
            LoadingFinished?.Invoke(this, null!);
        }
    }

    public async Task UnloadAsync()
    {
        // Unloading follows the same order as loading: the configurator first, then the subclass
        // hook.
        _homeMediaConfigurator.Unload();
        await OnUnloadAsync();
    }

    protected abstract Task OnLoadAsync();

    protected virtual Task OnUnloadAsync()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Only the categories are removed. Header items, IsAvailable and HasLoadedContent stay as they
    /// are.
    /// </summary>
    protected void ClearContent()
    {
        MediaOverviewVM.Categories.Clear();
    }

    protected void GoToSettings()
    {
        AppServices.Navigation.NavigateToMusicSettings();
    }
}
