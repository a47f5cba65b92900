/*
 * Kinds of audio output a product can use; the last three members are other spellings that share
 * an earlier value.
 */
namespace OneApp.Core.Models.Product.Output;

public enum OutputType
{
	/// <summary>
	/// Internal is 0, and Other is last at 10.
	/// </summary>
	Internal,
	InternalReflective,
	Virtual,
	PowerLink,
	Wisa,
	Bluetooth,
	Dranolor,
	Speakerlink,
	A2b,
	Usb,
	Other,
	BluetoothOut,
	CloudConnectedProducts,
	Headphone,
	Mono,
	Passive,
	PowerLinkSpeaker,
	Soundbar,
	SpeakerUsb,
	Stereo,
	TVSpeaker,
	Tap4,
	V17External,
	Wireless,
	WirelessPowerlink,
	Zaldelio90,
	/// <summary>
	/// Powerlink equals PowerLink, which is 3, so the two spellings compare equal.
	/// </summary>
	Powerlink = PowerLink,
	SpeakerLink = Speakerlink,
	WISA = Wisa
}
