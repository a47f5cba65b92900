/*
 * Names four staged audio phases. Its FinalizePhase matches ICommonPhases.FinalizePhase, so one
 * public method satisfies both in a class implementing both interfaces.
 */
namespace OneApp.Application.Interfaces.ProductSetup.Phases
{
    public interface IStagedAudioPhases
    {
        IProductSetupPhase HotspotPhase();
        IProductSetupPhase FinalizePhase();
        IProductSetupPhase MultipartColorPickerPhase();
        IProductSetupPhase MultipartColorPickerFromSettingsPhase();
    }
}
