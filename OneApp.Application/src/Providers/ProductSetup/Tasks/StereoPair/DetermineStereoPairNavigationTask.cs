/*
 * Checks that the peer search found at least one available candidate before the stereo pair flow
 * goes on. With none, it sets the no-peers error message, skips the component and throws.
 * Otherwise it publishes analytics with the time since the potential-peers mark.
 */
using System.Linq;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Exceptions;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Logging;
using OneApp.Utilities.Factories;

namespace OneApp.Application.Providers.ProductSetup.Tasks.StereoPair;

public class DetermineStereoPairNavigationTask : SetupTask<bool>
{
    private readonly ITinyMessengerHub _messengerHub;
    public DetermineStereoPairNavigationTask(IAppLoader appLoader, ITinyMessengerHub messengerHub) : base(appLoader)
    {
        _messengerHub = messengerHub;
    }

    protected override void OnExecute(
        SetupParameters parameters,
        SetupExecutionContext executionContext)
    {
        var product = parameters.Product;

        // The test is true when PotentialPeers is null, because null != false. It is also true
        // when every peer is NotAvailable, which includes an empty list, since All returns true
        // for no elements.
        if (parameters.PotentialPeers?.All(p => p.NotAvailable) != false)
        {
            _logger.Info("Unable to find possible candidates");

            // The product's display name goes into the message, and a null product passes null.
            SetErrorMessage(
                SetupErrorMessageFactory.StereoPairMozartMessagesFactory.ConstructStereoPairNoPeersErrorMessage(
                    product?.ProductType.DisplayName), "no peers");

            // Skipping the component and then throwing ends this stereo pair attempt with the
            // message set above.
            executionContext.SkipCurrentComponent = true;
            throw new SetupTaskException("Failed to find peers");
        }
        
        _messengerHub.Publish(
            ConnectedAudioStereoPairAnalyticsMessageBase.GotPotentialPeersSucces(
                parameters.ProductInfo,
                parameters.Product?.ProductType,
                PerfTrace.Elapsed("POTENTIALPEERS")));

    }


    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DetermineStereoPairNavigationTask));
}
