/*
 * Configures in-app Bluetooth pairing as five components registered in order. The first checks
 * readiness for pairing. Then comes a skip check, a pre-pairing check with its screen, a
 * navigation to the pairing screen, and finally the pairing itself. The isLate flag from the
 * constructor goes to three tasks: the Bluetooth pairing check, the skip task and the pre-pairing
 * check. The same flow can therefore be built for either timing. Only the last component retries
 * from itself and has SkipPhaseOnFail set.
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
    public class InAppPairingPhase : ProductSetupPhase
    {
        public InAppPairingPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService, bool isLate) : base(setupTaskFactory)
        {
            // isLate is passed as the middle argument, between the fixed values true and false.
            var readyForInAppPairingComponent = new ProductSetupComponent("ReadyForInAppPairing")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateCheckBluetoothPairingTask(true, isLate, false))
                .AutomaticallyProceed();
            Components.Add(readyForInAppPairingComponent);
            
            var skipInAppPairingComponent = new ProductSetupComponent("SkipInAppPairing")
                .AddTask(setupTaskFactory.CreateSkipInAppPairingTask(isLate))
                .AutomaticallyProceed();
            Components.Add(skipInAppPairingComponent);
            
            // The pre-pairing check is added before the navigation to the pre-pairing screen, in
            // the same component. The navigation is wrapped in a lambda that captures
            // navigationService, so it runs only when the task invokes it.
            var preLateInAppPairingComponent = new ProductSetupComponent("NavigateToPreLateInAppPairing")
                .AddTask(setupTaskFactory.CreateCheckPreInAppPairingTask(isLate))
                .AddTask(setupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToPreInAppPairing()));
            Components.Add(preLateInAppPairingComponent);
            
            // Unlike the pre-pairing component, this navigation component has AutomaticallyProceed
            // set.
            var startInAppPairingComponent = new ProductSetupComponent("NavigateToInAppPairing")
                .AddTask(setupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToInAppPairing()))
                .AutomaticallyProceed();
            Components.Add(startInAppPairingComponent);

            // The support check runs before the pairing task. SkipPhaseOnFail is set alongside a
            // retry target that points at this same component.
            var inAppPairingComponent = new ProductSetupComponent("InAppPairing");
            inAppPairingComponent
                .AddTask(SetupTaskFactory.CreateIsInAppPairingSupportedTask())
                .AddTask(SetupTaskFactory.CreateInAppPairingTask())
                .ComponentCanRetryFrom(inAppPairingComponent)
                .SkipPhaseOnFail()
                .AutomaticallyProceed();
            Components.Add(inAppPairingComponent);
        }
    }
}
