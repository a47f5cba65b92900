/*
 * Configures the legacy ready-for-setup phase as three components in order: a setup preselection
 * check, a location permission request and a navigation to power setup. The permission task is
 * created by type through CreateTask<T>. A property is set on it before it is added to its
 * component. Only the last component has no AutomaticallyProceed call.
 */
using OneApp.Core.Interfaces;
using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models;
using OneApp.Application.Models.ProductSetup;
using OneApp.Logging.Interfaces;
using OneApp.Core.Interfaces.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;


namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class LegacyReadyForSetupPhase : ProductSetupPhase
    {
        public LegacyReadyForSetupPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            var checkDiscoveryComponent = new ProductSetupComponent("CheckDiscovery");
            checkDiscoveryComponent.AddTask(SetupTaskFactory.CreateCheckSetupPreselection())
                .AutomaticallyProceed();
            Components.Add(checkDiscoveryComponent);
            
            var locationComponent = new ProductSetupComponent("RequestLocation");
            // The task is kept in a local variable so that its property can be set before it is
            // added. Chained creation would not allow that.
            var requestLocationPermissionTask = SetupTaskFactory.CreateTask<RequestLocationPermissionTask>();
            // Set to true on the same instance that the location component receives.
            requestLocationPermissionTask.ThrowSetupExeceptionIfNotGranted = true;
            locationComponent
                .AddTask(requestLocationPermissionTask)
                .AutomaticallyProceed();
            Components.Add(locationComponent);
            
            // Navigation is passed as a method group. It is a delegate and is only invoked when
            // the task runs.
            var powerComponent = new ProductSetupComponent("Power").AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToPowerSetup));
            Components.Add(powerComponent);
        }
    }
}
