/*
 * Sets the Seoul product and each of its secondary speakers to the listening mode named "social"
 * after pairing. The available modes are fetched only when parameters doesn't already hold them.
 * Other product types are left unchanged, and a missing mode list or a missing social mode is only
 * logged as a warning.
 */
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.ProductSetupStates;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Providers;
using OneApp.Logging;

namespace OneApp.Application.Providers.ProductSetup.Tasks.StereoPair;

public class SetDefaultListeningModeTask : SetupTask<bool>
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SetDefaultListeningModeTask));
    private readonly ISpeakerLinkGroupManager _speakerLinkGroupManager;

    public SetDefaultListeningModeTask(IAppLoader appLoader, ISpeakerLinkGroupManager speakerLinkGroupManager)
        : base(appLoader)
    {
        _speakerLinkGroupManager = speakerLinkGroupManager;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        //Only needed for seoul, so wont bother generalizing before we actually implement other products
        if (parameters.Product.ProductType.Equals(ProductTypeFactory.AllProducts.Seoul) is true)
        {
            if (parameters.MozartListeningModes is null)
            {
                // The fetched list is stored on parameters, so later readers reuse it instead of
                // asking the product again.
                parameters.MozartListeningModes = await parameters.Product.ListeningMode.GetAvailableListeningModesAsync();
            }
            if (parameters.MozartListeningModes is not null)
            {
                // The name is matched without regard to case, so "Social" or "SOCIAL" also
                // qualify; modes with a null name never match.
                var social = parameters.MozartListeningModes.FirstOrDefault(x => x.Name?.ToLower() == "social");
                if (social is not null)
                {
                    var secondarySpeakers = await _speakerLinkGroupManager.DetermineSecondarySpeakersAsync(parameters, parameters.Product);
                    // The product is put in front of its secondaries, and all of them get the same
                    // mode id in parallel; if any call fails, awaiting WhenAll throws.
                    await Task.WhenAll(secondarySpeakers.Prepend(parameters.Product).Select(p => p.ListeningMode.SetActiveListeningModeAsync(social.Id)));
                }
                else
                {
                    _logger.Warn("Could not find social, sound modes available: " + string.Join(",", parameters.MozartListeningModes.Select(x => x.Name)));
                }
            }
            else
            {
                _logger.Warn("No sound modes to choose from");
            }
        }
    }
}
