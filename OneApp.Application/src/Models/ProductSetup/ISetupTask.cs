/*
 * A setup step described through ISetupEntityDescriptor that can run synchronously or
 * asynchronously with the same setup parameters and execution context. It carries an error message
 * block and is told when execution has finished.
 */
using OneApp.Core.Interfaces.Setup;
using OneApp.Core.Models.Messaging;

namespace OneApp.Application.Models.ProductSetup;

public interface ISetupTask : ISetupEntityDescriptor
{
    ErrorMessageBlock ErrorMessage { get; set; }

    void ExecutionFinished();

    void Execute(SetupParameters parameters, SetupExecutionContext executionContext);

    Task ExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default);
}
