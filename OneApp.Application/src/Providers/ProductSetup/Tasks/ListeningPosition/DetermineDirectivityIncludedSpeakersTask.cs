/*
 * Skips the current component unless HasSpeakerWithDirectivity is set, a flag that
 * DetermineSpeakersInSpeakerGroupForManualTask writes; this task only reads it, after the base
 * step.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

public class DetermineDirectivityIncludedSpeakersTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        base.OnExecute(parameters, executionContext);
        if (!parameters.HasSpeakerWithDirectivity)
        {
            executionContext.SkipCurrentComponent = true;
        }
    }
}
