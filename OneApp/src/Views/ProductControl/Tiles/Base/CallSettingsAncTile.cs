using OneApp.Strings;
using OneApp.ViewModels.ProductControl.Tiles;

namespace OneApp.Views.ProductControl.Tiles.Base;

/// <summary>
/// The noise cancellation choices of the call settings page (call, normal, talk), as the
/// three-choice tile; the page's in-call description names the group for screen readers.
/// </summary>
public class CallSettingsAncTile : ProductControlThreeButtonTileBase
{
    public CallSettingsAncTile(CallSettingsAncTileViewModel viewModel) : base(viewModel, FeatureResources.ProductANCInCallDescription)
    {
    }
}
