namespace OneApp.Core.Models.Product.Color;

/// <summary>
/// Holds the "cover" colour placement key as a constant that is compiled into callers.
/// </summary>
public static class ColorPlacement
{
	public const string Cover = "cover";
}
