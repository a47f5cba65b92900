/*
 * Keeps the music page's home-media categories in step with the DLNA server lists held by
 * IDlnaServerManager. Load forces a server reload, builds one category cell per server list and
 * subscribes to server changes, and Unload detaches those handlers. When the server set changes,
 * only the cached _homeMediaCategories list is replaced. UpdateHomeMediaCategories must then be
 * called to diff that cache by Id against the page's collection. Per-server item and reachability
 * events update the matching cached cell in place, and a single lock serializes them with the
 * diff.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Common;
using OneApp.Core.Interfaces.Managers;
using OneApp.Factories.Media;
using OneApp.Interfaces;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;
using OneApp.ViewModels.Media.HomeMedia;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models.Media;
using System.Collections.Generic;
using System.Linq;
using OneApp.Logging;

namespace OneApp.Helpers.Media
{
    public class MusicPageHomeMediaConfigurator
    {
        public MusicPageHomeMediaConfigurator(
            IDlnaServerManager dlnaServerManager,
            IAppServices appServices,
            IAppManagers appManagers,
            INewMusicManager musicManager,
            IMediaActionSheetManager mediaActionSheetManager)
        {
            _dlnaServerManager = dlnaServerManager;
            MediaCategoryFactories = new MediaCategoryFactories(appServices, appManagers, musicManager, mediaActionSheetManager);
            _homeMediaCategories = new List<MediaCategoryHomeMediaCellViewModel>();
        }

        /// <summary>
        /// This reflects the cached list, which changes only through Load or the servers-updated
        /// event, not through UpdateHomeMediaCategories.
        /// </summary>
        public bool HasHomeMedia => _homeMediaCategories.Any();

        protected MediaCategoryFactories MediaCategoryFactories { get; }

        /// <summary>
        /// Only entries of type MediaCategoryHomeMediaCellViewModel in the passed collection are
        /// added or removed. Other categories on the page are left untouched.
        /// </summary>
        public void UpdateHomeMediaCategories(DispatchedObservableCollection<MediaCategoryViewModelBase> currentCategories)
        {
            UpdateHomeMedia(currentCategories, _homeMediaCategories);
        }

        /// <summary>
        /// Returns true when the rebuilt categories differ from the cache. On a first load with at
        /// least one server this is true, because the cache starts empty. With no servers, both
        /// lists are empty and it returns false.
        /// </summary>
        public bool Load()
        {
            _logger.Info("Load HomeMediaServers");

            _dlnaServerManager.LoadServers(skipCache: true);

            var result = UpdateListOfServerCategoriesIfNeeded();
            // The handler is attached after the first rebuild, so later server changes reach the
            // cache through OnListOfServersUpdated.
            _dlnaServerManager.DlnaServersUpdated += OnListOfServersUpdated;

            return result;
        }

        public void Unload()
        {
            _logger.Info("Unload HomeMediaServers");
            // The cached categories are kept, so HasHomeMedia keeps its value after Unload.
            _dlnaServerManager.DlnaServersUpdated -= OnListOfServersUpdated;
            foreach (var serverList in _dlnaServerManager.DlnaServerMediaLists)
            {
                serverList.ItemsUpdated -= OnServerMediaListItemsUpdated;
                serverList.IsReachableChanged -= OnServerMediaListReachabilityChanged;
            }
        }

        /// <summary>
        /// Diffs by Id. For example, with ids {A,B} on the page and {B,C} in the new list, A is
        /// removed and C is added. B's existing cell stays, even when the new list holds a
        /// different B instance.
        /// </summary>
        private void UpdateHomeMedia(
            DispatchedObservableCollection<MediaCategoryViewModelBase> categories,
            List<MediaCategoryHomeMediaCellViewModel> newHomeCategories)
        {
            try
            {
                // The same lock as the per-server handlers, so a cached cell isn't refilled while
                // it is being added to the page.
                lock (_updatingListLock)
                {
                    List<MediaCategoryViewModelBase> oldHomeCategories =
                        categories.Where(x => x is MediaCategoryHomeMediaCellViewModel).ToList();

                    // Removals run before additions. Both queries are deferred, so they are
                    // evaluated over the snapshot oldHomeCategories, not the collection being
                    // changed.
                    foreach (var oldItem in oldHomeCategories.Where(oldItem => !newHomeCategories.Any(newItem => oldItem.Id == newItem.Id)))
                    {
                        var categoryToRemove = oldItem;
                        _logger.Debug(() => "Removing " + categoryToRemove.CategoryHeaderViewModel.Title);
                        categories.RemoveOnUI(categoryToRemove);
                    }

                    foreach (var newItem in newHomeCategories.Where(newItem => !oldHomeCategories.Any(oldItem => oldItem.Id == newItem.Id)))
                    {
                        var categoryToAdd = newItem;
                        _logger.Debug(() => "Adding " + categoryToAdd.CategoryHeaderViewModel.Title);
                        categories.AddOnUI(categoryToAdd);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to update home media categories");
            }
        }

        private void OnServerMediaListItemsUpdated(object? sender, EventArgs e)
        {
            try
            {
                lock (_updatingListLock)
                {
                    // Events from any other sender type are ignored.
                    if (sender is MediaListData<DlnaViewModel> mediaList)
                    {
                        _logger.Info($"Server items updated, name={mediaList.DisplayName}, itemsCount={mediaList.Items?.Count ?? 0}");
                        // Cells are found by DisplayName because GetServerCategories uses the
                        // display name as the category id. If several match, only the first is
                        // updated.
                        var category = _homeMediaCategories.FirstOrDefault(x => x.Id == mediaList.DisplayName);
                        if (category != null)
                        {
                            // The cell's items are cleared and rebuilt from the server's current
                            // items through the factory, not merged.
                            category.Items.Clear();
                            var items = mediaList.Items?.Select(x => x.Item).ToList();
                            foreach (var item in MediaCategoryFactories.HomeMediaFactory.ConvertItems(items))
                            {
                                category.Items.Add(item);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failed to update home media catetory items");
            }
        }

        private void OnServerMediaListReachabilityChanged(object? sender, EventArgs e)
        {
            try
            {
                lock (_updatingListLock)
                {
                    if (sender is MediaListData<DlnaViewModel> mediaList)
                    {
                        _logger.Info($"Server became reachability changed, name={mediaList.DisplayName}, isReachable={mediaList.IsReachable}");
                        var category = _homeMediaCategories.FirstOrDefault(x => x.Id == mediaList.DisplayName);
                        if (category != null)
                        {
                            category.IsReachable = mediaList.IsReachable;
                            // The See All button is enabled only while the server is reachable.
                            category.CategoryHeaderViewModel.SeeAllButtonVM.IsEnabled = mediaList.IsReachable;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failed to update home media catetory reachability");
            }
        }

        private void OnListOfServersUpdated(object? sender, EventArgs e)
        {
            if (UpdateListOfServerCategoriesIfNeeded())
            {
                _logger.Info("HomeMedia Servers updated");
            }
            else
            {
                _logger.Info("HomeMedia Servers updated, but not real updates required");
            }
        }

        /// <summary>
        /// Compares by Id and in order, so the same servers in a different order count as a change.
        /// When nothing changed, the freshly built cells are discarded but the handler
        /// re-subscriptions in GetServerCategories still took effect.
        /// </summary>
        private bool UpdateListOfServerCategoriesIfNeeded()
        {
            var updatedCategories = GetServerCategories();

            bool areCategoriesEqual = _homeMediaCategories.SequenceEqual(updatedCategories, new HomeMediaServerComparer());
            if (!areCategoriesEqual)
            {
                _homeMediaCategories = updatedCategories;
            }

            return !areCategoriesEqual;
        }

        /// <summary>
        /// Builds one cell per server list, with both its id and its title set to the list's
        /// DisplayName, and marks it with the list's current reachability.
        /// </summary>
        private List<MediaCategoryHomeMediaCellViewModel> GetServerCategories()
        {
            var updatedCategories = new List<MediaCategoryHomeMediaCellViewModel>();
            foreach (var serverList in _dlnaServerManager.DlnaServerMediaLists)
            {
                var mediaList = serverList.Items.Select(x => x.Item).ToList();
                // Removed before adding, so rebuilding the list never subscribes a server twice.
                serverList.ItemsUpdated -= OnServerMediaListItemsUpdated;
                serverList.ItemsUpdated += OnServerMediaListItemsUpdated;
                serverList.IsReachableChanged -= OnServerMediaListReachabilityChanged;
                serverList.IsReachableChanged += OnServerMediaListReachabilityChanged;
                var cell = MediaCategoryFactories.HomeMediaFactory.CreateCategory(serverList.DisplayName, serverList.DisplayName, mediaList, serverList.IsReachable);
                updatedCategories.Add(cell);
            }

            return updatedCategories;
        }

        /// <summary>
        /// Static, so every instance of this class logs through one logger.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MusicPageHomeMediaConfigurator));

        private readonly IDlnaServerManager _dlnaServerManager;
        private readonly object _updatingListLock = new object();
        /// <summary>
        /// Replaced as a whole by UpdateListOfServerCategoriesIfNeeded. The event handlers only
        /// change the cells inside it, under _updatingListLock.
        /// </summary>
        private List<MediaCategoryHomeMediaCellViewModel> _homeMediaCategories;

        /// <summary>
        /// Two cells count as equal when their Ids match. SequenceEqual relies on Equals only.
        /// </summary>
        private class HomeMediaServerComparer : IEqualityComparer<MediaCategoryHomeMediaCellViewModel>
        {
            public bool Equals(MediaCategoryHomeMediaCellViewModel? x, MediaCategoryHomeMediaCellViewModel? y)
            {
                return x?.Id == y?.Id;
            }

            public int GetHashCode(MediaCategoryHomeMediaCellViewModel obj)
            {
                return obj.GetHashCode();
            }
        }
    }
}
