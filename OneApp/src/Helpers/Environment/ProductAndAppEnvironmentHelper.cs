/*
 * Decides whether the app's backend environment matches the selected product's environment. The
 * check runs only in internal or debug builds and only when the product's type reports
 * SupportsMozart. Otherwise it returns an empty result, and an empty result counts as matching.
 * When the check runs, the app environment comes from configuration unless the release-endpoint
 * A/B toggle forces Release, and the product environment is awaited from the product's
 * troubleshooting interface.
 */
namespace OneApp.Helpers.Environment;

using OneApp.Application.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;


public class ProductAndAppEnvironmentHelper
{
    private readonly IAppManagers _appManagers;
    private readonly IAppConfiguration _appConfiguration;

    public ProductAndAppEnvironmentHelper(
        IAppManagers appManagers,
        IAppConfiguration appConfiguration)
    {
        _appManagers = appManagers;
        _appConfiguration = appConfiguration;
    }

    public bool CanCheckForEnvironment()
    {
        // With no selected product the info is null, and a null type or capability below makes
        // supportsMozart null, which returns false.
        var productInfo = _appManagers.ProductManager.SelectedProduct?.ProductInfo;
        var productType = ProductTypeFactory.GetByProductInfo(productInfo);
        var supportsMozart = productType?.Capabilities.TypeCapabilities.SupportsMozart;

        return supportsMozart.HasValue && supportsMozart.Value;
    }

    public async Task<ProductAndAppEnvironmentMatchResult> GetProductAndAppEnvironmentMatchAsync()
    {
        if (StaticBuildTypeManager.IsInternalOrDebug && CanCheckForEnvironment())
        {
            var appEnvionment = _appConfiguration.AppEnvironment;

            // The toggle overrides the configured environment, so a UAT build with the toggle on
            // is compared as Release.
            if (_appManagers.ABToggleManager.FeatureFlagABToggles.UseReleaseEndpointValue)
            {
                appEnvionment = AppEnvironment.Release;
            }

            var productEnvironment = await _appManagers.ProductManager.SelectedProduct.TroubleShooting.GetProductEnvironmentAsync();

            return new ProductAndAppEnvironmentMatchResult(appEnvionment, productEnvironment);
        }

        return new ProductAndAppEnvironmentMatchResult();
    }
}

public class ProductAndAppEnvironmentMatchResult
{
    public ProductAndAppEnvironmentMatchResult()
    {
    }

    public ProductAndAppEnvironmentMatchResult(AppEnvironment? appEnvironment, ProductEnvironment? productEnvironment)
    {
        CurrentAppEnvironment = appEnvironment;
        SelectedProductEnvironment = productEnvironment;
    }

    public bool AreEnvironmentsMatching
    {
        get
        {
            // Both values are null only when the result comes from a skipped check, so that case
            // counts as a match.
            if (!CurrentAppEnvironment.HasValue && !SelectedProductEnvironment.HasValue)
            {
                return true;
            }

            // Example: app Release with product Production matches, while app UAT with product Pre
            // does not. A null app environment, or any value other than Release, UAT and Pre,
            // gives false.
            if (SelectedProductEnvironment.HasValue)
            {
                return CurrentAppEnvironment switch
                {
                    AppEnvironment.Release => SelectedProductEnvironment == ProductEnvironment.Production,
                    AppEnvironment.UAT => SelectedProductEnvironment == ProductEnvironment.UAT,
                    AppEnvironment.Pre => SelectedProductEnvironment == ProductEnvironment.Pre,
                    _ => false
                };
            }

            // If the app environment is known but the product environment is null, the match
            // fails.
            return false;
        }
    }

    public AppEnvironment? CurrentAppEnvironment { get; }

    public ProductEnvironment? SelectedProductEnvironment { get; }
}
