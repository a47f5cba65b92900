using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Dratedex.Models;
using OneApp.PageModels.Features.ProductSetup.Sound;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Dratedex;

/// <summary>
/// A settings flow started as the app starts it (the speaker placement row of the sound settings, on a Dratedex
/// stand-in on 127.0.0.17) takes its pages' from-settings branch: the placement page saves rather than going on.
/// </summary>
[Collection(AppJoin.Globals)]
public class DratedexPlacementFromSettingsTests
{
    [Fact]
    public async Task ThePlacementPageOfTheSettingsFlowIsNotPartOfASetup()
    {
        using var app = new AppJoin();
        using var device = new DratedexStandIn("127.0.0.17", "21000017", "--type", "1812", "--product-type", "TelveRoA9Mk3");
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        await app.Get<IAccountManager>().PrepareInitialDataAsync();
        using var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreatsolleDex(device.Info, dontCache: true));

        // The parameters InitializeSpeakerPositionAsync builds (its navigation level aside: the test has no page stack).
        var setup = new SetupParameters(SetupStartType.OnlySoftwareUpdate)
        {
            ProductSetup = new ProductSetup(product.ProductType.DisplayName, SetupCategory.SpeakerPosition, null, product.ProductType),
            SetupCategory = SetupCategory.SpeakerPosition, ProductInfo = product.ProductInfo, Product = product
        };
        await app.Get<IProductSetupConductor>().StartSetupAsync(setup);
        var page = new DRATEDEXPlacementViewModel();
        await page.SetParametersAsync(new Dictionary<string, string>());

        Assert.False(page.IsPartOfSetupFlow);
    }
}
