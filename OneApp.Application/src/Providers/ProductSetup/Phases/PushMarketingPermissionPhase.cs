/*
 * Builds a three-step flow around push marketing permissions. An automatic component determines
 * whether the screen should be seen, a component navigates to the permissions view, and a second
 * automatic component runs the push permission task.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class PushMarketingPermissionPhase : ProductSetupPhase
    {
        public PushMarketingPermissionPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            // Marks this phase as part of the user flow; the base class leaves the flag false.
            IsPartOfUserFlow = true;
            var shouldSeeScreenComponent = new ProductSetupComponent("ShouldSeePushMarketingPermissions")
                .AddTask(SetupTaskFactory.CreateDetermineShouldSeePushMarketingPermissionsTask())
                .AutomaticallyProceed();
            Components.Add(shouldSeeScreenComponent);

            var pushPermissionComponent = new ProductSetupComponent("PushMarketingPermissions")
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToPushMarketingPermissionsView));
            Components.Add(pushPermissionComponent);

            // Kept as a separate component after the view and marked AutomaticallyProceed, like
            // the first component; the view component is not marked this way.
            var setPushPermissionComponent = new ProductSetupComponent("SetPushMarketingPermissions")
                .AddTask(SetupTaskFactory.CreatePushPermissionTask())
                .AutomaticallyProceed();
            Components.Add(setPushPermissionComponent);
        }
    }
}
