namespace OneApp.Core.Models.Product.InputSignal;

/// <summary>
/// Dolby formats shown for incoming audio. MultichannelPcm aliases MultiChannelPCM.
/// </summary>
public enum DolbyIndicator
{
	Unknown,
	DolbyAtmos,
	DolbySurround,
	DolbyDigital,
	DolbyDigitalPlus,
	DolbyTrueHD,
	MultiChannelPCM,
	MultichannelPcm = MultiChannelPCM
}
