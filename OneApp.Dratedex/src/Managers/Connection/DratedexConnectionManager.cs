/*
 * Keeps a Bonjour-discovered product's notification listener in step with its connection state,
 * using "/Ping" as the health check endpoint handed to the base manager. Both overridden state
 * setters defer to the base class and act only when it reports a change. After a change, listening
 * starts when the manager is both active and connected, and stops otherwise. Secondary products
 * never start or stop the listener.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models.Product;
using OneApp.SharedPlatforms.Managers.Connection;
using OneApp.Utilities.Networking;

namespace OneApp.Dratedex.Managers.Connection;

public class DratedexConnectionManager(
    ProductInfo productInfo,
    IBonjourDiscovery bonjourDiscovery,
    IProductNotificationConnection notifyClient,
    INetworkPlatformAdapter networkPlatformAdapter)
    : BonjourAwareConnectionManager<DratedexConnectionManager>(productInfo, bonjourDiscovery, networkPlatformAdapter,
        healthCheckEndpoint: "/Ping")
{
    private readonly IProductNotificationConnection _notificationClient = notifyClient;

    protected override BonjourLostStrategy LostStrategy => BonjourLostStrategy.Disconnect;

    protected override bool SetActive(bool isActive)
    {
        // The base result gates everything below, so a repeated call with an unchanged value does
        // not restart or stop listening.
        bool stateChanged = base.SetActive(isActive);
        if (stateChanged)
        {
            // Both flags are read after the change, because either one dropping must stop
            // listening.
            if (IsActive && IsConnected)
            {
                StartNotificationClient();
            }
            else
            {
                StopNotificationClient();
            }
        }

        return stateChanged;
    }

    protected override bool UpdateConnectionSubject(bool isReacable)
    {
        // This mirrors SetActive, so a reachability change and an activity change lead to the same
        // start and stop decision.
        bool stateChanged = base.UpdateConnectionSubject(isReacable);
        if (stateChanged)
        {
            if (IsConnected && IsActive)
            {
                StartNotificationClient();
            }
            else
            {
                StopNotificationClient();
            }
        }

        return stateChanged;
    }

    private void StartNotificationClient()
    {
        if (!IsActive)
        {
            Logger.Trace(() => nameof(StartNotificationClient) + "() was called while not active");
            return;
        }

        // A secondary product's listener is left alone here and in StopNotificationClient, so a
        // secondary never starts or stops the shared client.
        if (ProductInfo.IsSecondary)
        {
            Logger.Trace(() => nameof(StartNotificationClient) + "() called on secondary");
            return;
        }

        _notificationClient.StartListening();
    }

    private void StopNotificationClient()
    {
        if (ProductInfo.IsSecondary)
        {
            return;
        }

        _notificationClient.StopListening();
    }
}
