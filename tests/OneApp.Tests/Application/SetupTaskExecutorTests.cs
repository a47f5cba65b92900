using OneApp.Application.Extensions;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Core.Interfaces.Setup;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.ProductSetup;
using Xunit;
using static OneApp.Core.Models.Setup.TaskParams;

namespace OneApp.Tests.Application;

public class SetupTaskExecutorTests
{
    [Fact]
    public async Task TasksRunInOrderAndHandParametersOn()
    {
        var executor = new SetupTaskExecutor();
        var context = new SetupExecutionContext(ProductSetupPhaseTypes.Rename) { SetupTaskExecutor = executor };
        var ran = new List<string>();
        string nameSeen = null;
        executor.AddTasks(new[]
        {
            new Step("name", ran, c => c.AddParameter(new ProductNameParameter { Name = "Kitchen" })),
            new Step("rename", ran, c => nameSeen = c.GetParameter(new ProductNameParameter { Name = "unnamed" }).Name),
        });

        await executor.ExecutePendingTasksAsync(context, new SetupParameters(default(SetupStartType)));

        Assert.Equal(new[] { "name", "rename" }, ran);
        Assert.Equal("Kitchen", nameSeen);
    }

    [Fact]
    public async Task FailingTaskStopsTheRestAndHandsItsMessageToTheConductor()
    {
        var executor = new SetupTaskExecutor();
        var context = new SetupExecutionContext(ProductSetupPhaseTypes.Rename) { SetupTaskExecutor = executor };
        var ran = new List<string>();
        var failing = new Step("fails", ran, _ => throw new SetupTaskException("no product")) { ErrorMessage = new ErrorMessageBlock("Product not found") };
        executor.AddTasks(new[] { new Step("first", ran, _ => { }), failing, new Step("never", ran, _ => { }) });

        var thrown = await Assert.ThrowsAsync<SetupTaskException>(() => executor.ExecutePendingTasksAsync(context, new SetupParameters(default(SetupStartType))));

        Assert.Equal(new[] { "first", "fails" }, ran);
        Assert.True(context.ExecutionFailed);
        Assert.Same(failing, executor.FailingTask);
        Assert.Same(failing.ErrorMessage, thrown.ErrorMessage);
    }

    private sealed class Step(string name, List<string> ran, Action<SetupExecutionContext> work) : ISetupTask
    {
        public string Name => name;
        public IEnumerable<ISetupEntityDescriptor> Entities => [];
        public ErrorMessageBlock ErrorMessage { get; set; }
        public void ExecutionFinished() { }
        public void Execute(SetupParameters parameters, SetupExecutionContext executionContext) { }

        public Task ExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            ran.Add(name);
            work(executionContext);
            return Task.CompletedTask;
        }
    }
}
