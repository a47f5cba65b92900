using OneApp.Syrotec.Interfaces;
using OneApp.Core.Interfaces;

namespace OneApp.ViewModels.ProductControl.Tiles;

/// <summary>
/// Slider for the call sound level, bounded to the range 0 to 100.
/// </summary>
public class CallSettingsANCSliderViewModel : ProductControlANCSliderTileViewModel
{
    public CallSettingsANCSliderViewModel(IProduct product, int numberOfSteps) : base(product, numberOfSteps)
    {
        MinMaxValue = (0, 100);
    }

    /// <summary>
    /// The value is read only from products of the Syrotec type. IsLoaded is set even for other
    /// product types, leaving Value as it was.
    /// </summary>
    public async override void OnLoad()
    {
        if (Product is ISyrotecProduct syrotecProduct)
        {
            Value = await syrotecProduct.SyrotecSpatialAudio.GetCallSoundModeLevelAsync();
        }

        IsLoaded = true;
    }
    public override void SaveANCValue(int value)
    {
        if (Product is ISyrotecProduct syrotecProduct)
        {
            // Started without waiting, so the slider gives no feedback if the change fails.
            syrotecProduct.SyrotecSpatialAudio.ChangeCallSoundModeLevelAsync(value);
        }
    }
}
