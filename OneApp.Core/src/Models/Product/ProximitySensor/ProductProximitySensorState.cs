/*
 * Proximity sensor states. Enabled and Disabled alias On and Off.
 */
namespace OneApp.Core.Models.Product.ProximitySensor;

public enum ProductProximitySensorState
{
	Unknown,
	On,
	Off,
	Enabled = On,
	Disabled = Off
}
