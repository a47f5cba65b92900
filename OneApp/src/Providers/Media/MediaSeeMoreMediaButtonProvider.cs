/*
 * Checks and forwards media-button requests to a MediaSeeMoreTrackMediaButtonProvider that it
 * builds from the same dependencies. Requests are built only for data types that pass
 * CanPlaySeeMoreContent; any other type gets an empty list and no buttons. The items and sorting
 * option passed in are stored by the inner provider and read only when a created button is
 * pressed, so they need to be supplied before playback is triggered.
 */
using OneApp.Application.Extensions;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Enums.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Api;
using OneApp.ViewModels.Media.ActionButton;

namespace OneApp.Providers.Media;

public class MediaSeeMoreMediaButtonProvider
{
    private readonly MediaSeeMoreTrackMediaButtonProvider _mediaButtonProvider;

    public MediaSeeMoreMediaButtonProvider(
        IAppServices appServices,
        IAppManagers appManagers,
        INewMusicManager musicManager,
        Lazy<ITidalApi> tidalApi)
    {
        _mediaButtonProvider = new(appServices, appManagers, musicManager, tidalApi);
    }

    public List<MediaActionButtonContainerRequest> CreateMediaButtonRequests(MediaDataTypesEnum dataType, string id)
    {
        if (dataType.CanPlaySeeMoreContent())
        {
            return _mediaButtonProvider.CreateMediaButtonRequests(dataType, id);
        }
        return new();
    }

    public void SupplyNewestItems(List<MediaItemViewModelBase> mediaItems)
    {
        _mediaButtonProvider.SupplyWithContent(mediaItems);
    }

    public void ChangeSortingType(MediaSortingOptionsEnum sortingOption)
    {
        _mediaButtonProvider.ChangeSortingType(sortingOption);
    }
}
