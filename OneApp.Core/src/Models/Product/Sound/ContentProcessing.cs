namespace OneApp.Core.Models.Product.Sound;

/// <summary>
/// Content processing levels: off, low or high.
/// </summary>
public enum ContentProcessing
{
	Off,
	Low,
	High
}
