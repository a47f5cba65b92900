using Android.Content;
using OneApp.Logging;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.SoftwareUpdate;

namespace OneApp.Platforms.Android.Handlers
{
    /// <summary>
    /// Runs a product's software update transfer in SoftwareUpdateService, a foreground service, so
    /// the transfer goes on while the app is in the background. The service finds the product by the
    /// Jabber id it is started with.
    /// </summary>
    public class AndroidBackgroundSoftwareUpdateTransferHandler : IBackgroundSoftwareUpdateTransferHandler
    {
        private const string JabberIdKey = "JabberIdKey";

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AndroidBackgroundSoftwareUpdateTransferHandler));

        /// <summary>
        /// Set while the first-time setup updates the product itself, in the foreground.
        /// </summary>
        public bool ShouldIgnoreBackgroundUpdateRequestsDuringFTS { get; set; }

        public bool IsTransferInProgress => SoftwareUpdateService.IsRunning;

        public ISyrotecProduct UpdatingProduct { get; private set; }

        public void StartUpdateTransfer(ISyrotecProduct syrotecProduct)
        {
            if (ShouldIgnoreBackgroundUpdateRequestsDuringFTS)
            {
                _logger.Info("Background update request ignored during first-time setup");
                return;
            }

            UpdatingProduct = syrotecProduct;

            var context = Microsoft.Maui.ApplicationModel.Platform.AppContext;
            var intent = new Intent(context, typeof(SoftwareUpdateService));
            intent.PutExtra(JabberIdKey, syrotecProduct.ProductInfo.JabberId);
            context.StartForegroundService(intent);
        }

        public void StopUpdateTransfer(bool isAppForceClosedByUser = false)
        {
            _logger.Info($"Stopping background update transfer, app force closed: {isAppForceClosedByUser}");

            var context = Microsoft.Maui.ApplicationModel.Platform.AppContext;
            context.StopService(new Intent(context, typeof(SoftwareUpdateService)));
            UpdatingProduct = null;
        }
    }
}
