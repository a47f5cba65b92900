/*
 * Shows a sound-mode tile whose icon is an equalizer graphic, with the rest of the tile coming
 * from the ProductControlTile base.
 */
using OneApp.ViewModels.ProductControl.Tiles;
using View = Microsoft.Maui.Controls.View;
using Color = Microsoft.Maui.Graphics.Color;
using OneApp.Controls.Views.Images;
using OneApp.Controls.Helpers.Accessibility;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls;
using Thickness = Microsoft.Maui.Thickness;
using Microsoft.Maui.ApplicationModel;
using Application = Microsoft.Maui.Controls.Application;
using OneApp.Strings;
using OneApp.Styles;

namespace OneApp.Views.ProductControl.Tiles;

public class ProductControlGamingSoundModesTile : ProductControlTile
{
    private ProductControlGamingSoundModesTileViewModel _viewModel;

    public ProductControlGamingSoundModesTile(ProductControlGamingSoundModesTileViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
    }

    protected override View GenerateIcon()
    {
        // Sets the base class's Icon as well as returning it. The equalizer shape and colour
        // follow the view model's Equalizer and Color properties through bindings on the icon's
        // binding context, which is not set here.
        Icon = new EqualizerIcon
        {
            Margin = new Thickness(8)
        };
        Icon.SetBinding(EqualizerIcon.EqualizerProperty, nameof(ProductControlGamingSoundModesTileViewModel.Equalizer));
        Icon.SetBinding(EqualizerIcon.ColorProperty, nameof(ProductControlGamingSoundModesTileViewModel.Color));

        return Icon;
    }
}
