using OneApp.Utilities.Helpers;
using OneApp.Utilities.Statemachines;
using OneApp.Utilities.Statemachines.Network;
using Xunit;

namespace OneApp.Tests.Utilities;

public class StateMachineWithTimeoutTests
{
    [Fact]
    public async Task StableEventCarriesSourceAndSettledStateAfterTheDelay()
    {
        var sm = new StateMachineWithTimeout<NetworkState, NetworkTrigger>("test", NetworkState.Unknown, TimeSpan.FromMilliseconds(300));
        sm.Configure(NetworkState.Unknown).Permit(NetworkTrigger.CloudConnected, NetworkState.CloudOnly);
        var initial = new TaskCompletionSource();
        var stable = new TaskCompletionSource<StateChangedEventArgs<NetworkState>>();
        sm.OnStateStable += (_, e) => { if (e.To == NetworkState.CloudOnly) stable.TrySetResult(e); else initial.TrySetResult(); };
        // The initial state's own timer runs first, so it can't race the transition below.
        await initial.Task.WaitAsync(TimeSpan.FromSeconds(2));

        await sm.GuardedFireAsync(NetworkTrigger.CloudConnected);
        Assert.False(sm.StableState);

        var args = await stable.Task.WaitAsync(TimeSpan.FromSeconds(2));
        Assert.Equal(NetworkState.Unknown, args.From);
        Assert.True(sm.StableState);
    }

    [Fact]
    public async Task NetworkMachineCombinesLinksAndFallsBack()
    {
        var sm = StateMachineFactory.CreateNetworkServiceStateMachine();

        await sm.GuardedFireAsync(NetworkTrigger.CloudConnected);
        await sm.GuardedFireAsync(NetworkTrigger.LocalConnected);
        Assert.Equal(NetworkState.Connected, sm.State);

        await sm.GuardedFireAsync(NetworkTrigger.LocalDisconnected);
        Assert.Equal(NetworkState.CloudOnly, sm.State);
    }

    [Fact]
    public void VersionTextIsShownWithThreePartsOrNotAtAll()
    {
        Assert.Equal("1.2.3", VersionHelper.ProductSoftwareVersion("1.2.3.4"));
        Assert.Equal("1.2", VersionHelper.ProductSoftwareVersion("1.2"));
        Assert.Null(VersionHelper.ProductSoftwareVersion("beta"));
    }
}
