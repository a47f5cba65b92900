namespace OneApp.Core.Enums.ProductControl;

/// <summary>
/// Triggers of the product selection state machine.
/// </summary>
public enum ProductManagerStateTrigger
{
    ProductsListUpdated,
    ProductsListUpdatedWithZeroProducts,
    SelectedProductNoConnection,
    SelectedProductReachable,
    SelectedProductUnreachable,
    SelectedProductUnavailable,
    ProductChangedToAvailable
}
