/*
 * Builds the speaker position phase from two components. The first starts loading, fetches the
 * sound DSP filters and navigates to the speaker positions screen. The second applies a DSP filter
 * to the product and is marked with AutomaticallyProceed.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class SpeakerPositionPhase : ProductSetupPhase
    {
        public SpeakerPositionPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService)
            : base(setupTaskFactory)
        {
            Components.Add(new ProductSetupComponent("SelectPosition")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateGetSoundDspFiltersTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToSpeakerPositions)));

            // Passes false to CreateSetupLoadingTask, where StageSoundBarInitializePhase passes
            // true.
            Components.Add(new ProductSetupComponent("SetPosition")
                .AddTask(SetupTaskFactory.CreateSetupLoadingTask(false))
                .AddTask(SetupTaskFactory.CreateSetSoundDspFilterOnProductTask())
                .AutomaticallyProceed());
        }
    }
}
