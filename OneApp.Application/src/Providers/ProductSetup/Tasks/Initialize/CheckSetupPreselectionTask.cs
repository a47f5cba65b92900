/*
 * Skips the preselection phase when any of DiscoveredProduct, BleConnectedAudioProduct or
 * BlePortableAudioProduct is already set, and lets it run when none of them is.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Initialize
{
    public class CheckSetupPreselectionTask : SetupTask<bool>
    {
        public CheckSetupPreselectionTask(IAppLoader appLoader)
          : base(appLoader)
        {
        }

        protected override void OnExecute(SetupParameters parameters,
            SetupExecutionContext executionContext)
        {
              // The flag is assigned both ways, so this also clears a skip that was set earlier.
              executionContext.SkipCurrentPhase =
                parameters.DiscoveredProduct != null ||
                parameters.BleConnectedAudioProduct != null ||
                parameters.BlePortableAudioProduct != null;
        }
    }
}
