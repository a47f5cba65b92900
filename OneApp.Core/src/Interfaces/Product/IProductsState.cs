/*
 * Exposes the current product manager state and whether it is stable, with an event for each
 * change.
 */
using OneApp.Core.Enums.ProductControl;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductsState
    {
        event EventHandler<ProductManagerState> CurrentProductManagerStateChanged;

        event EventHandler<bool> StateStabilityChanged;

        public ProductManagerState CurrentState { get; }

        public bool IsStateStable { get; }
    }
}
