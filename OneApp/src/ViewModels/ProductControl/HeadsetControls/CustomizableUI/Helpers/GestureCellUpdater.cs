/*
 * Builds and refreshes the view models for a headset's gesture customisation screen. Section
 * definitions become command and switch cells, and those cells are later filled from a
 * gesture-mapping dictionary plus the NearTap and force-press state. Tapping a command cell opens
 * one of two sheet handlers, chosen by whether the cell is a NearTap sensitivity context. Toggling
 * a switch writes NearTap or force-press state to the product's gesture config and, when that
 * succeeds, updates the related cells. ConvertSectionToViewModel must run before the update and
 * handler methods, because they find cells through the IdentificationObject and ItemData values it
 * sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers.AppContent;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Extensions;
using OneApp.Application.Providers;

namespace OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI.Helpers
{
    /// <summary>
    /// Holds per-screen state: the two sheet handlers built in the constructor, and the NearTap
    /// sensitivity last applied to a sensitivity cell, which GetUpdatedImageType later reads.
    /// </summary>
    public class GestureCellUpdater
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(GestureCellUpdater));

        /// <summary>
        /// The key is (sensitivity, selected part is Left), as built in GetUpdatedImageType. Only
        /// Automatic, On, High and Normal have entries, so any other setting, such as Off, falls
        /// back to the image the caller passes in.
        /// </summary>
        private static readonly Dictionary<(NearTapDetectionSetting, bool), ProductImageType> ImageTypeMap = new()
        {
            { (NearTapDetectionSetting.Automatic, true), ProductImageType.SyrotecNearTap_Automatic1 },
            { (NearTapDetectionSetting.Automatic, false), ProductImageType.SyrotecNearTap_Automatic2 },
            { (NearTapDetectionSetting.On, true), ProductImageType.SyrotecNearTap_EnabledBig1 },
            { (NearTapDetectionSetting.On, false), ProductImageType.SyrotecNearTap_EnabledBig2 },
            { (NearTapDetectionSetting.High, true), ProductImageType.SyrotecNearTap_High1 },
            { (NearTapDetectionSetting.High, false), ProductImageType.SyrotecNearTap_High2 },
            { (NearTapDetectionSetting.Normal, true), ProductImageType.SyrotecNearTap_Normal1 },
            { (NearTapDetectionSetting.Normal, false), ProductImageType.SyrotecNearTap_Normal2 },
        };

        private SyrotecChangeGestureMappingSheetHandler _changeGestureMappingSheetHandler;
        private SyrotecChangeNearTapMappingSheetHandler _changeNearTapMappingSheetHandler;
        private readonly IDialogManager _dialogManager;
        private readonly IProduct _product;
        /// <summary>
        /// Gates the enabled state of ProximityTap cells both at creation and on every NearTap
        /// update; when false, those cells stay disabled whatever the sensitivity is.
        /// </summary>
        private readonly bool _hasPreZeroDayUpdate;
        /// <summary>
        /// Holds the enum's default value until UpdateNearTapValues meets a NearTap sensitivity
        /// cell. Only GetUpdatedImageType reads it.
        /// </summary>
        private NearTapDetectionSetting _currentSensitivity;

        public GestureCellUpdater(IProduct product, ISheetManager sheetManager, IDialogManager dialogManager,
            bool hasPreZeroDayUpdate)
        {
            _product = product;
            _dialogManager = dialogManager;
            _hasPreZeroDayUpdate = hasPreZeroDayUpdate;
            _changeGestureMappingSheetHandler = new SyrotecChangeGestureMappingSheetHandler(sheetManager, _product);
            _changeNearTapMappingSheetHandler = new SyrotecChangeNearTapMappingSheetHandler(sheetManager, _product);
        }

        /// <summary>
        /// Maps each control definition to a cell in definition order. Definitions of any other
        /// type, and command definitions without a Mapping, produce no cell, so a section can come
        /// out with fewer cells than definitions.
        /// </summary>
        public SyrotecUiCustomisationSectionViewModel ConvertSectionToViewModel(
            SyrotecUiCustomisationSection section,
            Action<CommandActionCellViewModel> onItemTapped,
            Action<SwitchActionCellViewModel> onItemToggled)
        {
            var cells = new List<ActionCellBaseViewModel>();

            foreach (var cellDef in section.Controls)
            {
                switch (cellDef)
                {
                    case SyrotecUiCustomisationCommandCellDefinition commandCell:
                        if (commandCell.Mapping is not null)
                        {
                            // The GestureMapping takes its component, gesture and context from the
                            // definition. Its action, its NearTap setting and the "-" value stay
                            // as given here unless UpdateCellsWithMapping finds the key in the
                            // mapping dictionary or the context is a NearTap sensitivity one.
                            var cellVm = new CommandActionCellViewModel(
                                title: cellDef.Title,
                                command: null,
                                value: "-",
                                rightFontImage: commandCell.RightImage,
                                leftFontImage: commandCell.LeftImage,
                                identificationObject: new GestureMapping(commandCell.Mapping.Component,
                                    commandCell.Mapping.Gesture, commandCell.Mapping.Context,
                                    GestureAction.AudioPlayback_PlayPause, NearTapDetectionSetting.Off));
                            // A cell without a right image gets no command, so it cannot be
                            // tapped. Passing the cell itself as the parameter lets onItemTapped
                            // receive the tapped cell.
                            cellVm.Command = cellVm.GotRightImage ? new RelayCommand<CommandActionCellViewModel>(onItemTapped) : null;
                            cellVm.CommandParameter = cellVm;
                            cellVm.SubTitle = commandCell.Subtitle;

                            // Every command cell in a ProximityTap section starts disabled unless
                            // the pre-zero-day update flag is set.
                            if (section.Element == SyrotecUiCustomisationElementEnum.ProximityTap)
                            {
                                cellVm.IsEnabled = _hasPreZeroDayUpdate;
                            }
                            cells.Add(cellVm);
                        }

                        break;

                    case SyrotecUiCustomisationToggleCellDefinition toggleCell:
                        // The switch starts off with an empty description. ItemData holds the
                        // component enum that UpdateCellsWithMapping, MirrorSwitchValues,
                        // HandleItemToggledAsync and ShowNearTapDialogIfNeededAsync match on.
                        var toggleCellVm = new SwitchWithDescriptionActionCellViewModel(toggleCell.Title, false, "")
                        {
                            ItemData = toggleCell.EnableDisableComponent,
                            ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(onItemToggled)
                        };

                        if (section.Element == SyrotecUiCustomisationElementEnum.ProximityTap)
                        {
                            toggleCellVm.IsEnabled = _hasPreZeroDayUpdate;
                        }
                        cells.Add(toggleCellVm);

                        break;
                }
            }

            return new SyrotecUiCustomisationSectionViewModel(section.Title, cells, section.Description, section.Part,
                section.Element);
        }

        /// <summary>
        /// Walks every cell of every section. Command cells take their displayed action from the
        /// mapping dictionary, and switch cells take their state from the NearTap and force-press
        /// arguments. A switch also pushes its state on to the dependent command cells across all
        /// sections.
        /// </summary>
        public void UpdateCellsWithMapping(
            IEnumerable<SyrotecUiCustomisationSectionViewModel> sections,
            IDictionary<(GestureComponent, GestureContext, GestureType), GestureAction> mappings,
            NearTapDetectionSetting nearTapSetting,
            bool leftForcePressDisabled,
            bool rightForcePressDisabled)
        {
            foreach (var section in sections)
            {
                foreach (var item in section.Cells)
                {
                    switch (item)
                    {
                        // A command cell whose IdentificationObject is not a GestureMapping
                        // matches no case and is left untouched.
                        case CommandActionCellViewModel commandActionCellViewModel when commandActionCellViewModel.IdentificationObject is GestureMapping gestureMapping:
                            // The tuple order (Component, Context, Gesture) must match the
                            // dictionary key order. A missing key leaves the cell's value and
                            // stored action unchanged.
                            if (mappings.TryGetValue((gestureMapping.Component, gestureMapping.Context, gestureMapping.Gesture), out var action))
                            {
                                commandActionCellViewModel.InfoValue = ResolveAction(gestureMapping, action, mappings);
                                
                                if (commandActionCellViewModel.IdentificationObject is GestureMapping mapping)
                                {
                                    // Storing the mapping with its current action means
                                    // HandleItemTappedAsync later hands the sheet the action
                                    // actually in effect.
                                    commandActionCellViewModel.IdentificationObject = mapping.WithAction(action);
                                }
                            }

                            // Only NearTap sensitivity contexts need NearTap setting
                            if (gestureMapping.IsNearTapSensitivityContext())
                            {
                                // This runs after the action lookup and overwrites its text, so a
                                // sensitivity cell shows the NearTap setting rather than an
                                // action. For example, High with the update flag set gives High's
                                // text and an enabled cell, while On disables it.
                                commandActionCellViewModel.InfoValue = nearTapSetting.ToText();
                                commandActionCellViewModel.IsEnabled = nearTapSetting != NearTapDetectionSetting.On
                                                                       && _hasPreZeroDayUpdate;
                                commandActionCellViewModel.IdentificationObject = gestureMapping.WithNearTapSetting(nearTapSetting);
                            }

                            break;
                        case SwitchActionCellViewModel switchActionCellViewModel:
                        {
                            // `continue` here moves on to the next cell of the inner loop. A
                            // switch without a component enum is skipped.
                            if (switchActionCellViewModel.ItemData is not SyrotecUiCustomisationToggleCellDefinition.EnableDisableComponentEnum component)
                                continue;

                            switch (component)
                            {
                                case SyrotecUiCustomisationToggleCellDefinition.EnableDisableComponentEnum.ProximityTap:
                                    // The switch is on only for NearTap On; Automatic, High and
                                    // every other setting show it off.
                                    switchActionCellViewModel.SetValueWithoutInvokingChanges(
                                        nearTapSetting == NearTapDetectionSetting.On);
                                    // This re-runs across all sections, not just the current one,
                                    // so NearTap cells elsewhere are updated too and
                                    // _currentSensitivity is set.
                                    UpdateNearTapValues(sections, nearTapSetting);
                                    break;
                                
                                case SyrotecUiCustomisationToggleCellDefinition.EnableDisableComponentEnum.ForcePress:
                                    
                                    // A ForcePress switch in a section whose Part is neither Left
                                    // nor Right is left unchanged.
                                    switch (section.Part)
                                    {
                                    case SyrotecUiCustomisationPartEnum.Left:
                                        // The switch shows the "disabled" flag directly, while
                                        // that side's command cells are enabled only when it is
                                        // false. For example, leftForcePressDisabled true turns
                                        // the switch on and disables every left command cell.
                                        switchActionCellViewModel.SetValueWithoutInvokingChanges(leftForcePressDisabled);
                                        UpdateForcePressCells(sections, SyrotecUiCustomisationPartEnum.Left,
                                            !leftForcePressDisabled);
                                        break;
                                    case SyrotecUiCustomisationPartEnum.Right:
                                        switchActionCellViewModel.SetValueWithoutInvokingChanges(rightForcePressDisabled);
                                        UpdateForcePressCells(sections, SyrotecUiCustomisationPartEnum.Right,
                                            !rightForcePressDisabled);
                                        break;
                                    }

                                    break;
                            }

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the text of the mapped action, with one exception. A Touch-context gesture whose
        /// action is Unspecified_Unspecified, and whose Background entry for the same component and
        /// gesture is Unspecified_None, is shown as AmbientAwareness_Off. A missing Background
        /// entry keeps the original action.
        /// </summary>
        private static string ResolveAction(GestureMapping key, GestureAction value,
            IDictionary<(GestureComponent, GestureContext, GestureType), GestureAction> mappings)
        {
            var displayAction = value;

            if (key.Context == GestureContext.Touch &&
                value == GestureAction.Unspecified_Unspecified &&
                mappings.TryGetValue((key.Component, GestureContext.Background, key.Gesture), out var fallbackAction) &&
                fallbackAction == GestureAction.Unspecified_None)
            {
                displayAction = GestureAction.AmbientAwareness_Off;
            }

            return displayAction.ToText();
        }

        /// <summary>
        /// Covers command cells whose mapping belongs to the NearTap component; a null sections
        /// argument yields no cells. Sensitivity-context cells get the new value's text and
        /// mapping, but every matched cell gets the new enabled state.
        /// </summary>
        private void UpdateNearTapValues(IEnumerable<SyrotecUiCustomisationSectionViewModel> sections, NearTapDetectionSetting value)
        {
            var vm = sections?
                         .SelectMany(section => section.Cells)
                         .OfType<CommandActionCellViewModel>()
                         .Where(c => c.IdentificationObject is GestureMapping mapping && mapping.IsNearTapComponent())
                     ?? [];

            foreach (var cell in vm)
            {
                if (cell.IdentificationObject is null)
                    continue;

                var mapping = (GestureMapping)cell.IdentificationObject;

                // Update NearTap sensitivity cells only
                if (mapping.IsNearTapSensitivityContext())
                {
                    cell.InfoValue = value.ToText();
                    cell.IdentificationObject = mapping?.WithNearTapSetting(value);
                    // Set inside the loop, so if no sensitivity cell exists the previous
                    // sensitivity, and therefore the image choice, is kept.
                    _currentSensitivity = value;
                }

                // With value On, every NearTap command cell is disabled; any other value enables
                // them only when the pre-zero-day update flag is set.
                cell.IsEnabled = value != NearTapDetectionSetting.On && _hasPreZeroDayUpdate;
            }
        }

        /// <summary>
        /// Toggles every command cell in sections of the given part that has an identification
        /// object, not only the force-press gesture cells. A null sections argument does nothing.
        /// </summary>
        private void UpdateForcePressCells(IEnumerable<SyrotecUiCustomisationSectionViewModel> sections, 
            SyrotecUiCustomisationPartEnum part, bool enabled)
        {
            var cells = sections?
                            .Where(section => section.Part == part)
                            .SelectMany(section => section.Cells)
                            .OfType<CommandActionCellViewModel>()                    
                        ?? [];

            foreach (var cell in cells)
            {
                if (cell.IdentificationObject is null)
                    continue;

                cell.IsEnabled = enabled;
            }
        }
        
        /// <summary>
        /// Sets every switch for the given component to the same value, so a NearTap switch shown
        /// in more than one section stays in step with the one toggled.
        /// </summary>
        private void MirrorSwitchValues(IEnumerable<SyrotecUiCustomisationSectionViewModel> sections,
            SyrotecUiCustomisationToggleCellDefinition.EnableDisableComponentEnum component, bool value)
        {
            foreach (var cell in sections
                                 .SelectMany(s => s.Cells.OfType<SwitchActionCellViewModel>())
                                 .Where(t => t.ItemData is SyrotecUiCustomisationToggleCellDefinition.EnableDisableComponentEnum c && c == component))
            {
                cell.SetValueWithoutInvokingChanges(value);
            }
        }

        /// <summary>
        /// Only cells carrying a GestureMapping react. Sensitivity contexts go to the NearTap sheet
        /// and the others to the action sheet. Cells are refreshed only when the handler returns
        /// true, reading NearTapSetting or Action from the same mapping object that was passed to
        /// it. Exceptions are logged and not rethrown.
        /// </summary>
        public async Task HandleItemTappedAsync(IReadOnlyList<SyrotecUiCustomisationSectionViewModel> sections, CommandActionCellViewModel item)
        {
            try
            {
                var identification = item.IdentificationObject;
                if (identification is not GestureMapping mapping)
                {
                    return;
                }

                if (mapping.IsNearTapSensitivityContext())
                {
                    if (await _changeNearTapMappingSheetHandler.RetrieveMappingOptionsForNearTapAndShowSheetAsync(mapping))
                    {
                        UpdateNearTapValues(sections, mapping.NearTapSetting);
                    }
                }
                else if (await _changeGestureMappingSheetHandler.RetrieveMappingOptionsForActionAndShowSheetAsync(mapping))
                {
                    item.InfoValue = mapping.Action.ToText();
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Exception occurred on item tapped");
            }
        }

        /// <summary>
        /// Returns without effect when the item is null, its ItemData is not a component enum, or
        /// the product has no gesture config. The device is written first, and the cells change
        /// only if that write reports success; on failure the switch keeps whatever value the user
        /// gave it. Exceptions are logged and not rethrown.
        /// </summary>
        public async Task HandleItemToggledAsync(IReadOnlyList<SyrotecUiCustomisationSectionViewModel> sections, 
            SwitchActionCellViewModel item, SyrotecUiCustomisationPartEnum side)
        {
            try
            {
                if (item?.ItemData is not SyrotecUiCustomisationToggleCellDefinition.EnableDisableComponentEnum enableDisableModel
                    || _product.GestureConfig is null)
                {
                    return;
                }

                switch (enableDisableModel)
                {
                    case SyrotecUiCustomisationToggleCellDefinition.EnableDisableComponentEnum.ProximityTap:
                        // Switching off sets Automatic, not Off, so the cells then show Automatic
                        // and are enabled if the pre-zero-day update flag is set.
                        var state =
                            item.Value ? NearTapDetectionSetting.On : NearTapDetectionSetting.Automatic;
                        var updateProximityTapSuccessful =
                            await _product.GestureConfig.SetNearTapDetectionStateAsync(state);

                        if (updateProximityTapSuccessful)
                        {
                            MirrorSwitchValues(sections, SyrotecUiCustomisationToggleCellDefinition.EnableDisableComponentEnum.ProximityTap, item.Value);
                            UpdateNearTapValues(sections, state);
                        }

                        break;
                    case SyrotecUiCustomisationToggleCellDefinition.EnableDisableComponentEnum.ForcePress:
                        // Important: the buttons here are displayed the other way around
                        // Meaning the "enabled"-part in the switch is in fact true when disableForcePress = true 
                        var enabled = !item.Value;
                        // Any side other than Left is sent as Right. For example, the switch
                        // turned on gives enabled false, which the device receives and which then
                        // disables that side's command cells.
                        var updateForcePressSuccessful = await _product.GestureConfig.SetForcePressStateAsync(side == SyrotecUiCustomisationPartEnum.Left ? SideEnum.Left : SideEnum.Right, enabled);

                        if (updateForcePressSuccessful)
                        {
                            UpdateForcePressCells(sections, side, enabled);
                        }

                        break;
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Exception occurred on item toggled");
            }
        }
        
        /// <summary>
        /// Shows the NearTap video dialog only while the ProximityTap element is selected, and then
        /// only if the same segment was selected again, or the first NearTap switch found is
        /// disabled or on. With no NearTap switch present, both null-conditional comparisons are
        /// false, so only sameSegmentSelected can trigger it.
        /// </summary>
        public async Task ShowNearTapDialogIfNeededAsync(List<SyrotecUiCustomisationSectionViewModel> cellSectionsList, SyrotecUiCustomisationElementEnum selectedElement, bool sameSegmentSelected)
        {
            var nearTapToggle = cellSectionsList
                .SelectMany(section => section.Cells)
                .OfType<SwitchActionCellViewModel>()
                .FirstOrDefault(cell =>
                    cell.ItemData is SyrotecUiCustomisationToggleCellDefinition.EnableDisableComponentEnum componentEnum &&
                    componentEnum == SyrotecUiCustomisationToggleCellDefinition.EnableDisableComponentEnum.ProximityTap);

            if (selectedElement == SyrotecUiCustomisationElementEnum.ProximityTap && (sameSegmentSelected
                                                                                      || nearTapToggle?.IsEnabled == false
                                                                                      || nearTapToggle?.Value == true))
            {
                var title = FeatureResources.NearTapTitle;
                var description = FeatureResources.NearTapVolumeControlPopupDescription.ReplaceBreakKeywordsWithNewLines();
                // The video URL may be null for product types without a NearTap video. The "Got
                // it" button's command starts the dismissal without awaiting it.
                var heroDialogViewModel = new HeroDialogViewModel(title, description, null, null, null, ProductImageType.VideoHero,
                    ProductVideoProvider.GetProductVideoUrlOrNull(_product.ProductType, VideoType.NearTap))
                {
                    SmallPrimaryButtonViewModel =
                    {
                        Text = FeatureResources.GeneralGotIt,
                        Command = new RelayCommand(() => { _dialogManager.DismissAsync(); })
                    }
                };
                await _dialogManager.DisplayHeroNofiticationAsDialogAsync(heroDialogViewModel);
            }
        }

        /// <summary>
        /// Example: with sensitivity High, Left selected gives the High1 image and Right gives
        /// High2. With any sensitivity that has no entry, newImageType is returned unchanged.
        /// </summary>
        public ProductImageType GetUpdatedImageType(SyrotecUiCustomisationPartEnum selectedPart, ProductImageType newImageType)
        {
            var key = (_currentSensitivity, selectedPart == SyrotecUiCustomisationPartEnum.Left);
            return ImageTypeMap.GetValueOrDefault(key, newImageType);
        }
    }
}
