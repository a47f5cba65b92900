/*
 * Runs a product's software update inside an Android foreground service, so the transfer can go on
 * while the app is in the background. OnStartCommand reads a jabber id from the intent, resolves
 * the product, moves the service to the foreground with a notification and starts the update
 * without awaiting it; a progress handler feeds percentage updates into that notification. The
 * static IsRunning flag refuses a second start and tells OnDestroy whether transfers must be
 * force-stopped. Removing the app task or destroying the service while running force-stops
 * transfers on the product and, for combined-OTA products, on its case, and then removes the
 * notification.
 */
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.App;
using Android.Runtime;

using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.Case;
using OneApp.Application.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Utilities.Threading;
using OneApp.Services;
using OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;
using OneApp.Core.Models.Product.Software;
using OneApp.Strings;
using OneApp.Logging;

namespace OneApp.Platforms.Android.Handlers
{
    /// <summary>
    /// Declared as a non-exported foreground service of the connected-device type, so other apps
    /// cannot start it.
    /// </summary>
    [Service(Enabled = true, Exported = false, ForegroundServiceType = ForegroundService.TypeConnectedDevice)]
    public class SoftwareUpdateService : Service
    {
        #region Private members

        private static readonly ILogger _logger = OneApp.Logging.LoggerFactory.CreateLogger("SoftwareUpdateService");

        /// <summary>
        /// Resolved from the service container in the constructor; it carries out the update
        /// itself.
        /// </summary>
        private readonly NativeBackgroundSoftwareUpdateExecutor _backgroundUpdateExecutor;

        private ISyrotecProduct _product;
        /// <summary>
        /// Set only for products whose capabilities report combined OTA support.
        /// </summary>
        private IProductCase? _productCase;

        private AndroidSoftwareUpdateNotificationHelper _notificationHelper;
        private bool _isProductUpdating;
        /// <summary>
        /// Read again on each access from the MAUI platform context.
        /// </summary>
        private Context _appContext => Microsoft.Maui.ApplicationModel.Platform.AppContext;
        /// <summary>
        /// Created with the service; it is wired to a product in StartUpdateAsync.
        /// </summary>
        private readonly BackgroundSoftwareUpdateProgressHandler _progressHandler = new ();
        private IDisposable? _backgroundUpdateStateDisposable;

        #endregion

        #region Public members

        /// <summary>
        /// Static, so it holds across instances; it is true from the first accepted start until the
        /// task is removed or a running service is destroyed.
        /// </summary>
        public static bool IsRunning { get; private set; } = false;

        public SoftwareUpdateService()
        {
            _backgroundUpdateExecutor = ServiceHelper.GetService<NativeBackgroundSoftwareUpdateExecutor>();
        }

        #endregion

        /// <summary>
        /// Returning null means the service cannot be bound and can only be started.
        /// </summary>
        public override IBinder? OnBind(Intent? intent)
        {
            return null;
        }

        public override void OnTaskRemoved(Intent rootIntent)
        {
            base.OnTaskRemoved(rootIntent);

            _logger.Warn("OnTaskRemoved called while transferring");

            _notificationHelper?.Cancel();

            ForceStopSoftwareUpdateTransferForAllProducts();

            StopForeground(StopForegroundFlags.Remove);
            StopSelf();
            // IsRunning is cleared last, so a later OnDestroy takes the early Dispose path and
            // does not force-stop the transfers again.
            IsRunning = false;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Progress listening stops on every destroy, including the early-return path.
            _progressHandler.StopListeningForProgressChanges();

            _logger.Warn("OnDestroy called");

            _notificationHelper?.Cancel();

            // Not running means that OnTaskRemoved has already cleaned up or no start was
            // accepted, so only the managed object is disposed.
            if (IsRunning == false)
            {
                Dispose();
                return;
            }

            IsRunning = false;

            // The progress subscription is dropped before the transfers are force-stopped, so
            // updates raised while stopping no longer reach the notification.
            _backgroundUpdateStateDisposable?.Dispose();
            _backgroundUpdateStateDisposable = null;

            ForceStopSoftwareUpdateTransferForAllProducts();

            StopForeground(StopForegroundFlags.Remove);
            StopSelf();
        }

