/*
 * Shows the product's tone touch presets as a radio list and applies the chosen one when the user
 * saves. On view initialization the product is resolved from the navigation parameter, and the
 * presets are loaded into a radio group. Picking a radio cell stores the preset and enables the
 * Save button. Save writes the preset's X/Y/Z as an enabled configuration, switches connect mode
 * on, then writes the earlier configuration back. It returns to the main tab on success or on any
 * early failure.
 */
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Managers;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Layouts.Archetypes;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using CommunityToolkit.Mvvm.Input;
using System.Collections.Generic;
using Microsoft.Maui.Controls;

namespace OneApp.PageModels.Products.Settings
{
    public class SelectToneTouchPresetPageModel : ListArchetypeViewModel
    {
        #region Constants

        /// <summary>
        /// Navigation parameter key whose value is the product's jabber id, read in
        /// OnViewInitializedAsync.
        /// </summary>
        public const string ParameterKey = nameof(ParameterKey);

        #endregion

        #region Fields

        private readonly IProductList _productList;
        private readonly INavigationService _navigtionService;
        private readonly IToneTouchManager _toneTouchManager;
        private readonly INotificationManager _notificationManager;

        private IPortableProduct _product;

        private ToneTouchPresets _selectedToneTouchChoice;

        /// <summary>
        /// Filled with one cell per preset once they load, then exposed through RadioList.
        /// </summary>
        private RadioGroupViewModel _radioGroup = new RadioGroupViewModel(string.Empty);

        #endregion

        #region Constructors

        public SelectToneTouchPresetPageModel(IProductList productList, INavigationService navigationService, IToneTouchManager toneTouchManager,
            INotificationManager notificationManager)
        {
            PageTitle = FeatureResources.PresetsHeader;

            _productList = productList;
            _navigtionService = navigationService;
            _toneTouchManager = toneTouchManager;
            _notificationManager = notificationManager;

            ListArchetypeType = ListArchetypeTypesEnum.ActionsList;
            // Save starts disabled and is only enabled by ItemSelected, so nothing can be saved
            // before a preset is picked.
            FooterViewModel.UseHeroButton(FeatureResources.GeneralSave, new RelayCommand(Save), isEnabled: false);
        }

        #endregion

        #region Overrides

        protected override Task OnViewInitializedAsync(System.Collections.Generic.IDictionary<string, string> parameters)
        {
            // The parameters must contain ParameterKey, and the resolved product must be an
            // IPortableProduct for the cast to succeed.
            var jabberId = parameters[ParameterKey];
            _product = (IPortableProduct)_productList.ResolveByJabberId(jabberId);

            // This call is not awaited, so base initialization continues while the presets are
            // still loading.
            RetrieveToneTouchPresets();

            return base.OnViewInitializedAsync(parameters);
        }

        #endregion

        #region Context Management

        private async void RetrieveToneTouchPresets()
        {
            var presets = await _toneTouchManager.GetPresetsAsync(_product, false, true);
            // If no preset list comes back, RadioList stays unset and Save stays disabled.
            if (presets != null)
            {
                foreach (var preset in presets)
                {
                    var radioCell = new RadioActionCellViewModel(preset.Id, preset.Name, false, preset);
                    _radioGroup.Add(radioCell);
                }

                // The selection command is attached only after every cell has been added.
                _radioGroup.RadioSelectionHasChangedCommand = new Command<RadioActionCellViewModel>(ItemSelected);
                RadioList = _radioGroup;
            }
        }

        private void ItemSelected(RadioActionCellViewModel radioCell)
        {
            // A cell whose ItemData is not a ToneTouchPresets is ignored, leaving the previous
            // choice and the button state unchanged.
            if (radioCell.ItemData is ToneTouchPresets toneTouchChoice)
            {
                FooterViewModel.Hero.IsEnabled = true;
                _selectedToneTouchChoice = toneTouchChoice;
            }
        }

        private async void Save()
        {
            // A missing product or preset shows the failure notification and leaves the page
            // without changing the device.
            if (_product == null || _selectedToneTouchChoice == null)
            {
                _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.SaveOneTouchToneTouchFailed, NotificationType.Failure));

                _navigtionService.NavigateToMainTabView();
                return;
            }

            var originalToneTouchModelResults = await _product.ToneTouch.ToneTouchModelResult.ValueTask;
            if (!originalToneTouchModelResults.IsSuccess)
            {
                _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.SaveOneTouchToneTouchFailed, NotificationType.Failure));
                _navigtionService.NavigateToMainTabView();
                return;
            }

            // Captured before any change so it can be written back afterwards; it is null when the
            // result has no value.
            var originalConfiguration = originalToneTouchModelResults.Value?.Configuration;
            var tempConfigurationToSet = new ToneTouchConfiguration { X = _selectedToneTouchChoice.X, Y = _selectedToneTouchChoice.Y, Z = _selectedToneTouchChoice.Z, Enabled = true };
            
            // The preset configuration is in place when connect mode is switched on; the result of
            // this change is not checked.
            await _product.ToneTouch.ChangeToneTouchAsync(tempConfigurationToSet);
            var didChange = await _product.ToneTouch.SetConnectModeAsync(ConnectMode.On);

            // Reset to user model
            if (originalConfiguration != null)
                await _product.ToneTouch.ChangeToneTouchAsync(originalConfiguration);

            // When connect mode did not change, the page stays open and no notification is shown.
            if (didChange)
                _navigtionService.NavigateToMainTabView();
        }

        #endregion
    }
}
