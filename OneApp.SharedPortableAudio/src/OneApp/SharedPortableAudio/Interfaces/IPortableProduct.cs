#nullable enable

using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.SharedPortableAudio.Interfaces.Managers;

namespace OneApp.SharedPortableAudio.Interfaces;

/// <summary>
/// App-level product that groups the BLE product with one manager per feature area.
/// </summary>
public interface IPortableProduct : IProduct, IProductIdentity, IDisposable, IEquatable<IProduct>
{
    event EventHandler<VoiceAssistantData> VaDataChanged;

    /// <summary>
    /// Gives access to the underlying BLE product that the feature managers talk to.
    /// </summary>
    IBlePortableAudioProduct GetPortableProduct();

    IPortableOneTouchManager OneTouch { get; }

    IPortableAudioPowerManager PowerStandBy { get; }

    IPortableAudioVoiceAssistantManager VoiceAssistant { get; }

    IPortableAudioANCManager PlayAncTransparency { get; }

    IPortableStereoPairingManager StereoPairing { get; }

    IMicrophoneManager Microphone { get; }

    IProductXboxManager Xbox { get; }

    IProductVoicePromptsManager VoicePrompt { get; }

    IProductGestureManager GesturesLock { get; }
    
    IPeripheralDeviceManager Peripherals { get; }
}
