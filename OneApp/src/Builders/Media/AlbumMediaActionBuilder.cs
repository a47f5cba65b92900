using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Retrievers;

namespace OneApp.Builders.Media;

public class AlbumMediaActionBuilder(IAppServices appServices, IAppManagers appManagers, INewMusicManager musicManager, IDialogManager dialogManager, ITinyMessengerHub tinyMessengerHub, MediaContentRetriever mediaContentRetriever, Func<Task> closeDownSheetFunc) : MediaActionCollectionBuilderBase<AppAlbum>(appServices, appManagers, musicManager, dialogManager, tinyMessengerHub, mediaContentRetriever, closeDownSheetFunc)
{
    protected override List<CommandActionCellViewModel> BuildSpecificCells(AppAlbum item)
    {
        return [CreatePlayTracksNowCell(item), CreatePlayTracksNextCell(item), FavouritesCell];
    }
}
