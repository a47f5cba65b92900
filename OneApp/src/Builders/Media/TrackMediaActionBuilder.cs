using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Playback.TrackInfo;
using OneApp.Core.Models.Product.Media;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Interfaces;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Retriever;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Strings;

namespace OneApp.Builders.Media;

public class TrackMediaActionBuilder : MediaActionBuilderBase<AppTrack>
{
    private readonly ISheetManager _sheetManager;
    private readonly IDialogManager _dialogManager;
    private readonly Lazy<ITidalApi> _tidalApi;
        
    public TrackMediaActionBuilder(
        IAppServices appServices,
        IAppManagers appManagers,
        INewMusicManager musicManager,
        ISheetManager sheetManager,
        IDialogManager dialogManager,
        Lazy<ITidalApi> tidalApi,
        Func<Task> closeDownSheetFunc) : base (
        musicManager,
        appServices,
        appManagers,
        dialogManager,
        closeDownSheetFunc)
    {
        _sheetManager = sheetManager;
        _dialogManager = dialogManager;
        _tidalApi = tidalApi;
    }
                      
    protected override List<CommandActionCellViewModel> BuildSpecificCells(AppTrack item)
    {
        if (MusicManager.SelectedMusicProvider == MusicProviderTypesEnum.Tidal)
        {
            if (MediaDetailsParentContentItem is AppTidalPlaylist { IsCreatedByCurrentUser: true })
            {
                return new List<CommandActionCellViewModel>
                {
                    CreatePlayTrackNowCell(item),
                    CreatePlayTrackNextCell(item),
                    CreateAddToPlaylistCell(item),
                    CreateDeleteTrackCell(item),
                    CreateTrackRadioCell(item),
                    CreateGoToAlbumCell(item),
                    CreateGoToArtistCell(item),
                };
            }
            return new List<CommandActionCellViewModel>
            {
                CreatePlayTrackNowCell(item),
                CreatePlayTrackNextCell(item),
                CreateAddToPlaylistCell(item),
                FavouritesCell,
                CreateTrackRadioCell(item),
                CreateGoToAlbumCell(item),
                CreateGoToArtistCell(item),
            };
        }
        return new List<CommandActionCellViewModel>
        {
            CreatePlayTrackNowCell(item),
            CreatePlayTrackNextCell(item),
            FavouritesCell,
            CreateGoToArtistCell(item),
        };
    }
    
    
    private CommandActionCellViewModel CreatePlayTrackNowCell(AppTrack track)
        => new(FeatureResources.Play, new RelayCommand<AppTrack>(async (item) => await PlayTrackNowAsync(item)), rightImage: ImageType.PlaySingle, commandParameter: track, isEnabled: track.IsAvailable);
    
    private CommandActionCellViewModel CreatePlayTrackNextCell(AppTrack track)
        => new(FeatureResources.QueueMenuPlayNext, new RelayCommand<AppTrack>(async (item) => await PlayNextTrackAsync(item)), rightImage: ImageType.Queue, commandParameter: track, isEnabled: track.IsAvailable);
    
    
     private CommandActionCellViewModel CreateDeleteTrackCell(AppTrack track)
        => new(FeatureResources.ItemDelete, new RelayCommand<AppTidalTrack>(ShowDeleteTrackPrompt), rightImage: ImageType.Trash, commandParameter: track, isEnabled: track.IsAvailable);

     private CommandActionCellViewModel CreateAddToPlaylistCell(AppTrack track)
         => new(FeatureResources.GeneralAddToPlaylist,
             new RelayCommand<AppTrack>(GoToUserPlaylistsAsync),
             rightImage: ImageType.PlaylistAddDisabled,
             commandParameter: track ,
             isEnabled: track.IsAvailable);

     private CommandActionCellViewModel CreateGoToArtistCell(AppTrack track)
         => new(FeatureResources.MenuGoToArtist, new RelayCommand<AppTrack>(GoToSelectArtist),
         rightImage: ImageType.ChevronMinimalRight, commandParameter: track, isEnabled: true);
     
     private CommandActionCellViewModel CreateGoToAlbumCell(AppTrack track)
         => new(FeatureResources.GeneralGoToAlbum, new RelayCommand<AppTrack>(GoToAlbum),
             rightImage: ImageType.ChevronMinimalRight, commandParameter: track, isEnabled: true);
     
