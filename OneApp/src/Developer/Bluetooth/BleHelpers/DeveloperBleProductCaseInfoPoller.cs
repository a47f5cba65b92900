using System;
using System.Text;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers;
using OneApp.Syrotec.Managers.Case;
using OneApp.Syrotec.Managers.Connection;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Battery;
using OneApp.Logging;

namespace OneApp.Developer.Bluetooth.BleHelpers;

public class DeveloperBleProductCaseInfoPoller : DeveloperBleInfoPollerBase
{
    private readonly ILogger _logger = LoggerFactory.CreateLogger("DeveloperBleProductCaseInfoPoller");

    public DeveloperBleProductCaseInfoPoller(Action<string> callbackAction = null): base(callbackAction)
    {
    }

    /// <summary>
    /// Each early return produces a one-line message instead of the report, so the screen shows why
    /// no details are available.
    /// </summary>
    protected override string GetBleDebugInfo()
    {
        if (Product is null)
        {
            return "Product is null";
        }
        if (Product is not ISyrotecProduct syrotecProduct)
        {
            return "Product is not a syrotec product";
        }
        if (syrotecProduct.SyrotecProductCaseManager is not SyrotecProductCaseManager caseManager)
        {
            return "product case manager is not expected type";
        }

        // This is read through the interface property rather than caseManager, so the rest of the
        // report mixes values from both.
        var device = syrotecProduct.SyrotecProductCaseManager.ProductCase.RalvinexCaseBleProduct;

        var initBleProductExpected = device as IInitializationBleProduct;
        var res = new StringBuilder();
        res.AppendLine("CASE STATE");
        // Null-conditional reads and fallbacks such as "missing" keep the report readable when the
        // case has not been found or connected yet.
        var discoveredCaseBleName = caseManager.DiscoveredCase?.BLEName ?? "no case discovered";
        res.AppendLine($"discoveredCase={discoveredCaseBleName}");
        res.AppendLine($"isManagerSettingUp={caseManager.IsTryingToFindAndConnectToCase}");
        res.AppendLine($"isConnectionManagerConnecting={caseManager.SyrotecProductCase.SyrotecCaseConnectionManager.IsInProgressOfConnecting}");
        res.AppendLine($"isConnectedAndReady={caseManager.ProductCase.IsConnected}");
        res.AppendLine($"ManagerStates=[hasInit:{caseManager.SyrotecProductCase.Managers.HasManagersBeenInitialized}, cleaned:{caseManager.SyrotecProductCase.Managers.HasManagersBeenCleanedUp}]");
        var deviceState = caseManager.SyrotecProductCase.SyrotecRalvinexDevice?.DeviceState.ToString() ?? "missing device";
        res.AppendLine($"deviceState={deviceState}");
        res.AppendLine($"bondStatus={caseManager.SyrotecProductCase.SyrotecCaseConnectionManager.BondStatus}");
        res.AppendLine($"latestConnectionResult={caseManager.LatestConnectionResult}"); 
        res.AppendLine($"isInitiated={initBleProductExpected?.HasBeenInitiated}");
        res.AppendLine($"name={device?.FriendlyName} (deviceName={device?.Device.Name})");
        res.AppendLine($"serial={device?.Serial ?? "missing"}");
        res.AppendLine($"version={device?.SoftwareVersion ?? "missing"}");
        // ToString never returns null here, so the "missing" fallback never applies.
        res.AppendLine($"CaseSecureConnectionStatus={syrotecProduct.SyrotecCasePairingManager.CaseSecureConnectionStatus.ToString() ?? "missing"}");
        // This result only goes to the debug log, not into the returned text. The lambda means the
        // string is only built when debug logging is enabled.
        var connectionInfo = PortableConnectionHelper.IsConnectedAndBondedAndSetup(bleProduct: device);
        _logger.Debug(() => $"name={device?.BLEName}: isDeviceConnected={connectionInfo.IsDeviceConnected}, isInitialized={connectionInfo.IsInitialized}, bondStatus={connectionInfo.BondStatus}");

        return res.ToString();
    }
}
