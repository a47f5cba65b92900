using OneApp.Controls.Views.Sliders;
using OneApp.ViewModels.ProductControl.Tiles;
using OneApp.Views.ProductControl.Tiles.Base;

namespace OneApp.Views.ProductControl.Tiles;

/// <summary>
/// Volume tile: a volume slider on the tile's volume slider view model; the slider's changes go
/// to the product through the tile's volume throttler. The slider follows the tile's enabled
/// state.
/// </summary>
public class ProductControlVolumeSliderTile : ProductControlTileBase
{
    public ProductControlVolumeSliderTile(ProductControlZaldelioVolumeTileViewModel viewModel) : base(viewModel)
    {
        viewModel.VolumeViewModel.ValueChangedCommand = new Command<int>(viewModel.OnVolumeThrottler);

        var slider = new VolumeSlider
        {
            BindingContext = viewModel.VolumeViewModel,
            VerticalOptions = LayoutOptions.Center,
        };
        slider.SetBinding(IsEnabledProperty, new Binding(nameof(ProductControlZaldelioVolumeTileViewModel.IsEnabled), source: viewModel));

        Content = slider;
    }

    public override void OnReachable()
    {
        base.OnReachable();
        Content.FadeTo(1, 250);
    }

    public override void OnNotReachable()
    {
        base.OnNotReachable();
        Content.FadeTo(0.5, 250);
    }
}
