/*
 * Shows a radio-list sheet for choosing the action of one gesture mapping, then reports whether
 * the chosen mapping was applied. The public method resets the completion source, stores the
 * mapping, loads the available actions through the helper, builds the radio group and sheet,
 * subscribes to selection changes, displays the sheet and then waits on the completion source.
 * Each selection change replaces the stored mapping with the one WithAction returns for the picked
 * action. The Done button sends the stored mapping through the helper and completes the wait with
 * the result, so the public method must run first to set the fields Done reads.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Syrotec;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Extensions;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI.Helpers;
using OneApp.Syrotec.Interfaces;
using OneApp.Core.Models;

namespace OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI
{
    public class SyrotecChangeGestureMappingSheetHandler
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("SyrotecChangeGestureMappingSheetHandler");
        
        private readonly ISheetManager _sheetManager;
        private readonly IProduct _product;
        private readonly NewSyrotecUiCustomisationHelper _helper;

        /// <summary>
        /// The mapping as edited so far: it starts as the passed mapping, and it is what Done
        /// applies.
        /// </summary>
        private GestureMapping _currentMapping;
        private RadioGroupViewModel _radioGroup;
        
        /// <summary>
        /// Awaited by the public method and completed by SetNewGestureMapAsync; a fresh one is made
        /// on each call so each showing waits on its own result.
        /// </summary>
        private TaskCompletionSource<bool> _assigmentTaskSource = new TaskCompletionSource<bool>();

        public SyrotecChangeGestureMappingSheetHandler(ISheetManager sheetManager, IProduct product)
        {
            _sheetManager = sheetManager;
            _product = product;
            _helper = new NewSyrotecUiCustomisationHelper(product);
        }

        /// <summary>
        /// Returns only after Done has completed the completion source, not when the sheet display
        /// call returns.
        /// </summary>
        public async Task<bool> RetrieveMappingOptionsForActionAndShowSheetAsync(GestureMapping mapping)
        {
            // Prepare for async
            _assigmentTaskSource = new TaskCompletionSource<bool>();

            // Set current mapping
            _currentMapping = mapping;       

            // Set up buttons
            var buttonContainer = new BaseButtonContainerViewModel();
            // Done runs SetNewGestureMapAsync, which applies whatever mapping the selections have
            // produced by then.
            buttonContainer.UseHeroButton(FeatureResources.GeneralDone, new GuardedRelayCommand(SetNewGestureMapAsync), null);

            // Get options
            List<GestureAction> options;
            // Case components read their options from the case's gesture config, and only when the
            // product is an ISyrotecProduct; everything else uses the product's config with
            // contexts merged.
            if (mapping.IsCaseComponent() && _product is ISyrotecProduct syrotecProduct)
            {
                options = await _helper.GetAvailableActionsForGestureAsync(syrotecProduct.SyrotecProductCaseManager.ProductCase.GestureConfigManager, mapping.Context, mapping.Component, mapping.Gesture);
            }
            else
            {
                options = await _helper.GetActionsWithMergedContextsAsync(_product.GestureConfig, mapping.Context, mapping.Component, mapping.Gesture);
            }
            // The options and the mapping's current action are passed together, so the group can
            // reflect the existing assignment.
            _radioGroup = _helper.GetSheetOptionModel(options, mapping.Action);
            
            // Create sheetmodel
            var headerTitle = mapping.Component.ToText(_product is SyrotecProduct) + ", " + mapping.Context.ToText();
            var sheetModel = new RadioListSheetModel(mapping.Gesture.ToText(), headerTitle, _radioGroup, buttonContainer);

            // Subscribe to changes
            _radioGroup.RadioSelectionHasChanged += OnSelectionChanged;            
            
            // Show sheet
            await _sheetManager.DisplayRadioListSheetAsync(sheetModel);
            
            // Wait for response
            return await _assigmentTaskSource.Task;
        }

        /// <summary>
        /// The event argument is ignored; the choice is read back from the radio group.
        /// </summary>
        private void OnSelectionChanged(object sender, string e)
        {
            var selectedItemData = _radioGroup.GetSelected()?.ItemData;

            // Item data that is not a GestureAction leaves the mapping unchanged, and a null
            // mapping stays null.
            if (selectedItemData is GestureAction selectedAction)
            {
                _currentMapping = _currentMapping?.WithAction(selectedAction);
            }
        }

        /// <summary>
        /// This is async void because it is a command target, so exceptions are caught and logged
        /// here.
        /// </summary>
        private async void SetNewGestureMapAsync()
        {
            // Sanity check
            if (_currentMapping == null)
            {
                return;
            }

            try
            {
                // Set mapping
                bool isSuccess;

                // Call-context mappings go through SetCallGestureMappingAsync; all others go
                // through SetNewGestureMappingAsync.
                if (_currentMapping.IsCallContext())
                {
                    isSuccess = await _helper.SetCallGestureMappingAsync(_currentMapping);    
                } else
                {
                    isSuccess = await _helper.SetNewGestureMappingAsync(_currentMapping);
                }

                if (!isSuccess)
                {
                    _logger.Error($"Did not set new gesture mapping; mappingInfo={_currentMapping}");
                }

                // TrySetResult does not throw if the result is already set. Unsubscribing here
                // stops later clicks on the radio group from changing the mapping.
                _assigmentTaskSource.TrySetResult(isSuccess);
                _radioGroup.RadioSelectionHasChanged -= OnSelectionChanged;                
            }
            catch (Exception e)
            {
                _logger.Error(e, "Exception occurred setting new gesture map");
            }
        }
    }
}
