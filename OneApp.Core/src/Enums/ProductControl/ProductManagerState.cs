namespace OneApp.Core.Enums.ProductControl;

/// <summary>
/// State of the product selection.
/// </summary>
public enum ProductManagerState
{
    NoProducts,
    NotSelected,
    SelectingProduct,
    ProductSelected,
    SelectedProductOptional,
    ProductsUnavailable,
    ScanningForChromecast,
    MultiroomProducts,
    MultiroomSelectedProduct,
    MultiroomNoSelectedProduct
}
