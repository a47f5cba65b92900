/*
 * Wraps one found product as a row in a setup list, adding a bindable selection flag and a
 * read-only choice about using downloaded assets, which is fixed at construction and is true by
 * default.
 */
using OneApp.Core.Interfaces;
using OneApp.PageModels.Base;

namespace OneApp.ViewModels.Product;

public class ProductSetupItemViewModel : BindableViewModelBase
{
    private readonly IFoundProduct _product;
    private bool _selected;

    public ProductSetupItemViewModel(IFoundProduct product, bool useDownloadedAssets = true)
    {
        _product = product;
        UseDownloadedAssets = useDownloadedAssets;
    }

    public bool IsSelected
    {
        get => _selected;
        set => Set(ref _selected, value);
    }

    public bool UseDownloadedAssets { get; }

    public IFoundProduct Product => _product;
}
