using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Interfaces;
using OneApp.Sources.Dlna.Extensions;
using OneApp.Sources.Dlna.Models;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Retrievers;
using OneApp.Strings;

namespace OneApp.Builders.Media
{
    public class HomeMediaActionBuilder : MediaActionCollectionBuilderBase<MediaItem>
    {
        public HomeMediaActionBuilder(
            IAppServices appServices,
            IAppManagers appManagers,
            ITinyMessengerHub tinyMessengerHub,
            IDialogManager dialogManager,
            INewMusicManager newMusicManager,
            MediaContentRetriever mediaContentRetriever,
            Func<Task> closeDownSheetFunc)
            : base(appServices, appManagers, newMusicManager, dialogManager, tinyMessengerHub, mediaContentRetriever, closeDownSheetFunc)
        {
        }

        protected override List<CommandActionCellViewModel> BuildSpecificCells(MediaItem item)
        {
            return new List<CommandActionCellViewModel>
            {
                CreatePlayTracksNowCell(item),
                CreatePlayTracksNextCell(item),
                CreatePlayTracksLastCell(item),
            };
        }

        private CommandActionCellViewModel CreatePlayTracksLastCell(MediaItem item)
        {
            return new CommandActionCellViewModel(Strings.FeatureResources.QueueMenuPlayLast,
                new RelayCommand<MediaItem>(async (a) => await PlayTrackLastAsync(a)),
                null,
                Core.Models.Images.ImageType.MenuIconPlayLast,
                commandParameter: item);
        }

        private async Task PlayTrackLastAsync(MediaItem item)
        {
            await this.PlayContentExecutor.PlayDlnaTrackAsync(item, ContentPlaybackActionTypeEnum.Last);
        }
    }
}
