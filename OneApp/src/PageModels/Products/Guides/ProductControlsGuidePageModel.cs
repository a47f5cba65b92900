/*
 * Lists the controls guide for a product: the jabber id passed in the navigation parameters is
 * resolved through the product list, and the guide mapper turns the product type into grouped
 * action cells for the view.
 */
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Resources.Guides;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Guides;

public class ProductControlsGuidePageModel : ContentArchetypeViewModel
{
    /// <summary>
    /// The parameter key, which is the text "JabberId".
    /// </summary>
    public const string JabberId = nameof(JabberId);

    private readonly IProductList _productList;

    /// <summary>
    /// Stays null until OnViewInitializedAsync assigns it, which is why ProductInfo reads it with a
    /// null-conditional.
    /// </summary>
    private IProduct _product = null!;
    private List<GroupObservableCollection<InfoActionCellViewModel>> _controls = [];

    public ProductControlsGuidePageModel(IProductList productList)
    {
        _productList = productList;
        PageTitle = FeatureResources.PageTitleSettingsControls;
    }

    public List<GroupObservableCollection<InfoActionCellViewModel>> Controls
    {
        get => _controls;
        set => Set(ref _controls, value);
    }

    public ProductInfo? ProductInfo => _product?.ProductInfo;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        parameters.TryGetValue(JabberId, out var jabberId);
        // A missing key and an empty value both end here and throw.
        if (string.IsNullOrEmpty(jabberId))
        {
            throw new ArgumentException("Jabber id cannot be null");
        }

        _product = _productList.ResolveByJabberId(jabberId);
        // The groups depend only on the product type.
        Controls = ProductControlsGuideMapper.GetProductControlsList(_product.ProductType);

        return base.OnViewInitializedAsync(parameters);
    }
}
