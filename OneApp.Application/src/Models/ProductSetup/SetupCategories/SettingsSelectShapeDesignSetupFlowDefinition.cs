/*
 * Builds a three-step settings flow for choosing a shape design, from FindShapeDesignFromSettings
 * through ConfigurationCompleted to FinalizeFromSettings. The first two steps come from
 * ShapeAudioPhases and the last from ConnectedAudioPhases.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup.PhaseDefinitions;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class SettingsSelectShapeDesignSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsSelectShapeDesignSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            // ConfigurationCompleted sits between the design step and finalization, so
            // CreatePhaseRelations receives it as the middle phase of three.
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.FindShapeDesignFromSettings,
                ProductSetupPhaseTypes.ConfigurationCompleted,
                ProductSetupPhaseTypes.FinalizeFromSettings
            });
            
            PhaseToComponentMapping[ProductSetupPhaseTypes.FindShapeDesignFromSettings] = ShapeAudioPhases.FindShapeDesignPhase();
            // ConfigurationCompleted is bound to ShapeConfigurationCompletedPhase, the same
            // factory SettingsShapeDiagnosticsSetupFlowDefinition uses for that key.
            PhaseToComponentMapping[ProductSetupPhaseTypes.ConfigurationCompleted] = ShapeAudioPhases.ShapeConfigurationCompletedPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
