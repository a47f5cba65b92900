/*
 * Bridges the generic wear-detection interface onto the Syrotec product's wear detection API. Each
 * query is forwarded to that API, with the earbud side converted between SideEnum and the
 * protocol's SideT. When the product or its API is null, a query returns a default result instead.
 * OnLoad subscribes to the API's WearEvent and CleanUp unsubscribes, both only when IsSupported is
 * true. Each event is turned into a WearStatus and raised again through OnWearChanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Api;
using OneApp.Syrotec.Models;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Core.Models.Product.WearDetection;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Syrotec.Managers.Proximity;

/// <summary>
/// Exposes wear detection for Syrotec products. When the product or its wear detection API is
/// absent, it returns default values instead of throwing.
/// </summary>
public class SyrotecWearDetectionManager: PortableAudioProductManagerBase, IProductWearDetectionManager
{
    public event EventHandler<WearStatus>? OnWearChanged;
    /// <summary>
    /// True only when every link in the capability chain is non-null and the flag is set; a null
    /// product or product type yields false rather than throwing.
    /// </summary>
    public bool IsSupported => Product?.ProductType?.Capabilities.TypeCapabilities.SupportsSyrotecWearDetection == true;
    /// <summary>
    /// Null when the attached portable product is not a SyrotecPortableAudioProduct, and that sends
    /// every method below to its fallback result.
    /// </summary>
    private SyrotecPortableAudioProduct? Product => PortableProduct as SyrotecPortableAudioProduct;

    public Task<WearDetectionLevel> GetWearDetectionLevelAsync(CancellationToken token = default)
    {
        if (Product?.WearDetectionApi == null)
        {
            return Task.FromResult(default(WearDetectionLevel));
        }
        
        return Product.WearDetectionApi.GetWearDetectionLevelAsync(token);
    }

    public Task<bool> SetWearDetectionLevelAsync(WearDetectionLevel level, CancellationToken token = default)
    {
        if (Product?.WearDetectionApi == null)
        {
            return Task.FromResult(false);
        }

        // Passes the product's current BLE connection flag along with the requested level; when
        // there is no API, the result is false.
        return Product.WearDetectionApi.SetWearDetectionLevelAsync(level, Product.IsBleConnected, token);
    }

    public Task<WearDetectionStatus> GetWearDetectionStatusAsync(CancellationToken token = default)
    {
        if (Product?.WearDetectionApi == null)
        {
            return Task.FromResult(new WearDetectionStatus());
        }

        return Product.WearDetectionApi.GetWearDetectionStatusAsync(token);
    }

    public Task<WearStatus> GetEarbudWearDetectionStatusAsync(SideEnum side,
                                                              CancellationToken token = default)
    {
        if (Product?.WearDetectionApi == null)
        {
            return Task.FromResult(new WearStatus());
        }

        // The side is translated to the protocol's SideT first; any value other than Left or Right
        // becomes SideNa.
        return Product.WearDetectionApi.GetEarbudWearDetectionStatusAsync(Convert(side), token);
    }

    protected override Task InitAsync()
    {
        // Nothing to prepare here; the event wiring is done in OnLoad.
        return Task.FromResult(true);
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        // Subscription needs both the capability flag and a non-null API; CleanUp applies the same
        // two checks before unsubscribing.
        if (IsSupported)
        {
            if (Product?.WearDetectionApi != null)
            {
                Product.WearDetectionApi.WearEvent += ApiOnWearEvent;
            }
        }
    }

    protected override void CleanUp()
    {
        base.CleanUp();
        if (IsSupported)
        {
            if (Product?.WearDetectionApi != null)
            {
                Product.WearDetectionApi.WearEvent -= ApiOnWearEvent;
            }
        }
    }

    private void ApiOnWearEvent(object? sender, WearInd ind)
    {
        // InUse is true only when the indicator equals WearDetectTrue; a null indicator is
        // compared as the enum's default value.
        var ws = new WearStatus()
        {
            Side = Convert(ind.Side),
            InUse = ind.WearIndicator.GetValueOrDefault() ==
                    Ble.Protocol.wearDetectStatust.WearDetectTrue
        };
        OnWearChanged?.Invoke(this, ws);
    }

    private SideEnum Convert(Ble.Protocol.SideT indSide)
    {
        // Protocol left and right map to SideEnum Left and Right; every other protocol value,
        // including SideNa, becomes SideEnum.Na.
        return indSide switch
        {
            Ble.Protocol.SideT.SideLeft => SideEnum.Left,
            Ble.Protocol.SideT.SideRight => SideEnum.Right,
            _ => SideEnum.Na
        };
    }

    private Ble.Protocol.SideT Convert(SideEnum indSide)
    {
        // Inverse of the mapping above; Na and any unlisted SideEnum value become SideNa.
        return indSide switch
        {
            SideEnum.Left => Ble.Protocol.SideT.SideLeft,
            SideEnum.Right => Ble.Protocol.SideT.SideRight,
            _ => Ble.Protocol.SideT.SideNa
        };
    }
}
