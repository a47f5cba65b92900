using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Models.Enums;
using Xunit;

namespace OneApp.Tests.Application;

/// <summary>
/// The start ProductSetupInitializer gives every settings flow (OnlySoftwareUpdate) is the one the flows' pages test for
/// "started from the settings" (FromSettings: the Dratedex placement and room compensation pages, among others).
/// </summary>
public class SettingsStartTypeTests
{
    [Fact]
    public void ASettingsFlowIsStartedFromTheSettings()
    {
        var setup = new SetupParameters(SetupStartType.OnlySoftwareUpdate);

        Assert.True(setup.StartType == SetupStartType.FromSettings);
    }
}
