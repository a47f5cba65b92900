using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Retrievers;

namespace OneApp.Builders.Media;

public class ArtistMediaActionBuilder(IAppServices appServices, IAppManagers appManagers, INewMusicManager musicManager, IDialogManager dialogManager, ITinyMessengerHub tinyMessengerHub, MediaContentRetriever mediaContentRetriever, Func<Task> closeDownSheetFunc) : MediaActionCollectionBuilderBase<AppArtist>(appServices, appManagers, musicManager, dialogManager, tinyMessengerHub, mediaContentRetriever, closeDownSheetFunc)
{
    protected override List<CommandActionCellViewModel> BuildSpecificCells(AppArtist item)
    {
        return [CreatePlayTracksNowCell(item), CreatePlayTracksNextCell(item), FavouritesCell];
    }
}
