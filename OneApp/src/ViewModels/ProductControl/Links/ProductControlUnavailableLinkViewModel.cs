using System.Threading.Tasks;
using OneApp.Core.Interfaces;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links;

/// <summary>
/// A link the configuration names but the app has no page for (FindMyRalvinex,
/// JalnoroMoonaModeName, PlayStation, Siri, Speaker, Presets, CheckIn, Fn, MultiRoom): it declines to
/// load, so the control page shows no cell for it and builds its other links.
/// </summary>
public class ProductControlUnavailableLinkViewModel : ProductControlCommandLinkBaseViewModel
{
    #region Constructors
    public ProductControlUnavailableLinkViewModel(IProduct product) : base(string.Empty, product)
    {
        IsVisible = false;
    }

    #endregion

    public override Task<bool> OnCheckIfShouldLoad() => Task.FromResult(false);
}
