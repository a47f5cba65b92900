namespace OneApp.Core.Models.Product;

/// <summary>
/// Product groups. Headphone and Queen alias PortableAudio, and King aliases ConnectedAudio.
/// </summary>
public enum ProductGroup
{
	ConnectedAudio,
	PortableAudio,
	A,
	Any,
	Bluetooth,
	None,
	Headphone = PortableAudio,
	King = ConnectedAudio,
	Queen = PortableAudio
}
