namespace OneApp.Core.Models.Product;

/// <summary>
/// The environment names a product can be tagged with. Live is the default.
/// </summary>
public enum ProductEnvironment
{
	Live,
	Integration,
	Development,
	Pre,
	Production,
	UAT
}
