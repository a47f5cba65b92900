/*
 * Keeps a product's notification client in step with two flags that the base connection manager
 * tracks: whether the product is active and whether it is connected. SetActive and
 * UpdateConnectionSubject each let the base class update its state first. Only when that call
 * reports a change do they act: they start listening when the product is both active and
 * connected, and stop it otherwise. Secondary products never start or stop the notification
 * client.
 */
#nullable enable

using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models.Product;
using OneApp.SharedPlatforms.Managers.Connection;
using OneApp.Utilities.Networking;

namespace OneApp.Mozart.Connection
{
    public class MozartConnectionManager : PingingConnectionManager<MozartConnectionManager>
    {
        /// <summary>
        /// Supplied by the caller. This class only starts and stops it, and never creates or
        /// disposes of it.
        /// </summary>
        private readonly IProductNotificationConnection _notificationClient;

        /// <summary>
        /// The fixed path string is handed to the base constructor. Apart from that, the
        /// constructor only stores the client.
        /// </summary>
        public MozartConnectionManager(ProductInfo productInfo, IBonjourDiscovery bonjourDiscovery, IProductNotificationConnection notifyClient,
            INetworkPlatformAdapter networkPlatformAdapter) : base(productInfo, bonjourDiscovery, networkPlatformAdapter, "/api/v1/state/power")
        {
            _notificationClient = notifyClient;
        }

        protected override BonjourLostStrategy LostStrategy => BonjourLostStrategy.AlwaysNotify;


        /// <inheritdoc/>
        protected override bool SetActive(bool isActive)
        {
            var didChange = base.SetActive(isActive);

            // When the base call reports no change, the client is left alone, so passing the same
            // value again neither starts nor stops listening.
            if (didChange)
            {
                // Both flags must hold. For example, becoming active while disconnected takes the
                // else branch and stops the client.
                if (IsActive && IsConnected)
                {
                    StartNotificationClient();
                }
                else
                {
                    Logger.Debug(() => $"Product: {ProductInfo} SetActive({isActive}) and isConnected {IsConnected}");
                    StopNotificationClient();
                }
            }
            else
            {
                Logger.Debug(() => $"Product: {ProductInfo} SetActive({isActive}) NO CHANGE");
            }

            return didChange;
        }

        /// <inheritdoc/>
        protected override bool UpdateConnectionSubject(bool isReacable)
        {
            var changed = base.UpdateConnectionSubject(isReacable);

            // Same rule as SetActive. Only a reported change in reachability reaches the client,
            // and the same active-and-connected test chooses between start and stop.
            if (changed)
            {
                if (IsConnected && IsActive)
                {
                    // Something regarding power state changed we now want to start the notification client
                    StartNotificationClient();
                }
                else
                {
                    // Something regarding power state changed we now want to stop the notification client
                    StopNotificationClient();
                }
            }

            return changed;
        }

        private void StartNotificationClient()
        {
            if (IsActive == false)
            {
                Logger.Trace(() => $"{nameof(StartNotificationClient)}() was called while not active");
                return;
            }
            
            // A secondary product never listens, even when it is active and connected.
            if (ProductInfo.IsSecondary)
            {
                Logger.Trace(() => $"{nameof(StartNotificationClient)}() called on secondary");
                return;
            }

            _notificationClient.StartListening();
        }

        private void StopNotificationClient()
        {
            // Matches the secondary guard in StartNotificationClient, so a secondary product never
            // calls StopListening either.
            if (ProductInfo.IsSecondary)
            {
                return;
            }

            _notificationClient.StopListening();
        }
    }
}
