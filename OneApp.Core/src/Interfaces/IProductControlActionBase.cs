using OneApp.Core.Interfaces.ProductControl;

namespace OneApp.Core.Interfaces;

/// <summary>
/// A link of the product control page (a command or switch cell), loaded and unloaded with the page.
/// </summary>
public interface IProductControlActionBase : IProductControlLifeCycle
{
}
