/*
 * Sound settings row. For the four listed product types it is disabled while the product is in
 * standby. On load it subscribes to standby changes and reads the power state in the background to
 * set the initial enabled state. For all other types, both the handler and the initial read return
 * at once.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Power;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links;

internal class ProductControlSoundSettingsLinkViewModel : ProductControlCommandLinkBaseViewModel
{
    /// <summary>
    /// A separate null-checked copy of the product, used for the power events and power-state read.
    /// </summary>
    private readonly IProduct _product;
    private readonly bool _disableOnStandby;

    /// <summary>
    /// Membership is tested once, in the constructor; product types outside this set are never
    /// disabled by standby.
    /// </summary>
    private static readonly HashSet<Core.Models.Product.ProductType> _productsWithDisabledAudioControlsOnStandby =
        new()
            {
                ProductTypeFactory.AllProducts?.RalvinexVisionHarmony,
                ProductTypeFactory.AllProducts?.RalvinexVisionEclipse,
                ProductTypeFactory.AllProducts?.RalvinexVisionEclipseMk2,
                ProductTypeFactory.AllProducts?.RalvinexVisionEclipseMk3,
            };

    #region Constructors
    public ProductControlSoundSettingsLinkViewModel(IProduct product)
        : base(FeatureResources.ProductControlSound, product)
    {
        _product = product ?? throw new ArgumentNullException(nameof(product));
        Command = new RelayCommand(Navigate);
        _disableOnStandby = _product.ProductType is not null && _productsWithDisabledAudioControlsOnStandby.Contains(_product.ProductType);
    }

    #endregion

    #region Overrides of ControlBaseViewModel

    public override void OnLoad()
    {
        // base.OnLoad first sets IsEnabled from reachability, and the standby logic can then
        // override it. For example, a product that is reachable but in standby ends up disabled. A
        // later reachability event sets IsEnabled again regardless of standby.
        base.OnLoad();
        _product.Power.OnStandbyChanged += OnStandbyChanged;
        BackgroundTask.RunNonBlocking(DetermineInitStateAsync(_product), true);
    }

    public override void OnUnload()
    {
        base.OnUnload();
        _product.Power.OnStandbyChanged -= OnStandbyChanged;
    }
    #endregion

    #region Private Methods

    private void Navigate()
    {
        AppServices.Navigation.NavigateToProductSound(Product.ProductInfo);
    }

    private void OnStandbyChanged(object sender, bool isInStandby)
    {
        if (_disableOnStandby is false)
        {
            return;
        }

        // A standby event enables or disables the row directly: entering standby disables it, and
        // leaving standby enables it.
        IsEnabled = !isInStandby;
    }

    private async Task DetermineInitStateAsync(IProduct product)
    {
        if (_disableOnStandby is false)
        {
            return;
        }

        // Because of ConfigureAwait(false), the assignment below may run on a thread-pool thread.
        var _powerState = await _product.Power.GetPowerStateAsync().ConfigureAwait(false);
        // Only the Normal power state enables the row; every other state disables it.
        IsEnabled = _powerState == ProductPowerState.Normal;
    }

    #endregion
}
