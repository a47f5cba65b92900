/*
 * Skips the current component whenever the recorded Wi-Fi setup failure state is anything other
 * than None, and logs the resulting flag.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Logging;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Wifi;
public class CheckWifiTask : SetupTask<bool>
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CheckWifiTask));
    public CheckWifiTask(IAppLoader appLoader) : base(appLoader)
    {
    }
    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        // Any failure state, not only Error, sets the skip flag to true.
        executionContext.SkipCurrentComponent = parameters.Hotspot.FailedWifiSetup is not OneApp.Core.Models.ProductSetup.WifiErrorState.None;

        _logger.Info($"Skipping current component: {executionContext.SkipCurrentComponent}");
    }
}
