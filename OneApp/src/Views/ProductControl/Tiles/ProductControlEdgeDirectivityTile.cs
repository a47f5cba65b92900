/*
 * A directivity tile with no logic of its own: all layout and behaviour come from the three-button
 * base class, which receives the view model and the direction accessibility text resource.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Product.ProductControl.Directivity;
using OneApp.Helpers;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductControl.Tiles;
using OneApp.Views.ProductControl.Tiles.Base;

namespace OneApp.Views.ProductControl.Tiles
{
    public class ProductControlEdgeDirectivityTile : ProductControlThreeButtonTileBase
    {
        public ProductControlEdgeDirectivityTile(ProductControlEdgeDirectivityTileViewModel viewModel) : base(viewModel, FeatureResources.VoiceOverDirection)
        {
        }
    }
}
