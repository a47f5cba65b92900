/*
 * Builds the list of possible stereo-pair peers when the digital power link protocol is used. The
 * product, the start type and stereo capability are checked first, and a failed check skips the
 * phase. Connected products are then filtered and stored as SpeakerLinkPeer entries in
 * parameters.PotentialPeers.
 */
using System.Linq;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Logging;

namespace OneApp.Application.Providers.ProductSetup.Tasks.StereoPair;

public class DetermineStereoPairDPLTask : SetupTask<bool>
{
    private readonly IAppManagers _appManagers;

    public DetermineStereoPairDPLTask(IAppLoader appLoader, IAppManagers appManagers) : base(appLoader)
    {
        _appManagers = appManagers;
    }

    protected override void OnExecute(
        SetupParameters parameters,
        SetupExecutionContext executionContext)
    {
        base.OnExecute(parameters, executionContext);

        // Only the digital power link path is handled here; otherwise the task returns without
        // changes.
        if (!parameters.UseDigitalPowerLinkProtocol)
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

        // Only starts from the settings allow this; a first-time setup skips the phase.
        if (parameters.StartType != SetupStartType.FactorySetup)
        {
            _logger.Info("Stereo pair is skipped as FTS is in progress");
            executionContext.SkipCurrentPhase = true;
            return;
        }

        // A product that cannot stereo pair skips the phase instead of producing an empty peer
        // list.
        if (!parameters.Product.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair)
        {
            _logger.Info("Product doesnt support stereo pairing");
            executionContext.SkipCurrentPhase = true;
            return;
        }

        // Candidates are connected, stereo-capable, not the product being set up and not already
        // in a pair. The query is lazy and runs when the peers list is built below.
        var products = _appManagers.ProductList.Products.Where(x =>
             x.IsConnected
             && x.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair
             && !x.Equals(product) 
             && !x.ProductInfo.IsInPair);

        // For example, a settings start on a build that is neither RCProduction nor RCDev keeps
        // candidates of any family. Every other case keeps only those with the same family name.
        if (!parameters.IsFromSettings || StaticBuildTypeManager.CurrentBuildType is BuildTypes.RCProduction or BuildTypes.RCDev)
        {
            // Only consider products from same family when pairing from setup
            products = products.Where(x => product.ProductType.FamilyName.Equals(x.ProductType.FamilyName));
        }

        Unfinished.SpeakerLink.TODO("Check speaker link protocol version");

        // Each candidate becomes a peer built from its IP address and serial, and the new list
        // replaces any previous one.
        parameters.PotentialPeers = [.. products.Select(p => new SpeakerLinkPeer(p.ProductInfo.IpAddress, p.ProductInfo.Serial, false))];
    }

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DetermineStereoPairDPLTask));
}
