namespace OneApp.Core.Models.Http.ExecutionStrategies;

/// <summary>
/// The post-execution strategy a request uses when none is set.
/// </summary>
public class DefaultPostExecutionStrategy : PostExecutionStrategyBase
{
}
