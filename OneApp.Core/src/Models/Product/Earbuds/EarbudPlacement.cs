namespace OneApp.Core.Models.Product.Earbuds;

/// <summary>
/// Where an earbud sits. Undefined aliases Unknown, which is the default value.
/// </summary>
public enum EarbudPlacement
{
	Unknown,
	Outside,
	InCase,
	InEar,
	Undefined = Unknown
}
