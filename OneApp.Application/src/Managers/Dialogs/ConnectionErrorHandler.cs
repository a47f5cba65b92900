using System.Threading.Tasks;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.Case;
using OneApp.Application.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Managers;
using OneApp.Core.Models.Ble;
using OneApp.Core.Models.DeviceInfo;
using OneApp.SharedPortableAudio.Interfaces.Connection;

namespace OneApp.Application.Managers.Dialogs
{
    /// <summary>
    /// Decides which pairing or connection error dialog to show, depending on whether the product
    /// is on the account or in first-time setup.
    /// </summary>
    public class ConnectionErrorHandler
    {
        private readonly ISyrotecDialogManager _syrotecDialogManager;

        public ConnectionErrorHandler(ISyrotecDialogManager syrotecDialogManager)
        {
            _syrotecDialogManager = syrotecDialogManager;
        }

        /// <summary>
        /// Used to display error dialog to user whenever a Bluetooth connection error often caused by missing bonding exists for a byWire device.
        /// 
        ///  Note that we are only showing a dialog to the user of the MissingPairing error when the product has been removed from
        /// their account, to avoid the user seeing it on the device selection page. Once an FTS has been started, it will be shown duing setup.
        /// </summary>
        /// <param name="product">Product to check in</param>
        /// <param name="connectionResult">Result of connection</param>
        public async Task DisplayConnectionErrorDialogForProductOnAccountIfNeededAsync(IProduct product, ConnectionResultsEnum connectionResult, bool isEarbudCase)
        {
            if (product is null)
            {
                return;
            }

            // A missing control service and an invalid bond both lead to the same account dialog
            // here, while setup shows separate dialogs for each.
            bool isMissingPairingError = connectionResult == ConnectionResultsEnum.ErrorMissingControlService;
            bool isInvalidBondingError = connectionResult.IsBondingInvalidError();
            if (isMissingPairingError || isInvalidBondingError)
            {
                // The serial may be null when there is no product info, and it is passed on as it
                // is.
                await _syrotecDialogManager.NotifyBluetoothPairingMissingOrNotWorkingWhenOnAccountAsync(product.ProductType, product.ProductInfo?.Serial, product.GetProductNameOrDefault(isEarbudCase), isEarbudCase);
            }
        }

        public Task DisplayConnectionErrorDialogForProductInFtsIfNeededAsync(IProduct product, bool isEarbudCase)
        {
            // Only this product kind exposes a connection manager with a latest connection result;
            // any other product shows nothing.
            if (product is not ISyrotecProduct syrotecProduct)
            {
                return Task.CompletedTask;
            }

            // For an earbud case the result is read from the case's connection manager, not from
            // the product's own.
            INewPortableProductConnector connectionManager = isEarbudCase
                                                                 ? syrotecProduct.SyrotecProductCaseManager.ProductCase.ConnectionManager as INewPortableProductConnector
                                                                 : syrotecProduct.ConnectionManager as INewPortableProductConnector;
            if (connectionManager is not null)
            {
                return DisplayConnectionErrorDialogForProductInFtsIfNeededAsync(product, connectionManager.LatestConnectionResult, isEarbudCase);
            }

            return Task.CompletedTask;
        }

        private async Task DisplayConnectionErrorDialogForProductInFtsIfNeededAsync(IProduct product, ConnectionResultsEnum connectionResult, bool isEarbudCase)
        {
            // Any other result, including success, falls through to the branch that shows the
            // developer dialog in internal or debug builds. This method should only be called
            // after a connection has failed.
            if (connectionResult == ConnectionResultsEnum.ErrorMissingControlService)
            {
                await _syrotecDialogManager.NotifyMissingControlServiceDuringFtsAsync(product.ProductType);
            }
            else if (connectionResult.IsBondingInvalidError())
            {
                var productName = product.GetProductNameOrDefault(isEarbudCase);
                await _syrotecDialogManager.DisplayInvalidProductPairingDuringFtsDialogAsync(product.ProductType, productName, isEarbudCase);
            }
            else/* Covering unknow errors. */
            {
                // Only want this to be shown in dev mode or when buildtype=internal
                if (StaticBuildTypeManager.IsInternalOrDebug)
                {
                    var productName = product.GetProductNameOrDefault(isEarbudCase);
                    await _syrotecDialogManager.DisplayDeveloperDialogWhenBleConnectionTimeoutDuringFtsDialogAsync(product.ProductType, productName, isEarbudCase);
                }
            }
        }
    }
}
