/*
 * Shows an unsupported-charger sheet for products whose battery manager is a charger manager;
 * callers check CanShowSheet before calling ShowCriticalChargeAlertAsync.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product.Battery;
using OneApp.Interfaces;
using OneApp.Strings;

namespace OneApp.Controllers.Battery
{
    public class ChargerErrorSheetHandler
    {
        /// <summary>
        /// Resolved through Value only when a sheet is first displayed, not at construction.
        /// </summary>
        private readonly System.Lazy<ISheetManager> _sheetManager;

        public ChargerErrorSheetHandler(System.Lazy<ISheetManager> sheetManager)
        {
            _sheetManager = sheetManager;
        }

        /// <summary>
        /// False for a null product or for one whose battery manager does not implement
        /// IProductChargerManager.
        /// </summary>
        public bool CanShowSheet(IProduct product) => product?.BatteryManager is IProductChargerManager;

        public async Task ShowCriticalChargeAlertAsync()
        {
            var model = new BaseButtonContainerViewModel();
            // The single acknowledgement button's command does nothing itself.
            model.UsePrimaryButton(FeatureResources.GeneralGotIt, new RelayCommand(() => { }));

            // No action cells are listed, so the sheet carries only the title, the message and the
            // button.
            var sheetModel = new ListSheetModel(
                FeatureResources.GeneralUnsupportedCharger, 
                FeatureResources.UnsupportedChargerWrongChargerSheetMessage, 
                new System.Collections.Generic.List<ActionCellBaseViewModel>(),
                model);

            await _sheetManager.Value.DisplayListSheetAsync(sheetModel, false);
        }
    }
}
