using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Common;

/// <summary>
/// Initializes the app.
/// </summary>
public interface IBootstrapper
{
    /// <summary>
    /// Only the essentials step is asynchronous; BootstrapRest is synchronous and returns nothing.
    /// </summary>
    Task BootstrapEssentialsAsync();
    void BootstrapRest();
}
