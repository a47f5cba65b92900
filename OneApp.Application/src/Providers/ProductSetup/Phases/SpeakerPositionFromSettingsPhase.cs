/*
 * Sets speaker position from settings in two components. The first starts loading, fetches the
 * sound DSP filters and navigates to the speaker positions screen. The second, marked
 * AutomaticallyProceed, writes the selected DSP filter to the product.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class SpeakerPositionFromSettingsPhase : ProductSetupPhase
    {
        public SpeakerPositionFromSettingsPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            var selectPosition = new ProductSetupComponent("SelectPositionSettings")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateGetSoundDspFiltersTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToSpeakerPositions));
            Components.Add(selectPosition);

            // Unlike the apply step in SoundDirectionPhase, this component has no start-loading
            // task.
            var setPosition = new ProductSetupComponent("SetPositionSettings")
                .AddTask(SetupTaskFactory.CreateSetSoundDspFilterOnProductTask())
                .AutomaticallyProceed();
            Components.Add(setPosition);
        }
    }
}
