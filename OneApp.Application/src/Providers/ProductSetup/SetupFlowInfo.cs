/*
 * Carries the setup parameters and execution context together as one object whose values are set
 * only at initialisation.
 */
namespace OneApp.Application.Providers.ProductSetup;

using OneApp.Application.Models.ProductSetup;

internal class SetupFlowInfo
{
    public required SetupParameters            SetupParameters   { get; init; }
    public required SetupExecutionContext      ExecutionContext  { get; init; }
}
