/*
 * Finishes stereo pairing by waking every speaker in the group, then starting demo music on the
 * primary. OnExecuteAsync gets the primary and secondary speakers from ISpeakerLinkGroupManager.
 * It stops early if the primary is already playing or if no Mozart product is marked primary.
 * Otherwise it runs ActivateProductsAsync and then PlaySoundOnProductsAsync, updating the progress
 * text at each step.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Power;
using OneApp.Logging;
using OneApp.Mozart.Models;
using OneApp.Strings;

namespace OneApp.Application.Providers.ProductSetup.Tasks.StereoPair;

public class PlaySoundAsStereoPairTask : SetupTask<bool>
{
    private readonly ISpeakerLinkGroupManager _speakerLinkGroupManager;

    public PlaySoundAsStereoPairTask(IAppLoader appLoader, ISpeakerLinkGroupManager speakerLinkGroupManager)
        : base(appLoader)
    {
        _speakerLinkGroupManager = speakerLinkGroupManager;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var primarySpeaker = _speakerLinkGroupManager.DeterminePrimaryProduct(parameters.Product, parameters.SpeakerLinkPairGroup);
        if (primarySpeaker.IsPlaying)
        {
            return;
        }
        var secondarySpeakers = await _speakerLinkGroupManager.DetermineSecondarySpeakersAsync(parameters, primarySpeaker);

        // Only MozartProduct instances are kept, so other product types are neither activated nor
        // considered as primary; the group manager's primary comes first in the list.
        var products = new[] { primarySpeaker }.Concat(secondarySpeakers).OfType<MozartProduct>().ToList();

        // The primary is taken from the device's own IsPrimary flag, not from
        // DeterminePrimaryProduct.
        var primary = products.FirstOrDefault(s => s.ProductInfo.IsPrimary is true);
        if (primary is null)
        {
            return;
        }
        await ActivateProductsAsync(products, cancellationToken);
        await PlaySoundOnProductsAsync(primary);
    }


    private async Task ActivateProductsAsync(List<MozartProduct> products, CancellationToken cancellationToken)
    {
        ProgressMessage = new MessageBlock(FeatureResources.StereoPairingSuccess);

        using var ctsTimeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        ctsTimeout.CancelAfter(TimeSpan.FromSeconds(10)); //This will kick in if there are issues so that we dont stay stuck forever

        // All speakers are woken in parallel under the shared 10-second limit.
        await Task.WhenAll(products.Select(p => WaitForSpeakerToActivate(p, ctsTimeout.Token)));

        // This is also set when the caller cancelled; in either case the 5-second settle delay is
        // skipped.
        if (ctsTimeout.IsCancellationRequested)
        {
            return;
        }
        //We should wait a few seconds before playing after activating products
        await Task.Delay(TimeSpan.FromSeconds(5));
    }

    private async Task PlaySoundOnProductsAsync(MozartProduct primary)
    {
        ProgressMessage = new MessageBlock(FeatureResources.StereoSynchronizingSuccess);
        //Most probably not needed, as it should stop when reconnecting to the service, but just in case

        await primary.AmbientMusic.ToggleUriRepeatAsync(false);
        await primary.AmbientMusic.StartStereoDemoMusicAsync();
    }

    private async Task WaitForSpeakerToActivate(MozartProduct product, CancellationToken cancellationToken)
    {
        await product.Power.ActivateSpeakerAsync();
        // Polls once a second until the speaker reports Active or the token is cancelled; the
        // delay doesn't take the token, so cancellation is only seen at the next check, up to
        // about a second later.
        while (!cancellationToken.IsCancellationRequested)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            ProductPowerState powerState = await product.Power.GetPowerStateAsync();
            if (powerState is ProductPowerState.Active)
            {
                break;
            }
        }
    }
}
