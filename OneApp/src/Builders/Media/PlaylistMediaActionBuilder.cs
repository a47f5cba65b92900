using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Application.Interfaces.Services;
using OneApp.Builders.Media;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Enums.Extensions;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Media;
using OneApp.Core.Models.Product.MultiActions;
using OneApp.Core.Models.Product.Types.NuNet;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Sources.Cloud.Models;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Interfaces.Models;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Shared.Retrievers;
using OneApp.Sources.Shared.Utils;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.SDK.Model;
using OneApp.Strings;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Builders.Media
{
    public class PlaylistMediaActionBuilder : MediaActionCollectionBuilderBase<AppPlaylist>
    {
        #region Construction and Destruction

        public PlaylistMediaActionBuilder(IAppServices appServices, IAppManagers appManagers, INewMusicManager musicManager, IDialogManager dialogManager, ITinyMessengerHub tinyMessengerHub, MediaContentRetriever mediaContentRetriever, Func<Task> closeDownSheetFunc) : base(appServices, appManagers, musicManager, dialogManager, tinyMessengerHub, mediaContentRetriever, closeDownSheetFunc)
        {
        }

        #endregion

        #region Public and override methods

        protected override List<CommandActionCellViewModel> BuildSpecificCells(AppPlaylist item)
        {
            switch (MusicManager.SelectedMusicProvider)
            {
                case MusicProviderTypesEnum.TIDAL:
                    return BuildTidalPlaylistCells(item);
                case MusicProviderTypesEnum.Deezer:
                    return CreateDeezerPlaylistCells(item);
                default:
                    return [];
            }
        }

        #endregion

        #region Private methods

        private List<CommandActionCellViewModel> BuildTidalPlaylistCells(AppPlaylist item)
        {
            var list = new List<CommandActionCellViewModel>
            {
                CreatePlayTracksNowCell(item),
                CreatePlayTracksNextCell(item),
            };
            if (item.IsCreatedByCurrentUser)
            {
                list.Add(CreateDeletePlaylistCell(item));
                list.Add(CreateRenamePlaylistCell(item));
            }
            else
            {
                list.Add(FavouritesCell);
            }
            list.Add(CreatePlaylistDescriptionCell(item));
            return list;
        }

        private List<CommandActionCellViewModel> CreateDeezerPlaylistCells(AppPlaylist item)
        {
            var list = new List<CommandActionCellViewModel>
            {
                CreatePlayTracksNowCell(item),
                CreatePlayTracksNextCell(item),
            };
            if (!item.IsCreatedByCurrentUser)
            {
                list.Add(FavouritesCell);
            }

            return list;
        }

        private CommandActionCellViewModel CreatePlaylistDescriptionCell(AppPlaylist item)
        {
            return new CommandActionCellViewModel(FeatureResources.GeneralPlaylistDescription, new Command<AppPlaylist>(async (a) => await GoToPlaylistDescriptionAsync(a)), default, leftImage: ImageType.SuffixAngleRightBold, commandParameter: item);
        }

        private async Task GoToPlaylistDescriptionAsync(AppPlaylist item)
        {
            await CloseDownAfterOnActionAsync();

            AppServices.Navigation.Media.NavigateToPlaylistDescription(item.Id);
        }

        private CommandActionCellViewModel CreateRenamePlaylistCell(IContentItem item)
        {
            return new CommandActionCellViewModel(FeatureResources.GeneralRename, new RelayCommand<IContentItem>(async (a) => await RenamePlaylistAsync(a)), default, leftImage: ImageType.EditRename, commandParameter: item);
        }

        private CommandActionCellViewModel CreateDeletePlaylistCell(AppPlaylist item)
        {
            return new CommandActionCellViewModel(FeatureResources.ItemDelete, new RelayCommand<AppPlaylist>(async (a) => await DeletePlaylistAsync(a)), default, leftImage: ImageType.Trash, commandParameter: item);
        }

        private async Task RenamePlaylistAsync(IContentItem contentItem)
        {
            await CloseDownAfterOnActionAsync();

            if (contentItem is AppPlaylist appPlaylist)
            {
                AppServices.Navigation.Media.NavigateToRenamePlaylist(appPlaylist);
            }
        }

        private async Task DeletePlaylistAsync(AppPlaylist contentItem)
        {
            await CloseDownAfterOnActionAsync();
            AppDialogViewModel dialog = new AppDialogViewModel("")
            {
                FeatureIcon = ImageType.DeleteNoShadow,
                Headline = FeatureResources.PlaylistMediaActionDeleteTitle,
                DescriptionTextVM =
                {
                    Text = FeatureResources.PlaylistMediaActionDeleteWarning,
                }
            };

            dialog.DestructiveButtonViewModel.Text = FeatureResources.ItemDelete;
            dialog.DestructiveButtonViewModel.Command = new RelayCommand(async () => await PerformDeletePlaylistAsync(contentItem));
            dialog.SecondaryButtonViewModel.Text = FeatureResources.GeneralCancel;
            dialog.SecondaryButtonViewModel.Command = new RelayCommand(async () => await DialogManager.DismissAsync());

            var viewModel = dialog;
            await DialogManager.DisplayNofiticationAsDialogAsync(viewModel);
        }

        private async Task PerformDeletePlaylistAsync(AppPlaylist contentItem)
        {
            await DialogManager.DismissAsync();
            if (await MusicManager.TidalMusicManager.UserPlaylistManager.DeleteUserPlaylistAsync(contentItem))
            {
                if (MediaDetailsParentContentItem is AppTidalPlaylist parentPlaylist && parentPlaylist.Id == contentItem.Id)
                {
                    AppServices.Navigation.GoBack();
                }
                AppManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralPlaylistDeleted));
            }
            else
            {
                AppManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralFailedToDeletePlaylist, NotificationType.Error));
            }
        }

        #endregion
    }
}
