/*
 * Decides whether Deezer content may be played on the currently selected product before handing
 * over to the shared music executor logic. When the selected product's capabilities report Deezer
 * support as false, it shows a cannot-play notification for the Deezer provider and answers false.
 * In every other case the result comes from the base class check.
 */
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product.Media;
using OneApp.Logging;
using OneApp.Managers.Media.Executors.Base;
using System;

namespace OneApp.Managers.Media;

public class DeezerContentExecutor : MusicContentExecutorBase
{
    public DeezerContentExecutor(IAppServices appServices,
        IAppManagers appManagers,
        IAppConfiguration appConfiguration,
        IFeatureFlagManager featureFlagManager,
        Lazy<ITinyMessengerHub> tinyMessengerHub) : base(appManagers, appServices, appConfiguration, featureFlagManager, tinyMessengerHub)
    {
    }

    /// <summary>
    /// This is also the provider named in the cannot-play notification raised below.
    /// </summary>
    protected override MusicProviderTypesEnum MusicProviderType => MusicProviderTypesEnum.Deezer;

    protected override Task<bool> CanPlayContentAsync()
    {
        // Null when there is no selected product or no DranoLor capabilities, and the check below
        // treats that as unsupported.
        var selectedProductSupportsDeezer = SelectedProduct?.ProductType.Capabilities.DranoLorCapabilities?.SupportsDeezer;

        if (!selectedProductSupportsDeezer == true)
        {
            ShowNotificationCannotPlayOnSelectedProduct(MusicProviderType);

            return Task.FromResult(false);
        }

        return base.CanPlayContentAsync();
    }
}
