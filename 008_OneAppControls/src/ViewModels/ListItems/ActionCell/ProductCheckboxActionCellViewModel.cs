using OneApp.Core.Models.Product;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

/// <summary>
/// Product checkbox view model
/// </summary>
public class ProductCheckboxActionCellViewModel : CheckboxActionCellViewModel
{
    /// <summary>
    /// A null productInfo gives an empty title rather than a null one. The ProductInfo property is
    /// still set to null.
    /// </summary>
    public ProductCheckboxActionCellViewModel(ProductInfo productInfo, bool checkedValue = false)
        : base(productInfo?.FriendlyName ?? string.Empty, checkedValue)
    {
        ProductInfo = productInfo;
    }
}
