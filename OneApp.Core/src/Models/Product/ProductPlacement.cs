/*
 * How a product is placed: standing, flat, on a wall, or unknown.
 */
namespace OneApp.Core.Models.Product;

public enum ProductPlacement
{
	Unknown,
	Standing,
	Flat,
	Wall,
	SceneUnknown
}
