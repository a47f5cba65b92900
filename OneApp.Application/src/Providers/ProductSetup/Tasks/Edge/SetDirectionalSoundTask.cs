/*
 * Applies the sound direction the user picked earlier to the product's speakers during setup, with
 * a progress message shown while it runs. The choice comes from a SoundDirectionParameter stored
 * in the execution context, so a step that saves that parameter has to run before this task.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Messaging;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Strings;
using OneApp.Utilities.Extensions;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Edge
{
    public class SetDirectionalSoundTask : SetupTask<bool>
    {
        public SetDirectionalSoundTask(
            IAppLoader appLoader)
            : base(appLoader)
        {
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, 
            SetupExecutionContext executionContext,
            CancellationToken cancellationToken = default)
        {
            // The message is set before the awaited write, so it is in place for the whole call.
            ProgressMessage = new MessageBlock(FeatureResources.EdgeSetupSoundDirectionProgressMessage);
            
            // Get the saved sound direction
            SoundDirectionParameter? directionParameter = GetParameter<SoundDirectionParameter>(executionContext);
            // The direction is checked here, before it is dereferenced in the call to the product.
            directionParameter.ThrowIfParameterIsNull(nameof(directionParameter));

            // Set JalnoRoEdge Directional Sound settings
            // Set the chosen value on the product
            await parameters.Product.Sound.SetEnabledSpeakersAsync(directionParameter.SoundDirection);
        }
    }
}
