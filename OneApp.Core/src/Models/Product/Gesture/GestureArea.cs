namespace OneApp.Core.Models.Product.Gesture;

/// <summary>
/// The physical control areas on a product where gestures are made.
/// </summary>
public enum GestureArea
{
	TouchDisc,
	Wheel,
	Button,
	Touchpad
}
