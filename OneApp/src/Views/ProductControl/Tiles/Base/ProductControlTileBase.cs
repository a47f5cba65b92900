using OneApp.ViewModels.ProductControl.Tiles.Base;

namespace OneApp.Views.ProductControl.Tiles.Base;

/// <summary>
/// Base for the tiles of the product control page: binds the tile to its view model, passes load
/// and unload on to it, and calls OnReachable or OnNotReachable whenever the view model reports
/// that the product's reachability changed.
/// </summary>
public abstract class ProductControlTileBase : ContentView
{
    private readonly ProductControlTileBaseViewModel _tileViewModel;

    protected ProductControlTileBase(ProductControlTileBaseViewModel viewModel)
    {
        _tileViewModel = viewModel;
        BindingContext = viewModel;
        viewModel.OnReachableChangedCommand = new Command(OnReachableChanged);
    }

    public virtual void OnLoad()
    {
        _tileViewModel.OnLoad();
    }

    public virtual void OnUnload()
    {
        _tileViewModel.OnUnload();
    }

    public virtual void OnReachable()
    {
    }

    public virtual void OnNotReachable()
    {
    }

    private void OnReachableChanged()
    {
        if (_tileViewModel.ProductReachable)
        {
            OnReachable();
        }
        else
        {
            OnNotReachable();
        }
    }
}
