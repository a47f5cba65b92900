/*
 * Feeds a battery view model for a product page from a NewPageAndProductBatteryController that it
 * creates and owns, and opens a charger error sheet on request. Product, page load and page unload
 * calls are passed on to that inner controller, and its connected-state event is relayed outward.
 * On loading an online product the view model is filled at once with the current battery levels
 * and charger error. It is then refreshed whenever the inner controller or the product's charger
 * manager reports a change. Battery items without a positive level reach the view model as null.
 */
using System;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Managers.Dialogs;
using OneApp.Controllers.Product.Battery;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product.Battery;
using OneApp.Core.Interfaces.ProductControl.Battery;
using OneApp.Core.Models.Ble;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.Product.Power;
using OneApp.Extensions;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Models.Power;
using OneApp.Strings;
using OneApp.Utilities;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductControl.Battery;

namespace OneApp.Controllers.Battery
{
    public class AppPageAndProductControlRalvinexBatteryInfoController : PageAndProductRalvinexControlBase
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AppPageAndProductControlRalvinexBatteryInfoController));

        /// <summary>
        /// Owns the product battery tracking; this class only reads its values and relays its
        /// events.
        /// </summary>
        private readonly NewPageAndProductBatteryController _pageAndProductBatteryListener;
        private readonly ChargerErrorSheetHandler _chargerErrorSheetHandler;

        public AppPageAndProductControlRalvinexBatteryInfoController(
            Lazy<ISheetManager> sheetManager, 
            ICaseManager caseManager,
            ISyrotecDialogManager syrotecDialogManager)
        {
            _pageAndProductBatteryListener = new NewPageAndProductBatteryController(caseManager, syrotecDialogManager);
            _chargerErrorSheetHandler = new ChargerErrorSheetHandler(sheetManager);

            // The view model's alert command runs AlertAction, which opens the charger error sheet
            // only when the product has a charger manager.
            UiBatteryInfoVm = new RalvinexControlProductBatteryInfoViewModel()
            {
                AlertActionCommand = new GuardedRelayCommand(AlertAction),
            };
        }

        #region Events

        /// <summary>
        /// Subscriptions are stored on the inner controller's event, so handlers receive the inner
        /// controller as sender, not this object.
        /// </summary>
        public event EventHandler<EarbudElementsConnectedStatesEnum> ElementsConnectedStateChanged
        {
            add => _pageAndProductBatteryListener.ElementsConnectedStateChanged += value;
            remove => _pageAndProductBatteryListener.ElementsConnectedStateChanged -= value;
        }
        #endregion
        
        public EarbudElementsConnectedStatesEnum CurrentConnectedStateEnum => _pageAndProductBatteryListener.CurrentElementsConnectedStateEnum;

        public RalvinexControlProductBatteryInfoViewModel UiBatteryInfoVm { get; }

        public override void SupplyWithProduct(IProduct product)
        {
            // The inner controller receives the product before the base call, so its state already
            // reflects the new product by the time base.SupplyWithProduct runs.
            _pageAndProductBatteryListener.SupplyWithProduct(product);
            base.SupplyWithProduct(product);
        }

        protected override void OnPageLoad() => _pageAndProductBatteryListener.PageLoad();
        protected override void OnPageUnload() => _pageAndProductBatteryListener.PageUnload();

        /// <summary>
        /// Clears the displayed values before a product switch so none of the previous product's
        /// levels linger.
        /// </summary>
        protected override void PreNewProduct() => UiBatteryInfoVm.ResetBatteryInfo();

        protected override void OnLoadOnlineProduct()
        {
            // The view model is filled before subscribing, so it shows current values even if no
            // change event ever arrives.
            UpdateBatteriesWithCurrentInformation();
            UpdateBatteriesWithCurrentChargerError();
            _pageAndProductBatteryListener.BatteryInformationChanged += OnBatteryInformationChanged;
            
            if (CurrentProduct?.BatteryManager is IProductChargerManager chargerManager)
            {
                // Removing before adding keeps a single subscription if this hook runs more than
                // once for the same charger manager.
                chargerManager.CurrentChargerErrorChanged -= OnChargerErrorChanged;
                chargerManager.CurrentChargerErrorChanged += OnChargerErrorChanged;
            }
        }

        protected override void OnUnloadProduct()
        {
            _pageAndProductBatteryListener.BatteryInformationChanged -= OnBatteryInformationChanged;

            if (CurrentProduct?.BatteryManager is IProductChargerManager chargerManager)
            {
                chargerManager.CurrentChargerErrorChanged -= OnChargerErrorChanged;
            }

            // While the product stays connected the last values remain displayed; they are cleared
            // only once it is disconnected.
            if (!IsProductConnected)
            {
                UiBatteryInfoVm.ResetBatteryInfo();
            }
        }

        private void OnBatteryInformationChanged(object sender, EventArgs e) => UpdateBatteriesWithCurrentInformation();
        private void OnChargerErrorChanged(object sender, EventArgs args) => UpdateBatteriesWithCurrentChargerError();

        private void UpdateBatteriesWithCurrentInformation()
        {
            UiBatteryInfoVm.CurrentProduct = CurrentProduct;
            UiBatteryInfoVm.IsLeftAndRightProduct = _pageAndProductBatteryListener.HasBatteryInfoForLeftAndRight;
            // Remaining time is shown only when the selector chose Icons, which requires
            // remaining-time support without separate left and right status.
            UiBatteryInfoVm.RemainingTimeSupported = _pageAndProductBatteryListener.BatteryType == SupportedBatteryTypesEnum.Icons;
            
            // Items from the inner controller are never null; CreateBatteryItem turns any without
            // a positive level into null.
            UiBatteryInfoVm.PrimaryOrRightBattery = CreateBatteryItem(_pageAndProductBatteryListener.MainBatteryItem);
            UiBatteryInfoVm.SecondaryOrLeftBattery = CreateBatteryItem(_pageAndProductBatteryListener.ExtraBatteryItem);
            UiBatteryInfoVm.CaseBattery = CreateBatteryItem(_pageAndProductBatteryListener.CaseBatteryInfo);
        }

        private void UpdateBatteriesWithCurrentChargerError()
        {
            // With no charger manager, the previous CurrentChargerError value is left unchanged.
            if (CurrentProduct?.BatteryManager is IProductChargerManager chargerManager)
            {
                UiBatteryInfoVm.CurrentChargerError = chargerManager.CurrentChargerError;
            }
        }

        private BatteryInfo CreateBatteryItem(BatteryInfo batteryItem)
        {
            // Matches a non-null item whose BatteryLevel is above zero. For example, level 45
            // passes through, while level 0, a negative level or a null item yields null.
            if (batteryItem is {BatteryLevel: > 0})
            {
                return batteryItem;
            }

            return null;
        }

        /// <summary>
        /// async void, so the catch below is what keeps a failing sheet display from escaping as an
        /// unhandled exception.
        /// </summary>
        private async void AlertAction()
        {
            try
            {
                if (_chargerErrorSheetHandler.CanShowSheet(CurrentProduct))
                {
                    await _chargerErrorSheetHandler.ShowCriticalChargeAlertAsync();
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed doing alert actions");
            }
        }
    }
}
