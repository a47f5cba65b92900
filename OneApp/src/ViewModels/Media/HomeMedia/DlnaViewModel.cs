/*
 * Media item for one DLNA object that takes its title, subtitle and art from the object and, for
 * tracks only, offers play now, play next and play last menu entries. Each entry checks that the
 * selected product has a play queue before asking the music manager's content executor to play the
 * object as a track. It supplies no app media manager and does nothing when asked to show content.
 */
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Application.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Data.Radio;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Sources.Dlna.Models;
using OneApp.Strings;

namespace OneApp.ViewModels.Media.HomeMedia;

public class DlnaViewModel : MediaItemViewModel
{
    #region Fields

    private HomeContentCategory _contentCategory;
    private INewMusicManager _musicManager;

    #endregion

    #region Constructors

    public DlnaViewModel(MediaObject item, HomeContentCategory contentCategory, INewMusicManager musicManager, Uri contentUri) : base(item.Title)
    {
        ContentCategory = contentCategory;
        Item = item;
        Title = item.Title;
        // Item must be assigned first because GetDlnaSubtitle reads it.
        Subtitle = GetDlnaSubtitle();
        ContentUri = contentUri;
        ArtMediumUrl = item.AlbumArtUri;
        _musicManager = musicManager;
    }

    #endregion

    #region Properties

    public MediaObject Item { get; }

    public override bool IsRadio => false;

    public override bool IsDeezerRelated => false;

    public Uri ContentUri { get; }

    public bool IsTrack => Item.Type == DlnaType.Track;

    /// <summary>
    /// Only objects of unknown type are treated as unsupported.
    /// </summary>
    public bool IsSupported => Item.Type != DlnaType.Unknown;

    public HomeContentCategory ContentCategory
    {
        get => _contentCategory;
        set => Set(ref _contentCategory, value);
    }

    /// <summary>
    /// Looked up again on every access, so it follows whichever product is currently selected; it
    /// is null when no product is selected or that product has no queue.
    /// </summary>
    private IProductPlayQueueManager? PlayQueueManager =>  ServiceHelper.GetService<IProductManager>().SelectedProduct?.PlayQueue;

    #endregion

    #region Methods

    public override void ShowMediaContent(IList<MediaItemViewModel> items)
    {
    }

    protected override IAppMediaManager? OnPrepareManager()
    {
        return null;
    }

    protected override MenuInfo? OnConstructItemMenu()
    {
        // Objects that are not tracks get no menu at all.
        return Item.Type is DlnaType.Track
            ? new MenuInfo
            {
                MenuItemInfos =
                {
                    new MenuItemInfo(FeatureResources.QueueMenuPlayNow, PlayDlnaNowAsync, "MediaItemPlayNowButton",
                        menuIcon: MenuIcons.Play),
                    new MenuItemInfo(FeatureResources.QueueMenuPlayNext, PlayDlnaNextAsync, "MediaItemPlayNextButton",
                        menuIcon: MenuIcons.Insert),
                    new MenuItemInfo(FeatureResources.QueueMenuPlayLast, PlayDlnaLastAsync, "MediaItemPlayLastButton",
                        menuIcon: MenuIcons.Queue)
                }
            }
            : null;
    }

    #endregion

    #region Private

    private async void PlayDlnaNowAsync()
    {
        // Without a play queue the call is skipped silently.
        if (PlayQueueManager is not null)
        {
            // The as cast passes null to the executor when the object does not implement ITrack.
            await _musicManager.ContentExecutor.PlayDlnaTrackAsync(Item as ITrack, ContentPlaybackActionTypeEnum.PlayNow);
        }
    }

    private async void PlayDlnaNextAsync()
    {
        if (PlayQueueManager is not null)
        {
            await _musicManager.ContentExecutor.PlayDlnaTrackAsync(Item as ITrack, ContentPlaybackActionTypeEnum.AfterCurrent);
        }
    }

    private async void PlayDlnaLastAsync()
    {
        if (PlayQueueManager is not null)
        {
            await _musicManager.ContentExecutor.PlayDlnaTrackAsync(Item as ITrack, ContentPlaybackActionTypeEnum.AfterQueue);
        }
    }

    private string GetDlnaSubtitle()
    {
        // Tracks and albums prefer Artist and fall back to Creator when Artist is null or empty;
        // for example, an empty Artist and a Creator of X gives X. Every other type gets no
        // subtitle.
        return Item.Type switch
        {
            DlnaType.Track or DlnaType.Album => string.IsNullOrEmpty(Item.Artist) ? Item.Creator : Item.Artist,
            _ => string.Empty,
        };
    }

    /// <summary>
    /// Maps a play result to either a success note that the queue was updated or an error that the
    /// track is unavailable.
    /// </summary>
    private void ShowNotification(bool playResult)
    {
        var type = playResult ? NotificationType.Success : NotificationType.Error;
        var message = playResult ? FeatureResources.NotificationPlayQueueAdded : FeatureResources.NotAvailableTrack;

        NotificationManager.ShowNotification(new NotificationMessage(message, type));
    }

    #endregion
}
