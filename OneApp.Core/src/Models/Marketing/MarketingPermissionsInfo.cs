namespace OneApp.Core.Models.Marketing
{
    /// <summary>
    /// Represents a collection of marketing permissions for a subscriber.
    /// </summary>
    public class MarketingPermissionsInfo
    {
        /// <summary>
        /// Gets or sets information about interest regarding television products.
        /// </summary>
        public MarketingOptInInfo TelevisionInterest { get; set; }

        /// <summary>
        /// Gets or sets information about interest regarding speaker products.
        /// </summary>
        public MarketingOptInInfo SpeakerInterest { get; set; }

        /// <summary>
        /// Gets or sets information about interest regarding headphone products.
        /// </summary>
        public MarketingOptInInfo HeadphoneInterest { get; set; }

        /// <summary>
        /// Gets or sets information about interest regarding push marketing.
        /// </summary>
        public MarketingOptInInfo PushMarketing { get; set; }

        /// <summary>
        /// Gets or sets detailed survey information.
        /// </summary>
        public MarketingOptInInfo Surveys { get; set; }

        /// <summary>
        /// Gets or set service information.
        /// </summary>
        public MarketingOptInInfo Services { get; set; }

        /// <summary>
        /// Gets or sets whether this object has any marketing (not neccesarily transactional) information.
        /// </summary>
        public bool? HasAnyInterests { get; set; }

        /// <summary>
        /// Gets or sets the time of the latest update.
        /// </summary>
        public string LatestUpdate { get; set; }

        /// <summary>
        /// Gets or sets subscirber language.
        /// </summary>
        public string Language { get; set; }
    }
}
