/*
 * Defines a three-step voice-assistant language flow reached from settings: a check step, a step
 * that loads assistant data and opens the language screen, and a step that applies the chosen
 * language. Each step starts with a loading task. The later two name the step just before them in
 * ComponentCanRetryFrom.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.FromSettings;

public class ChooseLanguageFromSettingsPhase : ProductSetupPhase
{
    public ChooseLanguageFromSettingsPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
    {
        var checkVoiceAssistant = new ProductSetupComponent("CheckVoiceAssistant")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateCheckChooseVoiceAssistantLanguageTask())
                .AutomaticallyProceed();
        Components.Add(checkVoiceAssistant);

        // The navigation task receives the method group
        // NavigateToPortableAudioChooseLanguageAlexa, so the screen is not opened while the phase
        // is built.
        var navigateToLanguageSetting = new ProductSetupComponent("NavigateToLanguageSetting")
           .AddTask(SetupTaskFactory.CreateStartLoadingTask())
           .AddTask(SetupTaskFactory.CreateGetVoiceAssistantDataTask())
           .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToPortableAudioChooseLanguageAlexa))
           .ComponentCanRetryFrom(checkVoiceAssistant);
        Components.Add(navigateToLanguageSetting);

        var setLanguageComponent = new ProductSetupComponent("SetVoiceAssistantLanguageFromSettings")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateSetVoiceAssistantLanguageTask())
            .ComponentCanRetryFrom(navigateToLanguageSetting)
            .AutomaticallyProceed();
        Components.Add(setLanguageComponent);
    }
}
