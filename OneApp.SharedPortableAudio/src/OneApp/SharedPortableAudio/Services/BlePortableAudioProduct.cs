namespace OneApp.SharedPortableAudio.Services;

/// <summary>
/// Statically imported by the Bluetooth setup tasks, which use none of its members; the BLE
/// portable audio products themselves implement IBlePortableAudioProduct.
/// </summary>
public static class BlePortableAudioProduct
{
}
