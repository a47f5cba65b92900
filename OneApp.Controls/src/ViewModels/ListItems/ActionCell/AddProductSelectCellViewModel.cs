/*
 * Checkbox action cell for a product; the found-product constructor also keeps that product in
 * Product, while the ProductInfo constructor only passes data to the base.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class AddProductSelectCellViewModel : ProductCheckboxActionCellViewModel
{
    public AddProductSelectCellViewModel(ProductInfo productInfo, bool checkedValue = false) : base(productInfo, checkedValue)
    {
    }

    public AddProductSelectCellViewModel(IFoundProduct product, ProductType productType, bool checkedValue = false) : base(product, productType, checkedValue)
    {
        Product = product;
    }

    /// <summary>
    /// Null after the ProductInfo constructor unless assigned later.
    /// </summary>
    public IFoundProduct Product { get; set; }
}
