using OneApp.Utilities.Statemachines;
using OneApp.Utilities.Statemachines.Network;
using Xunit;

namespace OneApp.Tests.Application;

public class NetworkStateTests
{
    // The network service fires its own trigger names and reads its own state names off the
    // machine the factory builds; each row is the trigger order of one connectivity pass.
    [Theory]
    [InlineData(NetworkState.ConnectedToCloudRemote, NetworkTrigger.CloudConfirmed, NetworkTrigger.DeviceConnectedToWifi)]
    [InlineData(NetworkState.ConnectedWithInet, NetworkTrigger.CloudConfirmed, NetworkTrigger.WanConnectivityLost)]
    [InlineData(NetworkState.ConnectedNoInet, NetworkTrigger.DeviceConnectedToWifi)]
    [InlineData(NetworkState.Offline, NetworkTrigger.PhysicalConnectivityLost)]
    public async Task ConnectivityPassEndsInTheStateTheServiceReportsOn(NetworkState expected, params NetworkTrigger[] triggers)
    {
        var machine = StateMachineFactory.CreateNetworkServiceStateMachine();

        foreach (var trigger in triggers)
        {
            await machine.GuardedFireAsync(trigger);
        }

        Assert.Equal(expected, machine.State);
    }
}
