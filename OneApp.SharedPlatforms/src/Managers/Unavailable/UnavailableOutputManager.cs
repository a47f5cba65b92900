using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product.Output;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

/// <summary>
/// Output handler for products without connected speakers or WiSA outputs.
/// </summary>
public class UnavailableOutputManager : IProductOutputManager
{
    public event EventHandler<NotificationEventArgs<WisaOutState>> OnWisaDiscoveryStateChanged;

    public event EventHandler OnOutputsChanged;

    public Task<List<OutputSpeaker>> GetConnectedSpeakersAsync(bool showAll = false, bool excludeWiSA = false)
    {
        return DebugTask.ShouldNotBeCalledAsync(new List<OutputSpeaker>());
    }

    public Task<ICollection<string>> GetSupportedSpeakersAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<ICollection<string>>(new List<string>());
    }

    public Task<bool> StartWisaDiscoveryAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> StartStopSoundForChannelAsync(string channelId, bool start, bool repeat = true, bool longSound = true)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> ToggleCalibrationNoiseAsync(string channelId, bool start)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> ModifySpeakerTypeAsync(string channelId, string productType)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> RemoveConnectionAsync(string channelId)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> RemoveMultipleConnectionsAsync(List<string> ids)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> UpdateForceOnModeAsync(bool enabled)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> AreSpeakersConnectedAsync(bool useCachedValue = false)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> PlayTextToSpeechAsync(string text, int volume = 40)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<ShapeStatus> GetJalnoroShapeStatusAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<ShapeStatus>(null!);
    }

    public Task<bool> SetJalnoroShapeConfigAsync(ShapeConfig shapeConfig)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> StartSpeakerIdentificationSoundAsync(int amplifier, int speaker, bool activate)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
