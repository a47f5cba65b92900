using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Media;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Helpers.Media;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Sources.Shared.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Strings;

namespace OneApp.Builders.Media
{
    public abstract class MediaActionBuilderBase<TContentItem> where TContentItem : IContentItem
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MediaActionBuilderBase<TContentItem>));

        private readonly Func<Task> _closeDownSheetFunc;

        public MediaActionBuilderBase(
            INewMusicManager newMusicManager,
            IAppServices appServices,
            IAppManagers appManagers,
            IDialogManager dialogManager,
            Func<Task> closeDownSheetFunc)
        {
            AppServices = appServices;
            AppManagers = appManagers;
            DialogManager = dialogManager;

            MediaContentNavigator = new MediaContentTypeNavigator(appServices);
            MusicManager = newMusicManager;
            _closeDownSheetFunc = closeDownSheetFunc;

            FavouritesCell = new CommandActionCellViewModel(FeatureResources.MediaActionAddedToCollection,
                new RelayCommand<TContentItem>(async (item) => await ChangeFavouriteStateAsync(item)),
                commandParameter: null,
                leftImage: ImageType.FavouriteIcon);
        }

        protected IAppServices AppServices { get; }

        protected IAppManagers AppManagers { get; }

        protected INewMusicManager MusicManager { get; }

        protected IDialogManager DialogManager { get; }

        protected IContentItem MediaDetailsParentContentItem { get; private set; }

        protected MediaContentTypeNavigator MediaContentNavigator { get; }

        protected IContentPlaybackExecutor PlayContentExecutor
        {
            get
            {
                return this.MusicManager.ContentExecutor;
            }
        }

        protected CommandActionCellViewModel FavouritesCell { get; }

        public List<CommandActionCellViewModel> BuildSheetCells(TContentItem item, IContentItem parentContentItem = null)
        {
            this.MediaDetailsParentContentItem = parentContentItem;

            DetermineFavouritesCell<TContentItem>(item);

            return BuildSpecificCells(item);
        }

        protected abstract List<CommandActionCellViewModel> BuildSpecificCells(TContentItem item);

        protected async Task CloseDownAfterOnActionAsync()
        {
            await _closeDownSheetFunc();
        }

        protected void DetermineFavouritesCell<TContentType>(TContentItem contentItem)
        {
            FavouritesCell.CommandParameter = contentItem;
            var isFavourite = false;

            if (this.MusicManager.SelectedMusicProvider == MusicProviderTypesEnum.Tidal)
            {
                isFavourite = this.MusicManager.TidalMusicManager.FavouriteManager.IsFavourite(contentItem.Id);
            }
            else
            {
                isFavourite = this.MusicManager.DeezerMusicManager.IsMediaFavorite(contentItem);
            }

            ChangeFavouriteCellState(contentItem, isFavourite);
        }

        private async Task ChangeFavouriteStateAsync(TContentItem contentItem)
        {
            _logger.Info($"Changing favourite state of {MusicManager.SelectedMusicProvider} content item with id {contentItem.Id}");

            var initialIsFavoriteState = false;

            if (this.MusicManager.SelectedMusicProvider == MusicProviderTypesEnum.Tidal)
            {
                var tidalFavouritesManager = this.MusicManager.TidalMusicManager.FavouriteManager;
                initialIsFavoriteState = tidalFavouritesManager.IsFavourite(contentItem.Id);
            }
            else
            {
                var deezerManager = this.MusicManager.DeezerMusicManager;
                initialIsFavoriteState = deezerManager.IsMediaFavorite(contentItem);
            }

            ChangeFavouriteCellState(contentItem, !initialIsFavoriteState);

            await Task.Delay(200);
            await CloseDownAfterOnActionAsync();

            if (initialIsFavoriteState == true)
            {
                var removalItemNotification = new AppDialogViewModel(string.Empty)
                {
                    FeatureIcon = ImageType.RemoveFavouriteIcon,
                    Headline = FeatureResources.MenuItemRemoveFromFavorites,
                    DestructiveButtonViewModel =
                    {
                        Text = FeatureResources.GeneralRemove,
                        Command = new RelayCommand(async () => await AddOrRemoveToFavouriteAsync(initialIsFavoriteState, contentItem))
                    },
                    SecondaryButtonViewModel =
                    {
                        Text = FeatureResources.GeneralCancel,
                        Command = new RelayCommand(async () => await DialogManager.DismissAsync())
                    }
                };
                await DialogManager.DisplayNofiticationAsDialogAsync(removalItemNotification);
            }
            else
            {
                await AddOrRemoveToFavouriteAsync(initialIsFavoriteState, contentItem);
            }
        }

        private async Task AddOrRemoveToFavouriteAsync(bool initialIsFavoriteState, IContentItem contentItem)
        {
            await DialogManager.DismissAsync();

            bool changeResult;
            if (MusicManager.SelectedMusicProvider == MusicProviderTypesEnum.Tidal)
            {
                var tidalFavouritesManager = this.MusicManager.TidalMusicManager.FavouriteManager;
                if (initialIsFavoriteState == true)
                {
                    changeResult = await tidalFavouritesManager.RemoveItemFromFavouritesAsync(contentItem);
                }
                else
                {
                    changeResult = await tidalFavouritesManager.SetItemAsFavouriteAsync(contentItem);
                }
            }
            else
            {
                var deezerManager = this.MusicManager.DeezerMusicManager;
                if (initialIsFavoriteState == true)
                {
                    changeResult = await deezerManager.RemoveMediaFromFavoriteAsync(contentItem);
                }
                else
                {
                    changeResult = await deezerManager.AddMediaToFavoritesAsync(contentItem);
                }
            }

            if (!changeResult)
            {
                _logger.Error($"Failed to change {MusicManager.SelectedMusicProvider} content item's favourite state with id {contentItem.Id}");
                this.AppManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.TidalFavouriteChangedErrorExplanation, NotificationType.Error));
            }
        }

        private void ChangeFavouriteCellState(TContentItem contentItem, bool isFavourite)
        {
            if (this.MusicManager.SelectedMusicProvider == MusicProviderTypesEnum.Tidal && contentItem is AppArtist)
            {
                FavouritesCell.Title = isFavourite == true
                    ? FeatureResources.GeneralFollowing
                    : FeatureResources.GeneralFollow;

                FavouritesCell.LeftImage = isFavourite == true
                    ? ImageType.FollowingIcon
                    : ImageType.FollowIcon;

                return;
            }

            FavouritesCell.Title = isFavourite == true
                    ? FeatureResources.MediaActionRemoveFromCollection
                    : FeatureResources.MediaActionAddToCollection;

            FavouritesCell.LeftImage = isFavourite == true
                ? ImageType.RemoveFavouriteIcon
                : ImageType.FavouriteIcon;
        }
    }
}
