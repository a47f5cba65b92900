using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Shared.Retrievers;

namespace OneApp.Builders.Media;

public class MixMediaActionBuilder(IAppServices appServices, IAppManagers appManagers, INewMusicManager musicManager, IDialogManager dialogManager, ITinyMessengerHub tinyMessengerHub, MediaContentRetriever mediaContentRetriever, Func<Task> closeDownSheetFunc) : MediaActionCollectionBuilderBase<AppMix>(appServices, appManagers, musicManager, dialogManager, tinyMessengerHub, mediaContentRetriever, closeDownSheetFunc)
{
    protected override List<CommandActionCellViewModel> BuildSpecificCells(AppMix item)
    {
        return [CreatePlayTracksNowCell(item), CreatePlayTracksNextCell(item)];
    }
}
