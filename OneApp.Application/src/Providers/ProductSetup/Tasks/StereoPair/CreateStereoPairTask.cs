/*
 * Drives a stereo-pair setup step over the speaker-link interface: the primary speaker is put into
 * primary mode, then the secondary is told to join it by the primary's serial, and the task waits
 * for the primary to report that secondary. Change events from the primary and polls of its
 * secondaries list both feed one TaskCompletionSource, and the wait runs in a 20-second round,
 * then 10-second rounds, inside a 100-second limit. A found secondary is checked by querying its
 * role at the address the primary reports. Device cloud configurations are then updated and
 * success analytics published. Failures break pairing mode, set an error message and throw
 * SetupTaskException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Extensions;
using OneApp.Application.Models.Messaging;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Exceptions;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Core.Models.Product.SpeakerLink.Enums;
using OneApp.Core.Models.ProductSetup.Directives;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Factories;

namespace OneApp.Application.Providers.ProductSetup.Tasks.StereoPair;

/// <summary>
/// The work runs in OnExecuteAsync. Progress is reported through ProgressMessage, and failures
/// through SetErrorMessage plus a thrown SetupTaskException.
/// </summary>
public class CreateStereoPairTask : SetupTask<bool>
{
    private readonly ITinyMessengerHub _messengerHub;

    public CreateStereoPairTask(IAppLoader appLoader, ITinyMessengerHub messengerHub)
        : base(appLoader)
    {
        _messengerHub = messengerHub;
    }

    protected override async Task OnExecuteAsync(
        SetupParameters parameters,
        SetupExecutionContext executionContext,
        CancellationToken cancellationToken = default)
    {
        // When the digital power link protocol is in use, this task returns without sending
        // commands to the speakers and without skipping the phase.
        if (parameters.UseDigitalPowerLinkProtocol)
        {
            return;
        }

        // With no second product outside a settings start there is nothing to pair, so the phase
        // is skipped rather than failed.
        if (parameters is { SecondProduct: null, IsFromSettings: false })
        {
            executionContext.SkipCurrentPhase = true;
            return;
        }

        // Both roles must be resolved from the pair group; a missing one fails with the generic
        // message before any command is sent.
        var (primarySpeaker, secondarySpeaker) = parameters.SpeakerLinkPairGroup.GetPrimaryAndSecondary();

        if (primarySpeaker is null || secondarySpeaker is null)
        {
            throw new SetupTaskException(FeatureResources.StereoPairingFailedGeneric);
        }


        // The pairing-ongoing objects of both products are held for the whole attempt and disposed
        // when the block exits, whether it completes or throws.
        using (primarySpeaker.Product.ProductInfo.PairingOngoing)
        using (secondarySpeaker.Product.ProductInfo.PairingOngoing)
        {
            // This source is completed by the first secondaries list that contains this secondary,
            // whether it comes from the event or from a poll. Later completions are ignored
            // because only TrySet calls are used.
            var tcsSecondaryChanged = new TaskCompletionSource<List<SpeakerLinkSecondary>>();
            ProgressMessage = new(FeatureResources.StereoPairingStarted);

            try
            {
                // Subscribing before any command is sent means a change raised while the commands
                // run is not missed. The finally block removes the handler on every exit.
                primarySpeaker.Product.SpeakerLink.SpeakerLinkSecondariesChanged += SecondaryChanged;

                if (!await primarySpeaker.Product.SpeakerLink.SetPrimarySpeakerAsync(primarySpeaker.SpeakerLinkRole.Channel))
                {
                    SetErrorMessage(SetupErrorMessageFactory.StereoPairMozartMessagesFactory.ConstructStereoPairGenericErrorMessage(), "generic error");
                    throw new SetupTaskException(FeatureResources.StereoPairingFailedGeneric);
                }

                // Give primary some time to ready for pairing
                await Task.Delay(TimeSpan.FromSeconds(2));

                // The secondary is pointed at the primary by serial, and each speaker keeps the
                // channel from its own role.
                if (!await secondarySpeaker.Product.SpeakerLink.SetSecondarySpeakerForAsync(primarySpeaker.Product.ProductInfo.Serial, secondarySpeaker.SpeakerLinkRole.Channel))
                {
                    // The primary leaves pairing mode first, so it is not left waiting for a
                    // secondary that did not accept the command.
                    await primarySpeaker.Product.SpeakerLink.BreakPairingModeAsync();
                    SetErrorMessage(SetupErrorMessageFactory.StereoPairMozartMessagesFactory.ConstructStereoPairGenericErrorMessage(), "generic error");
                    throw new SetupTaskException(FeatureResources.StereoPairingFailedGeneric);
                }

                PerfTrace.TimeMark("CREATESTEREOPAIR");

                // Ends the wait for secondaries after 100 seconds, or earlier when the caller's
                // token is canceled.
                var ctsTimeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                ctsTimeout.CancelAfter(TimeSpan.FromSeconds(100));

                // On timeout the completion source is canceled, so a pending WhenAny returns at
                // once and the loop condition then ends the wait.
                using var ctrSecondaryChanged = ctsTimeout.Token.Register(() => tcsSecondaryChanged.TrySetCanceled());

                int msg = 0;

                // Whichever finishes first, the event or the delay, decides whether the list comes
                // from the event or from a poll of the primary.
                var result = await Task.WhenAny(
                    tcsSecondaryChanged.Task,
                    Task.Delay(TimeSpan.FromSeconds(20)));

                var speakerLinkSecondaries = await GetSpeakerLinkSecondariesAsync(result);

                // With nothing found, the 20-second first round is followed by 10-second rounds
                // until the 100-second limit, about eight of them, not counting the time spent
                // polling.
                while (!ctsTimeout.IsCancellationRequested && !speakerLinkSecondaries.Any())
                {
                    msg++;

                    // msg counts the rounds and cycles through four waiting texts. Rounds 1, 2 and
                    // 3 show texts 1 to 3, round 4 gives remainder 0 and text 4, and round 5
                    // starts again at text 1.
                    ProgressMessage = (msg % 4) switch
                    {
                        1 => new MessageBlock(FeatureResources.GeneralLoadingWaitingText1),
                        2 => new MessageBlock(FeatureResources.GeneralLoadingWaitingText2),
                        3 => new MessageBlock(FeatureResources.GeneralLoadingWaitingText3),
                        _ => new MessageBlock(FeatureResources.GeneralLoadingWaitingText4)
                    };

                    result = await Task.WhenAny(
                        tcsSecondaryChanged.Task,
                        Task.Delay(TimeSpan.FromSeconds(10)));

                    speakerLinkSecondaries = await GetSpeakerLinkSecondariesAsync(result);
                }

                // CleanupAndThrowFailureAsync always throws, so nothing below runs when no
                // secondary was found.
                if (!speakerLinkSecondaries.Any())
                {
                    Logger.Info("Unable to find secondaries from the stereo pair in a fashionable time");
                    executionContext.SkipCurrentComponent = true;
                    await CleanupAndThrowFailureAsync(primarySpeaker, secondarySpeaker);
                }

                // Base URL validation gets its own 10-second budget, separate from the wait above.
                var ts = new CancellationTokenSource(TimeSpan.FromSeconds(10));

                if (!await ValidateSecondaryBaseUrlAsync(primarySpeaker, secondarySpeaker, speakerLinkSecondaries, ts.Token))
                {
                    executionContext.SkipCurrentComponent = true;
                    await CleanupAndThrowFailureAsync(primarySpeaker, secondarySpeaker);
                }

                // The primary's cloud configuration is rebuilt with the serial of every reported
                // secondary.
                UpdateDeviceConfig(primarySpeaker, speakerLinkSecondaries.Select(x => x.SerialNumber));

                var secondary = speakerLinkSecondaries.FindByProduct(secondarySpeaker.Product);

                // Only when the primary reports an address for this secondary is its configuration
                // rebuilt and its IpAddress replaced. The configuration update runs before the
                // address changes.
                if (secondary?.BaseUrl is { } baseUrl)
                {
                    // We dont want to switch our configured address to something that isn't
                    // valid on this network, so reset it.
                    UpdateDeviceConfig(secondarySpeaker);
                    secondarySpeaker.Product.ProductInfo.IpAddress = baseUrl;
                }

                _logger.Info("Found secondary when stereo pairing: " + secondarySpeaker.Product.FriendlyName);

                // The analytics carry the time since the potential-peers mark and the time since
                // both pairing commands succeeded.
                _messengerHub.Publish(
                    ConnectedAudioStereoPairAnalyticsMessageBase.Success(
                        parameters.ProductInfo,
                        parameters.Product?.ProductType,
                        PerfTrace.Elapsed("POTENTIALPEERS"),
                        PerfTrace.Elapsed("CREATESTEREOPAIR")));
            }
            catch (Exception e) when (e is not SetupTaskException)
            {
                // The when filter means only exceptions other than SetupTaskException reach this
                // block. They are logged and turned into the generic error message without being
                // rethrown. A SetupTaskException passes out to the caller.
                _logger.Error(e, "Create stereo pair task failed");

                SetErrorMessage(SetupErrorMessageFactory.StereoPairMozartMessagesFactory.ConstructStereoPairGenericErrorMessage(), "generic error");
            }
            finally
            {
                primarySpeaker.Product.SpeakerLink.SpeakerLinkSecondariesChanged -= SecondaryChanged;
            }

            // Local func to avoid exposure of inner TCS being completed
            void SecondaryChanged(object? s, List<SpeakerLinkSecondary>? e) => SecondaryChangedHandler(e);

            // Returns true and completes the shared source only when the list contains the
            // secondary's product. A null list, or one without that product, leaves the source
            // pending.
            bool SecondaryChangedHandler(List<SpeakerLinkSecondary>? e)
            {
                if (e?.FindByProduct(secondarySpeaker.Product) is null)
                {
                    return false;
                }

                tcsSecondaryChanged.TrySetResult(e);
                
                return true;
            }

            // Takes the task that won WhenAny. A completed, non-canceled completion source yields
            // its list directly. A finished delay or a canceled source falls back to asking the
            // primary for its secondaries.
            async Task<List<SpeakerLinkSecondary>> GetSpeakerLinkSecondariesAsync(Task result)
            {
                if (!result.IsCanceled && result is Task<List<SpeakerLinkSecondary>> { Result: { } task })
                {
                    return task;
                }

                var speakerLinkSecondaries = await primarySpeaker.Product.SpeakerLink.GetSpeakerLinkSecondariesAsync();

                // A polled list that contains the secondary also completes the source, so the next
                // WhenAny returns at once. Otherwise the empty list keeps the loop going.
                if (SecondaryChangedHandler(speakerLinkSecondaries))
                {
                    return speakerLinkSecondaries;
                }

                return [];
            }
        }
    }

    /// <summary>
    /// Builds a new cloud configuration from the product's current one and the optional secondary
    /// serials, then stores it on the product info.
    /// </summary>
    private void UpdateDeviceConfig(SpeakerLinkProduct speakerLinkProduct, IEnumerable<string>? secondarySpeakers = null)
    {
        var deviceCloudConfiguration = speakerLinkProduct.ToDeviceCloudConfiguration(speakerLinkProduct.Product.ProductInfo.DeviceCloudConfiguration, secondarySpeakers);
        speakerLinkProduct.Product.ProductInfo.UpdateDeviceCloudConfiguration(deviceCloudConfiguration);
    }

    /// <summary>
    /// Each round looks for the secondary's entry with a base URL. If one is found, the secondary's
    /// role is queried while its IpAddress is temporarily set to that URL, and a Secondary role
    /// returns true. Between rounds it waits one second and fetches a fresh list from the primary.
    /// Cancellation is checked only at the top of each round.
    /// </summary>
    private async Task<bool> ValidateSecondaryBaseUrlAsync(SpeakerLinkProduct primarySpeaker, SpeakerLinkProduct secondarySpeaker, List<SpeakerLinkSecondary> speakerLinkSecondaries, CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            if (speakerLinkSecondaries.FindByProduct(secondarySpeaker.Product) is { BaseUrl: { } baseUrl })
            {
                var originalIpAddress = secondarySpeaker.Product.ProductInfo.IpAddress;

                try
                {
                    secondarySpeaker.Product.ProductInfo.IpAddress = baseUrl;

                    var role = await secondarySpeaker.Product.SpeakerLink.GetSpeakerRoleAsync();

                    if (role?.Role == SpeakerLinkRole.Secondary)
                    {
                        return true;
                    }
                }
                finally
                {
                    // The original address is restored whether the role query succeeds, fails or
                    // throws.
                    secondarySpeaker.Product.ProductInfo.IpAddress = originalIpAddress;
                }
            }

            await Task.Delay(TimeSpan.FromSeconds(1));
            speakerLinkSecondaries = await primarySpeaker.Product.SpeakerLink.GetSpeakerLinkSecondariesAsync();
        }

        return false;
    }

    /// <summary>
    /// Both speakers leave pairing mode, secondary first, and the failure is logged. Failure
    /// analytics and the no-secondaries message are then recorded. The method always ends by
    /// throwing, and the when filter in OnExecuteAsync lets that exception through.
    /// </summary>
    private async Task CleanupAndThrowFailureAsync(SpeakerLinkProduct primarySpeaker, SpeakerLinkProduct secondarySpeaker)
    {
        await secondarySpeaker.Product.SpeakerLink.BreakPairingModeAsync();
        await primarySpeaker.Product.SpeakerLink.BreakPairingModeAsync();

        _logger.Error($"Stereo pairing failed. Primary: {primarySpeaker.Product}, Secondary: {secondarySpeaker.Product}");

        _messengerHub.Publish(ConnectedAudioStereoPairAnalyticsMessageBase.Failed(
                primarySpeaker.Product.ProductInfo,
                primarySpeaker.Product.ProductType,
                PerfTrace.Elapsed("POTENTIALPEERS")));

        SetErrorMessage(
            SetupErrorMessageFactory.StereoPairMozartMessagesFactory.ConstructStereoPairNoSecondariesErrorMessage()
            , "no secondaries");

        throw new SetupTaskException(FeatureResources.StereoPairingFailedNoSecondaries);
    }

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CreateStereoPairTask));
}
