namespace OneApp.Core.Enums.JalnoRoShape;

/// <summary>
/// The cloud's answer to assigning a shape design to a product. Unknown is 0, so a status the app
/// does not know reads as not Ok.
/// </summary>
public enum ShapeConfigurationAsignmentProductStatus
{
	Unknown,
	Ok
}
