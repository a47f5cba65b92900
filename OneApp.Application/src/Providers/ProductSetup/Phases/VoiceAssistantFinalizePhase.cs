/*
 * Builds the voice assistant closing flow. It shows a completion screen after a voice assistant
 * check, checks the language choice, shows a language screen fed by fetched assistant data, sets
 * the chosen language and navigates to the voice assistant. The two language steps point their
 * retries at the component just before each of them, using languageindex.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class VoiceAssistantFinalizePhase : ProductSetupPhase
    {
        public VoiceAssistantFinalizePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService)
            : base(setupTaskFactory)
        {
            // Set before any component is added; no other phase shown here sets IsPartOfUserFlow.
            IsPartOfUserFlow = true;
            Components.Add(new ProductSetupComponent("FinalizeNavigation")
                .AddTask(SetupTaskFactory.CreateCheckVoiceAssistantSetupTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToSetupCompleteVoiceAssistant)));

            Components.Add(new ProductSetupComponent("CheckVoiceAssistant")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateCheckChooseVoiceAssistantLanguageTask())
                .AutomaticallyProceed());

            // Count - 1 is the index of the component just added, CheckVoiceAssistant. With two
            // components so far, this gives 1.
            var languageindex = Components.Count - 1;

            Components.Add(new ProductSetupComponent("NavigateToLanguageSetting")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateGetVoiceAssistantDataTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToPortableAudioChooseLanguageAlexa))
                .ComponentCanRetryFrom(Components[languageindex]));

            // Reassigned to 2, the index of NavigateToLanguageSetting. SetVoiceAssistantLanguage
            // therefore names the language screen, not the language check, as its retry point.
            languageindex = Components.Count - 1;

            Components.Add(new ProductSetupComponent("SetVoiceAssistantLanguage")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateSetVoiceAssistantLanguageTask())
                .ComponentCanRetryFrom(Components[languageindex])
                .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("FinalizeVoiceAssistant")
                .AddTask(SetupTaskFactory.CreateNavigateToVoiceAssistantTask())
                .AutomaticallyProceed());
        }
    }
}
