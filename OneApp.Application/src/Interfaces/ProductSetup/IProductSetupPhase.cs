using OneApp.Core.Interfaces.Setup;

namespace OneApp.Application.Interfaces.ProductSetup;

/// <summary>
/// A named group of setup components run in list order.
/// </summary>
public interface IProductSetupPhase : ISetupEntityDescriptor
{
    #region Properties

    /// <summary>
    /// A list of components to execute for a product setup phase.
    /// </summary>
    List<IProductSetupComponent> Components { get; }

    /// <summary>
    /// If this value is set to <see langword="true"/> then the phase will fail if retry connect wifi fails.
    /// </summary>
    bool IsPartOfUserFlow { get; }

    #endregion
}
