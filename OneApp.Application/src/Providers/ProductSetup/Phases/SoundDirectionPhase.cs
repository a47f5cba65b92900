/*
 * Lets the user choose a sound direction in two components. The first starts loading, fetches the
 * directional sound values and navigates to the sound direction screen. The second, marked
 * AutomaticallyProceed, starts loading again and applies the direction.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class SoundDirectionPhase : ProductSetupPhase
    {
        public SoundDirectionPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            var setSoundDirectionComponent = new ProductSetupComponent("SelectSoundDirection")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateGetDirectionalSoundValuesTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToSoundDirectionSetup));
            Components.Add(setSoundDirectionComponent);

            // Starts loading again as its first step, matching the first component, before the
            // set-direction task.
            var setSoundDirectionOptionsComponent = new ProductSetupComponent("SetSoundDirection")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateSetDirectionalSoundTask())
                .AutomaticallyProceed();
            Components.Add(setSoundDirectionOptionsComponent);
        }
    }
}
