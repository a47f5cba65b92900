using OneApp.SharedPlatforms.Extensions;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPlatforms.Helpers;

/// <summary>
/// Tells a replacement earbud that has not been paired to its partner yet: an earbud model that
/// can take part in an earbud replacement, advertising the all-zero serial that stands for "no
/// serial" (the value PortableAudioInfoHelper treats as invalid). It only gets the pair's serial
/// through peer pairing, so until then it is no product of its own.
/// </summary>
public static class ReplacementEarbudChecker
{
    private const string ReplacementSerial = "00000000";

    public static bool IsEarbudWithReplacementSerial(IDevice? device)
    {
        if (device == null)
        {
            return false;
        }

        var manufacturerData = device.GetManufactorData();
        return manufacturerData.CanProductPerformEarbudReplacement && manufacturerData.Serial == ReplacementSerial;
    }
}
