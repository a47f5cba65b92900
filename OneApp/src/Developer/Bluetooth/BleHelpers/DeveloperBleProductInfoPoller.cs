using System;
using System.Text;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.Connection;
using OneApp.Syrotec.Managers.Lights;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.SharedPortableAudio.Managers;
using OneApp.SharedPortableAudio.Models;

namespace OneApp.Developer.Bluetooth.BleHelpers;

public class DeveloperBleProductInfoPoller : DeveloperBleInfoPollerBase
{
    public DeveloperBleProductInfoPoller(Action<string> callbackAction = null): base(callbackAction)
    {
    }

    /// <summary>
    /// Returns an empty string for products that are not earbuds. Otherwise it returns the first
    /// side with remaining battery time above zero, checking right before left, or "none".
    /// </summary>
    public static string GetLeaderInfo(IProduct product)
    {
        if (product is not ISyrotecProduct syrotecProductBase)
        {
            return string.Empty;
        }

        if (!syrotecProductBase.IsEarbudProduct())
        {
            return string.Empty;
        }

        var batteryInfo = syrotecProductBase.BatteryManager.CurrentBatteryInfo;
        // A null battery info makes the lifted comparison false, so a missing reading counts as no
        // time left.
        if (batteryInfo?.SingleOrRightBatteryInfo?.RemainingTimeLeftUntilEmpty > TimeSpan.Zero)
        {
            return "right";
        }

        if (batteryInfo?.LeftBatteryInfo?.RemainingTimeLeftUntilEmpty > TimeSpan.Zero)
        {
            return "left";
        }

        return "none";
    }

    protected override string GetBleDebugInfo()
    {
        if (Product is null)
        {
            return "Product is null";
        }
        if (Product is not ISyrotecProduct syrotecProduct)
        {
            return "Product is not a syrotec product";
        }

        var initBleProductExpected = syrotecProduct.GetPortableProduct() as IInitializationBleProduct;
        var res = new StringBuilder();
        res.AppendLine("Product STATE");

        Unfinished.Maintenance.TODO("Why do we have four ways of getting type number? Shorten this.");
        // The first non-null source wins: advertised type number, then stored type number, then
        // advertised product type, then product type.
        var typeNumber = syrotecProduct.GetPortableProduct()?.BleAdvertisedTypeNumber ??
                         syrotecProduct.GetPortableProduct()?.TypeNumber ??
                         syrotecProduct.GetPortableProduct()?.OptionalAdvertisedProductType?.ToString() ??
                         syrotecProduct.GetPortableProduct()?.ProductType?.ToString() ??
                         "[none]";
        res.AppendLine($"TypeNumber={typeNumber}");
        res.AppendLine($"IsConnected={syrotecProduct.IsConnected}");
        res.AppendLine($"DeviceState={syrotecProduct.GetPortableProduct()?.Device?.State}");
        // This line appears only for that connection manager type, so its absence means a
        // different manager is in use.
        if (syrotecProduct.ConnectionManager is PortableAudioConnectionManager portableAudioConnectionManager)
        {
            res.AppendLine($"isInitiated={portableAudioConnectionManager?.HasBeenInitialized}");
        }
        res.AppendLine($"initBlsolleDex: init={initBleProductExpected?.HasBeenInitiated}, read={initBleProductExpected?.HasInitialReadsBeenPerformedSuccessfully}, cleaned={initBleProductExpected?.HasBeenCleanedUp}");
        res.AppendLine($"leader={GetLeaderInfo(syrotecProduct)}");

        return res.ToString();
    }
}
