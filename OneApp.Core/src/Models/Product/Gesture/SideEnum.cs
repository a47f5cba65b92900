namespace OneApp.Core.Models.Product.Gesture;

/// <summary>
/// Left or right side. Na and Unspecified both alias None.
/// </summary>
public enum SideEnum
{
	None,
	Left,
	Right,
	Na = None,
	Unspecified = None
}
