/*
 * Configures the error handling phase as three components registered in order. The first navigates
 * to the error page. The second disconnects a BLE portable audio product and then a BLE connected
 * audio product. The last aborts the setup through navigation. IsPartOfUserFlow is set to true,
 * and the constructor takes only the task factory.
 */
using OneApp.Core.Interfaces;
using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models;
using OneApp.Application.Models.ProductSetup;
using OneApp.Logging.Interfaces;
using OneApp.Core.Interfaces.ProductSetup;


namespace OneApp.Application.Providers.ProductSetup.Phases
{
    internal class ErrorPhase : ProductSetupPhase
    {                     
        public ErrorPhase(ISetupTaskFactory setupTaskFactory) : base(setupTaskFactory)
        {
            IsPartOfUserFlow = true;
            
            // This component has no AutomaticallyProceed call, unlike the disconnect component
            // that follows it.
            var errorComponent = new ProductSetupComponent("Error").AddTask(SetupTaskFactory.CreateNavigateToErrorPageTask());
            Components.Add(errorComponent);
           
            var disconnectPortableAudioDeviceComponent = new ProductSetupComponent("disconnectPortableAudioBle");
            // The two disconnect tasks are added in this order inside one component, so the
            // portable audio disconnect comes before the connected audio one.
            disconnectPortableAudioDeviceComponent.AddTask(SetupTaskFactory.CreateDisconnectBlePortableAudioProductTask())
                .AddTask(SetupTaskFactory.CreateDisconnectBleConnectedAudioProductTask())
                .AutomaticallyProceed();
            Components.Add(disconnectPortableAudioDeviceComponent);
            
            // Added last, so the abort navigation sits after both the error page and the
            // disconnect steps.
            var errorExitComponent = new ProductSetupComponent("ErrorExit")
                .AddTask(SetupTaskFactory.CreateAbortSetupNavigationTask());
            Components.Add(errorExitComponent);
        }    
    }
}
