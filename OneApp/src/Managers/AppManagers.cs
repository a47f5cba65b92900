/*
 * Gathers the app's managers behind one IAppManagers object, so a consumer needs a single
 * dependency instead of seventeen. Each manager arrives as a Lazy wrapper and is created only when
 * its property is first read, and later reads return the instance that Lazy cached. No manager is
 * touched during construction, so building this object only stores the wrappers.
 */
using OneApp.Syrotec.Managers.Session;
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Managers.Bluetooth;
using OneApp.Core.Interfaces.Managers.InAppNotificationManager;
using OneApp.Core.Interfaces.ProductControl;

namespace OneApp.Managers {
    /// <summary>
    /// Holds no state beyond the wrappers and adds no logic of its own: every property forwards to
    /// the matching Lazy.Value.
    /// </summary>
    public class AppManagers : IAppManagers {
        /// <summary>
        /// The fields stay unevaluated wrappers because reading .Value is what creates a manager.
        /// Storing the resolved instances instead would build every manager up front.
        /// </summary>
        readonly Lazy<ISessionManager> _sessionManager;
        readonly Lazy<IProductManager> _productManager;
        readonly Lazy<INotificationManager> _notificationManager;
        readonly Lazy<IABToggleManager> _abToggleManager;
        readonly Lazy<IAuthenticationManager> _authenticationManager;
        readonly Lazy<IAccountManager> _accountManager;
        readonly Lazy<IStartFlowManager> _startFlowManager;
        readonly Lazy<IProductList> _productList;
        readonly Lazy<IAppLoader> _appLoader;
        readonly Lazy<IDeviceLocationManager> _deviceLocationManager;
        readonly Lazy<IAssetManager> _assetManager;
        readonly Lazy<IBluetoothManager> _bluetoothManager;
        readonly Lazy<IBuildTypeManager> _buildTypeManager;
        readonly Lazy<ISweetSpotManager> _sweetSpotManager;
        readonly Lazy<IProductControlManager> _productControlManager;
        readonly Lazy<ILocalNotificationManager> _localNotificationManager;
        readonly Lazy<IWakeOnLanManager> _wakeOnLanManager;

        /// <summary>
        /// Only assigns each wrapper to its field. Calling .Value here would force all seventeen
        /// managers to be built together with this object. Fields are assigned in a slightly
        /// different order from the parameters, which has no effect because nothing is evaluated.
        /// </summary>
        public AppManagers(
            Lazy<ISessionManager> sessionManager,
            Lazy<IProductManager> productManager,
            Lazy<INotificationManager> notificationManager,
            Lazy<IABToggleManager> abToggleManager,
            Lazy<IAuthenticationManager> authenticationManager,
            Lazy<IAccountManager> accountManager,
            Lazy<IStartFlowManager> startFlowManager,
            Lazy<IProductList> productList,
            Lazy<IAppLoader> appLoader,
            Lazy<IDeviceLocationManager> deviceLocationManager,
            Lazy<IAssetManager> assetManager,
            Lazy<IBluetoothManager> bluetoothManager,
            Lazy<IBuildTypeManager> buildTypeManager,
            Lazy<ISweetSpotManager> sweetSpotManager,
            Lazy<IProductControlManager> productControlManager,
            Lazy<ILocalNotificationManager> localNotificationManager,
            Lazy<IWakeOnLanManager> wakeOnLanManager) {
            _sessionManager = sessionManager;
            _productManager = productManager;
            _notificationManager = notificationManager;
            _abToggleManager = abToggleManager;
            _authenticationManager = authenticationManager;
            _accountManager = accountManager;
            _startFlowManager = startFlowManager;
            _productList = productList;
            _appLoader = appLoader;
            _deviceLocationManager = deviceLocationManager;
            _assetManager = assetManager;
            _bluetoothManager = bluetoothManager;
            _buildTypeManager = buildTypeManager;
            _productControlManager = productControlManager;
            _localNotificationManager = localNotificationManager;
            _sweetSpotManager = sweetSpotManager;
            _wakeOnLanManager = wakeOnLanManager;
        }

        /// <summary>
        /// The first read of any property below constructs that manager. If creation fails, the
        /// exception comes from this getter, not from the constructor.
        /// </summary>
        public ISessionManager SessionManager => _sessionManager.Value;
        public IProductManager ProductManager => _productManager.Value;
        public INotificationManager NotificationManager => _notificationManager.Value;
        public ILocalNotificationManager LocalNotificationManager => _localNotificationManager.Value;
        public IABToggleManager ABToggleManager => _abToggleManager.Value;
        /// <summary>
        /// Several properties drop the Manager suffix that their fields keep (Authentication,
        /// Account, StartFlow, BuildType, SweetSpot), so callers must use the property names as
        /// declared.
        /// </summary>
        public IAuthenticationManager Authentication => _authenticationManager.Value;
        public IAccountManager Account => _accountManager.Value;
        public IStartFlowManager StartFlow => _startFlowManager.Value;
        public IProductList ProductList => _productList.Value;
        public IAppLoader AppLoader => _appLoader.Value;
        public IDeviceLocationManager DeviceLocationManager => _deviceLocationManager.Value;
        public IAssetManager AssetManager => _assetManager.Value;
        public IBuildTypeManager BuildType => _buildTypeManager.Value;
        public ISweetSpotManager SweetSpot => _sweetSpotManager.Value;
        public IBluetoothManager BluetoothManager => _bluetoothManager.Value;
        public IProductControlManager ProductControlManager => _productControlManager.Value;
        public IWakeOnLanManager WakeOnLanManager => _wakeOnLanManager.Value;
    }
}
