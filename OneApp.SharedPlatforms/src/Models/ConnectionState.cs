namespace OneApp.SharedPlatforms.Models;

/// <summary>
/// Connection States as per ODN characteristic notifications value
/// </summary>
public enum ConnectionState
{
    /// <summary>
    /// Values follow the ODN characteristic notifications, so do not renumber them.
    /// </summary>
    NotConnected = 0,
    EthernetConnected = 1,
    SoftAp = 2,
    Connecting = 3,
    ConnectedWifiStrengthHigh = 4,
    ConnectedWifiStrengthMedium = 5,
    ConnectedWifiStrengthLow = 6
}
