/*
 * Copies the Skip flag of a SkipVoiceAssistantParameter from the execution context into
 * SkipCurrentPhase, so the cast phase is skipped or kept as that parameter says.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using static OneApp.Core.Models.Setup.TaskParams;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Cast
{
    public class SkipCastTask : SetupTask<bool>
    {
        public SkipCastTask(IAppLoader appLoader)
            : base(appLoader)
        {
        }

        protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
        {
            // Assumes the parameter is present; a null result would throw on reading Skip.
            SkipVoiceAssistantParameter skipCastParam = GetParameter<SkipVoiceAssistantParameter>(executionContext);
            // Assigning the flag outright means a false Skip also clears any earlier skip set on
            // the phase.
            executionContext.SkipCurrentPhase = skipCastParam.Skip;
        }
    }
}
