/*
 * Declares a product's speaker output controls: listing and changing connected speakers, WiSA
 * discovery, test and calibration sounds, text-to-speech and shape settings, with events for WiSA
 * discovery state and for output changes.
 */
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product.Output;

namespace OneApp.Core.Interfaces.Product;
public interface IProductOutputManager
{
	//Events
	event EventHandler<NotificationEventArgs<WisaOutState>> OnWisaDiscoveryStateChanged;
	event EventHandler OnOutputsChanged;

	//Methods
	/// <summary>
	/// excludeWiSA leaves the WiSA speakers out of the list.
	/// </summary>
	Task<List<OutputSpeaker>> GetConnectedSpeakersAsync(bool showAll = false, bool excludeWiSA = false);
	Task<ICollection<string>> GetSupportedSpeakersAsync();
	Task<bool> StartWisaDiscoveryAsync();
	/// <summary>
	/// The start, repeat and longSound flags all default to true, so a call with only a channel id
	/// requests a repeating long sound.
	/// </summary>
	Task<bool> StartStopSoundForChannelAsync(string channelId, bool start = true, bool repeat = true, bool longSound = true);
	Task<bool> ToggleCalibrationNoiseAsync(string channelId, bool start);
	Task<bool> ModifySpeakerTypeAsync(string channelId, string productType);
	Task<bool> RemoveConnectionAsync(string channelId);
	Task<bool> RemoveMultipleConnectionsAsync(List<string> ids);
	Task<bool> UpdateForceOnModeAsync(bool enabled);
	Task<bool> AreSpeakersConnectedAsync(bool useCachedValue = false);
	/// <summary>
	/// Volume defaults to 40 when the caller omits it.
	/// </summary>
	Task<bool> PlayTextToSpeechAsync(string text, int volume = 40);
	Task<ShapeStatus> GetJalnoroShapeStatusAsync();
	Task<bool> SetJalnoroShapeConfigAsync(ShapeConfig shapeConfig);
	Task<bool> StartSpeakerIdentificationSoundAsync(int amplifier, int speaker, bool activate);
}
