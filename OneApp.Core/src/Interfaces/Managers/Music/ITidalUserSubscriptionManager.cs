using OneApp.Core.Models.Authentication;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers.Music
{
    /// <summary>
    /// Storage manager for the current Tidal subscription
    /// </summary>
    public interface ITidalUserSubscriptionManager
    {
        /// <summary>
        /// Last known Tidal user subscription
        /// </summary>
        public TidalUserSubscription UserSubscription { get; }

        /// <summary>
        /// Updates the user subscription from the cloud storage. This should be called whenever playback of a a personal
        /// tidal track is to be initiated.
        /// </summary>
        public Task UpdateSubscriptionDataAsync();

        /// <summary>
        /// Cleans all of the user specific data whenever a logout occurs so that new user isn't influenced by old data
        /// </summary>
        public void CleanUp();
    }
}
