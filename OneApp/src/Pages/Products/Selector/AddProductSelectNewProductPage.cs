/*
 * Page for choosing a new product, which reuses the product selector page with a new-product view
 * model.
 */
using OneApp.PageModels.Features.Products.Selector;

namespace OneApp.Pages.Products.Selector;

public class AddProductSelectNewProductPage : AddProductSelectProductPage
{
    public AddProductSelectNewProductPage(AddProductSelectNewProductViewModel viewModel) : base(viewModel)
    {
    }
}
