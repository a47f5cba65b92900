using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.ProductSetup;
using Xunit;
using static OneApp.Core.Models.Setup.TaskParams;

namespace OneApp.Tests.Jobs;

/// <summary>
/// The settings' colour picker (SettingsColorPicker flow) of a Jalnoro Balance on the account. Its
/// colour list (GetColorListTask) comes from the type's asset package and materials in the cloud; the colour picked
/// (ColorPickerPageModel.Next hands it on) is set on the product by SetColorTask and kept on the account's device.
/// </summary>
[Collection(AppJoin.Globals)]
public class ColorPickerTests
{
    [Fact]
    public async Task TheColourPickedInTheSettingsIsKeptOnTheAccount()
    {
        Environment.SetEnvironmentVariable("ONEAPP_CLOUD_PRODUCTS", "PARIS,CL000025,127.0.0.7");
        try
        {
            using var app = new AppJoin();
            Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
            await app.Get<IAccountManager>().InitializeCachesFromCloud();
            var product = app.Get<IProductManager>().AllProducts.Single(p => p.ProductInfo.Serial == "CL000025");
            // As the app's start does for the account's product types: the type's generic asset package.
            await app.Get<IAssetManager>().InitializeAsync();
            await app.Get<IAssetManager>().FetchGenericAssetPackageAsync(product.ProductType);
            var parameters = new SetupParameters(SetupStartType.OnlySoftwareUpdate) { ProductInfo = product.ProductInfo, Product = product };
            var context = new SetupExecutionContext(ProductSetupPhaseTypes.ColorPickerFromSettings) { SetupTaskExecutor = new SetupTaskExecutor() };
            var tasks = app.Get<ISetupTaskFactory>();

            await tasks.CreateGetColorListTask().ExecuteAsync(parameters, context);
            Assert.Equal(["Natural aluminium", "Black anthracite", "Gold tone"], parameters.Colors.Select(c => c.Name));

            context.SetupTaskExecutor.AddParameter(CreateColorParameter(parameters.Colors[1].ColorId, "cover"));
            await tasks.CreateSetColorTask().ExecuteAsync(parameters, context);

            var device = (await app.Get<IRepository>().GetAccountDevicesAsync()).Single(d => d.Serial == "CL000025");
            Assert.Equal(parameters.Colors[1].ColorId, device.ColorMap["cover"]);
        }
        finally
        {
            Environment.SetEnvironmentVariable("ONEAPP_CLOUD_PRODUCTS", null);
        }
    }

    /// <summary>The multipart list (GetMultipartColorListTask) of a package whose colour ids have one part: each colour
    /// ends there, with no sub-colours to pick next.</summary>
    [Fact]
    public async Task AMultipartListOfOnePartColourIdsEndsAtEachColour()
    {
        Environment.SetEnvironmentVariable("ONEAPP_CLOUD_PRODUCTS", "PARIS,CL000025,127.0.0.7");
        try
        {
            using var app = new AppJoin();
            Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
            await app.Get<IAccountManager>().InitializeCachesFromCloud();
            var product = app.Get<IProductManager>().AllProducts.Single(p => p.ProductInfo.Serial == "CL000025");
            await app.Get<IAssetManager>().InitializeAsync();
            await app.Get<IAssetManager>().FetchGenericAssetPackageAsync(product.ProductType);
            await app.Get<IAssetManager>().FetchColorAssetPackagesAsync(product.ProductType);

            var colors = app.Get<IAssetManager>().GetMultipartColorPickerData(product.ProductType);
            Assert.Equal(["natural", "black", "gold"], colors.Select(c => c.ColorId));
            Assert.All(colors, c => Assert.Null(c.SubColorPickerData));
        }
        finally
        {
            Environment.SetEnvironmentVariable("ONEAPP_CLOUD_PRODUCTS", null);
        }
    }
}
