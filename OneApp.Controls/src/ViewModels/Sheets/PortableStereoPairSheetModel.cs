/*
 * List sheet for choosing a product to pair with a main product. The compatible products appear as
 * radio cells in a radio group, and the main product's info is kept alongside them.
 */
using System.Collections.Generic;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Product;

namespace OneApp.Controls.ViewModels.Sheets;

public class PortableStereoPairSheetModel : ListSheetModel
{
    /// <summary>
    /// The base receives null for both Items and the button container. The choices live only in
    /// RadioGroupVM, which is created with an empty label.
    /// </summary>
    public PortableStereoPairSheetModel(string title, List<RadioActionCellViewModel> compatibleProductCells,
        ProductInfo mainProductInfo, string description = "", string metaDescription = "")
        : base(title, description, null, null, metaDescription)
    {
        RadioGroupVM = new RadioGroupViewModel("");
        RadioGroupVM.AddItemRange(compatibleProductCells);
        MainProductInfo = mainProductInfo;
    }

    public ProductInfo MainProductInfo { get; }

    public RadioGroupViewModel RadioGroupVM { get; }
}
