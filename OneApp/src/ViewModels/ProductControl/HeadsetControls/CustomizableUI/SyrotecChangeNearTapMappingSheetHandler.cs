/*
 * Shows a radio-list sheet for choosing the near-tap detection setting, then reports whether the
 * product accepted the choice. The public method resets the completion source and stores the
 * mapping. It then awaits the sheet's construction and display, and waits on the completion
 * source. Selection changes replace the stored mapping with the one WithNearTapSetting returns.
 * The Done button sends only that mapping's near-tap setting to the product's gesture config and
 * completes the wait with the result.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI.Helpers;

namespace OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI
{
    public class SyrotecChangeNearTapMappingSheetHandler
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("SyrotecChangeGestureMappingSheetHandler");
        
        private readonly ISheetManager _sheetManager;
        private readonly IProduct _product;
        private readonly NewSyrotecUiCustomisationHelper _helper;

        /// <summary>
        /// The mapping as edited so far; only its NearTapSetting is sent when Done is pressed.
        /// </summary>
        private GestureMapping _currentMapping;
        private RadioGroupViewModel _radioGroup;
        
        /// <summary>
        /// A fresh completion source is created per call and completed by SetNewGestureMapAsync.
        /// </summary>
        private TaskCompletionSource<bool> _assigmentTaskSource = new TaskCompletionSource<bool>();

        public SyrotecChangeNearTapMappingSheetHandler(ISheetManager sheetManager, IProduct product)
        {
            _sheetManager = sheetManager;
            _product = product;
            _helper = new NewSyrotecUiCustomisationHelper(product);
        }

        public async Task<bool> RetrieveMappingOptionsForNearTapAndShowSheetAsync(GestureMapping mapping)
        {
            // Prepare for async
            _assigmentTaskSource = new TaskCompletionSource<bool>();

            // Set current mapping
            _currentMapping = mapping;       

            // The sheet is built and shown before the wait starts, so Done can complete the source
            // awaited below.
            await CreateNearTapSpecificSheet();
            
            // Wait for response
            return await _assigmentTaskSource.Task;
        }

        private async Task CreateNearTapSpecificSheet()
        {
            // Set up buttons
            var buttonContainer = new BaseButtonContainerViewModel();
            buttonContainer.UseHeroButton(FeatureResources.GeneralDone, new GuardedRelayCommand(SetNewGestureMapAsync), null);

            // The options are every enum value except Unknown and StandBy, so neither can be
            // picked here.
            var options = Enum.GetValues<NearTapDetectionSetting>().Where(s => s != NearTapDetectionSetting.Unknown && s != NearTapDetectionSetting.StandBy).ToList();

            // With no mapping, Unknown is passed as the current value, and Unknown is not among
            // the options.
            _radioGroup = _helper.GetSheetOptionModel(options, _currentMapping?.NearTapSetting ?? NearTapDetectionSetting.Unknown);

            var sheetModel = new RadioListSheetModel(FeatureResources.NearTapAreaTitle, FeatureResources.TapAreaDescription, _radioGroup, buttonContainer);
            
            // Subscribe to changes
            _radioGroup.RadioSelectionHasChanged += OnSelectionChanged;            
            
            // Show sheet
            await _sheetManager.DisplayRadioListSheetAsync(sheetModel);
        }
        
        /// <summary>
        /// The event argument is ignored; non-setting item data or a null mapping leaves the state
        /// unchanged.
        /// </summary>
        private void OnSelectionChanged(object sender, string e)
        {
            var selectedItemData = _radioGroup?.GetSelected()?.ItemData;

            if (selectedItemData is NearTapDetectionSetting selection)
            {
                _currentMapping = _currentMapping?.WithNearTapSetting(selection);
            }
        }

        /// <summary>
        /// This is async void because it is a command target; exceptions are caught and logged
        /// rather than rethrown.
        /// </summary>
        private async void SetNewGestureMapAsync()
        {
            // Sanity check
            if (_currentMapping is not { } mapping ||
                _product.GestureConfig is not { } gestureConfig)
            {
                return;
            }
            
            try
            {
                // Set mapping
                var isSuccess = await gestureConfig.SetNearTapDetectionStateAsync(_currentMapping.NearTapSetting);

                if (!isSuccess)
                {
                    _logger.Error($"Did not update NearTap Sensitivity; mappingInfo={_currentMapping}");
                }

                // TrySetResult does not throw if the result is already set. Unsubscribing stops
                // further selections from changing the mapping.
                _assigmentTaskSource.TrySetResult(isSuccess);
                if (_radioGroup != null)
                {
                    _radioGroup.RadioSelectionHasChanged -= OnSelectionChanged;
                } 
            }
            catch (Exception e)
            {
                _logger.Error(e, "Exception occured setting new NearTap setting");
            }
        }
    }
}
