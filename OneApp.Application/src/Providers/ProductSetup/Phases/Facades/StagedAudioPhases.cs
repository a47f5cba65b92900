/*
 * Builds the four staged-audio setup phases, each as a new object taking the task factory and
 * navigation service stored by the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Interfaces.ProductSetup.Phases;
using OneApp.Application.Providers.ProductSetup.Phases.ColorPicker;
using OneApp.Application.Providers.ProductSetup.Phases.TVStand;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.Facades;

public class StagedAudioPhases : IStagedAudioPhases
{
    private readonly INavigationService _navigationService;
    private readonly ISetupTaskFactory _setupTaskFactory;

    public StagedAudioPhases(INavigationService navigationService, ISetupTaskFactory setupTaskFactory)
    {
        _navigationService = navigationService;
        _setupTaskFactory = setupTaskFactory;
    }

    public IProductSetupPhase HotspotPhase() => new HotspotPhase(_setupTaskFactory, _navigationService);
    /// <summary>
    /// FinalizePhase builds StagedAudioFinalizePhase, so the method name drops the StagedAudio
    /// prefix.
    /// </summary>
    public IProductSetupPhase FinalizePhase() => new StagedAudioFinalizePhase(_setupTaskFactory, _navigationService);
    /// <summary>
    /// The multipart color picker has a normal variant and a from-settings variant as separate
    /// classes, each built fresh per call.
    /// </summary>
    public IProductSetupPhase MultipartColorPickerPhase() => new MultipartColorPickerPhase(_setupTaskFactory, _navigationService);
    public IProductSetupPhase MultipartColorPickerFromSettingsPhase() => new MultipartColorPickerFromSettingsPhase(_setupTaskFactory, _navigationService);
}
