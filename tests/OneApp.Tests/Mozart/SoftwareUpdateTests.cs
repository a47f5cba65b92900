using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup.SetupCategories;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Software;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;
using OneApp.Dratedex.Interfaces;
using OneApp.Dratedex.Managers.Sound;
using OneApp.Dratedex.Models.Sound;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Shape;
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
        Assert.Null(await job.App.Get<IJalnoRoShapeManager>().ObtainSoundWallStatusAsync(product));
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

    /// <summary>The setup's update task: an update that went through but left the product's sound wall in error fails the setup with the sound wall's message.</summary>
    [Fact]
    public async Task AnUpdateThatLeavesTheSoundWallInErrorFailsTheUpdateTask()
    {
        using var job = new MozartJob(version: "2.0.0");
        var product = await job.ConnectAsync();
        var task = new OneApp.Application.Providers.ProductSetup.Tasks.Update.UpdateProductSoftwareTask(job.App.Get<OneApp.Core.Interfaces.Services.IDialogService>(), new SoundWallInError(),
            job.App.Get<OneApp.Syrotec.Managers.Session.ISessionManager>(), job.App.Get<OneApp.Core.Interfaces.Loading.IAppLoader>(), job.App.Get<OneApp.Application.SoftwareUpdate.Monitors.ISoftwareUpdateMonitor>());

        await Assert.ThrowsAsync<OneApp.Core.Models.Exceptions.SetupTaskException>(() => task.ExecuteAsync(new SetupParameters(SetupStartType.OnlySoftwareUpdate) { Product = product }, new SetupExecutionContext(default)));
        Assert.NotNull(task.ErrorMessage);
    }

    /// <summary>A sound wall that reads in error; nothing else of it is asked.</summary>
    private sealed class SoundWallInError : IJalnoRoShapeManager
    {
        public event EventHandler<(ShapeTile tile, bool isActive)>? ToneActiveEvent { add { } remove { } }
        public Task<SoundWallInformation> ObtainSoundWallStatusAsync(IProduct product) =>
            Task.FromResult(new SoundWallInformation(SoundWallStatus.Error));
        public Task<bool> IsAlreadyConfiguredAsync(IProduct product) => throw new NotSupportedException();
        public Task<ShapeProductStatus> GetShapeStatusAsync(IProduct product) => throw new NotSupportedException();
        public Task<bool> SetToneOnTileAsync(IProduct product, ShapeTile tile, bool activate) => throw new NotSupportedException();
        public Task<ISoundWallAdapter?> GetSoundwallInterfaceAsync(IProduct? product) => throw new NotSupportedException();
        public Task<SoundWallStatusInfo?> WaitForSoundWallStatusAsync(IProduct product, TimeSpan timeout,
            CancellationToken cancellationToken, Predicate<SoundWallStatus> returnCondition) => throw new NotSupportedException();
    }
}
