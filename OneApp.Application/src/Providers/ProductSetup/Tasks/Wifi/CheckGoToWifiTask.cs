/*
 * Skips the current component when a Wi-Fi parameter already holds a network name and a password,
 * and the hotspot has not flagged a wrong password.
 */
using OneApp.Application.Extensions;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using static OneApp.Core.Models.Setup.TaskParams;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Wifi;
public class CheckGoToWifiTask : SetupTask<bool>
{

    public CheckGoToWifiTask(IAppLoader appLoader) : base(appLoader)
    {
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        var wifiParameter = executionContext.GetParameter<WifiParameter>();

        // A null wifiParameter yields a null SSID, so && stops before Password is read; an empty
        // password still counts as given.
        executionContext.SkipCurrentComponent = !string.IsNullOrEmpty(wifiParameter?.WirelessNetwork.Ssid) && wifiParameter.Password != null &&
                                                !parameters.Hotspot.WrongPassword;
    }
}
