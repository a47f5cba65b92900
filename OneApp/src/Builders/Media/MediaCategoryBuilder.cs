using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Playback;
using OneApp.Factories.Media;
using OneApp.Sources.Deezer.Managers;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Managers;
using OneApp.Sources.Tidal.Models.Manager;
using OneApp.ViewModels.Media;

namespace OneApp.Builders.Media
{
    public class MediaCategoryBuilder(MediaCategoryFactories factories)
    {
        private readonly MediaCategoryFactories _factories = factories;

        public void AddBrandCardCategory(List<MediaCategoryViewModelBase> categories, List<AppPlaylist> appPlaylists, RelayCommand<AppPlaylist> playContentCommand)
        {
            if (appPlaylists is not null && appPlaylists.Any())
            {
                var playlistCategory = _factories.BrandCardFactory.CreateCardListCategory(appPlaylists, playContentCommand);
                categories.Add(playlistCategory);
            }
        }

        public void AddListCategory(List<MediaCategoryViewModelBase> categories, string title, MediaDataTypesEnum mediaDataType, IEnumerable<IContentItem> items, string contentIdOrPath, string subtitle = "")
        {
            if (items.Any())
            {
                var category = _factories.ListFactory.CreateListCategory(title, mediaDataType, items, contentIdOrPath, subtitle);
                categories.Add(category);
            }
        }

        public void AddListCategory<TContentType>(List<MediaCategoryViewModelBase> categories, MediaContentCategory<TContentType> mediaCategory, bool addaddHeaderActions = true) where TContentType : IContentItem
        {
            if (mediaCategory.Items.Any())
            {
                var category = _factories.ListFactory.CreateListCategory(mediaCategory, addaddHeaderActions);
                categories.Add(category);
            }
        }

        public void AddFlexCategory(List<MediaCategoryViewModelBase> categories, string title, IEnumerable<AppCollection> appCollections)
        {
            if (appCollections.Any())
            {
                var editorialCategory = _factories.FlexFactory.CreateFlexCategory(title, appCollections);
                categories.Add(editorialCategory);
            }
        }

        public void AddMiscCategory(List<MediaCategoryViewModelBase> categories, string title, IEnumerable<IContentItem> editorials)
        {
            if (editorials.Any())
            {
                var editorialCategory = _factories.MiscFactory.CreateFlexCategory(title, editorials);
                categories.Add(editorialCategory);
            }
        }

        public void AddFeatureCategory(List<MediaCategoryViewModelBase> categories, string title, AppCollection collection, MediaDataTypesEnum mediaDataType)
        {
            if (collection is not null)
            {
                var contentCategory = _factories.FeaturedFactory.CreateListCategory(title, mediaDataType, collection.Playlists.Items, collection.Collection.Path);
                categories.Add(contentCategory);
            }
        }

        public void AddSuggestedCategory(List<MediaCategoryViewModelBase> categories, string title, MediaDataTypesEnum mediaDataType, IEnumerable<IContentItem> items, string contentIdOrPath, string subtitle = "", bool showAllItems = false)
        {
            if (items is not null && items.Any())
            {
                var category = _factories.SuggestedTracksFactory.AddSuggestedCategory(title, mediaDataType, items, contentIdOrPath, subtitle, showAllItems);
                categories.Add(category);
            }
        }
    }
}
