using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.TrueWireless;
using OneApp.Managers.Product.ProductControl;
using OneApp.SharedPortableAudio.Interfaces;
using Xunit;
using static OneApp.Tests.Helpers.SpeakerFavoriteAssignerTests;

namespace OneApp.Tests.ProductControl;

/// <summary>Two connected portable speakers paired for stereo from the app; the leader reports its TrueWireless state.</summary>
public class StereoPairingManagerTests
{
    private readonly StereoPairingManager _manager = new(Fake.Of<IProductList>((_, _) => null), Fake.Of<ITinyMessengerHub>((_, _) => null));
    private EventHandler<TrueWirelessRead> _reports;
    private bool _paired = true;

    /// <summary>A connected speaker whose pair request has it report its state (paired while _paired) before the request returns.</summary>
    private IPortableProduct Speaker()
    {
        var pairing = Fake.Of<IPortableStereoPairingManager>((m, a) => m.Name switch
        {
            "add_TrueWirelessChanged" => _reports = (EventHandler<TrueWirelessRead>)a[0],
            "get_IsPaired" => _paired,
            "PairToAsync" => Report(),
            "UnpairAsync" => Task.FromResult(true),
            _ => null
        });
        return Fake.Of<IPortableProduct>((m, _) => m.Name switch { "get_StereoPairing" => pairing, "get_IsConnected" => true, _ => null });
    }

    private Task<bool> Report()
    {
        _reports?.Invoke(this, new TrueWirelessRead());
        return Task.FromResult(true);
    }

    [Fact]
    public async Task ALeaderReportingPairedWhileThePairRequestRunsIsPaired()
    {
        var pair = await _manager.PairDeluxeProductsAsync(Speaker(), Speaker(), ChannelSettings.Left).WaitAsync(TimeSpan.FromSeconds(5));

        Assert.NotNull(pair);
    }

    [Fact]
    public async Task APairingStartedSoonAfterACompletedOneIsNotEndedByTheEarlierOnesTimer()
    {
        Assert.NotNull(await _manager.PairDeluxeProductsAsync(Speaker(), Speaker(), ChannelSettings.Left));
        await Task.Delay(TimeSpan.FromSeconds(4));
        _paired = false;
        var second = _manager.PairDeluxeProductsAsync(Speaker(), Speaker(), ChannelSettings.Left);

        // The leader reports paired 32 seconds after the first pairing started, 28 into the second's 30-second wait.
        await Task.Delay(TimeSpan.FromSeconds(28));
        _paired = true;
        Report();

        Assert.NotNull(await second);
    }
}
