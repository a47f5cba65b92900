namespace OneApp.Core.Models.Product.Output;

/// <summary>
/// Output states. Connected is an alias of Online.
/// </summary>
public enum OutputStatus
{
	Unavailable,
	Offline,
	Online,
	Connected = Online
}
