/*
 * Builds a three-step settings flow for color selection, from ColorPickerFromSettings through
 * MultipartColorPickerFromSettings to FinalizeFromSettings. Each step is bound to a component in
 * the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class SettingsColorPickerSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsColorPickerSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            // The single-part picker comes before the multipart picker in the list, and
            // CreatePhaseRelations receives them in that order.
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.ColorPickerFromSettings,
                ProductSetupPhaseTypes.MultipartColorPickerFromSettings,
                ProductSetupPhaseTypes.FinalizeFromSettings,
            });

            PhaseToComponentMapping[ProductSetupPhaseTypes.ColorPickerFromSettings] = ConnectedAudioPhases.ColorPickerFromSettingsPhase();
            // The multipart step is the only one here built from StagedAudioPhases; the other two
            // come from ConnectedAudioPhases.
            PhaseToComponentMapping[ProductSetupPhaseTypes.MultipartColorPickerFromSettings] = StagedAudioPhases.MultipartColorPickerFromSettingsPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
