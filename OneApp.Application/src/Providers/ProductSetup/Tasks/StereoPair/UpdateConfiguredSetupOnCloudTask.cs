using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Cloud;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Logging;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks.StereoPair;

/// <summary>
/// Updates the configured setup on the cloud.
/// This task will be used to update the primary and secondary (if applicable) speakers on the cloud.
/// </summary>
public class UpdateConfiguredSetupOnCloudTask : SetupTask<bool>
{
    #region Members

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(UpdateConfiguredSetupOnCloudTask));

    private readonly IRepository _repository;
    private readonly ISpeakerLinkGroupManager _speakerLinkGroupManager;

    #endregion

    #region Constructors

    /// <summary>
    /// Instantiates a UpdateConfiguredSetupOnCloudTask.
    /// </summary>
    public UpdateConfiguredSetupOnCloudTask(IAppLoader appLoader,
        IRepository repository,
        ISpeakerLinkGroupManager speakerLinkGroupManager) : base(appLoader)
    {
        _repository = repository;
        _speakerLinkGroupManager = speakerLinkGroupManager;
    }

    #endregion

    #region Overrides

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        // A product that is not in a pair, or has no pair group, has nothing to record, so the
        // component is skipped.
        if (!parameters.Product.ProductInfo.IsInPair || parameters.SpeakerLinkPairGroup == null)
        {
            executionContext.SkipCurrentComponent = true;
            return;
        }

        IProduct primarySpeaker;
        // For a newly added pair the primary comes from the setup pair itself; a missing primary
        // skips the component rather than guessing one from the group.
        if (parameters.SetupPair.PairAdded)
        {
            primarySpeaker = parameters.SetupPair.PrimaryProduct;
            if (primarySpeaker == null)
            {
                executionContext.SkipCurrentComponent = true;
                return;
            }
        }
        else
        {
            primarySpeaker = _speakerLinkGroupManager.DeterminePrimaryProduct(parameters.Product, parameters.SpeakerLinkPairGroup);
        }

        var secondarySpeakers = await _speakerLinkGroupManager.DetermineSecondarySpeakersAsync(parameters, primarySpeaker);

        // The primary is written first with the list of secondaries, and every secondary
        // afterwards receives the primary's serial, so each side of the pair refers to the other.
        await UpdateConfigInCloudAsync(primarySpeaker, secondarySpeakers, primarySpeaker.ProductInfo.Serial);

        foreach (var speaker in secondarySpeakers)
        {
            // Null entries in the secondary list are skipped instead of being sent to the cloud.
            if (speaker is not null)
                await UpdateConfigInCloudAsync(speaker, null, primarySpeaker.ProductInfo.Serial);
        }
    }

    /// <summary>
    /// Updates the device cloud configuration for the specified speaker.
    /// </summary>
    /// <param name="speaker">The speaker product to be updated in the cloud.</param>
    /// <param name="secondarySpeakers">The collection of secondary speakers to associate, if any.</param>
    /// <param name="primarySerial">The serial number of the primary speaker, or null if not applicable.</param>
    /// <returns>A task that represents the asynchronous update operation.</returns>
    private async Task UpdateConfigInCloudAsync(IProduct speaker, List<IProduct> secondarySpeakers, string primarySerial)
    {
        // A speaker reporting no role falls back to a default role, so the configuration is still
        // written.
        var role = await speaker.SpeakerLink.GetSpeakerRoleAsync() ?? new SpeakerLinkPairRole();
        var configuration = speaker.ProductInfo.GetDeviceCloudConfigurationOrDefault();
        configuration.Role = role.Role.ToCloud();
        configuration.Channel = role.Channel.ToCloud();
        // Only a speaker whose role is Secondary stores the primary serial; every other role gets
        // null, even when a serial is passed in.
        configuration.Primary = role.Role == SpeakerLinkRole.Secondary ? primarySerial : null;
        // A null list clears the secondaries rather than keeping earlier values; secondaries are
        // passed only for the primary call.
        configuration.Secondaries = secondarySpeakers?.Select(x => x.ProductInfo.Serial).ToList();

        // A primary serial together with a non-empty secondary list is only logged; the update
        // still goes ahead with both values.
        if (!string.IsNullOrEmpty(primarySerial) && secondarySpeakers?.Any() == true)
            _logger.Warn($"Cannot assing both primary ({primarySerial}) and secondary ({string.Join(", ", secondarySpeakers.Select(x => x.ProductInfo.Serial))}) speakers in the same setup");

        // The local copy is updated before the cloud call, so it stays changed even if the
        // repository call fails.
        speaker.ProductInfo.UpdateDeviceCloudConfiguration(configuration);

        await _repository.UpdateDeviceSetupAsync(speaker.ProductInfo.Serial, configuration);
    }

    #endregion
}
