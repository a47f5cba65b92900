/*
 * Carries the mutable state of one product setup run: the phase about to run and the phases around
 * it, the skip, failure, abort and finish flags, the active component and the component to resume
 * from. It has no behavior of its own; other code reads and sets these values.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup;

public class SetupExecutionContext(ProductSetupPhaseTypes startPhase)
{
    public ISetupTaskExecutor SetupTaskExecutor { get; set; }
    public ProductSetupPhaseTypes CurrentPhase { get; set; }
    /// <summary>
    /// Only NextPhase is seeded from the constructor; CurrentPhase and PreviousPhase start at the
    /// enum's default value until assigned.
    /// </summary>
    public ProductSetupPhaseTypes NextPhase { get; set; } = startPhase;
    public ProductSetupPhaseTypes PreviousPhase { get; set; }
    public bool SkipCurrentPhase { get; set; }
    public bool SkipCurrentComponent { get; set; }
    public bool ExecutionFailed { get; set; }
    public bool AbortExecution { get; set; }
    public bool IsSetupFinished { get; set; }
    public bool ShouldStartSecondFlow { get; set; }
    public bool ShouldStartSecondListeningPositionFlow { get; set; }
    public IProductSetupComponent CurrentComponent { get; set; }
    public ProductSetupComponent ComponentToRetryFrom { get; set; }
    public ProductSetupFlowDefinition Setup { get; set; }
    public SetupMode Mode { get; set; }
}
