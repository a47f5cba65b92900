/*
 * Builds a three-step settings flow, ShapeDiagnostics then ConfigurationCompleted then
 * FinalizeFromSettings. The first two steps come from ShapeAudioPhases and the closing step from
 * ConnectedAudioPhases.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup.PhaseDefinitions;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class SettingsShapeDiagnosticsSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsShapeDiagnosticsSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.ShapeDiagnostics,
                ProductSetupPhaseTypes.ConfigurationCompleted,
                ProductSetupPhaseTypes.FinalizeFromSettings
            });
            
            // Only this first step differs from the shape design flow; the ConfigurationCompleted
            // and FinalizeFromSettings bindings below match that flow.
            PhaseToComponentMapping[ProductSetupPhaseTypes.ShapeDiagnostics] = ShapeAudioPhases.ShapeDiagnosticsPhase();
            // The same ShapeConfigurationCompletedPhase factory serves the ConfigurationCompleted
            // key in both shape flows.
            PhaseToComponentMapping[ProductSetupPhaseTypes.ConfigurationCompleted] = ShapeAudioPhases.ShapeConfigurationCompletedPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
