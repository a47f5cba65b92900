// Stand-in for Plugin.BLE (not served): expands a short Bluetooth UUID into a full one.
namespace Plugin.BLE.Abstractions.Extensions;

public static class GuidExtension
{
    /// <summary>
    /// Puts a 16- or 32-bit assigned number into the Bluetooth base UUID, e.g. 0x180F gives
    /// 0000180f-0000-1000-8000-00805f9b34fb.
    /// </summary>
    public static Guid UuidFromPartial(this int partial)
    {
        return Guid.Parse($"{(uint)partial:x8}-0000-1000-8000-00805f9b34fb");
    }
}
