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
	Other
}
