using OneApp.Core.Interfaces;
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

    /// <summary>
    /// For a product found in discovery but not yet set up: its ProductInfo carries the found
    /// product's name, serial and type number and the given product type's name.
    /// </summary>
    public ProductCheckboxActionCellViewModel(IFoundProduct product, ProductType productType, bool checkedValue = false)
        : this(new ProductInfo
        {
            FriendlyName = product?.FriendlyName,
            Serial = product?.Serial,
            TypeNumber = product?.TypeNumber,
            ProductType = productType?.TypeName ?? string.Empty,
        }, checkedValue)
    {
    }
}
