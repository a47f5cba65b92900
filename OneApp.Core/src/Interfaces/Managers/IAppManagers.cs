/*
 * Gathers the app's top-level managers behind one interface, so code holding an IAppManagers
 * reaches session, product, notification, account, toggle, location, asset, Bluetooth,
 * product-control and wake-on-LAN services through a single object. Every property is get-only, so
 * callers cannot swap a manager through this interface.
 */
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Managers.Bluetooth;
using OneApp.Core.Interfaces.Managers.InAppNotificationManager;
using OneApp.Core.Interfaces.ProductControl;
using OneApp.Syrotec.Managers.Session;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IAppManagers
    {
        ISessionManager SessionManager { get; }
        IProductManager ProductManager { get; }
        INotificationManager NotificationManager { get; }
        ILocalNotificationManager LocalNotificationManager { get; }
        IAuthenticationManager Authentication { get; }
        IAccountManager Account { get; }
        IABToggleManager ABToggleManager { get; }
        IStartFlowManager StartFlow { get; }
        IProductList ProductList { get; }
        /// <summary>
        /// Written fully qualified because the Loading namespace is not imported in this file.
        /// </summary>
        OneApp.Core.Interfaces.Loading.IAppLoader AppLoader { get; }
        IDeviceLocationManager DeviceLocationManager { get; }
        IBuildTypeManager BuildType { get; }
        IAssetManager AssetManager { get; }
        IBluetoothManager BluetoothManager { get; }
        IProductControlManager ProductControlManager { get; }
        IWakeOnLanManager WakeOnLanManager { get; }
    }
}
