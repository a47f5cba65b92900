/*
 * Names the five phases of shape product setup, from asking whether to skip design through
 * diagnostics to completed configuration.
 */
namespace OneApp.Application.Interfaces.ProductSetup.Phases
{
    public interface IShapeAudioPhases
    {
        IProductSetupPhase AskSkipShapeDesignPhase();
        IProductSetupPhase FindShapeDesignPhase();
        IProductSetupPhase ShapeDiagnosticsPhase();
        IProductSetupPhase FinalizeShapeSetupPhase();
        IProductSetupPhase ShapeConfigurationCompletedPhase();
    }
}
