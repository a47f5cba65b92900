using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Software;
using OneApp.Strings;
using Xunit;

namespace OneApp.Tests.Play;

/// <summary>A Play portable's update page (FromSettingsSoftwareUpdatePage) as the app's text provider fills it.</summary>
[Collection(OneApp.Tests.Jobs.AppJoin.Globals)]
public class PlayUpdatePageTests
{
    [Fact]
    public async Task TheUpdatePageHasTextsForTheStatesTheSpeakersUpdateSets()
    {
        using var app = new OneApp.Tests.Jobs.AppJoin();
        Assert.Null((await app.Get<OneApp.Core.Interfaces.IAuthenticationManager>().SignInAsync(OneApp.Tests.Jobs.AppJoin.TestEmail, OneApp.Tests.Jobs.AppJoin.TestPassword)).ErrorMessage);
        await app.Get<OneApp.Managers.Data.Cache.ICache<OneApp.Core.Models.Accounts.Account>>().InitializeAsync();
        var product = app.Get<OneApp.Application.Interfaces.IProductFactory>().CreateProduct(new ProductInfo { TypeNumber = "1644", ItemNumber = "1", ProductType = "TELVERO_A1", Serial = "42600003", SoftwareVersion = "1.0.0" }, dontCache: true);

        // PortableAudioSoftwareUpdateManager's transfer state, then FinishSoftwareUpdateTask's, as the update page reads them.
        var transfer = SoftwareUpdateTextProvider.GetCurrentUpdateProgressTextBlock(product, new SoftwareUpdateProgress(CommonSoftwareUpdateStatesEnum.TransferingUpdatePackageToGroup, 42, -1));
        var done = SoftwareUpdateTextProvider.GetCurrentUpdateProgressTextBlock(product, new SoftwareUpdateProgress(CommonSoftwareUpdateStatesEnum.DoneFlowCompleted));
        Assert.Equal((FeatureResources.GeneralUpdateInProgress, FeatureResources.GeneralUpdateComplete), (transfer.Title, done.Title));
    }
}
