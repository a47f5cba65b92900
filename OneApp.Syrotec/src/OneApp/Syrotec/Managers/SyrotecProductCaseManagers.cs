/*
 * Creates and holds the fixed set of managers for a product's charging case. The constructor
 * builds each manager from the injected services and stores it in its typed property. It also
 * appends it to Managers in the same expression, so the list and the properties refer to the same
 * instances. The two status properties add up the state of the list, so callers can check whether
 * every case manager has finished initialization or cleanup.
 */
using System.Collections.Generic;
using System.Linq;
using OneApp.Syrotec.Managers.Analytics;
using OneApp.Syrotec.Managers.DeviceInfo;
using OneApp.Syrotec.Managers.KeepAlive;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Syrotec.Managers.DFU;
using OneApp.Syrotec.Managers.DFU.Case;
using OneApp.Syrotec.Managers.Gestures;
using OneApp.Syrotec.Managers.Power.Case;
using OneApp.Syrotec.Managers.SoftwareUpdate.CombinedBackgroundUpdate;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Models.Product;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.SharedPortableAudio.Managers.Case;

namespace OneApp.Syrotec.Managers
{
    public class SyrotecProductCaseManagers
    {
        /// <summary>
        /// Filled by the constructor in this order: analytics, software update, background update,
        /// battery, gesture, keep-alive, authenticity info.
        /// </summary>
        public List<ProductCaseManagerBase> Managers { get; } = [];

        public SyrotecProductCaseManagers(
            IRepository repository,
            IAppContentClient appContentClient,
            ICloudFirmwareChecker cloudFirmwareChecker,
            IFirmwareUpdateFactory firmwareUpdateFactory,
            IABToggleManager abToggleManager,
            IPortableProductConnector productCaseConnector,
            ProductInfo productInfo,
            IAppManagers appManagers)
        {
            // The assignment inside Add sets the get-only property and appends that same object,
            // so the typed accessor and the list entry stay identical.
            Managers.Add(Analytics = new SyrotecProductCaseAnalyticsManager(repository, appContentClient));
            Managers.Add(SoftwareUpdate = new SyrotecProductCaseSoftwareUpdateManager(
                cloudFirmwareChecker, firmwareUpdateFactory, abToggleManager, productCaseConnector));
            // The firmware checker, update factory and case connector passed to the foreground
            // update manager are the same ones passed here.
            Managers.Add(BackgroundSoftwareUpdateManager = new CaseBackgroundSoftwareUpdateManager(productInfo, firmwareUpdateFactory, productCaseConnector, cloudFirmwareChecker));
            Managers.Add(Battery = new SyrotecProductCaseBatteryManager());
            Managers.Add(Gesture = new SyrotecCaseGestureManager());
            Managers.Add(CaseKeepAliveManager = new SyrotecCaseKeepAliveManager(productInfo, appManagers));
            Managers.Add(AuthInfoManager = new SyrotecProductCaseAuthenticityInfoManager());
        }

        /// <summary>
        /// With seven managers added, one uninitialized manager is enough to make this false, for
        /// example six ready managers plus a battery manager that is not ready.
        /// </summary>
        public bool HasManagersBeenInitialized => Managers.All(x => x.HasBeenInitialized);
        public bool HasManagersBeenCleanedUp => Managers.All(x => x.HasBeenCleanedUp);
        public SyrotecProductCaseAnalyticsManager Analytics { get; }
        public SyrotecProductCaseSoftwareUpdateManager SoftwareUpdate { get; }
        public CaseBackgroundSoftwareUpdateManager BackgroundSoftwareUpdateManager { get; }
        public SyrotecProductCaseBatteryManager Battery { get; }
        public SyrotecCaseGestureManager Gesture { get; }
        public SyrotecCaseKeepAliveManager CaseKeepAliveManager { get; }
        public SyrotecProductCaseAuthenticityInfoManager AuthInfoManager { get; }
    }
}
