/*
 * Lists the speakers a product reports as supported, one info row each. The product is chosen from
 * a navigation parameter at view initialization, and the list is filled in the background on load.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Features.Products.InfoDetails;

/// <summary>
/// Defines the view model for the Product Supported Speakers.
/// </summary>
public class ProductSupportedSpeakersViewModel : ListArchetypeViewModel
{
    public const string ProductParameterKey = "ProductParameterKey";
    IAppManagers _managers;
    IProduct _product;

    public ProductSupportedSpeakersViewModel(IAppManagers appManagers)
    {
        PageTitle = FeatureResources.GeneralSupportedSpeakers;
        _managers = appManagers;
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The parameter holds a Jabber ID. If it resolves to no product, _product keeps its
        // previous value, which is null on first use and makes the later fetch return at once.
        var productKey = parameters[ProductParameterKey];
        var selectedProduct = _managers.ProductList.ResolveByJabberId(productKey);

        if (selectedProduct is not null)
            _product = selectedProduct;

        return base.OnViewInitializedAsync(parameters);
    }

    protected override Task OnDerivedLoadAsync()
    {
        // The fetch is started here without being awaited, and the base load continues right away.
        BackgroundTask.RunNonBlocking(GetSupportedSpeakersAsync(), true);
        return base.OnDerivedLoadAsync();
    }

    async Task GetSupportedSpeakersAsync()
    {
        if (_product is null)
            return;

        var supportedSpeakers = await _product.Output.GetSupportedSpeakersAsync();

        if (supportedSpeakers is null)
            return;

        // A null result leaves existing rows untouched. Otherwise the list is cleared and rebuilt
        // so rows never duplicate across loads.
        ActionList.Clear();
        supportedSpeakers.ForEach(x =>
        {
            ActionList.Add(new InfoActionCellViewModel(x));
        });
    }
}
