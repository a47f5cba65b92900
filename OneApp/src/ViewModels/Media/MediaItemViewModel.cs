/*
 * Base view model for a playable media item. It holds display metadata and favorite state, and
 * builds a context menu whose play entries load the item's tracks and hand them to the content
 * playback executor. Subclasses supply the media manager through OnPrepareManager and the menu
 * through OnConstructItemMenu, and may override the track source and the container type. Every
 * read of MenuInfo builds a new menu, re-reads the favorite flag from the manager and relabels the
 * favorite entry. Services are looked up in the constructor, while the media manager and the music
 * manager are resolved only on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Data.Radio;
using OneApp.Core.Enums.Media;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Playback;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Logging;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Shared.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using OneApp.Application.Services;
using OneApp.Core.Models.Product.Playback;

namespace OneApp.ViewModels.Media
{
  public abstract class MediaItemViewModel : ViewModelBase, IEquatable<MediaItemViewModel>
  {
    /// <summary>
    /// Shared by every instance; it records failures of the fire-and-forget playback started by
    /// PlayTracksNowAsync.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("MediaItemViewModel");

    private readonly Lazy<IAppMediaManager> _manager;
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<IProductManager> _productManager;
    private readonly Lazy<IAppManagers> _appManagers;
    private readonly Lazy<INewMusicManager> _musicManager;

    private string _title;
    private string _subtitle;
    private string _year;
    private string _thumbnailUrl;
    private string _artMediumUrl;
    private string _artBigUrl;
    private string _artXlUrl;
    private bool _isFavorite;
    private bool _isNotAvailable;
    private double _timeAdded;

    protected MediaItemViewModel(string id)
    {
      NotificationManager = ServiceHelper.GetService<INotificationManager>();
      PlayQueueManipulator = ServiceHelper.GetService<IPlayQueueManipulator>();
      _productManager = ServiceHelper.GetService<Lazy<IProductManager>>();
      _appManagers = ServiceHelper.GetService<Lazy<IAppManagers>>();
      // Deferring the call keeps the abstract OnPrepareManager from running inside the base
      // constructor, before the subclass constructor has set its own fields.
      // ExecutionAndPublication lets only one thread run it, even if several threads touch Manager
      // at once.
      _manager = new Lazy<IAppMediaManager>(OnPrepareManager, LazyThreadSafetyMode.ExecutionAndPublication);
      _navigationService = ServiceHelper.GetService<Lazy<INavigationService>>();
      _musicManager = ServiceHelper.GetService<Lazy<INewMusicManager>>();

      Id = id;

      ShowNoReorderCommand = new RelayCommand(ShowNoReorder);
    }

    public RelayCommand ShowNoReorderCommand { get; }

    public string Id { get; protected set; }

    public string PlayQueueItemId { get; set; }

    public PlaybackNode CurrentPlaybackNode { get; set; }

    public abstract bool IsRadio { get; }

    public abstract bool IsDeezerRelated { get; }

    public string Title
    {
      get => _title;
      set => Set(ref _title, value);
    }

    public string Subtitle
    {
      get => _subtitle;
      set => Set(ref _subtitle, value);
    }

    public string Year
    {
      get => _year;
      set => Set(ref _year, value);
    }

    public string ThumbnailUrl
    {
      get => _thumbnailUrl;
      set => Set(ref _thumbnailUrl, value);
    }

    public string ArtMediumUrl
    {
      get => _artMediumUrl;
      set => Set(ref _artMediumUrl, value);
    }

    public string ArtBigUrl
    {
      get => _artBigUrl;
      set => Set(ref _artBigUrl, value);
    }

    public string ArtXlUrl
    {
      get => _artXlUrl;
      set => Set(ref _artXlUrl, value);
    }

    public bool IsFavorite
    {
      get => _isFavorite;
      set
      {
        // The menu entry is relabeled only when Set returns true, that is, when the value actually
        // changed.
        if (Set(ref _isFavorite, value))
        {
          UpdateFavoriteMenuItem();
        }
      }
    }

    public bool IsNotAvailable
    {
      get => _isNotAvailable;
      set => Set(ref _isNotAvailable, value);
    }

    public double TimeAdded
    {
      get => _timeAdded;
      set => Set(ref _timeAdded, value);
    }

    /// <summary>
    /// Not cached: each read calls ConstructItemMenu and returns a freshly built menu.
    /// </summary>
    public MenuInfo MenuInfo => ConstructItemMenu();

    protected MenuItemInfo FavoriteItem { get; set; }

    protected IPlayQueueManipulator PlayQueueManipulator { get; }

    protected INotificationManager NotificationManager { get; }

    protected IContentPlaybackExecutor ContentExecutor => _musicManager.Value.ContentExecutor;

    protected IAppMediaManager Manager => _manager.Value;

    protected INavigationService NavigationService => _navigationService.Value;

    /// <summary>
    /// Only Id is compared, so items of different subclasses with the same Id count as equal; a
    /// null argument gives false.
    /// </summary>
    public bool Equals(MediaItemViewModel viewModel)
    {
      if (viewModel is null)
      {
        return false;
      }

      return Id == viewModel.Id;
    }

    public void RefreshProperties()
    {
      // With no manager the item counts as not favorite. Assigning through the property lets a
      // changed value relabel the menu entry.
      IsFavorite = Manager?.IsMediaFavorite(Id) ?? false;
    }

    public override string ToString()
    {
      return Title;
    }

    public abstract void ShowMediaContent(IList<MediaItemViewModel> items);

    protected abstract IAppMediaManager OnPrepareManager();

    protected abstract MenuInfo OnConstructItemMenu();

    /// <summary>
    /// The list identifier is passed straight to the Deezer API. A null result becomes an empty
    /// list, so callers can enumerate it without a null check.
    /// </summary>
    protected static async Task<List<AppDeezerTrack>> GetTrackViewModelsFromDeezerAsync(string trackList)
    {
      ICollection<DeezerTrack> tracks = await ServiceHelper.GetService<IDeezerApi>()
        .Media.GetListOfTracksAsync(trackList);

      return tracks?.Select(x => new AppDeezerTrack(x)).ToList() ?? new List<AppDeezerTrack>();
    }

    /// <summary>
    /// Default for items with no tracks of their own; the play entries then send an empty list to
    /// the executor.
    /// </summary>
    protected virtual Task<List<AppTrack>> GetTracksForItemAsync()
    {
      return Task.FromResult(new List<AppTrack>());
    }

    /// <summary>
    /// Null makes the play methods fall back to Playlist as the container type.
    /// </summary>
    protected virtual ContainerMetadata.ContainerTypeEnum? GetContainerType()
    {
      return null;
    }

    protected MenuInfo ConstructMultipleMediaItemsMenu(bool canBeFavorite = false)
    {
      var items = new MenuInfo();
      items.MenuItemInfos.Add(new MenuItemInfo(FeatureResources.QueueMenuPlayNow,
        async () => await PlayTracksNowAsync(), "MediaItemPlayNowButton", null, true, MenuIcons.MenuPlayNow));
      items.MenuItemInfos.Add(new MenuItemInfo(FeatureResources.QueueMenuPlayNext,
        async () => await PlayTracksNextAsync(), "MediaItemPlayNextButton", null, true, MenuIcons.MenuPlayNext));
      items.MenuItemInfos.Add(new MenuItemInfo(FeatureResources.QueueMenuPlayLast,
        async () => await PlayTracksLastAsync(), "MediaItemPlayLastButton", null, true, MenuIcons.MenuPlayLast));
      // The entry is built with the add label and icon, and ConstructItemMenu corrects it right
      // after OnConstructItemMenu returns.
      if (canBeFavorite)
      {
        FavoriteItem = new MenuItemInfo(FeatureResources.MenuItemAddToFavorites, ChangeFavoriteStatus,
          "MediaItemFavoriteButton", null, true, MenuIcons.MenuAddFavorite);

        items.MenuItemInfos.Add(FavoriteItem);
      }

      return items;
    }

    /// <summary>
    /// Chooses remove or add from the cached flag rather than a fresh query, and does not set
    /// IsFavorite itself. Because it is async void, the menu that invokes it cannot await it or
    /// catch its exceptions.
    /// </summary>
    protected async void ChangeFavoriteStatus()
    {
      if (_isFavorite)
      {
        await Manager.RemoveMediaFromFavoriteAsync(Id);
      }
      else
      {
        await Manager.AddMediaToFavoritesAsync(Id);
      }
    }

    private async Task PlayTracksNowAsync()
    {
      var tracks = await GetTracksForItemAsync();

      // Playback starts without waiting, so the menu action returns once the tracks are loaded,
      // and a failure is only logged. The next and last variants await the executor instead, so
      // their exceptions reach the caller.
      BackgroundTask.RunNonBlocking(
        ContentExecutor.PlayTracksNowAsync(tracks, Id, GetContainerType() ?? ContainerMetadata.ContainerTypeEnum.Playlist),
        exc => { _logger.Error(exc, "Media playback failed"); });
    }

    private async Task PlayTracksNextAsync()
    {
      var tracks = await GetTracksForItemAsync();

      await ContentExecutor.PlayTracksNextAsync(tracks, Id, GetContainerType() ?? ContainerMetadata.ContainerTypeEnum.Playlist);
    }

    private async Task PlayTracksLastAsync()
    {
      var tracks = await GetTracksForItemAsync();

      await ContentExecutor.PlayTracksLastAsync(tracks, Id, GetContainerType() ?? ContainerMetadata.ContainerTypeEnum.Playlist);
    }

    private MenuInfo ConstructItemMenu()
    {
      // Order matters: the menu must exist before FavoriteItem can be relabeled. RefreshProperties
      // alone is not enough, because Set skips the relabel when the flag is unchanged. For
      // example, an item already marked favorite gets a new entry reading add. RefreshProperties
      // sets true again with no change, and only the explicit UpdateFavoriteMenuItem turns the
      // entry into remove.
      MenuInfo result = OnConstructItemMenu();

      RefreshProperties();
      UpdateFavoriteMenuItem();

      return result;
    }

    private void UpdateFavoriteMenuItem()
    {
      // Items whose menu has no favorite entry skip the relabel.
      if (FavoriteItem != null)
      {
        FavoriteItem.Name = IsFavorite ? FeatureResources.MenuItemRemoveFromFavorites : FeatureResources.MenuItemAddToFavorites;
        FavoriteItem.MenuIcon = IsFavorite ? MenuIcons.MenuRemoveFavorite : MenuIcons.MenuAddFavorite;
      }
    }

    private void ShowNoReorder()
    {
      NotificationManager.ShowNotification(new NotificationMessage(
        FeatureResources.PlayQueueNoReorder,
        NotificationType.Informational));
    }

    private void ShowNotification(bool playResult)
    {
      var notificationType = playResult ? NotificationType.Success : NotificationType.Informational;
      var notificationText = playResult ? FeatureResources.NotificationPlayQueueAdded : FeatureResources.NotAvailableTrack;

      NotificationManager.ShowNotification(new NotificationMessage(notificationText, notificationType));
    }
  }
}
