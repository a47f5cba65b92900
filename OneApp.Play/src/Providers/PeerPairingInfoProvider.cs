using System;
using OneApp.Core.Interfaces;
using OneApp.SharedPortableAudio.Factories;
using EarbudAccessorySerialNumber = OneApp.Core.Models.Accessories.ReplacementAccessory.DE10.EarbudAccessorySerialNumber;
using EarbudAccessorySerialNumber_DE11 = OneApp.Core.Models.Accessories.ReplacementAccessory.DE11.EarbudAccessorySerialNumber;

namespace OneApp.Play.Providers;

/// <summary>
/// Lowest earbud software that pairs a replacement earbud on its own (automatic peer pairing),
/// per earbud model; the same minimums the swap landing page checks.
/// </summary>
public static class PeerPairingInfoProvider
{
    public static Version GetMinimimumEarbudAutoPeerPairingVersion(IProduct product)
    {
        return product.ProductType == PortableAudioProductTypeFactory.All.DE11
            ? EarbudAccessorySerialNumber_DE11.EarbudsMinimumVersion
            : EarbudAccessorySerialNumber.EarbudMinimumVersion;
    }
}
