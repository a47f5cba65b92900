namespace OneApp.Core.Models.Product.Color;

/// <summary>
/// Cover or finish materials a product can have. Unknown is the default.
/// </summary>
public enum Material
{
	Unknown,
	Fabric,
	Panels,
	Aluminium,
	Cloth,
	Combined,
	Metal,
	Panel,
	Stof,
	Wood
}
