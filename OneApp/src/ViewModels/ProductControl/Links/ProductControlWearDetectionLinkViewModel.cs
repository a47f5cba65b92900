/*
 * Wear-detection switch: on maps to the Normal level and off maps to AlwaysOn. OnLoad reads the
 * level from a connected product and only then subscribes to switch changes, and OnUnload removes
 * that subscription.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.WearDetection;
using OneApp.Strings;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links;

internal class ProductControlWearDetectionLinkViewModel : ProductControlSwitchLinkBaseViewModel
{
    #region Constructors

    public ProductControlWearDetectionLinkViewModel(IProduct product)
        : base(FeatureResources.ProductControlWearDetectionLabel, product)
    {
    }

    public override async void OnLoad()
    {
        // The product's level is applied to Value before the change handler is attached.
        await GetWearDetectionValueAsync();
        ValueChanged += WearDetectionValueChanged;
        base.OnLoad();
    }

    public override void OnUnload()
    {
        ValueChanged -= WearDetectionValueChanged;
        base.OnUnload();
    }

    private async void WearDetectionValueChanged(object sender, bool e)
    {
        try
        {
            // Writes Normal when the switch is on and AlwaysOn when it is off. A failure is
            // swallowed, so the switch keeps its new position.
            await Product.WearDetection.SetWearDetectionLevelAsync(Value ? WearDetectionLevel.Normal : WearDetectionLevel.AlwaysOn);
        }
        catch (System.Exception)
        {
            // The product may have gone away; the level is read again on the next load.
        }
    }

    private async Task GetWearDetectionValueAsync()
    {
        if (Product.IsConnected)
        {
            var wearDetectionLevel = await Product.WearDetection.GetWearDetectionLevelAsync();
            // Any level other than AlwaysOn shows the switch as on. A disconnected product leaves
            // the switch at its current value.
            Value = wearDetectionLevel != WearDetectionLevel.AlwaysOn;
        }
    }
    #endregion
}
