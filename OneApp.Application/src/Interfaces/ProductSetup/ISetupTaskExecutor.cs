using OneApp.Application.Models.ProductSetup;
using static OneApp.Core.Models.Setup.TaskParams;

namespace OneApp.Application.Interfaces.ProductSetup;

/// <summary>
///     A task executor that performs product setup tasks.
/// </summary>
public interface ISetupTaskExecutor
{
    /// <summary> Performs pending tasks. </summary>
    /// <param name="executionContext">
    ///     The signalr notification rooms known to belong to the product.
    /// </param>
    /// <param name="progress">The object used to measure total progress.</param>
    /// <returns> Task object representing the background work. </returns>
    Task ExecutePendingTasksAsync(SetupExecutionContext executionContext,
        SetupParameters progress);

    /// <summary> The task that last threw an exception. </summary>
    ISetupTask FailingTask { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether this executor is automatically proceeding with next setup task in
    ///     sequence. Defaults to false.
    /// </summary>
    bool IsAutomaticallyProceeding { get; set; }

    /// <summary> Adds a parameter to collect. </summary>
    /// <param name="parameter"> The parameter to collect. </param>
    void AddParameter(ProductParameter parameter);

    /// <summary> Gets an added parameter. </summary>
    /// <param name="type">    The type of the parameter. </param>
    ProductParameter GetParameter(Type type);

    /// <summary> Clear all tasks and parameters. </summary>
    void Clear();

    /// <summary> Adds a setup task. </summary>
    /// <param name="setupTask"> The task to add. </param>
    void AddTask(ISetupTask setupTask);
    /// <summary> Adds multiple setup tasks. </summary>
    /// <param name="setupTasks"> The tasks to add. </param>
    void AddTasks(IEnumerable<ISetupTask> setupTasks);
}
