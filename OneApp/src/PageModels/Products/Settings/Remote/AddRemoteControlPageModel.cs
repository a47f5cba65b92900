/*
 * Runs the add-remote step of a setup flow. On load it subscribes to the product's Paired event
 * and asks the product to enter pairing mode. The first remote that reports in has its name stored
 * on the shared setup parameters, and the flow then advances. The product comes from
 * SetupConductor.Parameters in OnViewInitializedAsync, so that hook has to run before the load
 * hook.
 */
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product.RemoteControl;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Products.Settings.Remote;

public class AddRemoteControlPageModel : ContentArchetypeViewModel
{
    public const string ParameterKey = "ParameterKey";
    private IProduct? _product;
    /// <summary>
    /// Set by the first Paired event, so a repeated event returns early instead of recording a
    /// second remote and advancing the flow again.
    /// </summary>
    private bool _isPaired;
    private string? _belsabexBody;
    private string? _haloBody;

    public AddRemoteControlPageModel()
    {
        PageTitle = FeatureResources.PageTitleAddRemote;
    }

    public IProduct? Product => _product;

    public string? BelsabexBody
    {
        get => _belsabexBody;
        set => Set(ref _belsabexBody, value);
    }

    public string? HaloBody
    {
        get => _haloBody;
        set => Set(ref _haloBody, value);
    }

    public async void StartPairingAsync()
    {
        var isSuccess = await _product!.RemoteSetup.SetPairingModeAsync(true);

        // If the product refuses pairing mode, the page does not wait for a remote and hands
        // control to the next setup component in the background.
        if (!isSuccess)
        {
            BackgroundTask.RunNonBlocking(SetupConductor.NextComponentAsync(), true);
        }
    }

    public void StopPairing()
    {
        _product!.RemoteSetup.Paired -= OnPaired;
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _product = SetupConductor.Parameters.Product;

        BelsabexBody = FeatureResources.RemoteControlsBelsabexBody;
        HaloBody = FeatureResources.RemoteControlsHaloBody.SafeFormat(_product.ProductType.DisplayName);

        return base.OnViewInitializedAsync(parameters);
    }

    protected override Task OnDerivedLoadAsync()
    {
        // Subscribing before pairing mode is requested keeps a Paired event raised as soon as
        // pairing starts from being missed.
        _product!.RemoteSetup.Paired += OnPaired;
        StartPairingAsync();

        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        StopPairing();

        return base.OnDerivedUnloadAsync();
    }

    private void OnPaired(object? sender, string name)
    {
        // Unsubscribes first, so the handler is detached after the first pairing event whether or
        // not it goes on to record it.
        StopPairing();
        if (_isPaired)
        {
            return;
        }

        _isPaired = true;
        SetupConductor.Parameters.RemoteControlPairingItem = new RemoteControlPairingItem { Name = name };
        SetupConductor.NextComponentAsync();
    }
}
