using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Retrievers;
using OneApp.Sources.Radio.Models;

namespace OneApp.Builders.Media;

public class TrackRadioMediaActionBuilder : MediaActionCollectionBuilderBase<AppTrackRadio>
{
    public TrackRadioMediaActionBuilder(
        IAppServices appServices,
        IAppManagers appManagers,
        INewMusicManager musicManager,
        IDialogManager dialogManager,
        ITinyMessengerHub tinyMessengerHub,
        MediaContentRetriever mediaContentRetriever,
        Func<Task> closeDownSheetFunc)
        : base(
            appServices,
            appManagers,
            musicManager,
            dialogManager,
            tinyMessengerHub,
            mediaContentRetriever, 
            closeDownSheetFunc)
    {
    }
    
    protected override List<CommandActionCellViewModel> BuildSpecificCells(AppTrackRadio item)
    {
        return new List<CommandActionCellViewModel>
        {
            CreatePlayTracksNowCell(item),
            CreatePlayTracksNextCell(item)
        };
    }
}