        [return: GeneratedEnum]
        public override StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            // Any start while IsRunning is true is only logged, so one service instance drives one
            // update at a time.
            if (IsRunning == false)
            {
                IsRunning = true;

                // OnCreate normally creates the helper already; this covers the case where it is
                // missing.
                if (_notificationHelper == null)
                    _notificationHelper = new AndroidSoftwareUpdateNotificationHelper(_appContext);

                // The permission check is not awaited, so the foreground start below does not wait
                // for it; a failure is only logged.
                BackgroundTask.RunNonBlocking(
                    _notificationHelper.CheckPermissionAsync(),
                    ex => { _logger.Error(ex, "Failed to check for notification permissions"); }
                );

                var productList = ServiceHelper.GetService<IProductList>();
                // A missing intent or extra gives an empty id, and then no product is resolved
                // here.
                string jabberId = intent?.GetStringExtra("JabberIdKey") ?? string.Empty;
                if (!string.IsNullOrEmpty(jabberId))
                {
                    var product = productList.ResolveByJabberId(jabberId);
                    // A resolved product that is not an ISyrotecProduct makes this cast throw; a
                    // null result stays null.
                    _product = (ISyrotecProduct)product;
                }

                if (_productCase == null && _product?.ProductType?.Capabilities.PortableAudioCapabilities.SupportsCombinedOTA == true)
                {
                    _productCase = _product.SyrotecProductCaseManager.ProductCase;
                }

                if (_product == null)
                {
                    // We cannot do any useful work here
                    _logger.Error("Stopping foreground service because product is null");
                    StopForeground(StopForegroundFlags.Remove);
                    StopSelf();
                }
                else
                {
                    _logger.Debug(() => "Starting service");

                    var notification = _notificationHelper.BuildInitialNotification();
                    // Android requires a started foreground service to call StartForeground
                    // promptly, so this comes before any update work.
                    this.StartForeground(_notificationHelper.NotificationId, notification);

                    // The update task is discarded rather than awaited, so OnStartCommand returns
                    // at once; StartUpdatingProductAsync handles its own errors and the stopping.
                    _ = StartUpdatingProductAsync(_product);
                }
            }
            else
            {
                // We're already running, so we don't need to do anything else
                _logger.Warn("An attempt to start the service while it was running was made");
            }

            // NotSticky: if the system kills the process, the service is not recreated until a new
            // start intent arrives.
            return StartCommandResult.NotSticky;
        }

        public override void OnCreate()
        {
            // Created before base.OnCreate, so it exists by the time OnStartCommand runs.
            _notificationHelper = new AndroidSoftwareUpdateNotificationHelper(_appContext);
            base.OnCreate();
        }

        #region Private methods

        private async Task StartUpdatingProductAsync(ISyrotecProduct product)
        {

            try
            {
                // Whatever the outcome, the finally block removes the notification and stops the
                // service, after which the system calls OnDestroy; IsRunning is still true then,
                // so OnDestroy also disposes the subscription and force-stops the transfers.
                await StartUpdateAsync(product);
            }
            catch (Exception exception)
            {
                // Errors rethrown by StartUpdateAsync are logged again here and go no further.
                _logger.Error(exception, "Android background update service failed");
            }
            finally
            {
                StopForeground(StopForegroundFlags.Remove);
                StopSelf();
            }
        }

        private async Task StartUpdateAsync(ISyrotecProduct product)
        {
            try
            {
                // Handlers are set up for this product before listening starts, and the
                // subscription is stored so OnDestroy can dispose it.
                _progressHandler.SetupBackgroundManagersProgressHandlers(product);
                _progressHandler.StartListeningForProgressChanges();
                _backgroundUpdateStateDisposable = _progressHandler.GlobalUpdateStateChanged.Subscribe(OnUpdateTransferProgressChanged);

                _isProductUpdating = true;
                _product = product;

                // The title names the product's friendly name, and the text line is cleared until
                // progress arrives.
                _notificationHelper?.UpdateTitle(FeatureResources.GeneralUpdating + " " + product.ProductInfo.FriendlyName);
                _notificationHelper?.UpdateText(string.Empty);

                Unfinished.DE16.TODO_BEFORE_RELEASE("This needs to happen in a manager, so we can reuse the same logic for notification/page/cell link");
                // The await ends only when the background update finishes or throws, and only then
                // does the caller stop the service.
                await _backgroundUpdateExecutor.StartUpdatingProductInBackgroundAsync(product);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failed to start update on native android service");
                // Rethrown after logging; the caller's finally block stops the service either way.
                throw;
            }
            finally
            {
                _isProductUpdating = false;
            }
        }

        private void OnUpdateTransferProgressChanged(SoftwareUpdateProgress updateProgress)
        {
            // Progress of zero or less is skipped, so the notification keeps its initial text
            // until real progress arrives; for example, 42.7 is truncated and shown as 42%
            // followed by the localized word for complete.
            if (_product != null && IsRunning && updateProgress.UpdateProgressInPercentage > 0)
            {
                _notificationHelper?.UpdateProgress((int)updateProgress.UpdateProgressInPercentage);
                _notificationHelper?.UpdateText($"{(int)updateProgress.UpdateProgressInPercentage}% {FeatureResources.GeneralComplete}");
            }
        }

        private void ForceStopSoftwareUpdateTransferForAllProducts()
        {
            // The product's own transfer is stopped first, and the case transfer only for
            // combined-OTA products.
            _product?.SyrotecBackgroundSoftwareUpdate.ForceStopSoftwareUpdateTransfer();

            if (_product?.ProductType?.Capabilities.PortableAudioCapabilities.SupportsCombinedOTA == true)
            {
                // The case is read from the manager at this point, not from _productCase.
                _product.SyrotecProductCaseManager.ProductCase.BackgroundSoftwareUpdateManager.ForceStopSoftwareUpdateTransfer();
            }
        }

        #endregion
    }
}
