/*
 * Works out which speakers can form a stereo pair with the product being set up, and stores them
 * in parameters.PotentialPeers for later setup steps, or marks the phase skipped. OnExecuteAsync
 * picks one of three paths. It does nothing when the Digital Power Link protocol is in use, runs a
 * two-product check for dual setup, or polls the product's SpeakerLink peers during a normal
 * first-time setup. Both search paths rely on DetectReversePeerAsync, which confirms that a
 * candidate also lists the product among its own peers. Every polling loop shares the same limit
 * of 10 attempts, two seconds apart.
 */
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.ProductSetupStates;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Core.Models.Product.StateMachine;
using OneApp.Core.Providers;
using OneApp.Logging;
using OneApp.Mozart.Interfaces;
using OneApp.Mozart.Models;
using OneApp.Strings;

namespace OneApp.Application.Providers.ProductSetup.Tasks.StereoPair;

public class DetermineStereoPairTask : SetupTask<bool>
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DetermineStereoPairTask));
    private readonly Lazy<IProductList> _productList;

    /// <summary>
    /// Both polling loops stop after this many GetPeersAsync attempts; with the delay below, one
    /// loop waits up to about 20 seconds (10 × 2 s) before giving up.
    /// </summary>
    private static readonly int _peerRetryCount = 10;
    private static readonly TimeSpan _peerRetryDelay = TimeSpan.FromSeconds(2);

    public DetermineStereoPairTask(IAppLoader appLoader, Lazy<IProductList> productList)
        : base(appLoader)
    {
        _productList = productList;
    }

    /// <summary>
    /// The list is resolved on first use, so it is only created once a normal setup reaches the
    /// peer lookup.
    /// </summary>
    private IProductList ProductList => _productList.Value;

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        // DetermineStereoPairUsingDigitalPowerLinkTask sets this flag; when it is set, no peers
        // are searched and the phase is not marked skipped.
        if (parameters.UseDigitalPowerLinkProtocol)
        {
            return;
        }
        var product = parameters.Product;
        if (product is null)
        {
            _logger.Error("Product not available");
            executionContext.SkipCurrentPhase = true;
            return;
        }

        // Dual setup needs both the pair and the second product, and it is checked before the
        // start type and capability, so those checks don't apply to it.
        if (parameters.SetupProductPair is not null && parameters.SecondProduct is not null)
        {
            _logger.Info("Start determine stereo pair for dual set up");
            parameters.PotentialPeers = await DetermineForDualSetupAsync(product, parameters.SecondProduct, cancellationToken);
            return;
        }

        // Any start type other than First ends the phase here.
        if (parameters.StartType != SetupStartType.First)
        {
            _logger.Info("Stereo pair is skipped as FTS is in progress");
            executionContext.SkipCurrentPhase = true;
            return;
        }

        if (parameters.Product.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair is false)
        {
            _logger.Info("Product doesnt support stereo pairing");
            executionContext.SkipCurrentPhase = true;
            return;
        }

        _logger.Info("Start determine stereo pair for normal set up");
        parameters.PotentialPeers = await DetermineForNormalSetupAsync(parameters, product, cancellationToken);
    }

    private async Task<List<SpeakerLinkPeer>> DetermineForDualSetupAsync(IProduct product, IProduct secondaryProduct, CancellationToken cancellationToken)
    {
        _logger.Info("Looking for peers for product: " + product.FriendlyName + " serial: " + product.ProductInfo.Serial);

        // Both directions are checked at once: the first call asks whether secondaryProduct lists
        // product, the second whether product lists secondaryProduct. Each call polls up to 10
        // times, so this takes about 20 seconds when one side never sees the other.
        SpeakerLinkPeer[] tasks = await Task.WhenAll(DetectReversePeerAsync(product, secondaryProduct, cancellationToken), DetectReversePeerAsync(secondaryProduct, product, cancellationToken));
        // If either direction fails, no pair is proposed.
        if (tasks.Any(p => p.NotAvailable))
        {
            return [];
        }
        // Only the first call builds its peer from secondaryProduct's serial, so this keeps that
        // single entry, which is available.
        return tasks.Where(p => p.SerialNumber == secondaryProduct.ProductInfo.Serial).ToList();
    }

    private async Task<List<SpeakerLinkPeer>> DetermineForNormalSetupAsync(SetupParameters parameters, IProduct product, CancellationToken cancellationToken)
    {
        _logger.Info("Looking for peers for product: " + product.FriendlyName + " serial: " + product.ProductInfo.Serial);
        int count = 0;
        // Each attempt reads the product's peers; if none checks out, the loop waits 2 seconds and
        // tries again, returning an empty list after 10 attempts.
        while (count < _peerRetryCount)
        {
            List<SpeakerLinkPeer>? potentialSecondaries = await product.SpeakerLink.GetPeersAsync();
            if (potentialSecondaries?.Any() == true)
            {
                _logger.Debug(() => string.Join(Environment.NewLine, potentialSecondaries.Select(p => "Found peer: " + p.SerialNumber)));

                // Peers are mapped by serial to products on the account; peers that don't resolve,
                // or whose type lacks stereo pair support, are dropped. The query is lazy and runs
                // again each time it is enumerated.
                IEnumerable<IProduct> secondaryProducts = potentialSecondaries
                    .Select(s => ProductList.ResolveBySerialNumber(s.SerialNumber))
                    .Where(p => p?.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair.Equals(true) == true);

                _logger.Info("Secondaries speakers found on account \n" + string.Join("\n", secondaryProducts.Select(x => x.FriendlyName)));
                // Example: peers A and B, where only A resolves to a supported product on the
                // account; B is logged here, and only A goes on to the reverse check.
                var peersNotOnAccount = potentialSecondaries.Where(x => secondaryProducts.All(s => s.ProductInfo.Serial != x.SerialNumber));
                if (peersNotOnAccount.Any())
                {
                    _logger.Info("Peers found but not on account \n" + string.Join("\n", peersNotOnAccount.Select(x => x.SerialNumber)));
                }
                // Outside settings, and always on SnArc or SnBeam builds, only candidates from the
                // product's own family are kept.
                if (!parameters.IsFromSettings
                    || new[] { BuildTypes.SnArc, BuildTypes.SnBeam }.Contains(StaticBuildTypeManager.CurrentBuildType))
                {
                    secondaryProducts = secondaryProducts.Where(x => product.ProductType.FamilyName.Equals(x.ProductType.FamilyName));
                }
                //This will ask if the connection is from either way in the peer definition.
                //Ask if the peer found can see back the current product
                SpeakerLinkPeer[] crossPeer = await Task.WhenAll(secondaryProducts.Select(potentialSecondary => DetectReversePeerAsync(product, potentialSecondary, cancellationToken)));
                _logger.Debug(() => string.Join(Environment.NewLine,
                    crossPeer.Select(p => $"{p.SerialNumber} is a peer that can {(p.NotAvailable ? "NOT" : string.Empty)} see the current product {product.FriendlyName}")
                ));
                // One candidate that sees the product back is enough; the returned list still
                // holds every checked candidate, and the others are flagged NotAvailable.
                if (crossPeer.Any(p => !p.NotAvailable))
                {
                    return [..crossPeer];
                }
            }
            // If the token is cancelled, this wait throws instead of returning an empty list.
            await Task.Delay(_peerRetryDelay, cancellationToken);
            count++;
        }
        return [];
    }

    private async Task<SpeakerLinkPeer> DetectReversePeerAsync(IProduct product, IProduct potentialSecondary, CancellationToken cancellationToken)
    {
        // The loop breaks on the first match, so this is true only when some attempt found the
        // product's serial in the candidate's peer list.
        bool available = false;
        var count = 0;
        while (count < _peerRetryCount)
        {
            List<SpeakerLinkPeer>? peers = await potentialSecondary.SpeakerLink.GetPeersAsync();
            if (peers?.Any() == true)
            {
                //Recordings can still be on the old "full" product type,
                // and then the reverse lookup will not return the product here.
                //Eg. the soundbar only recognizes full speaker, but the original primary left is "play 3 as full speaker"
                available = peers.Any(p => p.SerialNumber == product.ProductInfo.Serial);
                if (available)
                {
                    break;
                }
            }
            await Task.Delay(_peerRetryDelay, cancellationToken);
            count++;
        }
        // The result describes the candidate (its IP address and serial), not the product, with
        // NotAvailable set when no attempt matched.
        return new SpeakerLinkPeer(potentialSecondary.ProductInfo.IpAddress, potentialSecondary.ProductInfo.Serial, notAvailable: !available);
    }
}
