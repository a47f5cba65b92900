/*
 * Contract for a portable audio product reached over BLE. Most readable state, such as volume,
 * address, audio control, one touch, tone touch, firmware and voice assistant data, is exposed as
 * lazily loaded result blocks, and changes arrive through the events. Each setting goes out
 * through an async write that takes a cancellation token. The foreground update manager and the
 * stereo pairing manager are both built around this product.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.FunctionConfiguration;
using OneApp.Core.Models.Product.Pairing;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Core.Models.Product.VoiceAssistant;
using OneApp.Core.Models.TrueWireless;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio.Ble.DFU.Read;
using OneApp.SharedPortableAudio.Models.Api;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPortableAudio.Interfaces;

public interface IBlePortableAudioProduct : IBleProduct, IFoundProduct, IDisposable
{
    event EventHandler<AudioControl> AudioControlChanged;
    event EventHandler<TrueWirelessRead> TrueWirelessChanged;
    event EventHandler<VoiceAssistantData> VoiceAssistantDataChanged;
    event EventHandler<int> VolumeChanged;
    event EventHandler<OtaRead> FirmwareInfoChanged;
    event EventHandler LostConnection;

    string ModelNumber { get; }

    string VoiceLanguageCode { get; }

    /// <summary>
    /// BLE MTU for the link; a single write carries at most this many bytes minus the three-byte
    /// attribute header.
    /// </summary>
    int MtuSize { get; }

    bool IsBleConnected { get; }

    LazyResultBlock<int> Volume { get; }

    LazyResultBlock<byte[]> MACAddress { get; }

    /// <summary>
    /// Plain string beside the lazily loaded MACAddress bytes above.
    /// </summary>
    string MacAddressString { get; }

    LazyResultBlock<AudioControl> AudioControl { get; }

    LazyResultBlock<OneApp.Core.Models.VoiceAssistant.VoiceAssistantData> VoiceAssistantInfo { get; }

    /// <summary>
    /// A plain value rather than a lazy block; TrueWirelessChanged delivers later readings.
    /// </summary>
    TrueWirelessRead WirelessRead { get; }

    LazyResultBlock<FunctionConfiguration> OneTouchResult { get; }

    OneApp.Core.Models.Product.Configurations.PlayProductTypesEnum PlayProductType { get; }

    OneApp.Core.Models.Product.Configurations.BaldwinProductTypesEnum BaldwinProductType { get; }

    LazyResultBlock<ToneTouchModel> ToneTouchResult { get; }

    LazyResultBlock<OtaRead> FirmwareUpdateInfo { get; }

    LazyResultBlock<VoiceAssistantInfo> VoiceAssistantSupportedLocales { get; }

    /// <summary>
    /// Same model type as the supported locales block above, used here for the current locale.
    /// </summary>
    LazyResultBlock<VoiceAssistantInfo> VoiceAssistantLocale { get; }

    void ReadAdvertisementRecords();

    Task InitiateAsync(CancellationToken token = default);

    Task WriteDeviceNameAsync(string name, CancellationToken token = default);

    /// <summary>
    /// Reports success as a bool, whereas the name, audio control, true wireless and pairing writes
    /// return a bare Task.
    /// </summary>
    Task<bool> WriteVolumeAsync(int volumeStep, CancellationToken token = default);

    Task WriteAudioControlStatusAsync(PlaybackCommand playbackCommand, CancellationToken token = default);

    Task WriteTrueWirelessStatusAsync(TrueWirelessWrite trueWirelessWrite, CancellationToken token = default);

    Task<bool> WriteOneTouchSelectionAsync(FunctionConfiguration functionConfiguration, CancellationToken token = default);

    Task<bool> WriteToneTouchAsync(ToneTouchConfiguration configuration, CancellationToken token = default);

    /// <summary>
    /// WithResponse waits for the product to acknowledge each write and WithoutResponse does not;
    /// Default leaves the choice to the BLE plugin.
    /// </summary>
    Task WriteFirmwareUpdateAsync(global::OneApp.SharedPortableAudio.Ble.DFU.Write.IOtaWrite otaWrite, CancellationToken token = default, CharacteristicWriteType writeType = CharacteristicWriteType.Default);

    Task<BleApiResponse> WriteVoiceAssistantStatusAsync(OneApp.Core.Models.VoiceAssistant.VoiceAssistantData gvaData, CancellationToken token = default);

    Task<BleApiResponse> WriteVoiceAssistantLocaleAsync(string locale, CancellationToken token = default);

    Task WritePairingModeAsync(AudioConnectActionCommand pairingMode, CancellationToken token = default);

    Task<bool> ReadDummyEncryptedCharacteristic(CancellationToken token = default);
}
