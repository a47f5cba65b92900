/*
 * Decides whether connection and pairing dialogs may be shown, and forwards them to a
 * SyrotecConnectionDialogDisplayer that it creates itself. Most methods only log and delegate. The
 * on-account Bluetooth notice first requires a serial that belongs to the selected product, and no
 * active cooldown for its event in the DialogEvents store. Showing that notice registers its
 * event, and pressing Got it registers a second event with a longer cooldown. The store is told
 * whenever the application comes back to the foreground.
 */
using OneApp.Syrotec.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers.Dialogs;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Utilities.App;

namespace OneApp.Managers.Dialogs.SyrotecDialogs
{
    /// <summary>
    /// Applies cooldown and selected-product rules before showing dialogs, then hands display off
    /// to SyrotecConnectionDialogDisplayer.
    /// </summary>
    public class SyrotecDialogManager : ISyrotecDialogManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecDialogManager));
        private readonly SyrotecConnectionDialogDisplayer _dialogDisplayer;
        private readonly IProductManager _productManager;
        /// <summary>
        /// Cooldown store for the events registered by this manager; it lives as long as the
        /// manager.
        /// </summary>
        private readonly DialogEvents _dialogEvents = new();

        public SyrotecDialogManager(IProductManager productManager, IDialogManager dialogManager, IExternalAppService externalAppService)
        {
            _dialogDisplayer = new(dialogManager, externalAppService);
            _productManager = productManager;
            // Lets OnApplicationStateChanged inform the cooldown store whenever the app enters the
            // foreground.
            ApplicationStateHandler.ApplicationStateChanged += OnApplicationStateChanged;
        }

        public Task DisplayPowerOnCaseDialogAsync(string friendlyName, ProductType productType)
        {
            _logger.Info($"Displays power on dialog fts; productName={friendlyName}, bleName={productType?.BleName}");

            return _dialogDisplayer.DisplayPowerOnCaseDialogAsync(
                friendlyName,
                productType);
        }

        public async Task<ResultBlock<DialogEventBase>> NotifyBluetoothPairingMissingOrNotWorkingWhenOnAccountAsync(
           ProductType productType,
           string serial,
           string productName,
           bool isEarbudCase)
        {
            _logger.Debug(() => $"Bluetooth pairing is missing or not working; serial={serial}, isEarbudCase={isEarbudCase}");

            // A null or empty serial fails at once: no dialog is shown and no event is registered.
            if (string.IsNullOrEmpty(serial))
            {
                _logger.Debug(() => $"No serial, no dialog for missing service; bleName={productType?.BleName}");
                return ResultBlock<DialogEventBase>.Failed();
            }

            // Example: if the selected product's serial is B, a call for serial A fails here. With
            // no selected product, every serial passes.
            if (!IsSelectedProduct(serial))
            {
                _logger.Debug(() => $"Is not selected product - so no dialog for missing service; bleName={productType?.BleName} serial= {serial}");
                return ResultBlock<DialogEventBase>.Failed();
            }

            var dialogEvent = new NoValidBluetoothConnectionDialogEvent(serial, isEarbudCase);

            // A blocked call returns Failed carrying the earlier event, so the caller can see
            // which event holds the cooldown.
            var canShowDialogResult = CanShowDialog(dialogEvent);
            if (canShowDialogResult.HasActiveCooldown)
            {
                return ResultBlock<DialogEventBase>.Failed(canShowDialogResult.PreviousEvent);
            }

            // Registered before the dialog is awaited, so the event is already in the store while
            // the dialog is open.
            _dialogEvents.RegisterEvent(dialogEvent);

            _logger.Info($"Displays dialog; serial={serial}, isEarbudCase={isEarbudCase}");
            bool gotItPress = await _dialogDisplayer.NotifyMissingBluetoothConnectionWhenOnAccountAsync(
                productType,
                productName,
                isEarbudCase);
            _logger.Info($"Closed dialog; serial={serial}, isEarbudCase={isEarbudCase}");

            // The displayer returns true when its Got it button completed the dialog. The second
            // event has the same id as the first, but a five-minute cooldown.
            if (gotItPress)
            {
                // Extended cooldown to let the user find the powercase in this case
                var cooldownEvent = new NoValidBluetoothConnectionDialogEvent(serial, isEarbudCase, true);
                _dialogEvents.RegisterEvent(cooldownEvent);
            }

            // Success carries the first, one-minute event, even when the extended event was also
            // registered.
            return ResultBlock<DialogEventBase>.Success(dialogEvent);
        }

        public Task NotifyMissingControlServiceDuringFtsAsync(ProductType productType)
        {
            _logger.Info($"Displays missing control service dialog fts; productType={productType?.BleName}");

            return _dialogDisplayer.NotifyMissingControlServiceDuringFtsAsync(
                productType);
        }

        public Task DisplayInvalidProductPairingDuringFtsDialogAsync(
            ProductType productType,
            string productName,
            bool isEarbudCase)
        {
            _logger.Info($"Displays invalid pairing dialog fts; productName={productName}, isEarbud={isEarbudCase}");

            return _dialogDisplayer.DisplayNewProductPairingRequiredDialogDuringFtsAsync(
                productType,
                productName,
                isEarbudCase);
        }

        public Task DisplayDeveloperDialogWhenBleConnectionTimeoutDuringFtsDialogAsync(
            ProductType productType,
            string productName,
            bool isEarbudCase)
        {
            _logger.Info($"Displays developer ble timeout connection dialog fts; productName={productName}, isEarbud={isEarbudCase}");

            return _dialogDisplayer.DisplayDeveloperDialogWhenBleConnectionTimeoutDuringFtsDialogAsync(
                productType,
                productName,
                isEarbudCase);
        }

        private bool IsSelectedProduct(string serial)
        {
            if (_productManager.SelectedProduct is null)
            {
                // With no selected product, every serial counts as selected. A selected product
                // without ProductInfo matches nothing, because the serial was already checked to
                // be non-empty.
                return true;
            }

            return _productManager.SelectedProduct.ProductInfo?.Serial == serial;
        }

        private CanShowDialogResult CanShowDialog(DialogEventBase dialogEvent)
        {
            var canShowDialogResult = _dialogEvents.CanShowDialog(dialogEvent);
            if (canShowDialogResult.HasActiveCooldown)
            {
                _logger.Debug(() => $"DialogType [{canShowDialogResult.PreviousEvent?.Id}] has active cooldown; remainingCooldown={canShowDialogResult.PreviousEvent?.RemainingCooldown.TotalSeconds}sec");
            }

            return canShowDialogResult;
        }

        private void OnApplicationStateChanged(object sender, EventArgs e)
        {
            // Only the switch to the foreground is passed on; other state changes are ignored.
            if (ApplicationStateHandler.ApplicationState is ApplicationState.Foreground)
            {
                _dialogEvents.ReturningFromBackground();
            }
        }
    }

    public class NoValidBluetoothConnectionDialogEvent : DialogEventBase
    {
        /// <summary>
        /// One minute by default; the constructor raises it to five minutes when
        /// useExtendedCooldownPeriod is set.
        /// </summary>
        public override TimeSpan CooldownPeriod { get; } = TimeSpan.FromMinutes(1);

        /// <summary>
        /// The id combines the serial and the case flag. Events for the case and for the buds of
        /// one serial get different ids, while the normal and extended events for one pairing share
        /// an id.
        /// </summary>
        public NoValidBluetoothConnectionDialogEvent(string serial, bool isEarbudCase, bool useExtendedCooldownPeriod = false)
            : base($"missingDialogEvent;serial={serial},isEarbudCase={isEarbudCase}")
        {
            if (useExtendedCooldownPeriod)
            {
                CooldownPeriod = TimeSpan.FromMinutes(5);
            }
        }

        /// <summary>
        /// Flags this event for removal when the app is left; acting on the flag is up to
        /// DialogEvents.
        /// </summary>
        public override bool RemoveMeWhenLeavingTheApp => true;
    }
}
