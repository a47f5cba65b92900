namespace OneApp.Core.Models.Product.Multiroom;

/// <summary>
/// Multiroom expand actions. Add, Pair, Remove and Unpair alias the two actions.
/// </summary>
public enum MultiroomExpandAction
{
	None,
	ExpandToProduct,
	RemoveExpandToProduct,
	Add = ExpandToProduct,
	Pair = ExpandToProduct,
	Remove = RemoveExpandToProduct,
	Unpair = RemoveExpandToProduct
}
