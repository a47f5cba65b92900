using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Setup;

namespace OneApp.Application.Interfaces.ProductSetup;

/// <summary>
/// One step of a setup phase, holding the tasks it runs.
/// </summary>
public interface IProductSetupComponent : ISetupEntityDescriptor
{
    /// <summary>
    /// Raised through RaiseComponentExecuted after the component ran, so the conductor can move on.
    /// </summary>
    event EventHandler? ComponentExecuted;

    #region Properties

    bool Retry { get; }

    /// <summary>
    /// This value will be <see langword="true"/> if the current component is part of the navigation order and can be skipped
    /// when the phase fails.
    /// <para>
    /// This value will also be <see langword="false" /> by default and should only be set to true using the
    /// <see cref="CanSkipPhaseOnFail" /> init property.
    /// </para>
    /// </summary>
    bool CanSkipPhaseOnFail { get; }

    /// <summary>
    /// Set from outside to mark that its navigation task was skipped.
    /// </summary>
    bool SkippedNavigationTask { get; set; }

    /// <summary>
    /// This component can be set to reference a ProductSetupComponent in a different task object.
    /// Running a task object with this set will run the component set first before the components of the task.
    /// </summary>
    ProductSetupComponent? ComponentToRetryFrom { get; }

    /// <summary>
    /// Names the component in logs and lookups.
    /// </summary>
    string ComponentIdentification { get; }

    /// <summary>
    /// <para>Sets IsNavigationComplete to true which will proceed to the next conductor task. Should be used if the conductor
    /// should immediately proceed to the next task after executing. Otherwise call NextTaskAsync manually.</para>
    /// <para>This value will be overridden by <see cref="CanSkipPhaseOnFail" />.</para>
    /// </summary>
    bool AutomaticallyProceedToNextComponent { get; }

    /// <summary>
    /// Tasks run in list order.
    /// </summary>
    List<ISetupTask> Tasks { get; }

    #endregion

    #region Methods

    void RaiseComponentExecuted();

    #endregion
}