     private CommandActionCellViewModel CreateTrackRadioCell(AppTrack track)
         => new(FeatureResources.GeneralGoToTrackRadio, command: null, rightFontImage: FontImageEnum.TrackRadio, isEnabled: true)
         {
             Command = new RelayCommand<AppTrack>(GoToTrackRadio), 
             CommandParameter = track
         };

    
    private async void ShowDeleteTrackPrompt(AppTidalTrack appTrack)
    {
        await CloseDownAfterOnActionAsync();

        AppDialogViewModel vm = new(FeatureResources.RemoveFromPlaylistText, true)
        {
            FeatureIcon = ImageType.Trash2,
            DescriptionTextVM = { Text = FeatureResources.RemoveFromPlaylistConfirmationText }
        };
        vm.DestructiveButtonViewModel.Text = FeatureResources.GeneralRemove;
        vm.DestructiveButtonViewModel.Command = new RelayCommand(async () =>
            await DeleteTrackAsync(appTrack));
        vm.SecondaryButtonViewModel.Text = FeatureResources.GeneralCancel;
        vm.SecondaryButtonViewModel.Command = new RelayCommand(async () =>
            await _dialogManager.DismissAsync());
        await _dialogManager.DisplayNofiticationAsDialogAsync(vm);
    }
    
    private async Task DeleteTrackAsync(AppTidalTrack appTrack)
    {
        _ = _dialogManager.DismissAsync();

        if (MediaDetailsParentContentItem != null)
        {
            if (await MusicManager.TidalMusicManager.UserPlaylistManager.DeleteUserPlaylistTrackAsync(MediaDetailsParentContentItem.Id, appTrack))
            {
                AppManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.TrackRemovedFromPlaylistText, NotificationType.Success));
            }
            else
            {
                AppManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.TidalErrorMessageFailedToRemoveTrack, NotificationType.Error));
            }
        }
    }

    private async void GoToUserPlaylistsAsync(AppTrack appTrack)
    {
        await CloseDownAfterOnActionAsync();
        AppServices.Navigation.Media.NavigateToUserPlaylistMediaApiSeeMore(MediaDataTypesEnum.MediaApi, FeatureResources.GeneralPlaylist, appTrack.Id);
    }

    private async void GoToSelectArtist(AppTrack contentItem)
    {
        await CloseDownAfterOnActionAsync();

        if (contentItem.Artists.Count() > 1)
        {
            List<SheetOption<AppArtist>> contextItems = contentItem.Artists.Select(artist =>
                new SheetOption<AppArtist>(artist.Name, artist)).ToList();
            ListOfOptionsSheetModel<AppArtist> lia = new ListOfOptionsSheetModel<AppArtist>(FeatureResources.TidalSelectArtist, contextItems);

            var result = await _sheetManager.DisplayListOfOptionsSheetAsync(lia);
            GoToArtist(result?.Data);
        }
        else
        {
            GoToArtist(contentItem.Artist);
        }
    }

    private void GoToArtist(AppArtist? artist)
    {
        if (artist != null)
        {
            MediaContentNavigator.GoToDetails<AppArtist>(artist);
        }
    }

    private async void GoToAlbum(AppTrack track)
    {
        await CloseDownAfterOnActionAsync();

        var trackAlbum = track.Album;
        var appAlbum = await new TidalMediaContentRetriever(_tidalApi).Details.GetTidalAlbumAsync(trackAlbum?.Id ?? string.Empty);
        if (appAlbum != null)
        {
            MediaContentNavigator.GoToDetails<AppTidalAlbum>(appAlbum);
        }
        else
        {
            var message = new NotificationMessage(FeatureResources.TidalErrorMessageFailedToNavigateToAlbum, NotificationType.Error);
            AppManagers.NotificationManager.ShowNotification(message);
        }
    }

    private async Task PlayTrackNowAsync(AppTrack track)
    {
        await CloseDownAfterOnActionAsync();

        await PlayContentExecutor.PlayTrackNowAsync(track);
    }

    private async Task PlayNextTrackAsync(AppTrack track)
    {
        await CloseDownAfterOnActionAsync();
        await PlayContentExecutor.PlayTrackNextAsync(track);
    }
    
    private async void GoToTrackRadio(AppTrack track)
    {
        await CloseDownAfterOnActionAsync();
        
        AppServices.Navigation.Media.NavigateToTidalTrackRadioDetails(track);
    }
    
}
