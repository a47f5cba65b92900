using OneApp.Utilities.Statemachines;
using Xunit;

namespace OneApp.Tests.Utilities;

public class ExtendedStateMachineTests
{
    private enum S { A, B }

    private enum T { Go, Back, Stray }

    private static ExtendedStateMachine<S, T> Create()
    {
        var sm = new ExtendedStateMachine<S, T>("test", S.A);
        sm.Configure(S.A).Permit(T.Go, S.B);
        sm.Configure(S.B).Permit(T.Back, S.A);
        return sm;
    }

    [Fact]
    public async Task GuardedFireSkipsTriggersTheStateDoesNotPermit()
    {
        var sm = Create();

        await sm.GuardedFireAsync(T.Back);
        Assert.Equal(S.A, sm.State);

        await sm.GuardedFireAsync(T.Go);
        Assert.Equal(S.B, sm.State);
    }

    [Fact]
    public async Task UnhandledTriggerIsIgnoredInsteadOfThrown()
    {
        var sm = Create();

        await sm.LockedFireAsync(T.Stray);

        Assert.Equal(S.A, sm.State);
    }

    [Fact]
    public async Task HistoryKeepsTheLastTenTransitions()
    {
        var sm = Create();
        for (var i = 0; i < 6; i++)
        {
            await sm.LockedFireAsync(T.Go);
            await sm.LockedFireAsync(T.Back);
        }

        var history = sm.GetHistory().ToList();

        Assert.Equal(10, history.Count);
        Assert.Equal("B -> A (Back)", history.Last());
    }
}
