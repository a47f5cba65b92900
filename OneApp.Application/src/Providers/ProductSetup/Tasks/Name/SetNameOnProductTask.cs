/*
 * Renames the product during setup using the name held in the execution context's
 * ProductNameParameter, then restarts Bonjour discovery. Renaming is skipped when the parameters
 * ask for it. When no name parameter exists, the task ends early with no rename and no discovery
 * restart. In multi-speaker mode, the link group's primary speaker gets the trimmed name and each
 * secondary gets that name passed through a postfix format resource; otherwise only the product
 * itself is renamed. Each rename writes to the device and then updates the local ProductInfo so
 * the two match.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Extensions;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Factories;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Name;

public class SetNameOnProductTask : SetupTask<bool>
{
    private readonly IBonjourDiscovery _bonjourDiscovery;
    /// <summary>
    /// Lazy, so the link group manager is only resolved when the multi-speaker path actually runs.
    /// </summary>
    private readonly Lazy<ISpeakerLinkGroupManager> _speakerLinkGroupManager;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("SetNameOnProductTask");

    public SetNameOnProductTask(IBonjourDiscovery bonjourDiscovery, IAppLoader appLoader,
        Lazy<ISpeakerLinkGroupManager> speakerLinkGroupManager)
        : base(appLoader)
    {
        _bonjourDiscovery = bonjourDiscovery;
        _speakerLinkGroupManager = speakerLinkGroupManager;
    }

    /// <summary>
    /// Public and settable, so the caller configures it before execution; when true, the link-group
    /// path below is taken.
    /// </summary>
    public bool UseMultiSpeakerNameLogic { get; set; }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var product = parameters.Product;
        product?.ThrowSetupExceptionIfParameterIsNull("Product", "Needed parameter was null for SetNameOnProductTask");

        // Returns before the discovery restart, so a skipped rename leaves discovery untouched.
        if (parameters.ShouldSkipRename && product != null)
        {
            return;
        }

        var nameParameter = GetParameter<ProductNameParameter>(executionContext);
        // No name was supplied for this run; the task ends without pinging, renaming or restarting
        // discovery.
        if (nameParameter == null)
        {
            return;
        }

        if (!await product.ConnectionManager.PingAsync())
        {
            ErrorMessage = SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage();
            throw new SetupTaskException("Ping to product failed");
        }

        ProgressMessage = parameters.IsFromSettings
            ? new MessageBlock(FeatureResources.ProductSetupSettingName)
            : new MessageBlock(FeatureResources.ConnectToWifiStatusAddProductToAccount);

        if (parameters.IsFromSettings)
        {
            ProgressMessage = new MessageBlock(FeatureResources.ProductSetupSettingName);
        }

        // Surrounding whitespace is removed; a name made only of spaces becomes an empty string,
        // which is not null and is still applied.
        var newFriendlyName = nameParameter?.Name?.Trim();
        if (newFriendlyName is not null)
        {
            if (UseMultiSpeakerNameLogic)
            {
                try
                {
                    var speakerLinkGroupManager = _speakerLinkGroupManager.Value;
                    var primarySpeaker = speakerLinkGroupManager.DeterminePrimaryProduct(product, parameters.SpeakerLinkPairGroup);
                    var secondarySpeakers = await speakerLinkGroupManager.DetermineSecondarySpeakersAsync(parameters, primarySpeaker);
                    var secondaryPostfix = FeatureResources.StereoPairSpeakerWithSecondaryPostfix;
                    // If the postfix resource is null, secondaryName is null and that null is what
                    // each secondary receives.
                    var secondaryName = secondaryPostfix?.SafeFormat(newFriendlyName);

                    // The device is written first; if that call throws, the local FriendlyName is
                    // not changed.
                    await primarySpeaker.DeviceInfo.SetFriendlyNameAsync(newFriendlyName);
                    primarySpeaker.ProductInfo.FriendlyName = newFriendlyName;

                    foreach (var secondarySpeaker in secondarySpeakers)
                    {
                        await secondarySpeaker.DeviceInfo.SetFriendlyNameAsync(secondaryName);
                        secondarySpeaker.ProductInfo.FriendlyName = secondaryName;
                    }
                }
                catch (Exception e)
                {
                    // Any failure in the group path is logged and swallowed, including one partway
                    // through the secondaries; speakers renamed before the failure keep their new
                    // names.
                    _logger.Error(e, "Failed setting multiple speaker name");
                }
            }
            else
            {
                await product.DeviceInfo.SetFriendlyNameAsync(newFriendlyName);
                product.ProductInfo.FriendlyName = newFriendlyName;
            }
        }

        // Runs whenever a name parameter was present, even if nothing was renamed because the name
        // was null or the group path failed.
        _bonjourDiscovery.RestartForDiscovery();
    }
}
