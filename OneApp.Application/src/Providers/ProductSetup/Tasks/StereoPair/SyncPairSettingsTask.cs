/*
 * Aligns the settings of a speaker link pair at the end of stereo pair setup. It resolves the
 * primary and its secondaries through the group manager and enables fade-in on every one that is a
 * Mozart product. Only then does it align all settings from the primary onto the secondaries.
 * Afterwards it publishes a product refresh message and marks each secondary for cloud
 * synchronization. Setup types without Mozart stereo pair support skip the component.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.Cloud;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Mozart.Models;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks.StereoPair;

/// <summary>
/// Common setup phase to Play5 and Play1
/// </summary>
public class SyncPairSettingsTask : SetupTask<bool>
{
    #region Members

    private readonly ISpeakerLinkGroupManager _speakerLinkGroupManager;
    private readonly Lazy<ITinyMessengerHub> _tinyMessengerHub;

    #endregion

    #region Constructors

    /// <summary>
    /// Instantiates SyncPairSettingsTask
    /// </summary>
    public SyncPairSettingsTask(
        IAppLoader appLoader, 
        ISpeakerLinkGroupManager speakerLinkGroupManager, 
        Lazy<ITinyMessengerHub> tinyMessengerHub) : base(appLoader)
    {
        _speakerLinkGroupManager = speakerLinkGroupManager;
        _tinyMessengerHub = tinyMessengerHub;
    }

    #endregion

    #region Properties

    /// <summary>
    /// The messenger hub is resolved only when first used, at publish time.
    /// </summary>
    private ITinyMessengerHub TinyMessengerHub => _tinyMessengerHub.Value;

    #endregion

    #region Overrides

    /// <inheritdoc />
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        // Only an explicit false skips. A null product or null capabilities makes the comparison
        // false, so execution continues.
        if (parameters.Product?.ProductType
                .Capabilities
                .SetupCapabilities?.SupportsMozartStereoPair == false)
        {
            // This sets the component flag, not the phase flag that the sound tasks use.
            executionContext.SkipCurrentComponent = true;
            return;
        }

        var product = _speakerLinkGroupManager.DeterminePrimaryProduct(parameters.Product, parameters.SpeakerLinkPairGroup);

        var products = await _speakerLinkGroupManager.DetermineSecondarySpeakersAsync(parameters, product);

        // Fade-in is enabled on the primary and then on each secondary, all before alignment.
        // Non-Mozart products are left as they are.
        if (product is MozartProduct mozart)
        {
            await mozart.Sound.SetFadeInAsync(true);
        }
        foreach (var speaker in products)
        {
            if (speaker is MozartProduct mp)
            {
                await mp.Sound.SetFadeInAsync(true);
            }
        }

        await _speakerLinkGroupManager.AlignAllSettingsAsync(product, products);

        // Published after alignment, so listeners refresh with the aligned settings.
        TinyMessengerHub.Publish(new RefreshProductsMessage());

        // after align setting for both speakers, sync again to cloud
        products.ForEach(x => x.ProductInfo.RegisterForSynchronization());
    }

    #endregion
}
