namespace OneApp.Core.Models.Product;

/// <summary>
/// Product categories. Soundbars and ZaldeLio alias SoundBars and Zaldelio.
/// </summary>
public enum ProductCategory
{
	Unknown,
	Old,
	Zaldelio,
	Television,
	PortableBluetooth,
	SoundBars,
	Headphones,
	SoundSystems,
	Featured,
	BL,
	BS,
	Harmony,
	Amp,
	BluetoothSpeakers,
	Heroes_Accessory,
	Other,
	/// <summary>
	/// Soundbar has its own value; it is not an alias of SoundBars.
	/// </summary>
	Soundbar,
	Speaker,
	Tv,
	WIFISpeakers,
	Wearable,
	Soundbars = SoundBars,
	ZaldeLio = Zaldelio
}
