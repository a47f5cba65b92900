/*
 * Contract that bundles one case's managers behind a single disposable object: connection,
 * battery, analytics, software and background updates, gestures, keep-alive and authenticity info.
 * It also exposes the BLE product and an IsConnected flag. The owner disposes it once the case is
 * no longer used.
 */
using System;
using OneApp.Core.Interfaces.Product;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.SharedPlatforms.Interfaces.Software;
using OneApp.SharedPlatforms.Interfaces;
using OneApp.Syrotec.Managers.DeviceInfo;

namespace OneApp.Syrotec.Managers.Case
{
    public interface IProductCase : IDisposable
    {
        bool IsConnected { get; }
        IRalvinexCaseBleProduct RalvinexCaseBleProduct { get; }
        IProductConnectionManager ConnectionManager { get; }
        IProductBatteryManager BatteryManager { get; }
        IProductAnalyticsManager AnalyticsManager { get; }
        ISharedProductSoftwareUpdateManager SoftwareUpdateManager { get; }
        ISyrotecBackgroundSoftwareUpdateManager BackgroundSoftwareUpdateManager { get; }
        IProductGestureConfigManager GestureConfigManager { get; }
        ISyrotecKeepAliveManager KeepAliveManager { get; }
        ISyrotecAuthenticityInfoManager AuthInfoManager { get; }
    }
}
