using OneApp.Core.Models.Messaging.Analytics;

namespace OneApp.Sources.Tidal.Models.Messages
{
    /// <summary>
    /// Class TidalAnalyticsMessage.
    /// Implements the <see cref="AnalyticsMessage" />
    /// </summary>
    /// <seealso cref="AnalyticsMessage" />
    public class TidalAnalyticsMessage : AnalyticsMessage
    {
        /// <summary>
        /// Creates a message for the given event type; the static factories below are the usual way
        /// to build one, and each fixes the event type so callers cannot pair a campaign event with
        /// the wrong type.
        /// </summary>
        public TidalAnalyticsMessage(AnalyticTypes eventType)
            : base(eventType)
        {
        }

        #region Campaign

        /// <summary>
        /// Entering the TIDAL campaign.
        /// </summary>
        /// <returns>A new instance of the <see cref="TidalAnalyticsMessage" /> class.</returns>
        public static TidalAnalyticsMessage EnteringTIDALCampaign() => new TidalAnalyticsMessage(AnalyticTypes.EnteringTIDALCampaign);

        /// <summary>
        /// Account created trough the campaign.
        /// </summary>
        /// <returns>A new instance of the <see cref="TidalAnalyticsMessage" /> class.</returns>
        public static TidalAnalyticsMessage AccountCreatedTroughCampaign() => new TidalAnalyticsMessage(AnalyticTypes.AccountCreatedTroughCampaign);

        /// <summary>
        /// User logged in successfully.
        /// </summary>
        /// <returns>A new instance of the <see cref="TidalAnalyticsMessage" /> class.</returns>
        public static TidalAnalyticsMessage UserLoggedInSuccessfully() => new TidalAnalyticsMessage(AnalyticTypes.UserLoggedInSuccessfully);

        /// <summary>
        /// Added content to favourites.
        /// </summary>
        /// <returns>A new instance of the <see cref="TidalAnalyticsMessage" /> class.</returns>
        public static TidalAnalyticsMessage AddedContentToFavourites() => new TidalAnalyticsMessage(AnalyticTypes.AddedContentToFavourites);

        /// <summary>
        /// Streaming service switched to TIDAL.
        /// </summary>
        /// <returns>A new instance of the <see cref="TidalAnalyticsMessage" /> class.</returns>
        public static TidalAnalyticsMessage StreamingServiceSwitchedToTIDAL() => new TidalAnalyticsMessage(AnalyticTypes.StreamingServiceSwitchedToTIDAL);

        /// <summary>
        /// PRILATOR Playlist playback started.
        /// </summary>
        /// <returns>A new instance of the <see cref="TidalAnalyticsMessage" /> class.</returns>
        public static TidalAnalyticsMessage PRILATORPlaylistPlaybackStarted() => new TidalAnalyticsMessage(AnalyticTypes.PRILATORPlaylistPlaybackStarted);

        /// <summary>
        /// Users navigated to search page.
        /// </summary>
        /// <returns>A new instance of the <see cref="TidalAnalyticsMessage" /> class.</returns>
        public static TidalAnalyticsMessage UserNavigatedToSearchPage() => new TidalAnalyticsMessage(AnalyticTypes.UserNavigatedToSearchPage);
        #endregion

    }
}
