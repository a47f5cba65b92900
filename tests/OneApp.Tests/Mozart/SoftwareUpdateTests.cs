using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup.SetupCategories;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Software;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>The user checks the Mozart product for software and installs the update it finds; the update ends once the product,
/// off the network while it reboots, is found back on the new version.</summary>
[Collection(Jobs.AppJoin.Globals)]
public class SoftwareUpdateTests
{
    [Fact]
    public async Task TheFoundUpdateIsDownloadedInstalledAndRebootedInto()
    {
        using var job = new MozartJob(version: "2.0.0");
        var product = await job.ConnectAsync();
        // The software page's update of a Wi-Fi product (ProductSetupInitializer's UpdateSoftware) runs the settings software update flow.
        Assert.IsType<SettingsSoftwareUpdateSetupFlowDefinition>(new SetupParameters(SetupStartType.OnlySoftwareUpdate) { SetupCategory = SetupCategory.UpdateSoftware }.ProductSetupFlowDefinition);

        Assert.Equal(SetupUpdateCheckState.UpdateAvailable, await product.SoftwareUpdate.CheckForUpdateAvailableAsync());

        var states = new List<CommonSoftwareUpdateStatesEnum>();
        Assert.Equal(SoftwareUpdateResult.Success, await product.SoftwareUpdate.RunUpdateProcessAsync(p => states.Add(p.CurrentSoftwareUpdateState)));
        Assert.Contains(CommonSoftwareUpdateStatesEnum.Installing, states);
        Assert.Contains(CommonSoftwareUpdateStatesEnum.Restarting, states);

        Assert.Equal("2.1.0", product.ProductInfo.SoftwareVersion);
        Assert.Equal(("2.1.0", ""), await product.SoftwareUpdate.GetSimpleSWStatusAsync());
        // The update task's check after a successful update: a Mozart product has no sound wall to read.
        Assert.Null(await job.App.Get<OneApp.Dratedex.Interfaces.IJalnoRoShapeManager>().ObtainSoundWallStatusAsync(product));
        Assert.Equal(SetupUpdateCheckState.NoUpdateAvailable, await product.SoftwareUpdate.CheckForUpdateAvailableAsync());
    }

    [Fact]
    public async Task AFoundUpdateMarksMyProductsInTheSettingsMenu()
    {
        using var job = new MozartJob(version: "2.0.0");
        var product = await job.ConnectAsync();
        Assert.True((await job.App.Get<OneApp.Syrotec.Managers.Session.ISessionManager>().UpdateSession.DoesThisProductHaveAnUpdateAsync(product)).ProductHasUpdate);

        var menu = job.App.Get<OneApp.PageModels.Menu.Settings.MenuSettingsViewModel>();
        await menu.LoadAsync();
        Assert.True(((OneApp.Controls.ViewModels.ListItems.ActionCell.CommandActionCellViewModel)menu.ActionList[1]).IsNotificationDotVisible);
    }
}
