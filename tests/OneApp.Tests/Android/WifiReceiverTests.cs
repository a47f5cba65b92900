using Android.Net;
using OneApp.Core.Models.Networking;
using OneApp.Platforms.Android.Services.Networking;
using Xunit;

namespace OneApp.Tests.Android;

public class WifiReceiverTests
{
    [Fact]
    public void AWifiLossIsReportedOnceAndAvailabilityOnlyAfterALoss()
    {
        var receiver = new WifiReceiver(NetworkCallbackFlags.None);
        var states = new List<WifiStates>();
        receiver.WifiStateChanged += (_, state) => states.Add(state);
        var network = new Network(7);

        receiver.OnAvailable(network);
        receiver.OnLost(network);
        receiver.OnUnavailable();
        receiver.OnAvailable(network);
        receiver.OnAvailable(network);

        Assert.Equal(new[] { WifiStates.NoWifiConnected, WifiStates.WifiConnected }, states);
    }
}
