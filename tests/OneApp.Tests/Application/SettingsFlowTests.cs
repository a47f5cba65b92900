using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup.SetupCategories;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using Xunit;

namespace OneApp.Tests.Application;

/// <summary>
/// A settings flow the setup categories' names kept from starting: the remote controls row of a product with no remote
/// paired starts ProductSetupInitializer's RemoteControlFromSettings, for which SetupParameters had no flow.
/// </summary>
[Collection(Jobs.AppJoin.Globals)]
public class SettingsFlowTests
{
    [Fact]
    public void TheRemoteControlsRowsCategoryRunsTheRemotePairingFlow()
    {
        using var join = new Jobs.AppJoin();

        var flow = new SetupParameters(SetupStartType.OnlySoftwareUpdate) { SetupCategory = SetupCategory.RemoteControlFromSettings }.ProductSetupFlowDefinition;

        Assert.IsType<SettingsRemoteControlSetupFlowDefinition>(flow);
        Assert.NotEmpty(flow.GetPhase(flow.InitialPhase).Components);
    }
}
