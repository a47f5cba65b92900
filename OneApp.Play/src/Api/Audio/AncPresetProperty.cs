/*
 * Converts an ANC preset between a six-byte characteristic value and a list of six ints, one per
 * byte.
 */
using OneApp.SharedPortableAudio.Services;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.Play.Api.Audio;

public class AncPresetProperty : SimpleProperty<List<int>>
{
    public AncPresetProperty(Func<Task<ICharacteristic>> characteristicTask) : base(characteristicTask)
    {
    }

    protected override List<int> InnerRead(byte[] data)
    {
        // Any length other than six yields six default values of 128, so an unexpected read does
        // not throw here.
        if (data.Length != 6)
        {
            return Enumerable.Range(0, 6).Select(_ => 128).ToList();
        }
        return data.Select(b => (int)b).ToList();
    }

    protected override byte[] InnerWrite(List<int> result)
    {
        // In an unchecked context, ints outside 0–255 keep only their low byte, e.g. 300 becomes
        // 44.
        return result.Select(i => (byte)i).ToArray();
    }
}
