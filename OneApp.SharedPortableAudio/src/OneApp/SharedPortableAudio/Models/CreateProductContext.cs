using OneApp.SharedPortableAudio.Interfaces;

namespace OneApp.SharedPortableAudio.Models;

/// <summary>
/// Carries the BLE product into product creation; the reference stays null until it is set.
/// </summary>
public class CreateProductContext
{
    public IBlePortableAudioProduct BlePortableAudioProduct { get; set; }
}
