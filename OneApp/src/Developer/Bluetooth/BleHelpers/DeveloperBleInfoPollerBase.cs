/*
 * Base for developer pollers that refresh a multiline label with BLE debug text produced by the
 * derived GetBleDebugInfo. StartPollForInfo stores the product, then rebuilds the text, passes it
 * to the optional callback and waits two seconds. This repeats until StopPolling clears the flag.
 */
using System;
using System.Threading.Tasks;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Interfaces;

namespace OneApp.Developer.Bluetooth.BleHelpers;

public abstract class DeveloperBleInfoPollerBase
{
    private readonly Action<string> _callbackAction;
    private       bool             _isPollingForInfo;

    protected DeveloperBleInfoPollerBase(Action<string> callbackAction)
    {
        _callbackAction     = callbackAction;
        InfoLabelViewModel  = new LabelViewModel(isMultiline: true);
    }

    public LabelViewModel InfoLabelViewModel { get; }

    protected IProduct Product { get; private set; }

    /// <summary>
    /// Being async void, the loop cannot be awaited by the caller. The body runs at least once, and
    /// a stop during the delay ends the loop without another update.
    /// </summary>
    public async void StartPollForInfo(IProduct product)
    {
        Product = product;
        _isPollingForInfo = true;
        
        do
        {
            InfoLabelViewModel.Text = GetBleDebugInfo();
            _callbackAction?.Invoke(InfoLabelViewModel.Text);
            await Task.Delay(2000);
        } while (_isPollingForInfo);
    }

    public void StopPolling()
    {
        _isPollingForInfo = false;
    }

    protected abstract string GetBleDebugInfo();
}
