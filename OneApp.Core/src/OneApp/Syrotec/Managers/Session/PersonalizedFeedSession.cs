using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Interfaces;
using OneApp.Core.Models;
using OneApp.Logging;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Managers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OneApp.Syrotec.Managers.Session
{
    /// <summary>
    /// Builds the list of personalised feed messages still worth showing and tracks which one is
    /// current.
    /// </summary>
    public class PersonalizedFeedSession
    {
        private readonly Lazy<INotificationManager> _notificationManager;
        private readonly Lazy<IStorageService> _storageService;
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PersonalizedFeedSession));

        public PersonalizedFeedSession(Lazy<INotificationManager> notificationManager, Lazy<IStorageService> storageService)
        {
            _notificationManager = notificationManager;
            _storageService = storageService;
        }

        public const string PersonalizedFeedDismissedKey = "PersonalizedFeedDismissedKey";

        public PersonalizedFeed? ValidFeedItem { get; private set; }
        public List<PersonalizedFeed>? LastValidFeeds { get; private set; }

        public event EventHandler<PersonalizedFeed>? NewPersonalFeedMessageChanged;

        private INotificationManager NotificationManager => _notificationManager.Value;

        private IStorageService StorageService => _storageService.Value;

        public async Task CheckForNewPersonalFeedMessagesAsync()
        {
            // We only want to check for new feeds on the first call to this method
            if (LastValidFeeds is not null)
            {
                return;
            }

            await PopulateLastValidFeedsAsync();
            if (LastValidFeeds is not null && LastValidFeeds.Any())
            {
                // The list is sorted by event time ascending, so the last item is the most recent
                // event.
                ValidFeedItem = LastValidFeeds.LastOrDefault();
                NewPersonalFeedMessageChanged?.Invoke(this, ValidFeedItem!);
            }
        }

        public async Task<PersonalizedFeed?> GetSpecificFeedItemAsync(string feedId)
        {
            // Unlike the check above, this always refetches so a feed id from a notification can
            // be found.
            await PopulateLastValidFeedsAsync();
            ValidFeedItem = LastValidFeeds!.FirstOrDefault(x => x.FeedItemId == feedId);
            return ValidFeedItem;
        }

        private async Task PopulateLastValidFeedsAsync()
        {
            // A null feed is treated as empty, so LastValidFeeds is never null after this runs.
            var personalFeedMessages = (await NotificationManager.GetFeedAsync(false)) ?? [];
            var dismissedFeeds = StorageService.LoadPreference(PersonalizedFeedDismissedKey, new List<PersonalizedFeed>());
            // Example: run on day 30 gives a threshold of day 9; older items stay only if their
            // end time has not passed.
            var dateThreshold = DateTime.UtcNow.Subtract(TimeSpan.FromDays(21));
            // We check the personal feed items one-by-one to see what needs to be
            // shown to the user. The goal here is to have a sorted list of items that can be displayed to
            // the user and then decide which one to show first
            LastValidFeeds = personalFeedMessages.Where(x => x?.EndTime >= DateTime.UtcNow || x?.EventTime >= dateThreshold).Where(x => !dismissedFeeds.Any(y => y.FeedItemId == x.FeedItemId)).OrderBy(o => o.EventTime).ToList();
        }
    }
}
