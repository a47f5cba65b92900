namespace OneApp.Core.Models.Product.Sound;

/// <summary>
/// Line-in sensitivity levels. Off and Unsupported alias Disabled and NotAvailable.
/// </summary>
public enum LineInSensitivity
{
	High,
	Medium,
	Low,
	Disabled,
	NotAvailable,
	Unsupported = NotAvailable,
	Off = Disabled
}
